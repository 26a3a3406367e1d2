/*
 * Wraps one OperaManager: each Update call advances its drama, and Dispose clears the loaded drama
 * and resets its state to ended.
 */
using System;

namespace Assets.GameLogic.GameModules.OperaModule
{
    /// <summary>The module that plays dramas in game.</summary>
    public class OperaModule : IDisposable
    {
        public OperaManager operaMgr = new OperaManager();

        private OperaModule()
        {
        }

        public void Update()
        {
            operaMgr.Update();
        }

        public void Dispose()
        {
            operaMgr.clear();
        }
    }
}

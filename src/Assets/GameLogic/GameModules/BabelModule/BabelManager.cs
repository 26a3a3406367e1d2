/*
 * Holds no state, and construction and Dispose do nothing.
 */
using System;

namespace Assets.GameLogic.GameModules.BabelModule
{
    public class BabelManager : IDisposable
    {
        private BabelManager()
        {
        }

        public void Dispose()
        {
        }
    }
}

/*
 * Holds no state, and construction and Dispose do nothing.
 */
using System;

namespace Assets.GameLogic.GameModules.BulletinMod
{
    public class BulletinModule : IDisposable
    {
        private BulletinModule()
        {
        }

        public void Dispose()
        {
        }
    }
}

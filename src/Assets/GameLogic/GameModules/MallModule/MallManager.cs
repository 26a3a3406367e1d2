/*
 * Keeps no state; construction is private and Dispose releases nothing.
 */
using System;

namespace Assets.GameLogic.GameModules.MallModule
{
    public class MallManager : IDisposable
    {
        private MallManager()
        {
        }

        public void Dispose()
        {
        }
    }
}

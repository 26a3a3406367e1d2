/*
 * Stateless; construction is private to the class and Dispose does nothing.
 */
using System;

namespace Assets.GameLogic.GameModules.RechargeGiftModule
{
    public class RechargeGiftManager : IDisposable
    {
        private RechargeGiftManager()
        {
        }

        public void Dispose()
        {
        }
    }
}

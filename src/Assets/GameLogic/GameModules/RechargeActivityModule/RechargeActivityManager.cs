/*
 * Holds no state; the private constructor blocks outside construction, and Dispose releases
 * nothing.
 */
using System;

namespace Assets.GameLogic.GameModules.RechargeActivityModule
{
    public class RechargeActivityManager : IDisposable
    {
        private RechargeActivityManager()
        {
        }

        public void Dispose()
        {
        }
    }
}

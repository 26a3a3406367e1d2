/*
 * Holds no state; its private constructor and Dispose do nothing.
 */
using System;

namespace Assets.GameLogic.GameModules.GiftBagModule
{
    public class GiftBagModule : IDisposable
    {
        private GiftBagModule()
        {
        }

        public void Dispose()
        {
        }
    }
}

using System;

namespace Assets.GameLogic.GameModules.SevenDaysGiftModule
{
    public class SevenDaysGiftManager : IDisposable
    {
        public bool GiftGotten { get; set; }

        private SevenDaysGiftManager()
        {
        }

        public void Dispose()
        {
        }
    }
}

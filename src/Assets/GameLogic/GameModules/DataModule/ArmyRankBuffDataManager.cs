using System;

namespace Assets.GameLogic.GameModules.DataModule
{
    /// <summary>The buffs that military ranks give in battle; kept for the battle's length.</summary>
    public class ArmyRankBuffDataManager : IDisposable
    {
        private ArmyRankBuffDataManager()
        {
        }

        public void Dispose()
        {
        }
    }
}

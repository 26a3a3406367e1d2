using System;

namespace Assets.GameLogic.GameModules.ArmyRankModule
{
    public class ArmyRankMod : IDisposable
    {
        private ArmyRankMod()
        {
        }

        /// <summary>The model of a role of that profession at that army rank (a new look every 10 ranks).</summary>
        public string GetRankAppearancePath(int rank, Assets.GameLogic.Data.RoleBaseParam info)
        {
            return string.Format("Prefabs/Hero{0}_{1}", info.ocupation, rank / 10);
        }

        public void Dispose()
        {
        }
    }
}

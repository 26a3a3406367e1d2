/*
 * Keeps no state; its private constructor blocks construction with new from outside.
 */
using System;

namespace Assets.GameLogic.GameModules.LevelRewardModule
{
    public class LevelRewardModule : IDisposable
    {
        private LevelRewardModule()
        {
        }

        public void Dispose()
        {
        }
    }
}

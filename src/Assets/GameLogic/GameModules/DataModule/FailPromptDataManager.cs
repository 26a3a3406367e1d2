using System;

namespace Assets.GameLogic.GameModules.DataModule
{
    /// <summary>The advice shown after a lost battle; kept for the battle's length.</summary>
    public class FailPromptDataManager : IDisposable
    {
        private FailPromptDataManager()
        {
        }

        public void Dispose()
        {
        }
    }
}

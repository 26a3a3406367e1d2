using System;

namespace Assets.GameLogic.GameModules.ActivityModule
{
    /// <summary>The activity the role is in (set when the world map puts it into one).</summary>
    public class ActivityManager : IDisposable
    {
        public int _nActivityId;

        private ActivityManager()
        {
        }

        public void Dispose()
        {
        }
    }
}

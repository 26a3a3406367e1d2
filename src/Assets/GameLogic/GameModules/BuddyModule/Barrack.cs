using System.Collections.Generic;

namespace Assets.GameLogic.GameModules.BuddyModule
{
    /// <summary>The heroes waiting in the master's barrack.</summary>
    public class Barrack
    {
        private List<uint> _roles = new List<uint>();

        public void Reset()
        {
            _roles.Clear();
        }
    }
}

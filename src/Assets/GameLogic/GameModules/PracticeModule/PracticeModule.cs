/*
 * Keeps no state; it can't be built with new from outside.
 */
using System;

namespace Assets.GameLogic.GameModules.PracticeModule
{
    public class PracticeModule : IDisposable
    {
        private PracticeModule()
        {
        }

        public void Dispose()
        {
        }
    }
}

/*
 * Holds no state; its private constructor and Dispose do nothing.
 */
using System;

namespace Assets.GameLogic.GameModules.CommentManager
{
    public class CommentManager : IDisposable
    {
        private CommentManager()
        {
        }

        public void Dispose()
        {
        }
    }
}

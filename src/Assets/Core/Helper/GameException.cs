/*
 * Game-specific exception that passes only a message to the base Exception.
 */
using System;

namespace Assets.Core.Helper
{
    public class GameException : Exception
    {
        public GameException(string message) : base(message)
        {
        }
    }
}

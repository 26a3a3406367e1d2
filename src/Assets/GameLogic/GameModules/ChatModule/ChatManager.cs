using System;

namespace Assets.GameLogic.GameModules.ChatModule
{
    public class ChatManager : IDisposable
    {
        private ChatManager()
        {
        }

        public void Update()
        {
        }

        public void Dispose()
        {
        }
    }
}

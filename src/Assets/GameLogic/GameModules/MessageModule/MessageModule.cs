/*
 * Owns the message manager and pumps it from Update, which flushes every queued notice to the
 * screen. OnClient shows a localized text chosen by number.
 */
using System;

namespace Assets.GameLogic.GameModules.MessageModule
{
    public class MessageModule : IDisposable
    {
        public MessageManager MessageMgr = new MessageManager();

        private MessageModule()
        {
        }

        /// <summary>Shows a message that the client raises itself (client_msg_ID in Localization).</summary>
        public void OnClient(int id)
        {
            // The key is built from the number, e.g. id 5 looks up client_msg_5.
            UIMsgCenter.Notify(Localization.GetString("client_msg_" + id), false);
        }

        public void Update()
        {
            MessageMgr.Update();
        }

        public void Dispose()
        {
        }
    }
}

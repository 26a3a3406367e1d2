/*
 * Turns a ChatMessage into a CMD_CHAT_SENDCS and sends it over the shared main connection. The
 * other members hold no state and do nothing.
 */
using System;
using Assets.GameLogic.GameModules.GameOnlineModule;
using CProto;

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

        /// <summary>Sends a chat message to the server.</summary>
        public void SendMessage(ChatMessage message)
        {
            // Channel, type, sender, text and target are copied into the message; Extra is not
            // sent.
            CMD_CHAT_SENDCS msg = new CMD_CHAT_SENDCS();
            msg.Cmd = MSG.CMD_CHAT_SENDCS;
            msg.m_bChannel = message.Channel;
            msg.m_bType = message.Type;
            msg.m_szSender = message.Sender;
            msg.m_szText = message.Text;
            msg.m_llTargetID = message.TargetID;
            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        public void Dispose()
        {
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace Assets.GameLogic.GameModules.MessageModule
{
    public enum NotifyType
    {
        _string,
        _showUI,
        _hideUI,
    }

    /// <summary>A notice for the player: a text, or a UI (by its object's name) to show or hide.</summary>
    public class NotifyInfo
    {
        public NotifyType type;
        public string notifyString;
    }

    /// <summary>Keeps the notices that the game raises and hands them to the screen on the next update.</summary>
    public class MessageManager
    {
        private Queue<NotifyInfo> _notices = new Queue<NotifyInfo>();

        public void addNotifyString(NotifyInfo info)
        {
            _notices.Enqueue(info);
        }

        public void Update()
        {
            while (_notices.Count > 0)
            {
                Show(_notices.Dequeue());
            }
        }

        void Show(NotifyInfo info)
        {
            if (info.type == NotifyType._string)
            {
                UIMsgCenter.Notify(info.notifyString, false);
                return;
            }
            GameObject ui = GameObject.Find(info.notifyString);
            if (ui != null)
            {
                ui.SetActive(info.type == NotifyType._showUI);
            }
        }

        public void addNotifyString(string notifyString, NotifyType type)
        {
            NotifyInfo info = new NotifyInfo();
            info.type = type;
            info.notifyString = notifyString;
            addNotifyString(info);
        }
    }
}

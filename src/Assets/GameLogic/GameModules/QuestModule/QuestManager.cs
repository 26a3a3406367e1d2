using System.Collections.Generic;

namespace Assets.GameLogic.GameModules.QuestModule
{
    /// <summary>The role's quests.</summary>
    public class QuestManager
    {
        private List<Quest> _quests = new List<Quest>();

        /// <summary>Starts the festival show of the main city, where the scene holds one.</summary>
        public void DisplayFestivalScene()
        {
            UnityEngine.GameObject festival = UnityEngine.GameObject.Find("MainCity/Festival");
            if (festival != null)
            {
                festival.SendMessage("Play", UnityEngine.SendMessageOptions.DontRequireReceiver);
            }
        }

        public void clear()
        {
            _quests.Clear();
        }

        /// <summary>Adds the role's quests to list; canAccept: the quests that could be taken instead (none kept here).</summary>
        public void getQuestList(ref List<Quest> list, bool canAccept)
        {
            if (!canAccept)
            {
                list.AddRange(_quests);
            }
        }
    }
}

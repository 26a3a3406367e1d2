using System.Collections.Generic;
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.QuestModule;

/// <summary>The quick quest bar of the main UI: the quest the player follows now.</summary>
public class QuickQuestController : MonoBehaviour
{
    public static QuickQuestController Instance;

    public Quest CurrentQuest;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>Follows the role's first quest, if any.</summary>
    public void UpdateQuestList()
    {
        List<Quest> quests = new List<Quest>();
        Module<QuestModule>.Instance.QuestMgr.getQuestList(ref quests, false);
        CurrentQuest = quests.Count > 0 ? quests[0] : null;
    }
}

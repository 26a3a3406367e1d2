using Assets.Core;
using Assets.GameLogic.GameModules.ArmyGroupModule;
using UnityEngine;

/// <summary>The army group's screen: its name, level and members.</summary>
public class ArmyGroupUIView : MonoBehaviour
{
    public static ArmyGroupUIView Instance;
    public UILabel NameLabel;
    public UILabel MemberLabel;

    void Awake()
    {
        Instance = this;
    }

    public bool Opened()
    {
        return GetComponent<UIBlock>().Opened;
    }

    public void OpenAGMemberInfo()
    {
        ArmyGroupInfo info = Module<ArmyGroupManager>.Instance.GetMasterAGInfo();
        NameLabel.text = info != null ? info.AGName : string.Empty;
        MemberLabel.text = info != null ? info.memberList.Count.ToString() : string.Empty;
    }
}

using Assets.GameLogic.GameModules.CharacterModule;
using CProto;
using UnityEngine;

/// <summary>The battle screen's information: the master's life.</summary>
public class FightView : MonoBehaviour
{
    public static FightView Instance;

    public UILabel LifeLabel;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public void RefreshBattleInfo()
    {
        Player master = CharacterManager.Instance.MasterPlayer();
        LifeLabel.text = master.GetAttribute(CONSTANT.LIFEATT_HP) + "/" + master.GetAttribute(CONSTANT.LIFEATT_HPMAX);
    }
}

/*
 * The new-player reward bag. On opening it reads the cooldown end time and fills a fixed-size grid
 * from the reward manager's list. Each frame it shows a countdown on the disabled claim button
 * until that time, then re-enables the button with its claim label.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.NewRewardModule;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.PackModule;
using CProto;
using Assets.Core.Helper;

public class NewRewardUI : MonoBehaviour
{
    public static NewRewardUI Instance;
    public UIImageButton Button;
    public UIDisableButton Disable;
    public CellTable Table;
    UILabel LabelGetReward;
    /// <summary>
    /// Compared with Time.realtimeSinceStartup, so CoolDownTime is read as seconds on that clock.
    /// </summary>
    uint _toTime;
    NewReward[] Reward;
    private string ButtonText = "newreward_get";
    void Awake()
    {
        Instance = this;
    }
    void OnDestroy()
    {
        Instance = null;
    }
    void Start()
    {
        LabelGetReward = Button.GetComponentInChildren<UILabel>();
    }
    public void OnUIToggle(UIBlock ui)
    {
        if (ui.Opened)
        {
            RefreshCD();
            RefreshView();
        }
    }
    public void OnGetClick()
    {
        Module<NewRewardManager>.Instance.GetNewReward();
    }
    public void RefreshView()
    {
        Reward = Module<NewRewardManager>.Instance.Reward;
        Table.SetCellCount(NewRewardManager.BagCapacity);
        int count = Reward.Length;
        int i = 0;
        // Only non-null item-type entries fill cells, packed from cell 0. Example: capacity 6 with
        // items at entries 0, 2 and 5 fills cells 0 to 2, and the loop below clears cells 3 to 5.
        for (int j = 0;j<count;j++)
        {
            if (Reward[j] != null && Reward[j].m_bType == (int)REWRADBAG_TYPE.I)
            {
                SimpleItemCell cell = Table.GetCell(i++) as SimpleItemCell;
                Assets.GameLogic.GameModules.PackModule.PackObject item = Module<PackObjManager>.Instance.CreatePackObj((short)Reward[j].m_nID, (byte)Reward[j].m_nVal);
                if (cell)
                {
                    cell.Reset(item);
                }
            }
        }
        while (i < NewRewardManager.BagCapacity)
        {
            SimpleItemCell cell = Table.GetCell(i++) as SimpleItemCell;
            cell.Reset(null);
        }
    }
    public void RefreshCD()
    {
        _toTime = Module<NewRewardManager>.Instance.CoolDownTime;
    }
    void Update()
    {
        if (Button != null)
        {
            float time = Time.realtimeSinceStartup;
            // Example: _toTime 100 and time 40.7 show (int)59.3 = 59 seconds. The enabled checks
            // avoid calling EnableButton every frame.
            if (time < _toTime)
            {
                if (Button.enabled)
                    Disable.EnableButton(false, null);
                LabelGetReward.text = DRAVEVANHelper.Time2String((int)(_toTime - time));
            }
            else
            {
                if (!Button.enabled)
                    Disable.EnableButton(true, null);
                LabelGetReward.text = Localization.GetString(ButtonText);
            }
        }
    }
    public void HideUI()
    {
        MainUI.Instance.ShowUIBlock(gameObject.name, false);
    }
}

/*
 * Shows the VIP levels as a paged, centered grid of panels, plus a summary of current and next VIP
 * info. Opening the UI calls RefreshView. RefreshView resizes PanelGrid to exactly _vipCount
 * clones of MainInfoPanel, positions the grid at the player's level, and fills child i with VIP
 * info for level i+1. Then RefreshCurrentVIPInfo caches the current VIP, next VIP and recharge
 * total and passes them to infoPanel. The left and right buttons read the centered panel's VIP ID,
 * step the index, and ask UICenterOnChild to center the new child.
 */
using Assets.Core;
using Assets.GameLogic.GameModules.VIPModule;
using UnityEngine;

public class VIPShowView : MonoBehaviour
{
    public static VIPShowView Instance;
    public VipRechargeInfo infoPanel;
    public GameObject MainInfoPanel;
    public GameObject PanelGrid;
    public ScrollPageController PageController;
    private int _currentIndex;
    public GameObject LeftBtn;
    public GameObject RightBtn;
    /// <summary>
    /// This is the number of VIP level panels, levels 1 to 11, mapped to grid indices 0 to 10.
    /// </summary>
    private int _vipCount = 11;

    void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        if (PageController)
        {
            PageController.PageChangeEvent += OnPageChange;
        }
    }

    private void Update()
    {
    }

    public void RefreshView()
    {
        UnregisterPanelEvent();

        var SrcPanel = MainInfoPanel.GetComponent(typeof(VipPanel)) as VipPanel;

        int delta = _vipCount;

        // New children are cloned from MainInfoPanel until the grid holds exactly _vipCount
        // panels.
        while (PanelGrid.transform.childCount < delta)
        {
            var infoPanel = NGUITools.AddChild(PanelGrid, MainInfoPanel);
        }

        while (delta < PanelGrid.transform.childCount)
        {
            var temp = PanelGrid.transform.GetChild(PanelGrid.transform.childCount - 1).gameObject;
            // DestroyImmediate lowers childCount at once. A deferred Destroy would leave the count
            // unchanged, and this loop would never end.
            DestroyImmediate(temp);
        }

        var grid = PanelGrid.GetComponent(typeof(UIGrid)) as UIGrid;
        var index = Module<VIPManager>.Instance.CurrentVipLevel;
        // The level is clamped to the last grid index. A level of 12, for example, positions the
        // grid at 10.
        if (index > _vipCount - 1)
        {
            index = _vipCount - 1;
        }

        int NextVipLvl = Module<VIPManager>.Instance.CurrentVipLevel + 1;
        if (NextVipLvl > _vipCount)
        {
            NextVipLvl = _vipCount;
        }

        grid.Reposition(index);

        PageController.ResetPageCount(_vipCount);
        int lvId = 0;
        // Child i receives the info for VIP level i+1, so grid order matches level order.
        for (int i = 0; i < _vipCount; i++)
        {
            var subPanel = PanelGrid.transform.GetChild(lvId).gameObject;
            var vipPanel = subPanel.GetComponent(typeof(VipPanel)) as VipPanel;
            if (vipPanel)
            {
                var vip = Module<VIPManager>.Instance.GetVipInfo((short)(lvId + 1));
                vipPanel.ResetPanel(vip);
            }

            lvId += 1;
        }

        RegisterPanelEvent();
    }

    private void OnLeft()
    {
        // The centered panel's VIP ID has one subtracted, and then one more for the step left. An
        // ID of 3 gives 1, and anything below 0 is clamped to 0.
        _currentIndex = GetCurrentIndex() - 1;
        _currentIndex = _currentIndex - 1;
        if (_currentIndex < 0)
        {
            _currentIndex = 0;
        }
        RefreshSel();
    }

    private void OnRight()
    {
        // Subtracting one from the ID and then adding one to step right gives the same number as
        // the ID. An ID of 3 gives 3, and the result is capped at _vipCount - 1, which is 10.
        _currentIndex = GetCurrentIndex() - 1;
        _currentIndex = _currentIndex + 1;
        if (_currentIndex > _vipCount - 1)
        {
            _currentIndex = _vipCount - 1;
        }
        RefreshSel();
    }

    void RefreshSel()
    {
        // Indices outside 0 to 10 are ignored, so only valid children are centered.
        if (_currentIndex > _vipCount - 1)
        {
            return;
        }
        if (_currentIndex < 0)
        {
            return;
        }
        var grid = PanelGrid.GetComponent(typeof(UIGrid)) as UIGrid;
        var centerChild = grid.GetComponent<UICenterOnChild>();
        centerChild.SetCurrentSel(_currentIndex);
    }

    public void OnPageChange(int index)
    {
    }

    public void OnUIToggle(UIBlock ui)
    {
        if (ui.Opened)
        {
            RefreshView();
            RefreshCurrentVIPInfo();
        }
        else
        {
        }
    }

    private void RegisterPanelEvent()
    {
    }

    private void UnregisterPanelEvent()
    {
    }

    /// <summary>
    /// 刷新当前VIP信息
    /// </summary>
    private void RefreshCurrentVIPInfo()
    {
        CurrentVIP = Module<VIPManager>.Instance.CurrentVipInfo;
        NextVIP = Module<VIPManager>.Instance.NextVipInfo;
        CurrentRecharge = Module<VIPManager>.Instance.CurrentRecharge;
        infoPanel.RefreshInfoPanel(CurrentVIP, NextVIP, CurrentRecharge);
        // OnNextVip runs after infoPanel has the fresh values.
        OnNextVip();
    }

    private void OnNextVip()
    {
    }

    private void OnRechangeUI()
    {
    }

    private void OnDestroy()
    {
        // Clearing the static reference on destroy means that code checking Instance does not
        // reach a destroyed view.
        Instance = null;
    }

    public VipPanel GetCurrentPanel()
    {
        // This depends on the page container having a centered object. If none is centered,
        // GetComponent is called on null.
        var centerChild = PageController.PageContainer.centeredObject;
        return centerChild.GetComponent<VipPanel>();
    }

    public int GetCurrentIndex()
    {
        var cp = GetCurrentPanel();
        // This returns the VIP ID stored on the centered panel, not its child index.
        return cp.VipInfo.BasData.ID;
    }
    public VIPInfo CurrentVIP
    {
        get;
        set;
    }

    public VIPInfo NextVIP
    {
        get;
        set;
    }

    public int CurrentRecharge
    {
        get;
        set;
    }
}

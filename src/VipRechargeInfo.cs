using Assets.GameLogic.GameModules.VIPModule;
using UnityEngine;

/// <summary>The VIP view's head: the current level, the next one and what is still to charge to reach it.</summary>
public class VipRechargeInfo : MonoBehaviour
{
    public UILabel CurrentLabel;
    public UILabel NextLabel;
    public UILabel RechargeLabel;

    public void RefreshInfoPanel(VIPInfo current, VIPInfo next, int recharge)
    {
        CurrentLabel.text = "VIP" + current.BasData.ID;
        NextLabel.text = "VIP" + next.BasData.ID;
        RechargeLabel.text = string.Format(Localization.GetString("vip_nextrecharge"), next.BasData.levelRequest - recharge, next.BasData.ID);
    }
}

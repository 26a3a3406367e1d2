/*
 * Fills one VIP level's page from a VIPInfo and turns its two button clicks into VIPManager
 * requests. ResetPanel has to run before a click, since the gift handler reads the stored VipInfo
 * for its level id.
 */
using Assets.Core;
using Assets.GameLogic.GameModules.VIPModule;
using UnityEngine;

/// <summary>A page of the VIP view: one level's privileges and salary, its gift and salary buttons.</summary>
public class VipPanel : MonoBehaviour
{
    public UILabel LevelLabel;
    public UILabel DesLabel;
    public UILabel SalaryLabel;
    public UIButtonMessage GiftBtn;
    public UIButtonMessage SalaryBtn;

    public VIPInfo VipInfo { get; private set; }

    void Awake()
    {
        GiftBtn.target = gameObject;
        GiftBtn.functionName = "OnGift";
        SalaryBtn.target = gameObject;
        SalaryBtn.functionName = "OnSalary";
    }

    public void ResetPanel(VIPInfo info)
    {
        VipInfo = info;
        // E.g. a level ID of 3 shows as VIP3.
        LevelLabel.text = "VIP" + info.BasData.ID;
        DesLabel.text = info.BasData.description;
        SalaryLabel.text = string.Format(Localization.GetString("vip_salary"), info.SalaryData.coinReward, info.SalaryData.tarotReward, info.SalaryData.spReward);
        // Each button is shown only while the info says that reward can be taken.
        GiftBtn.gameObject.SetActive(info.GetVipGift);
        SalaryBtn.gameObject.SetActive(info.GetVipSalary);
    }

    void OnGift()
    {
        Module<VIPManager>.Instance.GetGift(VipInfo.BasData.ID);
    }

    void OnSalary()
    {
        // The salary request carries no level, unlike the gift request.
        Module<VIPManager>.Instance.GetSalary();
    }
}

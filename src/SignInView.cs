/*
 * Drives the sign-in screen from BenefitModule. Opening the block subscribes ShowList and
 * ShowLogIn to the module's refresh events, requests the benefit info and checks the welfare box;
 * those events then fill the two labels. Choosing a list line stores that reward and sends its
 * Callback as a message to this object. The message lands on one of the On… handlers below, most
 * of which ask the module to take the benefit.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.Data;
using Assets.GameLogic.GameModules.BenefitModule;

/// <summary>The sign-in (benefits) screen: the list of benefits (name, count, state), the reward picked, the seven login days and the welfare box.</summary>
public class SignInView : MonoBehaviour
{
    public static SignInView Instance;

    public SignInBox Box;

    public DailyReward CurrentReward;

    public UILabel ListLabel;

    public UILabel LogInLabel;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public void OnUIToggle(UIBlock ui)
    {
        BenefitModule benefit = Module<BenefitModule>.Instance;
        // Both handlers are removed first on every toggle, so opening twice never subscribes twice
        // and closing leaves none attached.
        benefit.refreshRewardListEventHandler -= ShowList;
        benefit.refreshLogInEventHandler -= ShowLogIn;
        if (ui.Opened)
        {
            benefit.refreshRewardListEventHandler += ShowList;
            benefit.refreshLogInEventHandler += ShowLogIn;
            SendListRequest();
            benefit.CheckAndOpenWelfareBox();
        }
    }

    public void SendListRequest()
    {
        Module<BenefitModule>.Instance.BenefitInfo();
    }

    void ShowList(List<DailyReward> list)
    {
        ListLabel.text = string.Empty;
        foreach (DailyReward reward in list)
        {
            // The count is added only when it is above zero. The state picks the localized text by
            // key suffix, e.g. state 2 reads "signin_state2".
            ListLabel.text += reward.Name + (reward.Count > 0 ? " " + reward.Count : "") + ": " + Localization.GetString("signin_state" + reward.state) + "\n";
        }
    }

    void ShowLogIn(List<BenefitData> list)
    {
        // Formats the module's ToDay together with the number of entries in the login list.
        LogInLabel.text = string.Format(Localization.GetString("signin_loginday"), Module<BenefitModule>.Instance.ToDay, list.Count);
    }

    /// <summary>A line of the list is clicked: it becomes the current reward and its callback runs.</summary>
    void OnChoose(string index)
    {
        // The clicked line sends its index as a string. It indexes the module's List directly, so
        // it must be a valid position there.
        CurrentReward = Module<BenefitModule>.Instance.List[int.Parse(index)];
        // SendMessage calls the method named by Callback on this object. Handlers such as
        // OnWelfare rely on CurrentReward having been set on the line above.
        SendMessage(CurrentReward.Callback);
    }

    void OnSalary()
    {
        Module<BenefitModule>.Instance.BenefitGet();
    }

    void OnAGSalary()
    {
        Module<BenefitModule>.Instance.BenefitGet();
    }

    void OnSevenDaysGift()
    {
        Module<BenefitModule>.Instance.BenefitGet();
    }

    void OnWelfare()
    {
        // Opens the box for the reward chosen last in OnChoose.
        Box.Show(CurrentReward);
    }

    void OnLogIn()
    {
        Module<BenefitModule>.Instance.BenefitDetail();
    }

    /// <summary>The login days' take button.</summary>
    void OnLogInGet()
    {
        Module<BenefitModule>.Instance.BenefitLogin();
    }

    void OnInviteGift()
    {
        MainUI.Instance.ToggleUIBlock("InviteCode");
    }

    void OnGift()
    {
        MainUI.Instance.ToggleUIBlock("GiftCode");
    }
}

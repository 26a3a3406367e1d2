using UnityEngine;
using Assets.Core;
using Assets.Core.Helper;
using Assets.GameLogic.GameModules.NewRewardModule;

/// <summary>The main UI's new-reward button with the time left until the reward can be taken.</summary>
public class NewRewardBtn : MonoBehaviour
{
    public static NewRewardBtn Instance;

    public UILabel TimeLabel;

    uint _toTime;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public void RefreshCD()
    {
        gameObject.SetActive(true);
        _toTime = Module<NewRewardManager>.Instance.CoolDownTime;
        Update();
    }

    /// <summary>The time left counts down.</summary>
    void Update()
    {
        int left = (int)_toTime - (int)Time.realtimeSinceStartup;
        TimeLabel.text = DRAVEVANHelper.Time2String(left > 0 ? left : 0);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

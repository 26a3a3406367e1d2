/*
 * Shows an arena cooldown countdown on a label and falls back to a localized caption once it ends.
 * The end time is read from the arena manager each time the object is enabled, then compared with
 * real time on every frame.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic;
using Assets.Core.Helper;
using Assets.GameLogic.GameModules.ArenaModule;

public class ArenaCD : MonoBehaviour {
    private float _cdTime;
    public UILabel Label;
    private string LabelText = "mainui_arena";
    // Use this for initialization
    void Start () 
    {
    }
    
    void OnEnable () 
    {
        if(Module<ArenaManager>.Instance != null) {
            // coolTime is used as an absolute Time.realtimeSinceStartup value, not as a duration.
            _cdTime = (float)Module<ArenaManager>.Instance.coolTime;
        }
    }
    void Update () 
    {
        if(Label != null) {
            float now = Time.realtimeSinceStartup;
            if(now < _cdTime) {
                // Example: _cdTime 130.7 and now 100.2 give (int)30.5 = 30 seconds.
                Label.text = DRAVEVANHelper.Time2String((int)(_cdTime - now));
            } else {
                Label.text = Localization.GetString(LabelText);
            }
        }
    }
}

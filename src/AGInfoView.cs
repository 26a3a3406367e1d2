/*
 * Drives the army group info page in two modes: creating a new group when the player's group id is
 * 0, or viewing and editing the existing group's info. Each time the block opens, Initial locks
 * every input box and hides the panels. JudgeState then picks a mode, and SwitchState re-enables
 * only the boxes and panels that mode allows. Flag and color picks are kept as indices from 1 to
 * 9, which GetSpriteName and GetColor turn into sprites and tints. Verify sends either a create
 * request, a plain modify, or a confirmed costly modify when the flag or color has changed.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.RelationshipModule;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.ArmyGroupModule;

/// <summary>
/// 军团信息页
/// </summary>
public class AGInfoView : MonoBehaviour
{
	public UISprite Sign;
    public UISprite Bg;
    public UILabel Title;
    public UILabel BtnLabel;
    public UILabel NameDecLabel;
    public UILabel NoticeDecLabel;
    public UILabel SignDecLabel;
    public BoxCollider NameBox;
    public BoxCollider DeclarationBox;
    public BoxCollider NoticeBox;
    public UILabel NameLabel;
    public UILabel DeclarationLabel;
    public UILabel NoticeLabel;

    public string IconName;
    public string BgIconName;

    /// <summary>
    /// Snapshot of the flag and color indices taken when existing group info is loaded; Verify
    /// compares the current indices against it.
    /// </summary>
    private int _oldIconIndex;
    private int _oldColorIndex;

    public GameObject SignSelect;
    public GameObject ColorSelect;
    public GameObject SignShow;

    public GameObject NameBg;
    public GameObject DecBg;
    public GameObject NoticeBg;

    public UISprite IconShow;
    public UISprite BgShow;

    public UIDisableButton DisableBtn;

    public static AGInfoView Instance;

    private ArmyGroupInfo _currentAGInfo;

    private Player _master;
    private int _agID;
    /// <summary>
    /// True when the player has no group (id 0), which selects create mode.
    /// </summary>
    private bool _isOne;

    /// <summary>
    /// Tint applied by SwitchColor; its default equals the color GetColor returns for index 1.
    /// </summary>
    public Color color = new Color(0.796078f, 0.258823f, 0.094117f);
    public int IconIndex = 1;
    public int ColorIndex = 1;

    /// <summary>
    /// Swatch components; OnColor resets every entry each time the color step is shown.
    /// </summary>
    public ColorSelect[] colors = new ColorSelect[9];   //0,1,2,3,4,5,6,7,8

    /// <summary>
    /// Publishes the static Instance and hides all selection and background panels before first
    /// use.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        SignSelect.SetActiveRecursively(false);
        ColorSelect.SetActiveRecursively(false);
        SignShow.SetActiveRecursively(false);
        NameBg.SetActiveRecursively(false);
        DecBg.SetActiveRecursively(false);
        NoticeBg.SetActiveRecursively(false);
    }
    /// <summary>
    /// Returns the page to a fully locked state, so each mode below enables only what it needs.
    /// </summary>
    private void Initial()
    {
        NameBox.enabled = false;
        DeclarationBox.enabled = false;
        NoticeBox.enabled = false;
        SignSelect.SetActiveRecursively(false);
        ColorSelect.SetActiveRecursively(false);
        SignShow.SetActiveRecursively(false);
        NameBg.SetActiveRecursively(false);
        DecBg.SetActiveRecursively(false);
        NoticeBg.SetActiveRecursively(false);
    }

    public void OnUIToggle(UIBlock ui)
    {
        if (ui.Opened == true)
        {
            Initial();
            JudgeState();
        }
    }

    public void JudgeState()
    {
        _master = CharacterManager.Instance.MasterPlayer();
        _agID = (int)_master.GetAttribute(CProto.CONSTANT.LIFEATT_GANG_ID);
        // A group id of 0 means no group yet.
        _isOne = (_agID == 0) ? true : false;
        if (_isOne)
        {
            SwitchState(true);
        }
        else
        {
            SwitchState(false);
        }  
    }

    private void SwitchState(bool isCreate)
    {
        // Create mode starts from flag 1 and color 1, with an empty name and the six rule strings
        // as the notice text.
        if (isCreate)
        {
            IconIndex = 1;
            ColorIndex = 1;
            NameDecLabel.text = Localization.GetString("armygroup_info_name");
            NameBox.enabled = true;
            DeclarationBox.enabled = true;
            NoticeBox.enabled = false;
            NameLabel.text = string.Empty;
            NoticeDecLabel.text = Localization.GetString("armygroup_info_rule");
            NoticeLabel.text = Localization.GetString("armygroup_rule_1") + "\n" + Localization.GetString("armygroup_rule_2") + "\n" + Localization.GetString("armygroup_rule_3") + "\n" + Localization.GetString("armygroup_rule_4") + "\n" + Localization.GetString("armygroup_rule_5") + "\n" + Localization.GetString("armygroup_rule_6");
            BtnLabel.text = Localization.GetString("armygroup_check_6");
            IconName = GetSpriteName(IconIndex);
            // The background sprite reuses the flag sprite name with a "_bg" suffix, e.g. index 1
            // gives "Sign_1" and "Sign_1_bg".
            BgIconName = IconName + "_bg";
            Sign.spriteName = IconName;
            Bg.spriteName = BgIconName;
            Bg.color = GetColor(ColorIndex);

            NameBg.SetActiveRecursively(true);
            DecBg.SetActiveRecursively(true);
            NoticeBg.SetActiveRecursively(true);

            DisableBtn.EnableButton(true, null);

            OnSign();
        }
        else
        {
            InitialInfo();
            // Role type 2 gets the editable branch below, as does a null role; any other role type
            // sees the page read-only.
            CProto.GangRole _role = ArmyGroupManager.Instance.GetAGRoleData((int)_master.GetRoleDBID());
            if (_role != null && _role.m_dwRoleType != 2)
            {
                NameBox.enabled = false;
                DeclarationBox.enabled = false;
                NoticeBox.enabled = false;
                NameBg.SetActiveRecursively(false);
                DecBg.SetActiveRecursively(false);
                NoticeBg.SetActiveRecursively(false);

                DisableBtn.EnableButton(false, null);

                OnlyShow();
            }
            else
            {
                NameBox.enabled = false;
                DeclarationBox.enabled = true;
                NoticeBox.enabled = true;
                NameBg.SetActiveRecursively(false);
                DecBg.SetActiveRecursively(true);
                NoticeBg.SetActiveRecursively(true);

                DisableBtn.EnableButton(true, null);

                OnSign();
            }
            // In both existing-group branches the notice caption and button text are set after the
            // branch.
            NoticeDecLabel.text = Localization.GetString("armygroup_info_notice");
            BtnLabel.text = Localization.GetString("ok");
        }

    }
    private void InitialInfo()
    {
        // When no group info is found, labels, sprites and the old-index snapshot keep their
        // previous values.
        _currentAGInfo = ArmyGroupManager.Instance.GetMasterAGInfo();
        if (_currentAGInfo != null)
        {
            NameDecLabel.text = Localization.GetString("armygroup_ui_group");
            NameLabel.text = _currentAGInfo.AGName;
            DeclarationLabel.text = _currentAGInfo.Declaration;
            NoticeLabel.text = _currentAGInfo.Notice;

            IconName = GetSpriteName(_currentAGInfo.FlagID);
            BgIconName = GetSpriteName(_currentAGInfo.FlagID) + "_bg";
            Sign.spriteName = IconName;
            Bg.spriteName = BgIconName;
            Bg.color = GetColor(_currentAGInfo.ColorID);

            IconIndex = _currentAGInfo.FlagID;
            ColorIndex = _currentAGInfo.ColorID;

            // Baseline that Verify uses to tell whether the flag or color was changed.
            _oldIconIndex = IconIndex;
            _oldColorIndex = ColorIndex;
        }
    }

    private void OnSign()
    {
        SignSelect.SetActiveRecursively(true);
        ColorSelect.SetActiveRecursively(false);
        SignDecLabel.text = Localization.GetString("armygroup_info_sign");
    }

    /// <summary>
    /// Read-only display: copies the current flag sprites and tint into the show panel, but only
    /// when group info was loaded.
    /// </summary>
    private void OnlyShow()
    {
        SignSelect.SetActiveRecursively(false);
        ColorSelect.SetActiveRecursively(false);
        SignShow.SetActiveRecursively(true);
        if (_currentAGInfo != null)
        {
            IconShow.spriteName = IconName;
            BgShow.spriteName = BgIconName;
            BgShow.color = Bg.color;
            SignDecLabel.text = Localization.GetString("armygroup_ag_sign");
        }
    }

    /// <summary>
    /// Clears every color swatch, then swaps the flag picker for the color picker.
    /// </summary>
    private void OnColor()
    {
        if (colors.Length > 0)
        {
            foreach (ColorSelect item in colors)
            {
                item.Reset();
            }
        }

        SignSelect.SetActiveRecursively(false);
        ColorSelect.SetActiveRecursively(true);
        SignDecLabel.text = Localization.GetString("armygroup_info_color");
    }

    /// <summary>
    /// Applies the chosen flag sprites, then moves on to the color step.
    /// </summary>
    private void SwitchSign()
    {
        Sign.spriteName = IconName;
        Bg.spriteName = BgIconName;
        OnColor();
    }

    private void SwitchColor()
    {
        Bg.color = color;
        OnColor();
    }

    private void Verify()
    {
        // Re-reads the group id into a local variable rather than using the field set in
        // JudgeState.
        int _agID = (int)_master.GetAttribute(CProto.CONSTANT.LIFEATT_GANG_ID);
        if (_agID > 0)
        {
            // Changing the flag or color goes through a confirmation that costs gold; text-only
            // edits are sent directly with a final argument of 0.
            if (_oldIconIndex != IconIndex || _oldColorIndex != ColorIndex)
            {
                UIMsgCenter.MsgBox(Localization.GetString("armygroup_modify"), UIMsgBox.ButtonType.YESNO, EnModify, false);
            }
            else
            {
                ArmyGroupManager.Instance.ModifyInfo((uint)_currentAGInfo.ID, IconIndex, ColorIndex, NameLabel.text, DeclarationLabel.text, NoticeLabel.text, 0);
            }
        }
        else
        {
            if (CreateCondition())
            {
                // The name is trimmed before sending; the declaration is sent as typed.
                ArmyGroupManager.Instance.SendCreateRequest(IconIndex, ColorIndex, NameLabel.text.Trim(), DeclarationLabel.text);
            }
            else
            {
                UIMsgCenter.Warning(Localization.GetString("armygroup_create_tips"));
            }
        }
    }

    private void EnModify(UIMsgBox.Result result)
    {
        if (result.ResultID == (byte)UIMsgBox.Result.Type.YES)
        {
            uint _Copper = _master.GetAttribute(CProto.CONSTANT.LIFEATT_GOLD);

            // Needs at least 100 of the GOLD attribute: for example, 99 opens the recharge prompt
            // and 100 sends the modify with a final argument of 1.
            if ( _Copper < 100)
            {
                UIMsgCenter.MsgBox(Localization.GetString("notify_nomoney"), UIMsgBox.ButtonType.YESNO, EnRecharge, false);
            }
            else 
            {
                ArmyGroupManager.Instance.ModifyInfo((uint)_currentAGInfo.ID, IconIndex, ColorIndex, NameLabel.text, DeclarationLabel.text, NoticeLabel.text, 1);
            }
        }
    }


    private void EnRecharge(UIMsgBox.Result result)
    {
        if (result.ResultID == (byte)UIMsgBox.Result.Type.YES)
        {
            MainUI.Instance.ToggleUIBlock("Recharge");
        }
    }

    /// <summary>
    /// Creation needs copper of at least 1000000, the attribute read as CProto.CONSTANT.Version at
    /// 30 or more, and a non-empty name label.
    /// </summary>
    private bool CreateCondition()
    {
        bool _result = false;
        uint _Copper = _master.GetAttribute(CProto.CONSTANT.LIFEATT_COPPER);
        uint _playerLevel = _master.GetAttribute(CProto.CONSTANT.Version);
        if (_Copper >= 1000000 && _playerLevel >= 30 && !string.IsNullOrEmpty(NameLabel.text))
        {
            _result = true;
        }
        return _result;
    }

    /// <summary>
    /// Indices 1 to 9 map to "Sign_1" to "Sign_9"; any other index returns null, so a caller
    /// appending "_bg" gets just "_bg".
    /// </summary>
    private string GetSpriteName(int index)
    {
        if (index > 0 && index < 10)
        {
            return "Sign_" + index;
        }

        return null;
    }

    /// <summary>
    /// Indices 1 to 9 select fixed tints; any other index falls back to the index 1 tint set on the
    /// first line.
    /// </summary>
    private Color GetColor(int index)
    {
        Color color = new Color(0.796078f, 0.258823f, 0.094117f);
        switch (index)
        {
            case 1:
                color = new Color(0.796078f, 0.258823f, 0.094117f);
                break;
            case 2:
                color = new Color(0.854901f, 0.827451f, 0.074509f);
                break;
            case 3:
                color = new Color(0.521568f, 0.8f, 0.149019f);
                break;
            case 4:
                color = new Color(0.117647f, 0.835294f, 0.827451f);
                break;
            case 5:
                color = new Color(0.192156f, 0.521568f, 0.898039f);
                break;
            case 6:
                color = new Color(0.631372f, 0.250980f, 0.949019f);
                break;
            case 7:
                color = new Color(0.917647f, 0.141176f, 0.850980f);
                break;
            case 8:
                color = new Color(0.776470f, 0.737254f, 0.772549f);
                break;
            case 9:
                color = new Color(0.298039f, 0.647058f, 0.560784f);
                break;
        }
        return color;
    }
}

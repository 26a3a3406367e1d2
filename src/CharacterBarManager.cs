/*
 * Drives a character's overhead name bar: a VIP or GM sign left of the name, an army-group flag,
 * background and group name above it, and an army-rank sprite before the name. RefreshInfo is the
 * central step, run from Start, OnEnable and CharacterManager's PlayerInfoChangeEvent. It takes
 * the master branch when NameLabel.text equals the master player's name and otherwise reads
 * BaseData. Each branch updates the sign, rank and group widgets, then places them from the
 * measured width of the name label. _preVipLevel and _curVipLevel are shared between RefreshInfo
 * and the Show methods, so the VIP sign is rebuilt only when the level changes, or for the master
 * also when the sign is disabled.
 */
using UnityEngine;
using System;
using System.Text;
using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.ArmyGroupModule;
using Assets.GameLogic.GameModules.Worldmap;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.Data;

public class CharacterBarManager : MonoBehaviour
{
    private const int LITTE_SPACE_ARMY_RANK_SPRITE = 2;

    /// <summary>
    /// Parent of the VIP sprites; Reset moves this object as a whole so the sign sits left of the
    /// name.
    /// </summary>
    public GameObject Vip;
    public UISprite VipSign;
    //高位
    public UISprite VipLv1;
    //低位
    public UISprite VipLv0;
    public UILabel NameLabel;
    public UILabel PvpMeNameLabel;
    public UILabel PvpCpNameLabel;
    /// <summary>
    /// Data of the shown character when it is not the master; RefreshInfo reads its VIP level, GM
    /// flag, gang ID, base ID, army rank and zone ID from it.
    /// </summary>
    public CProto.SimpleRoleBase BaseData;
    //主角玩家自身数据
    public CProto.RoleBase masterData;
    //是否为自己
    public bool IsMaster;

    /// <summary>
    /// Level last shown; ShowOtherPlayer and ShowMasterPlayer copy _curVipLevel into it, and
    /// RefreshInfo compares the two to skip unchanged levels.
    /// </summary>
    private int _preVipLevel;
    private int _curVipLevel;
    /// <summary>
    /// The master branch only ever sets this to true, so once set there it stays true; only the
    /// other-player branch assigns false.
    /// </summary>
    private bool _isGM;

    private Color _masterColor;
    //军团颜色
    private Color _agColor;
    //军团
    public UISprite AGSign;
    public UISprite AGBg;
    public UILabel AGNameLabel;

    //军衔
    public UILabel ArmyRankLabel;
    public UISprite ArmyRankSprite;
    //军衔怪物展示
    private bool ShowMonsterRankSprite = false;

    private UIPanel _uiPanel;
    /// <summary>
    /// Frame of the latest RefreshInfo; Update counts frames from here before marking the panel
    /// static.
    /// </summary>
    private int nFrameCount;
    float _startTime;
    // Use this for initialization
    void Awake()
    {
        // The UIPanel must be on the same GameObject, as RefreshInfo and Update use it without a
        // null check.
        _uiPanel = gameObject.GetComponent<UIPanel>();
        EnableVip(false);
        ShowAGSign(false);
        // Channel values are given in 0-255 and divided by 255 into Unity's 0-1 color range.
        _masterColor = new Color(211 / 255f, 147 / 255f, 2 / 255f);
        _agColor = new Color(255 / 255f, 112 / 255f, 0 / 255f);
        PvpMeNameLabel.color = _masterColor;
        PvpCpNameLabel.color = Color.white;
    }

    void Start()
    {
        // The rank text label stays hidden; only the rank sprite can become visible.
        ArmyRankLabel.enabled = false;
        //默认关闭　和以前情况相同
        ArmyRankSprite.enabled = ShowMonsterRankSprite;
        Player master = CharacterManager.Instance.MasterPlayer();
        if (master != null)
        {
            RefreshInfo(master);
        }
    }

    void OnEnable()
    {
        if (CharacterManager.Instance != null)
        {
            Player master = CharacterManager.Instance.MasterPlayer();
            if (master != null)
            {
                RefreshInfo(master);
            }
        }

        // Added here and removed in OnDisable and OnDestroy, so a disabled bar gets no callbacks;
        // removing a handler that is not subscribed does nothing in C#.
        if (CharacterManager.Instance != null)
            CharacterManager.Instance.PlayerInfoChangeEvent += RefreshInfo;
    }

    void OnDisable()
    {
        if (CharacterManager.Instance != null)
            CharacterManager.Instance.PlayerInfoChangeEvent -= RefreshInfo;
    }


    void OnDestroy()
    {
        if (CharacterManager.Instance != null)
            CharacterManager.Instance.PlayerInfoChangeEvent -= RefreshInfo;
    }



    /// <summary>
    /// Shows or hides the VIP widgets with no level check, realigning the container when shown.
    /// </summary>
    public void ShowSign(bool show)
    {
        if (show)
        {
            EnableVip(true);
            Reset();
        }

        else
        {
            EnableVip(false);
        }

    }

    /// <summary>
    /// IsVip sets the sprites from _curVipLevel; the level is then recorded so RefreshInfo skips
    /// this until the level changes again.
    /// </summary>
    public void ShowOtherPlayer(bool show)
    {
        if (show)
        {
            if (IsVip())
            {
                EnableVip(true);
                Reset();
            }

            else
            {
                EnableVip(false);
            }
        }

        else
        {
            EnableVip(false);
        }

        _preVipLevel = _curVipLevel;
    }

    bool InMainCity()
    {
        bool asSelf = false;
        if (WorldmapModule.Instance != null && WorldmapModule.Instance.InMainCity()) asSelf = true;
        return asSelf;
    }

    /// <summary>
    /// Reads the master's VIP level and lays out digit sprites. Levels 1-9 use one digit in VipLv1
    /// at x 19 and collapse VipLv0 to zero scale; 10 and above split into tens and units, e.g. 12
    /// gives VipLv1 "vip_lv1" at x 17 and VipLv0 "vip_lv2" at x 23. A level of 0 or below returns
    /// false and leaves the sprites untouched.
    /// </summary>
    bool OnMasterVip()
    {
        bool asSelf = false;
        if (CharacterManager.Instance != null)
        {
            int vipLv = (int)CharacterManager.Instance.MasterPlayer().GetAttribute(CProto.CONSTANT.LIFEATT_VIP);
            if (vipLv > 0)
            {
                if (vipLv < 10)
                {
                    VipLv1.spriteName = GetVipSpriteName(vipLv);
                    VipSign.transform.localScale = new Vector3(40, 30, VipSign.transform.localScale.y);
                    VipLv1.transform.localScale = new Vector3(8, 12, VipLv1.transform.localScale.y);
                    VipLv1.transform.localPosition = new Vector3(19, 2, VipLv1.transform.localPosition.z);

                    // Zero scale hides the units digit while leaving it enabled.
                    VipLv0.transform.localScale = Vector3.zero;
                }

                else
                {
                    VipLv1.spriteName = GetVipSpriteName(vipLv / 10);
                    VipLv0.spriteName = GetVipSpriteName(vipLv % 10);
                    VipSign.transform.localScale = new Vector3(40, 30, VipSign.transform.localScale.y);
                    VipLv1.transform.localScale = new Vector3(8, 12, VipLv1.transform.localScale.y);
                    VipLv1.transform.localPosition = new Vector3(17, 2, VipLv1.transform.localPosition.z);
                    VipLv0.transform.localScale = new Vector3(8, 12, VipLv1.transform.localScale.y);
                    VipLv0.transform.localPosition = new Vector3(23, 2, VipLv1.transform.localPosition.z);
                }

                asSelf = true;

            }
        }

        return asSelf;
    }

    /// <summary>
    /// The name is painted in the master color whether show is true or false.
    /// </summary>
    public void ShowMasterPlayer(bool show)
    {
        if (show)
        {
            //Hint Vip
            if (OnMasterVip())
            {
                EnableVip(true);
                Reset();
            }

            else
            {
                EnableVip(false);
            }
        }

        else
        {
            EnableVip(false);
        }

        NameLabel.color = _masterColor;
        _preVipLevel = _curVipLevel;
    }

    /// <summary>
    /// Puts the "GM" sprite on the VIP sign; the digit sprites are not changed here.
    /// </summary>
    public void ShowGM(bool show)
    {
        VipSign.enabled = show;
        VipSign.spriteName = "GM";
        Reset();
    }

    /// <summary>
    /// Places the Vip container so its right edge meets the name's left edge. The name is centered
    /// on its x, so half its width times the label scale is subtracted, then the sign's width.
    /// Example: name at x 0, relativeSize.x 5, scale 20, sign width 40 gives x = 0 - 50 - 40 = -90.
    /// </summary>
    private void Reset()
    {
        Transform bar = NameLabel.transform;
        Transform vip = VipSign.transform;
        Transform vips = Vip.transform;

        var tempScale = bar.localScale;
        float scaleX = tempScale.x;
        float barWidth = 0f;
        // An empty name adds no width, so the sign ends at the label's center.
        if (!String.IsNullOrEmpty(NameLabel.text))
        {
            barWidth = NameLabel.relativeSize.x;
        }

        float y = bar.localPosition.y;
        float gangWidth = vip.localScale.x;
        float x = bar.localPosition.x - barWidth * scaleX * 0.5f - gangWidth;
        vips.localPosition = new Vector3(x, y, 0);
    }

    /// <summary>
    /// Same placement as Reset but measured on the group name; flag and background share one
    /// position, raised 10 units above the label.
    /// </summary>
    private void ResetAGSign()
    {
        Transform bar = AGNameLabel.transform;
        Transform vip = AGSign.transform;
        Transform vips = AGBg.transform;
        float scaleX = bar.localScale.x;
        float barWidth = 0f;
        if (!String.IsNullOrEmpty(AGNameLabel.text))
        {
            barWidth = AGNameLabel.relativeSize.x;
        }

        float y = bar.localPosition.y;
        float gangWidth = vip.localScale.x;
        float x = bar.localPosition.x - barWidth * scaleX * 0.5f - gangWidth;
        vip.localPosition = new Vector3(x, y + 10, 0);
        vips.localPosition = new Vector3(x, y + 10, 0);
    }

    /// <summary>
    /// Enables the rank sprite whenever the rank label has text, even though the label stays
    /// hidden. It then places the sprite left of the name by its relative width times its own x
    /// scale.
    /// </summary>
    private void ResetArmyRank()
    {
        float scaleX;
        float barWidth = 0f;
        float y = 0f;
        float armyWidth = 0f;
        if (ArmyRankLabel.text.Length > 0)
        {
            ArmyRankSprite.enabled = true;
        }

        //军衔的位置在名字的前面
        Transform bar = NameLabel.transform;
        Transform armyRank = ArmyRankSprite.transform;
        scaleX = bar.localScale.x;

        float armyRankScale = armyRank.localScale.x;
        if (!String.IsNullOrEmpty(NameLabel.text))
        {
            barWidth = NameLabel.relativeSize.x;
        }

        armyWidth = ArmyRankSprite.relativeSize.x;
        y = bar.localPosition.y;
        float x = bar.localPosition.x - barWidth * scaleX * 0.5f - armyWidth * armyRankScale;

        armyRank.localPosition = new Vector3(x, y, 0);
    }

    /// <summary>
    /// 更新玩家军团UI
    /// </summary>
    /// <param name="gangId">军团ID</param>
    public void UpdateAGSign(int gangId)
    {

        // An unknown gang ID leaves the previous flag and text in place, but the sign is still
        // realigned.
        ArmyGroupInfo info = ArmyGroupManager.Instance.GetAGInfo(gangId);


        if (info != null)
        {
            // GetSpriteName gives null for flag IDs outside 1-9, and null concatenated with "_bg"
            // in C# yields just "_bg".
            AGSign.spriteName = GetSpriteName(info.FlagID);
            AGBg.spriteName = AGSign.spriteName + "_bg";
            AGBg.color = GetColor(info.ColorID);
            AGNameLabel.text = info.AGName;

            Player player = CharacterManager.Instance.MasterPlayer();
            int aGID = (int)player.GetAttribute(CProto.CONSTANT.LIFEATT_GANG_ID);
            // The group name is white for other groups and _agColor for the master's own group.
            if (aGID != gangId)
            {
                AGNameLabel.color = Color.white;
            }

            else
            {
                AGNameLabel.color = _agColor;
            }

        }
        ResetAGSign();
    }

    public void ShowAGSign(bool show)
    {
        AGSign.enabled = show;
        AGBg.enabled = show;
        AGNameLabel.enabled = show;
    }


    /// <summary>
    /// Determines whether the displayed player is a VIP and prepares the VIP sign.
    /// </summary>
    /// <returns><c>true</c> if the displayed player is a VIP; otherwise, <c>false</c>.</returns>
    private bool IsVip()
    {
        // Uses _curVipLevel, which RefreshInfo fills from BaseData before ShowOtherPlayer runs.
        bool asVip = false;
        if (BaseData != null)
        {
            int vipLv = _curVipLevel;
            if (vipLv > 0)
            {
                VipSign.spriteName = "vip_tag";
                // The layout depends on the viewer: if the master has a VIP level, the other
                // player's digits are laid out as in OnMasterVip; otherwise the "vip_name" sprite
                // is used and both digits collapse.
                int masterVip = (int)CharacterManager.Instance.MasterPlayer().GetAttribute(CProto.CONSTANT.LIFEATT_VIP);
                if (masterVip > 0)
                {
                    if (vipLv < 10)
                    {
                        VipLv1.spriteName = GetVipSpriteName(vipLv);
                        VipSign.transform.localScale = new Vector3(40, 30, VipSign.transform.localScale.y);
                        VipLv1.transform.localScale = new Vector3(8, 12, VipLv1.transform.localScale.y);
                        VipLv1.transform.localPosition = new Vector3(19, 2, VipLv1.transform.localPosition.z);

                        VipLv0.transform.localScale = Vector3.zero;
                    }

                    else
                    {
                        VipLv1.spriteName = GetVipSpriteName(vipLv / 10);
                        VipLv0.spriteName = GetVipSpriteName(vipLv % 10);
                        VipSign.transform.localScale = new Vector3(40, 30, VipSign.transform.localScale.y);
                        VipLv1.transform.localScale = new Vector3(8, 12, VipLv1.transform.localScale.y);
                        VipLv1.transform.localPosition = new Vector3(17, 2, VipLv1.transform.localPosition.z);
                        VipLv0.transform.localScale = new Vector3(8, 12, VipLv1.transform.localScale.y);
                        VipLv0.transform.localPosition = new Vector3(23, 2, VipLv1.transform.localPosition.z);

                    }
                }

                else
                {
                    VipSign.spriteName = "vip_name";
                    VipSign.transform.localScale = new Vector3(40, 30, VipSign.transform.localScale.y);
                    VipLv1.transform.localScale = Vector3.zero;
                    VipLv0.transform.localScale = Vector3.zero;
                }

                asVip = true;

            }

            else
            {
                asVip = false;
            }
        }

        else
        {
            asVip = false;
        }

        return asVip;


    }

    /// <summary>
    /// Once more than two frames have passed since the last RefreshInfo, the panel is marked
    /// static; e.g. a refresh at frame 100 makes it static from frame 103. RefreshInfo clears the
    /// flag before changing widgets.
    /// </summary>
    private void Update()
    {
        if ((Time.frameCount - nFrameCount) > 2)
        {
            _uiPanel.widgetsAreStatic = true;
        }
    }

    /// <summary>
    /// 刷新军团UI
    /// </summary>
    private void RefreshAGSign()
    {
        // A name matching the master takes the group from GetMasterAGInfo; otherwise it comes from
        // BaseData.m_dwGangID, with _agColor only when that is the master's group.
        if (CharacterManager.Instance.MasterPlayer() == null)
        {
            return;
        }

        Player master = CharacterManager.Instance.MasterPlayer();
        if (ArmyGroupManager.Instance == null)
        {
            return;
        }

        ArmyGroupInfo info = ArmyGroupManager.Instance.GetMasterAGInfo();

        String masterName = master.name;
        if (NameLabel.text == masterName)
        {
            // 当前主角 
            if (info != null)
            {
                AGSign.spriteName = GetSpriteName(info.FlagID);
                AGBg.spriteName = AGSign.spriteName + "_bg";
                AGBg.color = GetColor(info.ColorID);
                AGNameLabel.text = info.AGName;
                AGNameLabel.color = _agColor;
                ShowAGSign(true);
            }

            else
            {
                ShowAGSign(false);
            }
        }

        else if (BaseData != null)
        {
            // Gang ID 0 means no group, so the sign is hidden.
            if (BaseData.m_dwGangID > 0)
            {
                ArmyGroupInfo ainfo = ArmyGroupManager.Instance.GetAGInfo(BaseData.m_dwGangID);
                // When the group is not found, the sign is still shown with the sprites it already
                // had.
                if (ainfo != null)
                {
                    AGSign.spriteName = GetSpriteName(ainfo.FlagID);
                    AGBg.spriteName = AGSign.spriteName + "_bg";
                    AGBg.color = GetColor(ainfo.ColorID);
                    AGNameLabel.text = ainfo.AGName;
                    if (info != null && BaseData.m_dwGangID == info.ID)
                    {
                        AGNameLabel.color = _agColor;
                    }

                    else
                    {
                        AGNameLabel.color = Color.white;
                    }
                }

                ShowAGSign(true);
            }

            else
            {
                ShowAGSign(false);
            }
        }

        ResetAGSign();

    }

    private void EnableVip(bool enable)
    {
        VipSign.enabled = enable;
        VipLv1.enabled = enable;
        VipLv0.enabled = enable;

        VipSign.enabled = false;
        VipLv1.enabled = false;
        VipLv0.enabled = false;
    }

    /// <summary>
    /// The master's rank comes from the player attribute, others' from BaseData; the position is
    /// recomputed even if no rank data was found.
    /// </summary>
    private void RefreshArmyRank(bool isMaster)
    {
        if (isMaster)
        {
            //刷新主角军衔信息
            Player p = CharacterManager.Instance.MasterPlayer();
            if (p != null)
            {
                int rank = (int)p.GetAttribute(CProto.CONSTANT.LIFEATT_ARMY_RANK);
                SetArmyRankUIContent(rank);
            }
        }

        else
        {
            if (BaseData != null)
            {
                int rank = BaseData.m_cArmyRank;
                SetArmyRankUIContent(rank);
            }
        }

        ResetArmyRank();
    }

    /// <summary>
    /// 设置军衔的UI界面内容
    /// </summary>
    /// <param name="nRank"></param>
    private void SetArmyRankUIContent(int nRank)
    {
        // Unknown ranks leave label and sprite unchanged; the sprite name is "armyrank_" plus the
        // rank, e.g. rank 3 gives "armyrank_3".
        ArmyRankData data = ArmyRankDataManager.Instance.GetData((short)nRank);
        if (data != null)
        {
            ArmyRankLabel.text = "[" + data.rankName + "]";
            ArmyRankSprite.spriteName = "armyrank_" + nRank;
        }
    }

    /// <summary>
    /// Maps group color IDs 1 to 9 to fixed RGB values; any other ID, including 0, falls back to
    /// the same color as ID 1.
    /// </summary>
    private Color GetColor(int index)
    {
        Color color = new Color(203 / 255f, 66 / 255f, 24 / 255f);
        switch (index)
        {
            case 1:
                color = new Color(203 / 255f, 66 / 255f, 24 / 255f);
                break;
            case 2:
                color = new Color(218 / 255f, 211 / 255f, 19 / 255f);
                break;
            case 3:
                color = new Color(133 / 255f, 204 / 255f, 38 / 255f);
                break;
            case 4:
                color = new Color(30 / 255f, 213 / 255f, 211 / 255f);
                break;
            case 5:
                color = new Color(49 / 255f, 133 / 255f, 229 / 255f);
                break;
            case 6:
                color = new Color(161 / 255f, 64 / 255f, 242 / 255f);
                break;
            case 7:
                color = new Color(234 / 255f, 36 / 255f, 217 / 255f);
                break;
            case 8:
                color = new Color(198 / 255f, 188 / 255f, 197 / 255f);
                break;
            case 9:
                color = new Color(76 / 255f, 165 / 255f, 143 / 255f);
                break;

        }

        return color;
    }

    /// <summary>
    /// Flag IDs 1 to 9 map to "Sign_1" through "Sign_9"; any other value returns null.
    /// </summary>
    private String GetSpriteName(int index)
    {
        if (index > 0 && index < 10)
        {
            return "Sign_" + index;
        }

        return null;
    }

    /// <summary>
    /// Zero and negative levels both give "vip_lv0"; the digits passed in come from OnMasterVip and
    /// IsVip splitting the level into tens and units.
    /// </summary>
    private string GetVipSpriteName(int lv)
    {
        if (lv <= 0)
        {
            return "vip_lv" + 0;
        }

        else
        {
            return "vip_lv" + lv;
        }
    }

    /// <summary>
    /// Decodes the bytes as UTF-8; null input gives null.
    /// </summary>
    public string ConvertToString(byte[] bytes)
    {
        string outString = null;
        if (bytes != null)
        {
            outString = System.Text.Encoding.UTF8.GetString(bytes);
        }

        return outString;
    }
    /// <summary>
    /// For another player with a non-zero zone ID, appends "-" and the localized server text to the
    /// name. The Contains check stops repeated refreshes from appending it twice. Nothing is
    /// appended when masterData is the master's own record with a non-zero zone.
    /// </summary>
    private void ShowServer()
    {
        Player player = CharacterManager.Instance.MasterPlayer();
        uint playID = player.RoleDynamicInfo.m_dwRoleID;

        if (masterData != null && masterData.m_dwRoleID == playID && masterData.m_dwRoleZoneID != 0)
        {
        }

        else if (BaseData != null && BaseData.m_dwRoleZoneID != 0 && !NameLabel.text.Contains(String.Format(Localization.GetString("name_server"), BaseData.m_dwRoleZoneID)))
        {
            NameLabel.text = NameLabel.text + "-" + String.Format(Localization.GetString("name_server"), BaseData.m_dwRoleZoneID);
        }
    }

    /// <summary>
    /// The player argument is not read; the target is chosen by comparing NameLabel.text with the
    /// master's name, so the label must hold the plain name for the master branch to match.
    /// </summary>
    private void RefreshInfo(Player player)
    {
        // Unfreezes the panel and records the frame so Update can freeze it again once the widgets
        // settle.
        nFrameCount = Time.frameCount;
        _uiPanel.widgetsAreStatic = false;
        if (CharacterManager.Instance != null && this.gameObject != null)
        {
            Player master = CharacterManager.Instance.MasterPlayer();
            if (master == null)
            {
                return;
            }

            String masterName = master.name;
            if (NameLabel.text == masterName)
            {
                //显示主角VIP 
                GameServer roleZone = GameOnlineManager.Instance.ServerManager.CurrentServer;
                // The master counts as GM when the current server reports GMAccount equal to 1.
                if (roleZone.GMAccount == 1)
                {
                    _isGM = true;
                }
                if (_isGM)
                {
                    ShowGM(true);
                }
                else
                {
                    _curVipLevel = (int)CharacterManager.Instance.MasterPlayer().GetAttribute(CProto.CONSTANT.LIFEATT_VIP);
                    // _preVipLevel starts at 0, so a level-0 master with a hidden sign still calls
                    // ShowMasterPlayer, which keeps the sign hidden.
                    if (!VipSign.enabled || _curVipLevel != _preVipLevel)
                    {
                        ShowMasterPlayer(true);
                    }
                }
                RefreshArmyRank(true);
            }

            else if (BaseData != null)
            {
                ShowServer();
                // Any positive m_cGM marks the shown player as GM.
                _isGM = BaseData.m_cGM > 0 ? true : false;
                if (_isGM)
                {
                    ShowGM(true);
                }
                else
                {
                    _curVipLevel = (int)BaseData.m_dwVipLevel;
                    if (_curVipLevel != _preVipLevel)
                    {
                        ShowOtherPlayer(true);
                    }
                }


                //军衔信息
                if (BaseData.m_dwBaseID < 10)
                {
                    RefreshArmyRank(false);
                }

            }

            // Runs for both branches, and also when BaseData is null, where it only realigns the
            // group sign.
            RefreshAGSign();

        }
    }

    /// <summary>
    /// Sets rank text and sprite from the given rank and raises ShowMonsterRankSprite, which Start
    /// copies into the sprite's enabled state; ResetArmyRank then enables the sprite when the label
    /// has text.
    /// </summary>
    public void RefreshMonsterAR(short rank)
    {
        ArmyRankData data = ArmyRankDataManager.Instance.GetData(rank);
        if (data != null)
        {
            ArmyRankLabel.text = "[" + data.rankName + "]";
            ShowMonsterRankSprite = true;
            ArmyRankSprite.spriteName = "armyrank_" + rank;
        }

        ResetArmyRank();
    }
}

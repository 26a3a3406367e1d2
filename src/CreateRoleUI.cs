/*
 * Runs the role-creation screen. It waits for the camera's fly-in clip to end, shows the selection
 * UI, handles swipes and taps that change the selected CreateRoleItem, and sends the chosen role
 * and name to the server. Once the server accepts the role, a random nation ID is drawn, the
 * selected model plays showD and the screen zooms out. When that clip ends, SetNation sends the
 * nation choice, and on success a note is shown with trailing dots that cycle each second. Each
 * request registers its response handler on GameOnlineManager.MainConnection right after sending,
 * and the handler unregisters itself when the reply arrives. OnDestroy unregisters all three.
 */
using UnityEngine;
using System.Text;
using Assets.Core.Helper;
using Assets.GameLogic.GameModules.GameOnlineModule;

public class CreateRoleUI : MonoBehaviour
{
    public static CreateRoleUI Instance = null;

    public UIInput NameInput;
    public GameObject SelectRoleUI;
    public GameObject CreateNoteUI;
    public GameObject OcupationDescription;
    public UILabel CreateNoteText;
    public UIImageButton BtnRandomName;
    public CreateRoleItem[] RoleItems;

    /// <summary>
    /// When set, UpdateBGM swaps to the looping track as soon as this effect stops.
    /// </summary>
    AudioControl _musicIntro;
    AudioControl _musicLoop;

    string _musicIntroName = "Korean_Audio/createrole_intro";
    string _musicLoopName = "Korean_Audio/createrole_loop";
    string _commonCreateRoleBGM = "M10";
    /// <summary>
    /// Role base ID for the selected item and gender. At 0 or below, OnCreate refuses to send.
    /// </summary>
    int _roleID;
    /// <summary>
    /// Drawn in the range 1..5 after the role is created, and sent by SetNation.
    /// </summary>
    int _nationID;
    string _recommendMaleName;
    string _recommendFemaleName;
    /// <summary>
    /// Once true, RecommendName no longer overwrites the name field, so a typed or server-random
    /// name survives later selection changes.
    /// </summary>
    bool _inputSubmitted;
    /// <summary>
    /// Set in Start so the selection UI appears once the opening camera clip ends.
    /// </summary>
    bool _zoomin;
    /// <summary>
    /// Set after creation succeeds, so SetNation runs once the skill clip ends.
    /// </summary>
    bool _zoomout;

    /// <summary>
    /// True from touch start until the touch is used as a swipe or a tap.
    /// </summary>
    bool _touched;
    /// <summary>
    /// Whole seconds since startup at the moment the note UI appeared; UpdateAnimation counts the
    /// dots from it.
    /// </summary>
    int _startSecond;

    Animation _cameraAnim;
    MotionBlur _cameraBlur;

    bool _setOcupation = true;
    Vector3 _touchPos;

    public string RecommendMaleName { set { _recommendMaleName = value; } }
    public string RecommendFemaleName { set { _recommendFemaleName = value; } }
    public int RecommendOcupation { get; set; }

	void OnDestroy()
	{
        if(Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager.MainConnection != null)
        {
		    Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg(CProto.MSG.CMD_NEWROLESC, OnNewRoleRsp);
		    Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg(CProto.MSG.CMD_CHOOSE_COUNTRYSC, OnSetNationRsp);
		    Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg(CProto.MSG.CMD_RAND_ROLE_NAMESC, OnRandomNameRsp);
        }

		Instance = null;
		AudioManager.Instance.TerminateEffects();
		AudioManager.Instance.TerminateMusic();
	}
	void Awake ()
    {
		Instance = this;
	}
	
	// Use this for initialization
	void Start ()
    {
        _cameraAnim = Camera.main.animation;
        _cameraBlur = Camera.main.GetComponent<MotionBlur>();

        SelectRoleUI.SetActive(false);
        CreateNoteUI.SetActive(false);
        // Integer Random.Range excludes the upper bound, so the values run 1..99. The 49 values
        // from 51 to 99 pick male, and the 50 values from 1 to 50 pick female.
        CreateRoleItem.SelectedGender = UnityEngine.Random.Range(1, 100) > 50 ? 1 : 2;
        _cameraBlur.enabled = true;
        _zoomin = true;
        BtnRandomName.gameObject.SetActiveRecursively(true);

		AudioManager.Instance.PlayMusic(_commonCreateRoleBGM, 0.0f, 1.0f, 1.0f);

        // 默认进来隐藏按钮
        BtnRandomName.gameObject.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update ()
    {
        // UpdateAnimation may turn on SelectRoleUI before UpdateInput checks it in the same frame.
        UpdateAnimation();
        UpdateInput();
        UpdateBGM();
	}

    /// <summary>
    /// Acts only while the selection UI is shown and exactly one touch is down. A horizontal drag
    /// of more than 30 units changes the selection once per touch: a drag to the left moves to the
    /// next item, a drag to the right to the previous one. A touch that ends without swiping
    /// raycasts into the scene and selects the role of any LoginRole it hits.
    /// </summary>
    void UpdateInput()
    {
        if (SelectRoleUI.activeInHierarchy)
        {
            if (InputEx.exTouchCount() == 1)
            {
                InputEx.TouchEx touch = InputEx.exGetTouch(0);
                if (touch.phase == TouchPhase.Began)
                {
                    _touchPos = touch.position;
                    _touched = true;
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    if (_touched)
                    {
                        if (_touchPos.x - touch.position.x > 30)
                        {
                            _touched = false;
                            int roleIdx = -1;
                            for (int i = 0; i < RoleItems.Length; ++i)
                            {
                                if (CreateRoleItem.SelectedItem == RoleItems[i])
                                {
                                    roleIdx = i;
                                    break;
                                }
                            }

                            // Only indices 0 and 1 move forward, so a swipe reaches index 2 at
                            // most. With no selection, roleIdx stays -1 and nothing happens.
                            if (roleIdx >= 0 && roleIdx < 2)
                            {
                                roleIdx++;
                                RoleItems[roleIdx].OnClick();
                            }
                        }
                        else if (touch.position.x - _touchPos.x > 30)
                        {
                            _touched = false;
                            int roleIdx = -1;
                            for (int i = 0; i < RoleItems.Length; ++i)
                            {
                                if (CreateRoleItem.SelectedItem == RoleItems[i])
                                {
                                    roleIdx = i;
                                    break;
                                }
                            }

                            // Index 0 has no previous item, and -1 (no selection) is excluded too.
                            if (roleIdx > 0)
                            {
                                roleIdx--;
                                RoleItems[roleIdx].OnClick();
                            }
                        }
                    }
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    if (_touched)
                    {
                        _touched = false;
                        Ray ray = Camera.main.ScreenPointToRay(touch.position);
                        RaycastHit rayHitInfo;
                        if (Physics.Raycast(ray, out rayHitInfo))
                        {
                            LoginRole loginRole = rayHitInfo.collider.gameObject.GetComponent<LoginRole>();
                            if (loginRole)
                            {
                                // The first item whose IDs include the tapped RoleID takes the
                                // selection. The others return false, so the search goes on.
                                foreach (CreateRoleItem item in RoleItems)
                                {
                                    if (item.SelectRole(loginRole.RoleID))
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// When the intro effect stops, starts the loop track as a looping effect and releases the
    /// intro, so the swap happens once.
    /// </summary>
    void UpdateBGM()
    {
        if (_musicIntro != null && _musicIntro.Source.isPlaying == false)
        {
            _musicLoop = AudioManager.Instance.PlayEffect(_musicLoopName, true, 1.0f, 1.0f);
            AudioManager.Instance.Terminate(_musicIntro);
            _musicIntro = null;
        }
    }

   /// <summary>
   /// Dot suffixes that UpdateAnimation cycles through, one step per second.
   /// </summary>
   static string[] surfix = new string[] {string.Empty, ".", "..", "..."};

    /// <summary>
    /// While any of the three denglu camera clips plays, motion blur stays on and nothing else
    /// runs. Once the camera has stopped, there are three cases. On the first pass (_zoomin), the
    /// selection UI appears with the note and description hidden. After creation (_zoomout), the
    /// selection UI hides and SetNation is called as soon as the skill animation ends. Otherwise,
    /// while the note is shown, its text gains 0 to 3 dots.
    /// </summary>
    void UpdateAnimation()
    {
        if (_cameraAnim)
        {
            if (_cameraAnim.IsPlaying("denglu-camera-left") ||
                _cameraAnim.IsPlaying("denglu-camera-right") ||
                _cameraAnim.IsPlaying("denglu-camera-middle"))
            {
                _cameraBlur.enabled = true;
                return;
            }

            _cameraBlur.enabled = false;
            if (_zoomin)
            {
                _zoomin = false;
                SelectRoleUI.SetActive(true);
                CreateNoteUI.SetActive(false);
                OcupationDescription.SetActive(false);
            }
            else if (_zoomout)
            {
                if (SelectRoleUI.activeInHierarchy)
                {
                    SelectRoleUI.SetActive(false);
                }

                if (CreateRoleItem.IsPlayingSkillAnim() == false)
                {
                    SetNation();
                }
            }
            else if(CreateNoteUI.activeInHierarchy)
            {
                // Example: 7 seconds after _startSecond gives 7 % 4 = 3, so "..." is appended; at
                // 8 seconds the suffix is empty again.
                int secs = (int)Time.realtimeSinceStartup - _startSecond;
                string suffix = Localization.GetString("login_role_create_note") + surfix[secs % surfix.Length];
                CreateNoteText.text = suffix;
            }
        }
    }

    /// <summary>
    /// Toggles this screen's GameObject only when the wanted state differs from the current one.
    /// </summary>
    public void ShowUI(bool show)
    {
        if (gameObject.activeInHierarchy == show)
        {
            return;
        }
        {
            gameObject.SetActive(show);
        }

        if (!show)
        {
            return;
        }
    }

	/// <summary>
	/// Asks the server for a random name for the sex implied by _roleID: 1 below 4, otherwise 0. It
	/// also marks input as submitted, so a recommended name never replaces the reply.
	/// </summary>
	void RadomName()
	{
		_inputSubmitted = true;
		CProto.CMD_RAND_ROLE_NAMECS cmd = new CProto.CMD_RAND_ROLE_NAMECS();
		cmd.Cmd = CProto.MSG.CMD_RAND_ROLE_NAMECS;
		cmd.m_bSex = (_roleID < 4) ? (byte) 1 : (byte) 0;
		Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager.MainConnection.SendMsg(cmd);	
		Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager.MainConnection.RegisterMsg(CProto.MSG.CMD_RAND_ROLE_NAMESC, OnRandomNameRsp);
	}

	/// <summary>
	/// Unregisters itself first, so one request yields one update, then decodes the reply and
	/// writes its UTF-8 name bytes into the input label.
	/// </summary>
	void OnRandomNameRsp(ref byte[] data, int msgLen)
	{
        Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg(CProto.MSG.CMD_RAND_ROLE_NAMESC, OnRandomNameRsp);
		CProto.CMD_RAND_ROLE_NAMESC rsp = new CProto.CMD_RAND_ROLE_NAMESC();
		rsp.Decode(ref data, 0, msgLen);
        NameInput.label.text =  System.Text.Encoding.UTF8.GetString( rsp.m_szName);
	}

    /// <summary>
    /// Fills the name field with the server-given recommendation for the current sex, treating role
    /// IDs below 4 as male. It does nothing once a name was submitted or requested.
    /// </summary>
    void RecommendName()
    {
        if (_inputSubmitted == true)
        {
            return;
        }

        bool isMale = (_roleID < 4);
        NameInput.label.text = isMale ? _recommendMaleName : _recommendFemaleName;
    }

    void InputOnSubmit()
    {
        _inputSubmitted = true;
    }

    public void OnClose()
    {
        LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
    }

    /// <summary>
    /// Checks three things before sending: an occupation is chosen, the trimmed name is 1 to 20
    /// characters as counted by DRAVEVANHelper.GetStringCharLen, and HasBadWord does not flag it.
    /// It then sends the role base ID and the UTF-8 name, registers OnNewRoleRsp and shows the wait
    /// indicator for CMD_NEWROLESC.
    /// </summary>
    void OnCreate()
    {
        Debug.Log("request create role: " + NameInput.label.text);

        if (_roleID <= 0)
        {
            UIMsgCenter.Warning(Localization.GetString("login_needocupation"));
            return;
        }

        string roleName = NameInput.label.text.Trim();
        int len = DRAVEVANHelper.GetStringCharLen(roleName);
        if (len < 1)
        {
            UIMsgCenter.Warning(Localization.GetString("login_rolename_tooshort"));
            return;
        }

        if (len > 20)
        {
            UIMsgCenter.Warning(Localization.GetString("login_rolename_toolong"));
            return;
        }

        if (DRAVEVANHelper.HasBadWord(roleName))
        {
            UIMsgCenter.Warning(Localization.GetString("login_rolename_badword"));
            return;
        }

        CProto.CMD_NEWROLECS cmd = new CProto.CMD_NEWROLECS();
        cmd.m_dwRoleBaseID = (uint)_roleID;
        cmd.m_szName = Encoding.UTF8.GetBytes(roleName);
        // This is the UTF-8 byte count, not the character count checked above.
        cmd.m_szName_arraylen = (byte)cmd.m_szName.Length;
        cmd.Cmd = CProto.MSG.CMD_NEWROLECS;
        cmd.Crypted = 0;

        GameOnlineManager.MainConnection.SendMsg(cmd);
        GameOnlineManager.MainConnection.RegisterMsg(CProto.MSG.CMD_NEWROLESC, OnNewRoleRsp);
        UIMsgCenter.WaitForNetMsg(CProto.MSG.CMD_NEWROLESC, 2f, 60f);
    }

    void PlayRoleCreationVoice()
    {
    }

    /// <summary>
    /// Result 0 starts the zoom-out sequence. Result 1 gives the bad-word warning, 2 the
    /// duplicate-name warning, and anything else a generic failure. In those failure cases the
    /// selection UI stays up so the player can try again.
    /// </summary>
    void OnNewRoleRsp(ref byte[] data, int msgLen)
	{
        Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg(CProto.MSG.CMD_NEWROLESC, OnNewRoleRsp);
		CProto.CMD_NEWROLESC rsp = new CProto.CMD_NEWROLESC();
		rsp.Decode(ref data, 0, msgLen);

		if (rsp.m_nResult == 0)
		{
            Debug.Log("Create role success.");

            // Blur, _zoomout and showD together make UpdateAnimation hide the selection UI and
            // call SetNation once showD ends.
            _cameraBlur.enabled = true;// 开始创建动画
            _zoomout = true;
            CreateRoleItem.ShowSkillAnim();

            System.Random random = new System.Random();
            // Next excludes its upper bound, so the nation ID is 1 to 5.
            _nationID = random.Next(1, 6);

            PlayRoleCreationVoice();
		}
		else if(rsp.m_nResult == 1)
		{
			UIMsgCenter.Warning(Localization.GetString("login_rolename_badword"));
		}
		else if(rsp.m_nResult == 2)
		{
			UIMsgCenter.Warning(Localization.GetString("login_rolename_repeat"));
		}
		else
		{
			UIMsgCenter.Warning(Localization.GetString("login_role_create_fail"));
		}
	}

    /// <summary>
    /// CreateRoleItem calls this after each selection or gender change. It refreshes _roleID and
    /// the recommended name.
    /// </summary>
    public void OnSelectRole()
    {
        if (CreateRoleItem.SelectedItem)
        {
            _roleID = CreateRoleItem.SelectedItem.SelectedRoleID();
            RecommendName();
        }
    }

    /// <summary>
    /// Clears the state stack and pushes PreloadState.
    /// </summary>
    void OnReturn()
    {
        Assets.Core.StateManager.Instance.PopAllState();
        Assets.Core.StateManager.Instance.PushState("PreloadState");
    }

    /// <summary>
    /// Clears _zoomout first so UpdateAnimation sends this only once, then sends the nation ID and
    /// shows the wait indicator for CMD_CHOOSE_COUNTRYSC.
    /// </summary>
    void SetNation()
    {
        _zoomout = false;

		CProto.CMD_CHOOSE_COUNTRYCS cmd = new CProto.CMD_CHOOSE_COUNTRYCS();
		cmd.m_dwCountryID = (uint) _nationID;
        cmd.Cmd = CProto.MSG.CMD_CHOOSE_COUNTRYCS;

        Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager.MainConnection.SendMsg(cmd);
        Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager.MainConnection.RegisterMsg(CProto.MSG.CMD_CHOOSE_COUNTRYSC, OnSetNationRsp);
        UIMsgCenter.WaitForNetMsg(CProto.MSG.CMD_CHOOSE_COUNTRYSC, 2f, 60f);
    }

    /// <summary>
    /// On success, shows the creation note and records its start second for the dots. On failure,
    /// warns and brings back the selection UI with the note hidden.
    /// </summary>
    void OnSetNationRsp(ref byte[] data, int msgLen)
    {
        Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg(CProto.MSG.CMD_CHOOSE_COUNTRYSC, OnSetNationRsp);
        CProto.CMD_CHOOSE_COUNTRYSC rsp = new CProto.CMD_CHOOSE_COUNTRYSC();
        rsp.Decode(ref data, 0, msgLen);

        if (rsp.m_nResult == 0)
        {
            if (CreateNoteUI.activeInHierarchy == false)
            {
                CreateNoteUI.SetActive(true);
                _startSecond = (int)Time.realtimeSinceStartup;
            }
        }
        else
        {
            UIMsgCenter.Warning(Localization.GetString("login_role_create_fail"));
            if(SelectRoleUI.activeInHierarchy == false)
            {
                SelectRoleUI.SetActive(true);
            }
            if(CreateNoteUI.activeInHierarchy)
            {
                CreateNoteUI.SetActive(false);
            }
        }
    }
}

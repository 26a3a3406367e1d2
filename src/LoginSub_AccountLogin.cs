/*
 * Handles account login, including a Facebook path that turns the Facebook profile into a
 * GameAccount and registers it. LoginFacebook logs out any current Facebook session, initializes
 * the SDK, logs in with the email permission and queries the user's name and email; LogCallback
 * builds the account from the reply and starts registration. Update then polls the account while
 * it registers or logs in. Success makes it current and saves it if remembered, a duplicate
 * registration switches to login, and for Facebook any other failure also retries as a login.
 * OnLogin hands off to the NGame SDK login instead.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Core;
using Assets.GameLogic.GameModules.GameOnlineModule;


public class LoginSub_AccountLogin : MonoBehaviour
{
	public UIInput NameInput;
	public UIInput PasswordInput;
	public UIInput Password2Input;
	public UILabel Password2Label;
	public UILabel Title;
	public SwitchButton SwichLabel;
    public SwitchButton FacebookBtn;
	public UICheckbox RemenberPW;
	public UILabel ButtonLabel;
    public UILabel Lable_confirmpassword;

	bool _isRegister;

    /// <summary>
    /// True while the current attempt came through Facebook. In that case a failed register or
    /// login is retried as a login rather than shown as a warning, and Update clears the flag after
    /// such a failure.
    /// </summary>
    bool isFBLogin;
    /// <summary>
    /// Static, so other classes can read it. It is set by a Facebook request and cleared by
    /// OnLogin.
    /// </summary>
    public static bool isCurrentFB;

	/// <summary>
	/// The account whose request is in flight. Update does nothing while it is null and resets it
	/// to null after success.
	/// </summary>
	GameAccount _account;

    public static LoginSub_AccountLogin Instance = null;
    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Runs after FB.Init finishes and starts the login with the email permission; OnFBLogin
    /// receives the result.
    /// </summary>
    void OnInitComplete()
    {
        Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
        Debug.Log("Facebook start logining!");

        FB.Login("email", OnFBLogin);
    }

    /// <summary>
    /// Stops game time while the SDK hides the game, and restores it when the game is shown.
    /// </summary>
    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }

        Debug.Log("Is game showing? " + isGameShown);
    }

    public void LoginFacebook()
    {
        isFBLogin = true;
        isCurrentFB = true;
        if (FB.IsLoggedIn)
        {
            FB.Logout();
        }

        FB.Init(OnInitComplete, OnHideUnity);
    }

    /// <summary>
    /// Logs an error or a cancellation, then acts only on FB.IsLoggedIn. When logged in, it queries
    /// the Graph API for name and email; otherwise it warns with the key "login_error" + 9, that is
    /// "login_error9".
    /// </summary>
    public void OnFBLogin(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.Log("Error Response:\n" + result.Error);
        }
        else if (!FB.IsLoggedIn)
        {
            Debug.Log("Login cancelled by Player");
        }


        Debug.Log("OnFBLogin1");
        if (FB.IsLoggedIn)
        {
            Debug.Log("FaLogin");
            Debug.Log("Facebook Acc Name: " + FB.UserId);
            Debug.Log("Facebook Result received");
            Dictionary<string, string> queryParams = new Dictionary<string, string>();
            FB.API(FB.UserId + "?fields=name,email", Facebook.HttpMethod.GET, LogCallback, queryParams);
        }
        else
        {
            UIMsgCenter.Warning(Localization.GetString("login_error" + 9));
            Debug.LogError("Facebook Login Error!");
        }
    }

    /// <summary>
    /// A reply with no email key gets the same warning. Otherwise the account name is the fixed
    /// prefix plus the email, the password is the Facebook id and the display name is the profile
    /// name. RememberPW makes Update save the account after success, and _isRegister makes Update
    /// treat an auth failure as a duplicate.
    /// </summary>
    private void LogCallback(FBResult response)
    {
        string responseText = response.Text;
        Debug.Log("FB LogCallback1");
        Dictionary<string, object> dict = Facebook.MiniJSON.Json.Deserialize(responseText) as Dictionary<string, object>;
        if (dict == null || !dict.ContainsKey("email"))
        {
            UIMsgCenter.Warning(Localization.GetString("login_error" + 9));
            return;
        }

            string fbName = dict["name"].ToString();
            string fbEmail = dict["email"].ToString();
            string fbId = dict["id"].ToString();


            Debug.Log("FB LogCallback2:fbName:" + fbName + ",fbEmail:" + fbEmail);

            if (_account == null)
            {
                _account = new GameAccount();
                Debug.Log("FB Acount Not Null!");
            }

            _account.AccountName = "Facebook_eur_" + fbEmail;
            Debug.Log("AccountName:" + _account.AccountName);
            _account.Password = fbId;
            Debug.Log("Password:***");
            _account.DisplayName = fbName;
            Debug.Log("DisplayName:" + _account.DisplayName);
            _account.RememberPW = true;
            Debug.Log("RememberPW:");
            _account.nType = 0;
            _isRegister = true;
            Debug.Log("start register1:");
            _account.RegisterAccount();
            Debug.Log("start register2:");
    }

	void Start()
	{
	}
	
	/// <summary>
	/// Activates or deactivates the whole hierarchy only on a change of state, and calls ShowLogin
	/// after showing.
	/// </summary>
	public void ShowUI(bool show)
	{
		if(gameObject.active == show)
		{
			return;
		}
		else
		{
			gameObject.SetActiveRecursively(show);
		}

		if(!show)
		{
			return;
		}

		ShowLogin();
	}

	public void ShowRegister(bool swichLogin = true)
	{
	}

	public void ShowLogin()
	{
	}

	public void OnClose()
	{
		LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
	}

	/// <summary>
	/// Polls _account only while it is registering or logging in. _account.Update advances it, and
	/// a Done state is handled in the same frame.
	/// </summary>
	void Update()
	{
		if(_account == null)
		{
			return;
		}

		if(_account.State == GameAccount.NetState.Registering || _account.State == GameAccount.NetState.Logining)
		{
			_account.Update();

			if(_account.State == GameAccount.NetState.Done)
			{
				UIMsgCenter.HideModuleState();
				if(_account.LastResult == GameAccount.NetResult.OK)
				{
                    _account.nType = 0;
                    Module<GameOnlineManager>.Instance.AccountManager.CurrentAccount = _account;

					// A remembered account either replaces the temporary account through
					// BindTempAccount or is added to the list, and then the list is saved. An
					// account that is not remembered only becomes current.
					if(_account.RememberPW)
					{
						if(_account.BindToTemp)
						{
							Module<GameOnlineManager>.Instance.AccountManager.BindTempAccount(_account);
							UIMsgCenter.Notify(Localization.GetString("login_binded_temp"), false);
						}
						else
						{
							Module<GameOnlineManager>.Instance.AccountManager.AddAccount(_account);
						}

						Module<GameOnlineManager>.Instance.AccountManager.Save();
					}

                    // Cleared before the state switch so Update stops polling.
                    _account = null;

                    Debug.Log("LoginUI.LoginUIState.Login1:");
                    LoginUI.Instance.SetUIState(LoginUI.LoginUIState.Login);
                    Debug.Log("LoginUI.LoginUIState.Login2:");
					
					UIMsgCenter.Notify(Localization.GetString(_isRegister ? "login_register_success" : "login_login_success"), false);
				}
				else if(_account.LastResult == GameAccount.NetResult.RegisteDuplicated)
				{
				    _account.LoginAccount();
					UIMsgCenter.ShowModuleState(2.0f, 0.0f);
				}
				else
				{
					// An auth failure while registering is relabeled as RegisteDuplicated, so the
					// warning below uses that result's number in the "login_error" key.
					if(_account.LastResult == GameAccount.NetResult.AuthFailed && _isRegister)
					{
						_account.LastResult = GameAccount.NetResult.RegisteDuplicated;
					}
                    // Facebook failures retry as a login with _isRegister cleared, so a later
                    // success reports login_login_success.
                    if (isFBLogin)
                    {
                        Debug.Log("LoginAccount1:");
                        _account.LoginAccount();
                        Debug.Log("LoginAccount2:");
                        _isRegister = false;
                    }
                    else
                    {
				        UIMsgCenter.Warning(Localization.GetString("login_error" + (int)_account.LastResult));                       
                    }
                    isFBLogin = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Handler for the Facebook button; it sets the same flags that LoginFacebook sets and then
	/// calls it.
	/// </summary>
	public void OnFacebookLogin()
	{
        Debug.Log("Facebook Login!!!");
        isFBLogin = true;
        isCurrentFB = true;
        LoginFacebook();
	}

    /// <summary>
    /// Clears both Facebook flags and opens the NGame SDK login only when the platform SDK is of
    /// that type; otherwise nothing happens.
    /// </summary>
    public void OnLogin()
	{
        isCurrentFB = false;
        isFBLogin = false;
        Debug.Log("NGame Login!!!");
        Assets.Core.PAL.NGameSDK ngmaeSDK = Assets.Core.PAL.PlatformAbstractLayer.Instance.SDK as Assets.Core.PAL.NGameSDK;
        if (ngmaeSDK != null)
        {
            ngmaeSDK.ShowSDKLogin();
        }
        
	}

	/// <summary>
	/// Message-box callback: only an Ok result starts registering _account and shows the module
	/// state.
	/// </summary>
	void EnsureReg(UIMsgBox.Result result)
	{
		if(result.ResultID == UIMsgBox.ResultType.Ok)
		{
			_account.RegisterAccount();
			UIMsgCenter.ShowModuleState(2.0f, 0.0f);
		}
	}

}

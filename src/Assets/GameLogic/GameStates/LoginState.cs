/*
 * Shows the login UI and hands over to account login. Entering loads the LoginUI scene and
 * subscribes to scene loads, and once LoginUI reports loaded, it pushes AccountLoginState, which
 * requests the server list. Exiting resets the teaching layer, destroys LoginUI and unsubscribes.
 */
using UnityEngine;
using Assets.Core;

namespace Assets.GameLogic.GameStates
{
    public class LoginState : IState
    {

        public static bool bShowAccountLogin = false;

        public string Name()
        {
            return "LoginState";
        }

        public static string LoginUISceneName
        {
            get { return "LoginUI"; }
        }


        public bool IsState(string name)
        {
            return (name == this.Name());
        }

        public void OnEnter()
        {
            Debug.Log("Login state entered.");
            SceneManager.Instance.LoadUIScene(LoginUISceneName);
            SceneManager.Instance.SceneLoadedEvent += OnSceneLoaded;
        }
		
		private void OnSceneLoaded(string sceneName)
		{
			// Compares against the literal "LoginUI", which must match LoginUISceneName for the
			// push to happen.
			if ("LoginUI" == sceneName)
			{
				StateManager.Instance.PushState("AccountLoginState");
			}
		}
		
		public void Update()
        {

        }

        public void OnExit()
        {
			Debug.Log("Login state exited.");
			// A GameException from any of these calls is logged rather than thrown, and the calls
			// after the failing one are skipped.
			try
			{
				Teaching.SetLayer (false);
				SceneManager.Instance.DestroyUIScene("LoginUI");
				SceneManager.Instance.SceneLoadedEvent -= OnSceneLoaded;
			}
			catch (Assets.Core.Helper.GameException ex)
			{
				Debug.LogError("Error in login state leaving: "+ex.Message);
			}
        }

        public void OnOverlap()
        {

        }

        public void OnResume()
        {

        }
    }
}

/*
 * Role-creation state: entering logs, loads the Unity level "login" and replaces the LoginUI UI
 * scene with CreateRoleUI; exiting logs and destroys CreateRoleUI, and the remaining hooks are
 * empty.
 */
using UnityEngine;
using Assets.Core;

namespace Assets.GameLogic.GameStates
{
    public class CreateRoleState : IState
    {
        public string Name()
        {
            return "CreateRoleState";
        }

        public bool IsState(string name)
        {
            return (name == this.Name());
        }
		
		public void OnEnter()
		{
            Debug.Log("CreateRoleState entered.");
			Application.LoadLevel("login");
			
			SceneManager.Instance.DestroyUIScene("LoginUI");
			SceneManager.Instance.LoadUIScene("CreateRoleUI");
		}
		
		public void Update()
		{
			
		}
		
		public void OnExit()
		{
            Debug.Log("CreateRoleState exited");
			SceneManager.Instance.DestroyUIScene("CreateRoleUI");
		}
		
		public void OnOverlap()
		{
			
		}
		
		public void OnResume()
		{
			
		}
    }
}

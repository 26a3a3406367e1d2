/*
 * Account login state: entering logs and asks the online module's server manager for the server
 * list, exiting only logs, and the update, overlap and resume hooks are empty.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.Core.Network;
using Assets.Core.Helper;
using CProto;

namespace Assets.GameLogic.GameStates
{
    public class AccountLoginState : IState
    {
        public string Name()
        {
            return "AccountLoginState";
        }

        public bool IsState(string name)
        {
            return (name == this.Name());
        }
		
		public void OnEnter()
        {
			Debug.Log("Account login state entered.");
			// GameOnlineManager exists at this point because GameBaseState creates it before
			// pushing LoginState, which in turn pushes this state.
			Module<GameOnlineManager>.Instance.ServerManager.RequestServerList();
        }
		
		public void Update()
        {

        }
		
		public void OnExit()
        {
			Debug.Log("Account login state exited");
        }
		
		public void OnOverlap()
        {

        }
		
		public void OnResume()
        {

        }
    }
}

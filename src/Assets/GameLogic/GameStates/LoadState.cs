/*
 * State that only reports its name "LoadState"; its enter, update, exit, overlap and resume hooks
 * have empty bodies, so switching to it touches no modules, scenes or UI.
 */
using UnityEngine;
using Assets.Core;

namespace Assets.GameLogic.GameStates
{
    public class LoadState : IState
    {
        public string Name()
        {
            return "LoadState";
        }

        public bool IsState(string name)
        {
            return (name == this.Name());
        }
		
		public void OnEnter()
        {

        }
		
		public void Update()
        {

        }
		
		public void OnExit()
        {

        }

        public void OnOverlap()
        {

        }

        public void OnResume()
        {

        }
    }
}

/*
 * Keeps a stack of IState objects with the current state on top and calls their lifecycle methods
 * in a fixed order: OnEnter when a state enters, OnExit when it leaves, OnOverlap when another
 * state is pushed over it, and OnResume when a pop makes it the top again. States are built by
 * reflection from StatesRoot and the state's name, so StatesRoot must be set before the first
 * change or push. Update has to be called every frame.
 */
using System;
using System.Collections.Generic;
using Assets.Core.Helper;
using UnityEngine;

namespace Assets.Core
{
    /// <summary>
    /// The stack of game states. States are made by name from the namespace in StatesRoot;
    /// a cached state keeps its instance between entries. Every state on the stack is updated each frame.
    /// </summary>
    public class StateManager
    {
        static StateManager _instance;

        public static StateManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new StateManager();
                }
                return _instance;
            }
        }

        private List<IState> _states = new List<IState>();
        private HashSet<string> _cached = new HashSet<string>();
        private Dictionary<string, IState> _cache = new Dictionary<string, IState>();

        public string StatesRoot { get; set; }

        public string CurrentStateName
        {
            get
            {
                IState s = CurrentState();
                return s == null ? string.Empty : s.Name();
            }
        }

        public void Intialize()
        {
            _states.Clear();
            _cached.Clear();
            _cache.Clear();
        }

        public IState CurrentState()
        {
            return _states.Count > 0 ? _states[_states.Count - 1] : null;
        }

        public bool ContainState(string name)
        {
            return _states.Exists(s => s.IsState(name));
        }

        public void CacheState(string name)
        {
            _cached.Add(name);
        }

        public void UncacheState(string name)
        {
            // Removes both the mark and any kept instance, so the next Make builds a fresh state.
            _cached.Remove(name);
            _cache.Remove(name);
        }

        /// <summary>
        /// Returns the kept instance if there is one; otherwise it builds the type named StatesRoot
        /// + "." + name, for example "Game.States" and "Login" give "Game.States.Login".
        /// Type.GetType with a name that has no assembly part looks only in the calling assembly
        /// and mscorlib. Passing true to CreateInstance lets a non-public parameterless constructor
        /// be used. The instance is kept only if CacheState was called before this creation.
        /// </summary>
        IState Make(string name)
        {
            IState state;
            if (_cache.TryGetValue(name, out state))
            {
                return state;
            }
            Type type = Type.GetType(StatesRoot + "." + name);
            if (type == null || !typeof(IState).IsAssignableFrom(type))
            {
                throw new GameException("No such state: " + name);
            }
            state = (IState)Activator.CreateInstance(type, true);
            if (_cached.Contains(name))
            {
                _cache[name] = state;
            }
            return state;
        }

        public void ChangeState(string name)
        {
            // Make runs before the stack changes, so an unknown name throws and leaves the stack
            // as it was.
            IState state = Make(name);
            if (_states.Count > 0)
            {
                IState top = _states[_states.Count - 1];
                _states.RemoveAt(_states.Count - 1);
                // The old top is removed before its OnExit, so inside OnExit CurrentState is the
                // state below it, not the new one.
                top.OnExit();
            }
            _states.Add(state);
            state.OnEnter();
        }

        public void PushState(string name)
        {
            IState state = Make(name);
            IState top = CurrentState();
            // The new state is pushed before OnOverlap runs, so inside OnOverlap CurrentState is
            // already the new state.
            _states.Add(state);
            if (top != null)
            {
                top.OnOverlap();
            }
            state.OnEnter();
        }

        public void PopState()
        {
            if (_states.Count == 0)
            {
                return;
            }
            IState top = _states[_states.Count - 1];
            _states.RemoveAt(_states.Count - 1);
            // OnExit of the popped state runs before OnResume of the state below it.
            top.OnExit();
            IState under = CurrentState();
            if (under != null)
            {
                under.OnResume();
            }
        }

        public void PopToState(string name)
        {
            // If no state on the stack matches name, this pops every state; each pop resumes the
            // state below it.
            while (_states.Count > 0 && !CurrentState().IsState(name))
            {
                PopState();
            }
        }

        /// <summary>
        /// Unlike PopState, this calls no OnResume while it empties the stack.
        /// </summary>
        public void PopAllState()
        {
            while (_states.Count > 0)
            {
                IState top = _states[_states.Count - 1];
                _states.RemoveAt(_states.Count - 1);
                top.OnExit();
            }
        }

        public void Update()
        {
            // Updates from bottom to top over a snapshot, because a state's Update may push or
            // pop. The Contains check skips states removed earlier in the same pass, and states
            // pushed during the pass are first updated next frame.
            foreach (IState state in _states.ToArray())
            {
                if (_states.Contains(state))
                {
                    state.Update();
                }
            }
        }

        public void Dispose()
        {
            // _cached is left as it is, so marked names keep their instances again when they are
            // next created.
            PopAllState();
            _cache.Clear();
        }
    }
}

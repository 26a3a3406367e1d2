using System;
using System.Collections.Generic;
using UnityEngine;
using CProto;
using Assets.Core;
using Assets.GameLogic.GameModules.GameOnlineModule;

namespace Assets.GameLogic.GameModules.BattleModule
{
    /// <summary>The battle: its stage (the loaded battle scene's BattleRoot), its fighters (PlayerMgr), its result.
    /// Once the result is in and the fighters are on the stage, the winners stay up a while and the state pops back.</summary>
    public class BattleModule : IDisposable
    {
        public const float OVER_TIME = 2f;

        public BattlePlayerManager PlayerMgr;
        public BattleResultManager ResultManager = new BattleResultManager();
        public GameObject mainCamera;
        public bool waitDrama;
        public byte HpShowType;

        List<GameObject> _effects = new List<GameObject>();
        SceneLoadedEventHandler _sceneLoaded;
        float _overTime = OVER_TIME;

        private BattleModule()
        {
            PlayerMgr = new BattlePlayerManager();
            _sceneLoaded = new SceneLoadedEventHandler(OnSceneLoaded);
            SceneManager.Instance.SceneLoadedEvent += _sceneLoaded;
        }

        void OnSceneLoaded(string sceneName)
        {
            if (sceneName == SceneManager.Instance.CurrentLevelScene())
            {
                PlayerMgr.battleSceneRoot = GameObject.Find(sceneName).transform.Find("BattleRoot");
            }
        }

        public void initialize()
        {
            waitDrama = false;
            _overTime = OVER_TIME;
        }

        /// <summary>Loads an effect the battle will play (blank placeholders here).</summary>
        public void addEffect(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                _effects.Add(ResourceMgr.Load(path) as GameObject);
            }
        }

        public void Update()
        {
            PlayerMgr.Update();
            if (ResultManager.Result != null && PlayerMgr.Fighters != null && !waitDrama)
            {
                PlayerMgr.FightOver();
                _overTime -= Time.deltaTime;
                if (_overTime <= 0)
                {
                    StateManager.Instance.PopState();
                }
            }
        }

        public void Dispose()
        {
            SceneManager.Instance.SceneLoadedEvent -= _sceneLoaded;
            PlayerMgr.Dispose();
            ResultManager.Dispose();
            _effects.Clear();
        }
    }
}

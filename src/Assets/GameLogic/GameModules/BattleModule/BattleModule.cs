/*
 * Each battle needs initialize first: it clears the report and rewinds the action cursor, the
 * timers and the drama wait. The constructor hooks scene loads and the battle report message.
 * Dispose undoes both, then disposes PlayerMgr and ResultManager. A new report replaces any
 * earlier one. The fight ends only when playback is done and ResultManager holds a result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CProto;
using Assets.Core;
using Assets.GameLogic.GameModules.GameOnlineModule;

namespace Assets.GameLogic.GameModules.BattleModule
{
    /// <summary>The battle: its stage (the loaded battle scene's BattleRoot), its fighters (PlayerMgr), its report, its result.
    /// Once the fighters are on the stage the formation shows, then the report's actions are played one by one; once the
    /// result is in, the winners stay up a while and the state pops back. Nothing is played while the opening cutscene plays.</summary>
    public class BattleModule : IDisposable
    {
        /// <summary>
        /// Seconds that the fight-over display runs before the state is popped.
        /// </summary>
        public const float OVER_TIME = 2f;
        public const float ACTION_TIME = 0.5f;

        public BattlePlayerManager PlayerMgr;
        public BattleResultManager ResultManager = new BattleResultManager();
        public GameObject mainCamera;
        public bool waitDrama;
        public byte HpShowType;

        List<GameObject> _effects = new List<GameObject>();
        SceneLoadedEventHandler _sceneLoaded;
        float _overTime = OVER_TIME;
        CMD_GETBATTLEREPORTSC _report;
        int _action = -1;
        float _actionTime;

        private BattleModule()
        {
            PlayerMgr = new BattlePlayerManager();
            _sceneLoaded = new SceneLoadedEventHandler(OnSceneLoaded);
            SceneManager.Instance.SceneLoadedEvent += _sceneLoaded;
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_GETBATTLEREPORTSC, OnBattleReport);
        }

        void OnBattleReport(ref byte[] data, int msgLen)
        {
            _report = new CMD_GETBATTLEREPORTSC();
            _report.Decode(ref data, 0, msgLen);
        }

        /// <summary>Plays the report's next step when its time comes: the formation first, then each action; true once all are played.</summary>
        bool PlayRounds()
        {
            // Cursor -1 shows the formation, and each index below the action count plays that
            // action. Done is returned only once the cursor passes the count. With 2 actions the
            // steps are -1, 0, 1, then an empty step at 2, and 3 returns true. Having no report at
            // all also counts as done.
            if (_report == null || _action > _report.astAction_arraylen)
            {
                return true;
            }
            // Counts down by frame time. initialize sets _actionTime to 0, so the first step runs
            // on the first frame.
            _actionTime -= Time.deltaTime;
            if (_actionTime > 0)
            {
                return false;
            }
            _actionTime = ACTION_TIME;
            // showFormation gets true on the -1 step and false on step 0, together with the first
            // action.
            if (_action <= 0)
            {
                PlayerMgr.showFormation(_action < 0);
            }
            if (_action >= 0 && _action < _report.astAction_arraylen)
            {
                PlayAction(_report.astAction[_action]);
            }
            _action++;
            return false;
        }

        /// <summary>The attacker attacks; each defender dodges, blocks or is hit (critical or common), with the report's life and anger.</summary>
        void PlayAction(FightAction action)
        {
            // Only skill actions play the attacker's attack animation, but anger is set for every
            // action type.
            if (action.bActionType == (byte)CONSTANT.FIGHT_ACTIONTYPE_SKILL)
            {
                PlayerMgr.GetGameObjectByID(action.bAttacker).transform.Find("Appearance").animation.CrossFade("attack");
            }
            PlayerMgr.setAngerbyID(action.bAttacker, action.dwAnger);
            foreach (FightResult result in action.astResult)
            {
                DefenderParam dParam = new DefenderParam();
                dParam.Defender = PlayerMgr.GetGameObjectByID(result.bDefender);
                // Only block and the knock or common results fill the effect fields. Any other
                // result leaves effectName null, so no effect is spawned, but HP, anger and the
                // bar still update.
                if (result.bHitResult == (byte)CONSTANT.FIGHT_HIT_RESULT_BLOCK)
                {
                    PlayerMgr.setBlockEffect(ref dParam);
                }
                else if (result.bHitResult == (byte)CONSTANT.FIGHT_HIT_RESULT_KNOCK || result.bHitResult == (byte)CONSTANT.FIGHT_HIT_RESULT_COMMON)
                {
                    PlayerMgr.setHurtEffectParam(ref dParam);
                }
                if (!string.IsNullOrEmpty(dParam.effectName))
                {
                    // Falls back to the defender's root when the named bind point is not found.
                    Transform bind = Assets.Core.Helper.DRAVEVANHelper.GetChildRecursively(dParam.Defender, dParam.bindPoint) ?? dParam.Defender.transform;
                    GameObject effect = NGUITools.AddChild(bind.gameObject, ResourceMgr.Load(dParam.effectName) as GameObject);
                    effect.animation.Play(dParam.EffectAnim);
                    // The effect is destroyed after ACTION_TIME, so it lasts one playback step.
                    GameObject.Destroy(effect, ACTION_TIME);
                }
                // HP and anger take the report's values directly rather than being adjusted.
                dParam.Defender.GetComponent<FightBase>().CurrentHP = (int)result.dwHP;
                PlayerMgr.setAngerbyID(result.bDefender, result.dwAnger);
                PlayerMgr.updateBar(dParam.Defender);
            }
        }

        void OnSceneLoaded(string sceneName)
        {
            // Only the current level scene whose name starts with BattleScene sets the stage.
            // Other loads leave battleSceneRoot unchanged.
            if (sceneName == SceneManager.Instance.CurrentLevelScene() && sceneName.StartsWith("BattleScene"))
            {
                PlayerMgr.battleSceneRoot = GameObject.Find(sceneName).transform.Find("BattleRoot");
            }
        }

        public void initialize()
        {
            waitDrama = false;
            _overTime = OVER_TIME;
            _report = null;
            _action = -1;
            _actionTime = 0;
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
            // The chain short-circuits: PlayRounds advances only when fighters exist, no drama is
            // awaited and CGController.Instance is null. The result is checked only after playback
            // reports done.
            if (PlayerMgr.Fighters != null && !waitDrama && CGController.Instance == null && PlayRounds() && ResultManager.Result != null)
            {
                // FightOver is called on every frame of the countdown, not once.
                PlayerMgr.FightOver();
                _overTime -= Time.deltaTime;
                if (_overTime <= 0)
                {
                    // _overTime is not reset here; initialize restores it for the next battle.
                    StateManager.Instance.PopState();
                }
            }
        }

        public void Dispose()
        {
            // Unhooks the same delegate instance kept in _sceneLoaded, which is why it is stored
            // in a field.
            SceneManager.Instance.SceneLoadedEvent -= _sceneLoaded;
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_GETBATTLEREPORTSC, OnBattleReport);
            PlayerMgr.Dispose();
            ResultManager.Dispose();
            _effects.Clear();
        }
    }
}

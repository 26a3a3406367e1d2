/*
 * Runs the client side of one battle scene: it requests the battle, receives the fighter list,
 * spawns, places and tracks fighters and pets, and ends the fight. Assigning battleSceneRoot
 * starts things: it prepares the battle module, finds the camera, sends the enter-battle request
 * and hooks the drama-finished callback. OnAddFighterInBattle stores the decoded fighter list, and
 * Update, polled from outside, acts once on it: it either plays a drama first or spawns fighters
 * at once. After a drama, postOperaHandle either spawns fighters or leaves the battle, depending
 * on waitPostDrama. Fighters live in _dictGameObj, keyed by battlefield slot, and Dispose undoes
 * the registrations and calls Clear.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using CProto;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.DataModule;
using Assets.GameLogic.GameModules.OperaModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.Core;
using Assets.Core.Helper;
using Assets.Core.Network;

namespace Assets.GameLogic.GameModules.BattleModule
{
    public class BattlePlayerManager
    {
        /// <summary>
        /// Splits slot indices between the two sides: slots 0 to 8 are the master side and slots 9
        /// upward are the enemy side (CreatePet, GetMasterPlayerObject, and FightOver with its
        /// literal 9).
        /// </summary>
        public const int MAX_FIGHT_PARTNER = 9;

        /// <summary>
        /// Name and level shown for each side; showFightInfo fills Left from the defender fields
        /// and Right from the attacker fields.
        /// </summary>
        public struct BattlePartInfo
        {
            public string LeftPartName;
            public int LeftPartLevel;
            public string RightPartName;
            public int RightPartLevel;
        }

        /// <summary>
        /// Latch that makes Update start the fight only once.
        /// </summary>
        bool startFight = false;
        //大地图
        Transform _battleSceneRoot;
        Vector3 _LeftPosition;
        Vector3 _RightPosition;

        /// <summary>
        /// Fighter objects keyed by slot index. The same number is used to find the scene child
        /// that gives the position.
        /// </summary>
        Dictionary<uint, GameObject> _dictGameObj = new Dictionary<uint, GameObject>();
        BattlePartInfo _battlePartInfo;
        /// <summary>
        /// Kept so that Dispose can remove the same delegate it added to the opera manager.
        /// </summary>
        OperaManager.operaPostHandle _operaPostHandle;
        //战斗双方成员列表
        CMD_FIGHT_MEMBERSC fighters;
        bool _waitPostDrama = false;

        /// <summary>
        /// At most one pet per side; a newer pet replaces and destroys the older one.
        /// </summary>
        GameObject _masterPetObj = null;
        GameObject _enemyPetObj = null;


        public BattlePlayerManager()
        {
            // The handler stays registered until Dispose.
            GameOnlineManager.MainConnection.RegisterMsg((int)MiracleMsg.CMD_ADDFIGHTERINBATTLESC, OnAddFighterInBattle);
            _battlePartInfo = new BattlePartInfo();
        }

        public CMD_FIGHT_MEMBERSC Fighters
        {
             get { return fighters; }
        }

        public bool waitPostDrama
        {
            get { return _waitPostDrama; }
            // Whether the value is true or false, assigning it deactivates every fighter, hides
            // its bar and hides both pets. postOperaHandle later reads the stored value to choose
            // between spawning fighters and leaving the battle.
            set
            {
                _waitPostDrama = value;

                foreach (KeyValuePair<uint, GameObject> pair in _dictGameObj)
                {
                    GameObject tobeDestroyed = pair.Value;

                    if (tobeDestroyed != null)
                    {
                        tobeDestroyed.SetActiveRecursively(false);
                        showBar(tobeDestroyed, false);
                    }
                }
                if (_masterPetObj != null)
                {
                    _masterPetObj.GetComponent<Pet>().ShowPet(false);
                }
                if (_enemyPetObj != null)
                {
                    _enemyPetObj.GetComponent<Pet>().ShowPet(false);
                }
            }
        }

        public BattlePartInfo GetBattlePartInfo()
        {
            return _battlePartInfo;
        }

        public Transform battleSceneRoot
        {
            get { return _battleSceneRoot; }
            // This setter starts the battle. It must run before anything that uses
            // _battleSceneRoot, and the root must have a parent, because the camera is looked up
            // there first.
            set
            {
                _battleSceneRoot = value;
                Module<BattleModule>.Instance.initialize();
                // Marks points 4 units to the left and right of the scene root in world space.
                _LeftPosition = (_battleSceneRoot).transform.position + Vector3.right * -(4);
                _RightPosition = (_battleSceneRoot).transform.position + Vector3.right * 4;
                const string cameraName = "Main Camera";
                Transform camera = _battleSceneRoot.parent.Find(cameraName);
                if (camera != null)
                {
                    Module<BattleModule>.Instance.mainCamera = camera.gameObject;
                }
                else
                {
                    // Falls back to a scene-wide search by name when the camera is not a sibling
                    // of the root.
                    Module<BattleModule>.Instance.mainCamera = GameObject.Find(cameraName);
                }

                //请求战斗数据
                requestBattleData();
                SpyBehavior.PostBehavior("RequestBattleData", string.Empty, string.Empty);
                _operaPostHandle = new OperaManager.operaPostHandle(postOperaHandle);
                // postOperaHandle runs when a drama finishes; Update may start that drama.
                Module<OperaModule.OperaModule>.Instance.operaMgr.postHandle += _operaPostHandle;

                // Waits in the UI for the fighter list reply, with the two time values given.
                UIMsgCenter.WaitForNetMsg((int)CProto.BattleMsg.CMD_ADDFIGHTERINBATTLESC, 3.0f, 60.0f);
            }
        }

        /// <summary>
        /// Unregisters the network handler and the opera callback, then releases fighters and pets
        /// through Clear.
        /// </summary>
        public void Dispose()
        {
            GameOnlineManager.MainConnection.UnregisterMsg((int)MiracleMsg.CMD_ADDFIGHTERINBATTLESC, OnAddFighterInBattle);
            Module<OperaModule.OperaModule>.Instance.operaMgr.postHandle -= _operaPostHandle;
            Clear();
        }

        /// <summary>
        /// Fighters are only deactivated here, not destroyed, after their animation handler, anger
        /// effect and bar are released. Pets are destroyed. The slot map is then emptied, so
        /// GetGameObjectByID returns null for every slot.
        /// </summary>
        public void Clear()
        {
            foreach (KeyValuePair<uint, GameObject> value in _dictGameObj)
            {
                GameObject go = value.Value;

                if (go != null)
                {
                    //首先，释放资源
                    FightBase fb = go.GetComponent<FightBase>();
                    if (fb != null)
                    {
                        AnimationEventHandler ae = fb.getAnimationEventHandler();
                        if (ae != null)
                        {
                            ae.dispose();
                        }
                        fb.removeAngryEffect();
                        fb.showBar(false);
                    }
                    go.SetActiveRecursively(false);
                }
            }
            _dictGameObj.Clear();
            if (_masterPetObj != null)
            {
                GameObject.Destroy(_masterPetObj);
                _masterPetObj = null;
            }
            if (_enemyPetObj != null)
            {
                GameObject.Destroy(_enemyPetObj);
                _enemyPetObj = null;
            }
        }

        public void requestBattleData()
        {
            CMD_REQUEST_ENTER_BATTLECS reqEnterBattle = new CMD_REQUEST_ENTER_BATTLECS();
            reqEnterBattle.Cmd = (ushort)CProto.BattleMsg.CMD_REQUEST_ENTER_BATTLECS;
            // The request carries a result field set to 1.
            reqEnterBattle.m_bResult = 1;
            GameOnlineManager.MainConnection.SendMsg(reqEnterBattle);
        }

        /// <summary>
        /// Returns null for a slot that has no fighter.
        /// </summary>
        public GameObject GetGameObjectByID(uint objectID)
        {
            GameObject target = null;
            if (_dictGameObj.ContainsKey(objectID))
            {
                target = _dictGameObj[objectID];
            }
            return target;
        }

        public GameObject getGameObjectByName(string name)
        {
            Debug.Log(name);
            // Transform.Find with a plain name searches only the root's direct children.
            Transform target = battleSceneRoot.Find(name);
            GameObject go = null;
            if (target != null)
            {
                go = target.gameObject;

            }
            return go;
        }

        /// <summary>
        /// Copies the names and levels of both sides into _battlePartInfo and asks the fight view
        /// to redraw if one exists. It needs fighters to be set.
        /// </summary>
        protected void showFightInfo()
        {
            Encoding srcEncode = Encoding.UTF8;
            Encoding destEncode = Encoding.Unicode;

            ArmyRankData lRankConf = ArmyRankDataManager.Instance.GetData((short)fighters.iDefendArmyRank);
            ArmyRankData rRankConf = ArmyRankDataManager.Instance.GetData((short)fighters.iAttackArmyRank);

            //显示战斗左边的名称和级别信息
            if (fighters.m_szDefenceName_arraylen > 0)
            {
                // Names arrive as UTF-8 bytes. They are converted to UTF-16 and then decoded as
                // UTF-16, which gives the same text as a direct UTF-8 decode. The whole byte
                // buffer is converted; the length field only decides whether the name is empty.
                byte[] destBytes = Encoding.Convert(srcEncode, destEncode, fighters.m_szDefenceName);
                //****支持多语言***//
                _battlePartInfo.LeftPartName = Encoding.GetEncoding("unicode").GetString(destBytes);
            }
            else
            {
                _battlePartInfo.LeftPartName = string.Empty;
            }
            //显示战斗右边的名称和级别
            if (fighters.m_szAttackName_arraylen > 0)
            {
                byte[] destBytes = Encoding.Convert(srcEncode, destEncode, fighters.m_szAttackName);
                //****支持多语言***//
                _battlePartInfo.RightPartName = Encoding.GetEncoding("unicode").GetString(destBytes);
            }
            else
            {
                _battlePartInfo.RightPartName = string.Empty;
            }

            _battlePartInfo.LeftPartLevel = fighters.m_cDefendLevel;
            _battlePartInfo.RightPartLevel = fighters.m_cAttackLevel;

            //刷新界面
            if (null != FightView.Instance)
            {
                FightView.Instance.RefreshBattleInfo();
            }
        }

        /// <summary>
        /// 实例化双方的战斗武将
        /// </summary>
        protected void addFightertoBattle()
        {
            // Plays the battle music, shows the side info, then walks the fighter list. A
            // fighter's position in that list is its slot index. For each monster or player it
            // creates the character, loads its active and passive skill effects so they are ready,
            // attaches FightBase, places it and creates its pet.
            AudioManager.Instance.PlayMusic("M7", 0, 1, 1);
            //显示战斗的一些基本信息
            showFightInfo();

            GameObject tBattle = null;
            SkillDataManager skillMgr = Module<SkillDataManager>.Instance;
            // Loads the full-anger effect once, before any fighter needs it.
            Module<BattleModule>.Instance.addEffect("Prefabs/Effect/buff/power_max");
            //遍历所有参战武将
            for (uint i = 0; i < fighters.astMemberList_arraylen; i++)
            {
                FightObject fightObj = fighters.astMemberList[i];

                //判断添加目标类型
                if (fightObj.bType == (byte)FightObjType.FIGHTOBJ_TYPE_MONSTER)
                {
                    Debug.Log("monster pos is " + i);
                    //创建怪物
                    tBattle = Module<CharacterManager>.Instance.CreateMonster((short)fightObj.monster.wBaseID, null);
                    GameObject appearance = tBattle.transform.Find("Appearance").gameObject;
                    appearance.animation.CrossFade("ready");

                    Monster monster = tBattle.GetComponent(typeof(Monster)) as Monster;
                    Data.MonsterData monsterData = monster.Data;

                    Data.SkillData skillData;
                    skillData = skillMgr.GetSkillData(monsterData.attackID);//主动技资源
                    Module<BattleModule>.Instance.addEffect(skillData.hostEffect);
                    Module<BattleModule>.Instance.addEffect(skillData.targetEffect);

                    skillData = skillMgr.GetSkillData(monsterData.skillID);//怪物被动技资源
                    Module<BattleModule>.Instance.addEffect(skillData.hostEffect);
                    Module<BattleModule>.Instance.addEffect(skillData.targetEffect);
                }
                else if (fightObj.bType == (byte)FightObjType.FIGHTOBJ_TYPE_PLAYER
                        || fightObj.bType == (byte)FightObjType.FIGHTOBJ_TYPE_PLAYEREX)
                {
                    tBattle = Module<CharacterManager>.Instance.CreatePlayer(fightObj.player.simpleRoleBase, false, false);

                    //等玩家创建结束后才能取到子组件
                    GameObject appearance = tBattle.transform.Find("Appearance").gameObject;
                    appearance.animation.CrossFade("ready");

                    SimplePlayer player = tBattle.GetComponent<SimplePlayer>();
                    Data.RoleBaseParam roleBaseInfo = player.RoleBaseInfo;
                    Data.SkillData skillData;
                    skillData = skillMgr.GetSkillData(roleBaseInfo.attackID);//主动技资源
                    Module<BattleModule>.Instance.addEffect(skillData.hostEffect);
                    Module<BattleModule>.Instance.addEffect(skillData.targetEffect);

                    skillData = skillMgr.GetSkillData(roleBaseInfo.skillID);//被动技资源
                    Module<BattleModule>.Instance.addEffect(skillData.hostEffect);
                    Module<BattleModule>.Instance.addEffect(skillData.targetEffect);

                }
                if (null != tBattle && tBattle.GetComponent<FightBase>() == null)
                {
                    tBattle.AddComponent<FightBase>();
                    FightBase fightBase = tBattle.GetComponent<FightBase>();
                    // initFightBattle places the fighter and adds it to _dictGameObj before
                    // initData runs. Only objects without a FightBase get here, so an object that
                    // already has one is neither placed nor added.
                    initFightBattle(tBattle, i);

                    fightBase.initData(fightObj, (byte)i);

                    // Only FIGHTOBJ_TYPE_PLAYER fighters get a pet; PLAYEREX fighters do not.
                    if (fightObj.bType == (byte)FightObjType.FIGHTOBJ_TYPE_PLAYER)
                    {
                        CreatePet(tBattle, i);
                    }
                }
                
            }
        }

        //收到战斗消息（战斗双方的成员)
        public void OnAddFighterInBattle(ref byte[] data, int msgLen)
        {
            // A new message replaces the whole fighter list. Update uses it only if the fight has
            // not started yet.
            fighters = new CMD_FIGHT_MEMBERSC();
            fighters.Decode(ref data, 0, msgLen);
            SpyBehavior.PostBehavior("ReceivedFighters", string.Empty, string.Empty);
            // The HP display mode comes from the server message.
            Module<BattleModule>.Instance.HpShowType = fighters.bHpShowType;
        }
        /// <summary>
        /// 根据玩家的阵营设置玩家的位置和血条的位置
        /// </summary>
        /// <param name="fighter">战斗单位</param>
        /// <param name="idx">位置索引</param>
        public void initFightBattle(GameObject fighter, uint idx)
        {
            // Gives the shadow the root's world position, then parents the fighter under the root.
            // The fighter takes the local position of the root child named after its slot, so slot
            // 3 takes the position of child "3". That child must exist for every slot used,
            // because target is not checked. Scale is reset to 1.
            GameObject appearance = fighter.transform.Find("Appearance").gameObject;
            if (appearance != null)
            {
                WidgetShadow shadow = appearance.GetComponentInChildren<WidgetShadow>();
                if (shadow != null)
                    shadow.vOffset = (_battleSceneRoot).transform.position;
            }
            fighter.transform.parent = _battleSceneRoot;

            Transform target = _battleSceneRoot.Find(idx.ToString());
            Vector3 v = target.localPosition;
            fighter.transform.localPosition = v;
            fighter.transform.localScale = Vector3.one;

            // Replaces any earlier fighter at the same slot.
            _dictGameObj[idx] = fighter;
            //设置layer，相机还有天气系统要用到
            fighter.transform.gameObject.SetLayer(LayerMask.NameToLayer("Role"));
        }


        /// <summary>
        /// 更新血量跟怒气 状态不变
        /// </summary>
        /// <param name="pos"></param>
        public void ResetFighter(uint pos)
        {
            // The slot must hold a fighter; a missing one makes target null.
            GameObject target = Module<BattleModule>.Instance.PlayerMgr.GetGameObjectByID(pos);
            FightBase fightBase = target.GetComponent<FightBase>();
            if (fightBase != null)
            {
                fightBase.ResetFighter();
            }
        }


        bool fightOver = false;
        /// <summary>
        /// Runs its body once; nothing in this class clears fightOver. If m_bResult &gt; 0,
        /// fighters in slots 0 to 8 are reactivated and get a Winner component. Otherwise slots 9
        /// and up do. For example, with result 1 the fighter in slot 4 gets Winner and the one in
        /// slot 12 does not. The winning side's pet is shown again too.
        /// </summary>
        public void FightOver()
        {
            if (fightOver == false)
            {
                CMD_FIGHT_FINSC result = Module<BattleModule>.Instance.ResultManager.Result;
                foreach (KeyValuePair<uint, GameObject> value in _dictGameObj)
                {
                    if( result.m_bResult > 0 )
                    {
                        if (value.Key < 9)
                        {
                            GameObject go = value.Value;
                            go.SetActiveRecursively(true);
                            go.AddComponent("Winner");
                            if (_masterPetObj != null)
                            {
                                _masterPetObj.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        if (value.Key >= 9)
                        {
                            GameObject go = value.Value;
                            go.SetActiveRecursively(true);
                            go.AddComponent("Winner");
                            if (_enemyPetObj != null)
                            {
                                _enemyPetObj.SetActive(true);
                            }
                        }
                    }
                }
                fightOver = true;
            }
        }

        /// <summary>
        /// Returns null when the object has no FightBase.
        /// </summary>
        public Data.FightParam getFightParambyObject(GameObject fighter)
        {
            Data.FightParam fp = null;
            FightBase fb = fighter.GetComponent<FightBase>();
            if (fb != null)
            {
                fp = fb.getFightParam();
            }
            return fp;
        }

        public Data.FightParam getFightParambyID(short fightParamID)
        {
            return Module<FightParamMgr>.Instance.GetFightParam(fightParamID);
        }

        public void setBlockEffect(ref DefenderParam dParam)
        {
            // The defender must have a FightBase; otherwise fp is null when its fields are read.
            Data.FightParam fp = getFightParambyObject(dParam.Defender);
            dParam.effectName = fp.blockEffect;
            dParam.EffectAnim = fp.blockEffectAnim;
            dParam.bindPoint = fp.blockBindPoint;
        }

        public void setHurtEffectParam(ref DefenderParam dParam)
        {
            // Without a FightBase, dParam is left unchanged.
            FightBase fb = dParam.Defender.GetComponent<FightBase>();
            if (fb != null)
            {
                Data.FightParam fp = fb.getFightParam();
                dParam.effectName = fp.hurtEffect;
                dParam.EffectAnim = fp.hurtEffectAnim;
                dParam.bindPoint = fp.hurtBindPoint;
            }
        }

        /// <summary>
        /// The slot must hold a fighter; GetGameObjectByID returns null for an empty slot.
        /// </summary>
        public void setAngerbyID(uint pos, uint dwAnger)
        {
            GameObject go = GetGameObjectByID(pos);
            FightBase fb = go.GetComponent<FightBase>();
            if (fb != null)
            {
                fb.setAngryValue(dwAnger);
            }
        }

        public void updateBar(GameObject go)
        {
            FightBase fb = go.GetComponent<FightBase>();
            if (fb != null)
            {
                fb.updateBar();
            }
        }

        public void showBar(GameObject go, bool bShow)
        {
            FightBase fb = go.GetComponent<FightBase>();
            if (fb != null)
            {
                fb.showBar(bShow);
            }
        }


        /// <summary>
        /// Called when a drama ends. It first destroys every child under StageRoot. It then reads
        /// the stored waitPostDrama value without going through the setter. If false, it clears the
        /// module's drama wait, shows the fight UI and spawns fighters. If true, it disposes the
        /// battle module and pops the game state, unless the battle report message is still
        /// awaited.
        /// </summary>
        private void postOperaHandle()
        {
            Debug.Log("drama play is over");
            Transform stageRoot = battleSceneRoot.FindChild("StageRoot");
            foreach (Transform stage in stageRoot)
            {
                GameObject go = stage.gameObject;
                GameObject.Destroy(go);
            }

            if (waitPostDrama == false)
            {
                Module<BattleModule>.Instance.waitDrama = false;
                MainUI.Instance.ShowUIBlock("FightUI", true);
                MainUI.Instance.ButtonController.ShowButtons(false);
                addFightertoBattle();
            }
            else
            {
                Module<BattleModule>.Instance.Dispose();
                if (!UIMsgCenter.IsWaitForNetMsg((int)CProto.BattleMsg.CMD_GETBATTLEREPORTSC))
                {
                    StateManager.Instance.PopState();
                }
            }
        }

        /// <summary>
        /// Clears both notification flags on every fighter's animation handler. Every object in the
        /// map needs a FightBase with a handler.
        /// </summary>
        public void resetAnimationEventHandler()
        {
            foreach (KeyValuePair<uint, GameObject> value in _dictGameObj)
            {
                GameObject go = value.Value;
                FightBase fb = go.GetComponent<FightBase>();
                AnimationEventHandler ae = fb.getAnimationEventHandler();
                ae.IsNotified = false;
                ae.IsAttacked = false;
            }
        }

        /// <summary>
        /// Created on first show and reused. Unity's overloaded == treats a destroyed object as
        /// null, so showing again after a hide creates a new one.
        /// </summary>
        GameObject formation;
        public void showFormation(bool bShow)
        {
            if (_battleSceneRoot != null)
            {
                // The formation effect is attached under the root child named "4", which is
                // activated for the show and deactivated on hide.
                Transform target = _battleSceneRoot.Find((4).ToString());
                if (bShow)
                {
                    if (formation == null)
                    {
                        formation = GameObject.Instantiate(ResourceMgr.Load("Prefabs/Effect/scene/jiugongge")) as GameObject;
                    }
                    if (formation != null)
                    {
                        target.gameObject.SetActive(true);
                        formation.SetActive(true);
                        formation.transform.parent = target;
                        formation.transform.localPosition = new Vector3(0, 0, 0);
                        formation.transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                }
                else
                {
                    if (formation != null)
                    {
                        ShowFormation sf = formation.GetComponent<ShowFormation>();
                        if (sf != null)
                        {
                            // Rewinds the effect before it is destroyed.
                            sf.Rewind();
                        }
                        GameObject.Destroy(formation);
                        target.gameObject.SetActive(false);
                    }
                }
            }
        }

        public void changeGameObjectLayer(GameObject go,string layer)
        {
            if (go != null)
            {
                go.layer = LayerMask.NameToLayer(layer);
                // GetComponentsInChildren with true includes inactive children and the object
                // itself, so the whole hierarchy, root included, ends up on the layer.
                Transform[] transforms = go.transform.GetComponentsInChildren<Transform>(true);
                foreach (Transform t in transforms)
                {
                    t.gameObject.layer = LayerMask.NameToLayer(layer);
                }
            }
        }

        /// <summary>
        /// Puts every fighter back on the Role layer that initFightBattle first gave it.
        /// </summary>
        public void resetAllLayer()
        {
            foreach (KeyValuePair<uint, GameObject> value in _dictGameObj)
            {
                GameObject go = value.Value;
                if (go != null)
                {
                    changeGameObjectLayer(go, "Role");
                }
            }
        }

        public void Update()
        {
            // Starts only once, and only after the fighter list has arrived and no CG is playing.
            // A drama ID above 0 means the drama plays first and postOperaHandle spawns the
            // fighters afterwards; ID 0 means they spawn now. The loading fade-in runs in both
            // cases.
            if (startFight == false && CGController.Instance == null && fighters != null)
            {
                startFight = true;
                if( fighters.m_wDramaID > 0)
                {
                    Module<BattleModule>.Instance.waitDrama = true;
                    Module<OperaModule.OperaModule>.Instance.operaMgr.loadDrama((short)fighters.m_wDramaID);
                    Module<OperaModule.OperaModule>.Instance.operaMgr.showDrama();
                }
                else
                {
                    addFightertoBattle();
                }
                SceneLoading.Instance.RealFadein();
            }
        }

        /// <summary>
        /// 创建出战宝宝
        /// </summary>
        /// <param name="fighter"></param>
        /// <param name="idx"></param>
        private void CreatePet(GameObject fighter, uint idx)
        {
            SimplePlayer player = fighter.GetComponent<SimplePlayer>();
            if (player != null)
            {
                SimpleRoleBase roleInfo = player.RoleDynamicInfo;
                // A pet base ID of 0 means the player has no pet.
                if( roleInfo != null && roleInfo.m_petRoleBase != null && roleInfo.m_petRoleBase.m_dwBaseID != 0)
                {
                    GameObject pet = Module<MiracleModule.MiracleMgr>.Instance.PetMgr.CreatePet(roleInfo.m_petRoleBase, fighter, false);
                    if (pet != null)
                    {
                        // The pet takes the owner's layer and facing and is placed directly under
                        // the battle root. Its bars are hidden and it is set to its battle action.
                        pet.SetLayer(fighter.layer);
                        Transform petTran = pet.transform;
                        petTran.parent = _battleSceneRoot;
                        petTran.forward = fighter.transform.forward;
                        Pet petComponent = pet.GetComponent<Pet>();
                        if( petComponent != null )
                        {
                            petComponent.showAllBar(false);
                            petComponent.DoBattleAction();
                        }
                        // A slot below 9 makes it the master-side pet; any other slot makes it the
                        // enemy-side pet.
                        if (idx < MAX_FIGHT_PARTNER)
                        {
                            if (_masterPetObj != null)
                            {
                                GameObject.Destroy(_masterPetObj);
                            }
                            _masterPetObj = pet;
                            InitMasterPetPositon();
                        }
                        else
                        {
                            if (_enemyPetObj != null)
                            {
                                GameObject.Destroy(_enemyPetObj);
                            }
                            _enemyPetObj = pet;
                            InitEnemyPetPosition();
                        }
                    }
                }
            }
        }

        public void ShowMasterPet(bool show)
        {
            if (_masterPetObj != null)
            {
                _masterPetObj.GetComponent<Pet>().ShowPet(show);
            }
        }

        public void ShowEnemyPet(bool show)
        {
            if (_enemyPetObj != null)
            {
                _enemyPetObj.GetComponent<Pet>().ShowPet(show);
            }
        }

        /// <summary>
        /// The pet sits at an offset from the first master-side player, in the root's local space.
        /// For example, a player at (2, 0, 3) puts the pet at (1.25, 0.6, 2).
        /// </summary>
        private void InitMasterPetPositon()
        {
            if (_masterPetObj != null)
            {
                GameObject master = GetMasterPlayerObject();
                if (master != null)
                {
                    Vector3 postion = master.transform.localPosition;
                    _masterPetObj.transform.localPosition = postion + new Vector3(-0.75f, 0.6f, -1.0f);
                }
            }
        }

        /// <summary>
        /// Enemy-side counterpart, with an offset of (0, 0.6, -1).
        /// </summary>
        private void InitEnemyPetPosition()
        {
            if (_enemyPetObj != null)
            {
                GameObject enemy = GetEnemyPlayerObject();
                if (enemy != null)
                {
                    Vector3 postion = enemy.transform.localPosition;
                    _enemyPetObj.transform.localPosition = postion + new Vector3(0.0f, 0.6f, -1.0f);
                }
            }
        }

        /// <summary>
        /// Returns the first PLAYER-type fighter in slots 0 to 8 in dictionary order, or null if
        /// there is none. PLAYEREX fighters are not matched.
        /// </summary>
        private GameObject GetMasterPlayerObject()
        {
            foreach (KeyValuePair<uint, GameObject> value in _dictGameObj)
            {
                FightBase fightBase = value.Value.GetComponent<FightBase>();
                if (fightBase != null && fightBase.FighterType == (int)FightObjType.FIGHTOBJ_TYPE_PLAYER && fightBase.posIdx < MAX_FIGHT_PARTNER)
                {
                    return value.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search over slots 9 and up.
        /// </summary>
        private GameObject GetEnemyPlayerObject()
        {
            foreach (KeyValuePair<uint, GameObject> value in _dictGameObj)
            {
                FightBase fightBase = value.Value.GetComponent<FightBase>();
                if (fightBase != null && fightBase.FighterType == (int)FightObjType.FIGHTOBJ_TYPE_PLAYER && fightBase.posIdx >= MAX_FIGHT_PARTNER)
                {
                    return value.Value;
                }
            }
            return null;
        }
    }
}

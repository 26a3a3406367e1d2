/*
 * An opera "add" instruction that places an NPC's or the player's appearance at a named marker in
 * the battle scene. Its grammar is "add npc <id> <pos> [wait]" or "add master <pos> [wait]".
 * execute builds the appearance under the scene's StageRoot, positions it at the marker, turns it
 * toward the scene root and loops its animation. It returns _waitInput when the wait flag is 1.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Assets.Core;
using Assets.Core.Helper;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.BattleModule;
using Assets.GameLogic.GameModules;
using Assets.GameLogic.Data;
using Assets.GameLogic.GameModules.DataModule;

namespace Assets.GameLogic.GameModules.OperaModule
{
    class EnityInstruction : Instruction
    {
        private OperaManager _host;
        public enCmd cmd;
        public paramType type;
        /// <summary>
        /// NPC id, used only by the npc form.
        /// </summary>
        public int param;
        //代表了用于放置NPC的点
        public string pos;
        /// <summary>
        /// 1 makes execute return _waitInput instead of _autoContinue.
        /// </summary>
        public byte waitClick;

        public EnityInstruction()
        {

        }

        #region Instruction Members

        public ExeState execute()
        {
            String sceneName = SceneManager.Instance.CurrentLevelScene();
            if (type == paramType._npc)
            {
                addNPC();
            }
            else if (type == paramType._master)
            {
                addMaster();
            }

            ExeState state = ExeState._autoContinue;
            if (waitClick == 1)
            {
                state = ExeState._waitInput;
            }
            return state;
        }
        
        protected void addMaster()
        {
            GameObject characterMaster = Module<CharacterManager>.Instance.Master;
            Player player = characterMaster.GetComponent<Player>();
            if (player != null)
            {
                // Uses the player's appearance path, name and current wing id, with the "stand"
                // animation.
                addAppearance(player.strAppearance, player.name,"stand",player.MiracleWingId);
            }
        }

        /// <summary>
        /// Returns silently when there is no battle module, no battle scene root or no StageRoot
        /// child. The appearance is created against sceneRoot, placed at the child named pos and
        /// then reparented under StageRoot, which is activated recursively first.
        /// </summary>
        protected void addAppearance(String resPath,String name,String anim,short wingId)
        {
            BattleModule.BattleModule bm = Module<BattleModule.BattleModule>.Instance;
            if (bm != null)
            {
                Transform sceneRoot = bm.PlayerMgr.battleSceneRoot;
                if (sceneRoot == null)
                {
                    return;
                }
                Transform stageRoot = sceneRoot.FindChild("StageRoot");
                if (stageRoot == null) 
                {
                    return;
                }
                stageRoot.gameObject.SetActiveRecursively(true);
                GameObject appearance = Module<CharacterManager>.Instance.CreateCharacterAppearance(sceneRoot,resPath,false,wingId);
                Transform t = sceneRoot.Find(pos.ToString());
                Vector3 v = t.position;
                appearance.transform.position = v;
                appearance.transform.parent = stageRoot;
                // Turns the appearance to face the scene root's position.
                appearance.transform.LookAt(sceneRoot);
                appearance.name = name;
                DRAVEVANHelper.SetLayer(appearance,LayerMask.NameToLayer("Role"));
                Transform root =appearance.transform.Find("Appearance");
                if (root != null && root.animation != null) 
                {
                    root.animation[anim].wrapMode = WrapMode.Loop;
                    //单纯的设定Loop设定是无法完成的，当你第一次添加动作的时候（比如Play）
                    //，unity3d才会按照你设定的方式进行Wrap
                    if (!root.animation.isPlaying) 
                    {
                        // The clip is started only when nothing is playing yet, so an animation
                        // that is already running is not restarted.
                        DRAVEVANHelper.DoAction(root.animation, anim, true, false);
                    }
                }
            }
        }

        protected void addNPC()
        {
            short npcId = (short)param;
            NPCData data = Module<NPCDataManager>.Instance.GetNPCData(npcId);
            String tempAnim = "stand";
            // Falls back to "stand" when the NPC row has an empty anim field.
            if (data.anim != string.Empty) 
            {
                tempAnim = data.anim;
            }
            // NPCs are created with wing id 0.
            addAppearance(data.resPath,data.name,tempAnim,0);
        }

        public void initialize(OperaManager host)
        {
            _host = host;
        }

        /// <summary>
        /// A throw marks the line as invalid. The npc form needs at least 4 words and reads the
        /// wait flag only at exactly 5, while the master form needs at least 3 and reads it only at
        /// exactly 4. For example, "add npc 1001 p1 1" gives param 1001, pos "p1" and waitClick 1.
        /// </summary>
        public void parse(ref string[] order)
        {
            if (order[0].ToLower() != "add")
            {
                throw new GameException("This is not add instruction");
            }
            cmd = enCmd._add;
            if (order[1].ToLower() == "npc")
            {
                type = paramType._npc;
                if (order.GetLength(0) < 4)
                {
                    throw new GameException("The entity instruction can't have less 4 word.");
                }
                // The id must consist only of digits, so signed or mixed text is rejected before
                // Convert.ToInt32.
                if (!System.Text.RegularExpressions.Regex.IsMatch(order[2], @"^\d+$"))
                {
                    throw new GameException("There is not Image ID in instruction");
                }
                param = Convert.ToInt32(order[2]);
                pos = order[3];
                waitClick = 0;
                if (order.GetLength(0) == 5)
                {
                    waitClick = Convert.ToByte(order[4]);
                }

            }
            else if (order[1].ToLower() == "master")
            {
                type = paramType._master;
                if (order.GetLength(0) < 3)
                {
                    throw new GameException("The entity instruction can't have less 4 word.");
                }
                pos = order[2];
                waitClick = 0;
                if (order.GetLength(0) == 4)
                {
                    waitClick = Convert.ToByte(order[3]);
                }
            }
            else
            {
                throw new GameException("This is not show Image instruction");
            }                 
        }

        public void update()
        {
        }

        #endregion
    }
}

/*
 * Tracks the player's current miracle pet: its config row, star and merit values, the lucky-reset
 * countdown and the GameObject spawned for it in the scene. Server replies drive the state.
 * OnMiracleInfo replaces all of it and respawns the pet when its id changes, while the strengthen,
 * upgrade and rename handlers apply result codes, show notices and raise the change event.
 * Requests go out through MiracleMgr, and a byte flag blocks a second strengthen or upgrade until
 * the matching reply clears it. Listeners get a Pre reason before a result is applied and a second
 * reason after it.
 */
using System;
using CProto;
using Assets.Core;
using Assets.Core.DataManager;
using Assets.Core.Network;
using Assets.Core.Helper;
using Assets.GameLogic.Data;
using Assets.GameLogic.GameModules.CharacterModule;

namespace Assets.GameLogic.GameModules.MiracleModule
{
    /// <summary>
    /// 宠物管理器
    /// </summary>
    public class MiraclePetMgr : MiracleSubSystemInterface
    {
        /// <summary>
        /// Config table loaded once in the constructor from the "Data/MiraclePetData" resource.
        /// GetMiraclePetData, GetMiraclePetCount and GetAppearancePath all read from it.
        /// </summary>
        DataManager<MiraclePetData> _PetDataMgr = new DataManager<MiraclePetData>();
        
        int _PetStar;
        int _PetMerit;
        MiraclePetData _PetData;
        /// <summary>
        /// The realtimeSinceStartup value at the moment the last info message arrived. It pairs
        /// with _luckyResetTime to work out the countdown locally.
        /// </summary>
        float _refreshTime;
        /// <summary>
        /// Server countdown taken from the last info message. It is added to realtimeSinceStartup,
        /// so it is treated as seconds, and 0 means no countdown.
        /// </summary>
        float _luckyResetTime;
        /// <summary>
        /// Nonzero while a strengthen request is waiting for its reply. It holds the curr byte
        /// passed to StrengthenPet, and the value 1 makes the reply handler show the extra
        /// strengthenGoldNum notice.
        /// </summary>
        byte _strengthenState;
        byte _upgradeState;
        /// <summary>
        /// Backing field for CurrentPetObject. Both UpdatePet and the property setter replace it.
        /// </summary>
        UnityEngine.GameObject _petObj;

        public MiraclePetMgr()
        {
            _PetDataMgr.Load("Data/MiraclePetData");
        }

        private event MiracleMgr.MiracleChange _changeEvent;

        public CProto.PetRoleBase PetInfo
        {
            get;
            private set;
        }

        public UnityEngine.GameObject CurrentPetObject
        {
            get
            {
                return _petObj;
            }
            // Setting the property destroys whatever object was held before, so the manager holds
            // at most one pet object at a time, and assigning null clears it.
            set
            {
                if (_petObj != null)
                    UnityEngine.Object.Destroy(_petObj);
                _petObj = value;
            }
        }

        public Pet CurrentPet
        {
            get
            {
                // The object is activated only for the GetComponent call, and its earlier active
                // flag is restored right after, so its visibility is the same when the getter
                // returns.
                if(_petObj != null)
                {
                    bool state = _petObj.activeSelf;
                    _petObj.SetActive(true);
                    Pet pet = _petObj.GetComponent<Pet>();
                    _petObj.SetActive(state);
                    return pet;
                }
                return null;
            }
        }

        public string PetName
        {
            get
            {
                Pet pet = CurrentPet;
                if (pet != null)
                    return pet.Name;
                return null;
            }
        }

        public int PetId
        {
            get
            {
                if (_PetData != null)
                    return _PetData.ID;
                return 0;
            }
        }

        public int CurrentPetStar
        {
            get { return _PetStar; }
        }

        public int CurrentPetMerit
        {
            get { return _PetMerit; }
        }

        public MiraclePetData PetData
        {
            get { return _PetData; }
        }

        /// <summary>
        /// Seconds left, worked out as arrival time plus server countdown minus now. For example,
        /// info arriving at 100s with a reset of 3600 gives 3600 at 100s and 3500 at 200s. It
        /// returns 0 when there is no countdown, and it goes negative once the time has passed.
        /// </summary>
        public int TimeToResetLucky
        {
            get
            {
                if (_luckyResetTime == 0f)
                    return 0;
                return (int)((_refreshTime + _luckyResetTime) - UnityEngine.Time.realtimeSinceStartup);
            }
        }

        public bool IsRenamed { get; private set; }

        public void RegisterEvent(MiracleMgr.MiracleChange handler)
        {
            _changeEvent += handler;
        }

        public void UnregisterEvent(MiracleMgr.MiracleChange handler)
        {
            _changeEvent -= handler;
        }

        /// <summary>
        /// Does nothing when there is no pet or a request is still pending. curr becomes the
        /// pending state, so a curr of 0 sends the request without locking out a second one.
        /// </summary>
        public void StrengthenPet(byte curr)
        {
            if (_PetData != null && !PetStrengthening)
            {
                Module<MiracleMgr>.Instance.StrengthenWing(CProto.CONSTANT.Version, curr, (byte)PetId, (byte)CurrentPetStar);
                _strengthenState = curr;
            }
        }

        /// <summary>
        /// Same guard and locking as StrengthenPet, but it sends the current merit instead of the
        /// star and uses _upgradeState.
        /// </summary>
        public void UpgradePet(byte curr)
        {
            if (_PetData != null && !PetUpgrading)
            {
                Module<MiracleMgr>.Instance.UpgradeWing(CProto.CONSTANT.Version, curr, (byte)PetId, (byte)CurrentPetMerit);
                _upgradeState = curr;
            }
        }

        /// <summary>
        /// Unlike strengthen and upgrade, renaming has no pending flag, so repeated calls each send
        /// a request while a pet is known.
        /// </summary>
        public void RenamePet(CProto.CONSTANT curr, string petName)
        {
            if (_PetData != null)
            {
                Module<MiracleMgr>.Instance.RenamePet(CProto.CONSTANT.Version, (byte)curr, (byte)PetId, petName);
            }
        }

        private bool PetStrengthening
        {
            get { return _strengthenState != 0; }
        }

        private bool PetUpgrading
        {
            get { return _upgradeState != 0; }
        }

        /// <summary>
        /// The pet id, star and merit come from the m_bWingID, m_bWingStar and m_wWingMerit fields.
        /// All fields are stored first because UpdatePet reads PetId and PetInfo. The live Pet then
        /// gets the new PetInfo, and listeners are notified last.
        /// </summary>
        public void OnMiracleInfo(CMD_MIRACLE_INFOSC proto)
        {
            PetInfo = proto.m_petRoleBase;

            _PetStar = proto.m_bWingStar;
            _PetMerit = proto.m_wWingMerit;
            // Cleared before the lookup, so an id of 0 leaves no pet and PetId returns 0.
            _PetData = null;
            if (proto.m_bWingID != 0)
                _PetData = GetMiraclePetData(proto.m_bWingID);

            IsRenamed = proto.m_petRoleBase.m_bIsRenamed != 0 ? true : false;
            //刷新幸运时间
            _refreshTime = UnityEngine.Time.realtimeSinceStartup;
            _luckyResetTime = proto.m_dwLuckyReset;

            //幻化宠物
            UpdatePet();
            //实时更新宠物属性
            if (CurrentPet != null)
                CurrentPet.DynInfo = PetInfo;

            if (_changeEvent != null)
                _changeEvent(MiracleChangeReason.Info);
        }

        /// <summary>
        /// A reply for a different id changes no state and shows no notice, but the pending flag is
        /// still cleared at the end so a new request can be sent.
        /// </summary>
        public void OnStrengthenMsg(CMD_MIRACLE_WING_STRENGTHENSC proto)
        {
            if (proto.m_bWingID == (byte)PetId)
            {
                if (_changeEvent != null)
                    _changeEvent(MiracleChangeReason.PreStrengthen);

                // Success and Lucky both take the server's new star value. The Need* results only
                // show a shortage notice and keep the old star.
                if (proto.m_bResult == (byte)Result.Success)
                {
                    UIMsgCenter.Notify(Localization.GetString("miracle_pet_strengthen_succ"));
                    _PetStar = proto.m_bWingStar;
                }
                else if (proto.m_bResult == (byte)Result.Lucky)
                {
                    UIMsgCenter.Notify(Localization.GetString("miracle_pet_strengthen_lucky"));
                    _PetStar = proto.m_bWingStar;
                }
                else if (proto.m_bResult == (byte)Result.NeedCrystal)
                {
                    UIMsgCenter.Notify(Localization.GetString("generic_lack_crystal_confirm"));
                }
                else if (proto.m_bResult == (byte)Result.NeedGold)
                {
                    UIMsgCenter.Notify(Localization.GetString("generic_lack_gold_confirm"));
                }
                else if (proto.m_bResult == (byte)Result.NeedItem)
                {
                    UIMsgCenter.Notify(Localization.GetString("generic_lack_item_confirm"));
                }

                // A pending state of 1, set by StrengthenPet's curr, adds a second notice
                // formatted with the row's strengthenGoldNum.
                if (_strengthenState == 1)
                {
                    UIMsgCenter.Notify(string.Format(Localization.GetString("miracle_pet_strengthen_bycrystal"), _PetData.strengthenGoldNum));
                }

                if (_changeEvent != null)
                    _changeEvent(MiracleChangeReason.Strengthen);
            }
            _strengthenState = 0;
        }

        public void OnUpgradeMsg(CMD_MIRACLE_WING_UPGRADESC proto)
        {
            if (proto.m_bWingID == (byte)PetId)
            {
                if (_changeEvent != null)
                    _changeEvent(MiracleChangeReason.PreUpgrade);

                // The gain is computed before _PetMerit is overwritten, so moving from 120 to 150
                // shows 30 in the success notice. Other results leave merit unchanged.
                int merit = proto.m_wWingMerit - _PetMerit;
                if (proto.m_bResult == (byte)Result.UpgradeSuccess)
                {
                    UIMsgCenter.Notify(string.Format(Localization.GetString("miracle_pet_upgrade_succ"), merit));
                    _PetMerit = proto.m_wWingMerit;
                }
                else if (proto.m_bResult == (byte)Result.NeedCrystal)
                {
                    UIMsgCenter.Notify(Localization.GetString("generic_lack_crystal_confirm"));
                }
                else if (proto.m_bResult == (byte)Result.NeedGold)
                {
                    UIMsgCenter.Notify(Localization.GetString("generic_lack_gold_confirm"));
                }
                else if (proto.m_bResult == (byte)Result.NeedItem)
                {
                    UIMsgCenter.Notify(Localization.GetString("generic_lack_item_confirm"));
                }

                // As in the strengthen handler, a pending state of 1 adds a notice formatted with
                // upgradeGoldNum.
                if (_upgradeState == 1)
                {
                    UIMsgCenter.Notify(string.Format(Localization.GetString("miracle_pet_upgrade_bycrystal"), _PetData.upgradeGoldNum));
                }

                if (_changeEvent != null)
                    _changeEvent(MiracleChangeReason.Upgrade);
            }
            _upgradeState = 0;
        }

        /// <summary>
        /// NeedBuyItem looks up the pet row's renameItem in the pack data and opens MiracleView's
        /// purchase prompt. BadWord shows a warning. SameName and any other result leave state as
        /// it is, and IsRenamed is refreshed only by OnMiracleInfo.
        /// </summary>
        public void OnRenameMsg(CMD_MIRACLE_PET_RENAMESC proto)
        {
           if (proto.m_bResult == (byte)Result.NeedBuyItem)
            {
                ItemData item = Module<PackModule.PackObjManager>.Instance.GetItemData((short)_PetData.renameItem);
                // The item name is wrapped in the colour prefix built from its quality and the
                // "[-]" suffix before it is put into the localized prompt.
                string itemText = DRAVEVANHelper.ColorConvertCSS(GameDefines.QualityTextColor(item.quality)) + item.name + "[-]";
                string tip = string.Format(Localization.GetString("miracle_pet_namebuy"), itemText);
                MiracleView.instance.petrenamebuy.SetActive(true);
                MiracleView.instance.petrenamebuylabel.text = tip;
            }
            else if (proto.m_bResult == (byte)Result.BadWord)
            {
                UIMsgCenter.Warning(Localization.GetString("miracle_rename_badword"));
            }
            else if (proto.m_bResult == (byte)Result.SameName)
            {
            }
        }

        public MiraclePetData GetMiraclePetData(short id)
        {
            return _PetDataMgr.GetData(id) as MiraclePetData;
        }

        public int GetMiraclePetCount()
        {
            return _PetDataMgr.GetDataCount();
        }

        /// <summary>
        /// Returns the prefab name stored in the config row for id.
        /// </summary>
        public string GetAppearancePath(short id)
        {
            return GetMiraclePetData(id).prefabName;
        }

        /// <summary>
        /// There are three cases. An existing object whose Pet.BaseID differs from PetId is swapped
        /// for a fresh pet that keeps its parent, position, facing and follow target. When there is
        /// no object and PetId is nonzero, a new pet is created. Otherwise nothing changes.
        /// </summary>
        private void UpdatePet()
        {
            UnityEngine.GameObject obj = this.CurrentPetObject;
            if (obj != null)
            {
                Pet pet = obj.GetComponent<Pet>();
                if (pet.BaseID != PetId)
                {
                    //替换新宠物
                    UnityEngine.GameObject master = Assets.Core.Module<CharacterManager>.Instance.Master;
                    UnityEngine.GameObject petProxy = CreatePet(PetInfo, master, false);
                    if (petProxy != null)
                    {
                        // The replacement picks up following only when the old pet was following,
                        // and it uses the same 2f and 0.6f arguments that CreatePetInDungeon gives
                        // its controller.
                        if(pet.Following)
                        {
                            petProxy.GetComponent<Pet>().Follow(pet.Target, 2f, 0.6f);
                        }
                        UnityEngine.Transform tran = petProxy.transform;
                        UnityEngine.Transform tranOri = obj.transform;
                        tran.parent = tranOri.parent;
                        tran.position = tranOri.position;
                        tran.forward = tranOri.forward;
                        // The setter destroys the old object before storing the replacement.
                        CurrentPetObject = petProxy;       

                        UnityEngine.Object.Destroy(obj);
                    }
                }
            }
            else if (this._petObj == null && PetId != 0)
            {
                //幻化新宠物
                UnityEngine.GameObject master = Assets.Core.Module<CharacterManager>.Instance.Master;
                // The new pet is created from PetInfo for the master and then immediately has
                // RemoveFromScene called on it.
                this.CurrentPetObject = CreatePet(PetInfo, master, false);
                if (this.CurrentPet != null)
                    this.CurrentPet.RemoveFromScene();
            }
        }

        /// <summary>
        /// Returns null when petInfo is null, its base id is 0, or master is null. Otherwise
        /// CharacterManager builds the pet, and any child named "Shadow", searched recursively
        /// including inactive children, is destroyed.
        /// </summary>
        public UnityEngine.GameObject CreatePet(PetRoleBase petInfo, UnityEngine.GameObject master, bool invisible = false)
        {
            UnityEngine.GameObject petProxy = null;
            if (petInfo != null && petInfo.m_dwBaseID != 0 && master != null)
            {
                petProxy = Module<CharacterManager>.Instance.CreatePet(petInfo, master, invisible);
                if(petProxy != null)
                {
                    UnityEngine.Transform shadow = DRAVEVANHelper.GetChildRecursivelyIncludeInActive(petProxy, "Shadow");
                    if (shadow != null)
                        UnityEngine.Object.Destroy(shadow.gameObject);
                }
            }
            return petProxy;
        }

        /// <summary>
        /// Builds a standalone pet that follows target. It is parented beside target on target's
        /// layer and gets a CharacterController and a MotionControl with no gravity, using "ready"
        /// for both its stop and move states. A CheckerPetController is initialised on target's
        /// transform with 2f and 0.6f.
        /// </summary>
        public UnityEngine.GameObject CreatePetInDungeon(PetRoleBase petInfo, UnityEngine.GameObject target)
        {
            UnityEngine.GameObject pet = null;
            if (petInfo.m_dwBaseID != 0)
            {
                pet = CreatePet(petInfo, target);
                if (pet != null)
                {
                    pet.transform.parent = target.transform.parent;
                    DRAVEVANHelper.SetLayer(pet, target.layer);
                    pet.AddComponent<UnityEngine.CharacterController>();
                    MotionControl motion = pet.AddComponent<MotionControl>();
                    motion.gravity = 0f;
                    motion.stop = "ready";
                    motion.move = "ready";
                    pet.AddComponent<CheckerPetController>().Init(target.transform, 2f, 0.6f);
       
                }
            }
            return pet;
        }
    }
}

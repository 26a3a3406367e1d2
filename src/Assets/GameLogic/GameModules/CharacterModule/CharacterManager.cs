using System;
using UnityEngine;
using CProto;
using Assets.Core;
using Assets.Core.DataManager;
using Assets.Core.Helper;
using Assets.GameLogic.Data;
using Assets.GameLogic.GameModules.MiracleModule;

namespace Assets.GameLogic.GameModules.CharacterModule
{
    /// <summary>Holds the account's master player and makes the characters shown in scenes.</summary>
    public class CharacterManager : IDisposable
    {
        private Player _master = new GameObject("MasterPlayer").AddComponent<Player>();

        private DataManager<MiracleWingData> _wingData = new DataManager<MiracleWingData>();

        private CharacterManager()
        {
            Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_ROLE_ATT_CHANGESC, OnAttChange);
            UnityEngine.Object.DontDestroyOnLoad(_master);
            _wingData.Load("Data/MiracleWingData");
            _master.strAppearance = "Prefabs/MasterPlayer";
            CreatePureAppearance(_master.transform, _master.strAppearance, false, 0).name = "Appearance";
        }

        /// <summary>The sprite of a role's head icon.</summary>
        public static string GetCharacterIcon(int iconID)
        {
            return "role" + iconID.ToString("D4");
        }

        /// <summary>Whether the master may train (practise with) a hero.</summary>
        public bool EnablePractics = true;

        public GameObject Master
        {
            get { return _master.gameObject; }
        }

        public MiracleWingData GetMiracleWingData(short id)
        {
            return _wingData.GetData(id) as MiracleWingData;
        }

        public int GetMiracleWingCount()
        {
            return _wingData.GetDataCount();
        }

        /// <summary>Puts the model of wing id under parent.</summary>
        public void CreateMiracleWing(Transform parent, int id)
        {
            CreatePureAppearance(parent, GetMiracleWingData((short)id).prefabName, false, 0);
        }

        /// <summary>The master wears the wing that the miracle module holds.</summary>
        public void UpdateMasterMiracleWing()
        {
            Transform parent = DRAVEVANHelper.GetChildRecursively(Master, "v_chibang");
            if (parent != null)
            {
                DRAVEVANHelper.ClearChildren(parent);
                if (Module<MiracleMgr>.Instance.WingMgr.WingId != 0)
                {
                    CreateMiracleWing(parent, Module<MiracleMgr>.Instance.WingMgr.WingId);
                }
            }
        }

        /// <summary>A character: its model (child "Appearance") from the prefab at path and the wing it wears (0: none), under parent;
        /// inUI: shown on a screen (the formation) rather than on a stage.</summary>
        public GameObject CreateCharacterAppearance(Transform parent, string path, bool inUI, int wingId)
        {
            GameObject character = new GameObject("Character");
            character.transform.parent = parent;
            CreatePureAppearance(character.transform, path, inUI, 0).name = "Appearance";
            if (wingId != 0)
            {
                CreateMiracleWing(character.transform, wingId);
            }
            return character;
        }

        /// <summary>A model from the prefab at path, under parent (on its layer when layer is 0); inUI as for CreateCharacterAppearance (either is shown).</summary>
        public GameObject CreatePureAppearance(Transform parent, string path, bool inUI, int layer)
        {
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(ResourceMgr.Load(path));
            go.transform.parent = parent;
            DRAVEVANHelper.SetLayer(go, layer != 0 ? layer : parent.gameObject.layer);
            return go;
        }

        /// <summary>The pet that petInfo describes, by its master, hidden when invisible.</summary>
        public GameObject CreatePet(PetRoleBase petInfo, GameObject master, bool invisible)
        {
            MiraclePetData data = Module<MiracleMgr>.Instance.PetMgr.GetMiraclePetData((short)petInfo.m_dwBaseID);
            GameObject pet = (GameObject)UnityEngine.Object.Instantiate(ResourceMgr.Load(data.prefabName));
            Pet p = pet.AddComponent<Pet>();
            p.BaseID = data.ID;
            p.DynInfo = petInfo;
            pet.transform.position = master.transform.position;
            pet.SetActive(!invisible);
            return pet;
        }

        private DataManager<MonsterData> _monsterData;
        private DataManager<RoleBaseParam> _roleBaseData;

        /// <summary>A fighter's object: named name, holding T, with its model (blank) as child "Appearance".</summary>
        GameObject CreateFighter<T>(string name, out T c) where T : Component
        {
            GameObject go = new GameObject(name);
            c = go.AddComponent<T>();
            GameObject appearance = new GameObject("Appearance");
            appearance.AddComponent<Animation>();
            appearance.transform.parent = go.transform;
            return go;
        }

        /// <summary>A monster of kind baseId (MonsterData), under parent when one is given.</summary>
        public GameObject CreateMonster(short baseId, Transform parent)
        {
            if (_monsterData == null)
            {
                _monsterData = new DataManager<MonsterData>();
                _monsterData.Load("Data/MonsterData");
            }
            Monster monster;
            GameObject go = CreateFighter<Monster>("Monster" + baseId, out monster);
            monster.Data = _monsterData.GetData(baseId) as MonsterData;
            go.transform.parent = parent;
            return go;
        }

        /// <summary>The role that info describes, as another player (SimplePlayer) with its kind's data (RoleBaseParam).</summary>
        public GameObject CreatePlayer(SimpleRoleBase info, bool hide, bool showBar)
        {
            if (_roleBaseData == null)
            {
                _roleBaseData = new DataManager<RoleBaseParam>();
                _roleBaseData.Load("Data/RoleBaseParam");
            }
            SimplePlayer player;
            GameObject go = CreateFighter<SimplePlayer>(info.m_szName, out player);
            player.RoleDynamicInfo = info;
            player.RoleBaseInfo = _roleBaseData.GetData((short)info.m_dwBaseID) as RoleBaseParam;
            go.SetActive(!hide);
            return go;
        }

        public static CharacterManager Instance
        {
            get { return Assets.Core.Module<CharacterManager>.Instance; }
        }

        public Player MasterPlayer()
        {
            return _master;
        }

        private Vector3 _masterPos;

        /// <summary>Keeps where the master stands, for its return to the scene.</summary>
        public void RememberMasterPos()
        {
            _masterPos = _master.transform.position;
        }

        /// <summary>The master becomes the account's role as the server describes it.</summary>
        public void SetMasterRole(CProto.RoleInfo info)
        {
            _master.SetRoleInfo(info);
            _master.name = info.m_base.m_szName;
            Debug.Log("Master role: " + info.m_base.m_szName + " (" + info.m_base.m_dwRoleID + ")");
            VIPModule.VIPManager vip = Module<VIPModule.VIPManager>.Instance;
            if (vip != null)
            {
                vip.InitialInfoData();
                _master.PlayerInfoChangeEvent -= vip.RefreshVipLevel;
                _master.PlayerInfoChangeEvent += vip.RefreshVipLevel;
            }
        }

        private void OnAttChange(ref byte[] data, int msgLen)
        {
            CMD_ROLE_ATT_CHANGESC info = new CMD_ROLE_ATT_CHANGESC();
            info.Decode(ref data, 0, msgLen);
            _master.ChangeAttributes(info.m_atts);
            if (PlayerInfoChangeEvent != null)
            {
                PlayerInfoChangeEvent(_master);
            }
        }

        public event PlayerInfoChangeHandler PlayerInfoChangeEvent;

        /// <summary>Whether the master stands in the current scene.</summary>
        public bool MasterSpawned { get; set; }

        /// <summary>Takes the master out of the scene.</summary>
        public void DestroyMaster()
        {
            _master.gameObject.SetActive(false);
        }

        public void Dispose()
        {
            Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_ROLE_ATT_CHANGESC, OnAttChange);
            UnityEngine.Object.Destroy(_master.gameObject);
        }
    }
}

using System.Collections.Generic;
using CProto;
using Assets.GameLogic.GameModules.PackModule;
using UnityEngine;

namespace Assets.GameLogic.GameModules.CharacterModule
{
    public delegate void PlayerInfoChangeHandler(Player player);

    /// <summary>A role of the account: its id and its attributes (CONSTANT.LIFEATT_*) as the server sends them.</summary>
    public class Player : MonoBehaviour
    {
        public event PlayerInfoChangeHandler PlayerInfoChangeEvent;

        public SimpleRoleBase RoleDynamicInfo = new SimpleRoleBase();
        public Assets.GameLogic.Data.RoleBaseParam RoleBaseInfo = new Assets.GameLogic.Data.RoleBaseParam();
        public PackObjContainer WearContainer = new PackObjContainer(6);
        public PackObjContainer TattooContainer = new PackObjContainer(4);
        /// <summary>The miracle wing the role wears (0: none).</summary>
        public short MiracleWingId;
        /// <summary>The prefab of the role's look.</summary>
        public string strAppearance;
        private uint _roleDBID;
        private Dictionary<CONSTANT, uint> _attributes = new Dictionary<CONSTANT, uint>();

        public string Name
        {
            get { return RoleDynamicInfo.m_szName; }
        }

        public uint MaxHP()
        {
            return GetAttribute(CONSTANT.LIFEATT_HPMAX);
        }

        public uint HP()
        {
            return GetAttribute(CONSTANT.LIFEATT_HP);
        }

        public uint GetRoleDBID()
        {
            return _roleDBID;
        }

        public uint GetRoleID()
        {
            return RoleDynamicInfo.m_dwRoleID;
        }

        public uint GetAttribute(CONSTANT att)
        {
            uint value;
            return _attributes.TryGetValue(att, out value) ? value : 0;
        }

        /// <summary>Takes the role's id, what others see of it and its attributes (indexed by CONSTANT.LIFEATT_*).</summary>
        public void SetRoleInfo(RoleInfo info)
        {
            RoleDynamicInfo = info.m_base;
            _roleDBID = info.m_base.m_dwRoleID;
            for (int i = 0; i < info.m_atts_arraylen; i++)
            {
                _attributes[(CONSTANT)i] = info.m_atts[i];
            }
            if (PlayerInfoChangeEvent != null)
            {
                PlayerInfoChangeEvent(this);
            }
        }

        /// <summary>Takes the attributes that changed (CONSTANT.LIFEATT_* index and value).</summary>
        public void ChangeAttributes(RoleAtt[] atts)
        {
            foreach (RoleAtt att in atts)
            {
                _attributes[(CONSTANT)att.m_bIndex] = att.m_dwValue;
            }
            if (PlayerInfoChangeEvent != null)
            {
                PlayerInfoChangeEvent(this);
            }
        }

        public void RemoveFromScene()
        {
            gameObject.SetActive(false);
        }
    }
}

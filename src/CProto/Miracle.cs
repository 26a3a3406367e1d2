namespace CProto
{
    public static partial class MSG
    {
        public const int CMD_MIRACLE_INFOSC = 19050;
        public const int CMD_MIRACLE_WING_STRENGTHENCS = 19051, CMD_MIRACLE_WING_STRENGTHENSC = 19051;
        public const int CMD_MIRACLE_WING_UPGRADECS = 19052, CMD_MIRACLE_WING_UPGRADESC = 19052;
        public const int CMD_MIRACLE_PET_RENAMECS = 19053, CMD_MIRACLE_PET_RENAMESC = 19053;
    }

    /// <summary>The miracle pet a role has: its kind (0: none), whether it was renamed, its name.</summary>
    public class PetRoleBase : CProtoBase
    {
        public uint m_dwBaseID;
        public byte m_bIsRenamed;
        public string m_szName;
    }

    /// <summary>The role's wing (m_bType 0) or pet (m_bType 1): its grade, stars, lucky value and when that resets.</summary>
    public class CMD_MIRACLE_INFOSC : CProtoBase
    {
        public byte m_bType;
        public byte m_bWingID;
        public byte m_bWingStar;
        public ushort m_wWingMerit;
        public uint m_dwLuckyReset;
        public PetRoleBase m_petRoleBase = new PetRoleBase();
    }

    /// <summary>Strengthen the wing or pet (m_bType) of grade m_bWingID from m_bStar; m_bCurr 3 copper, 2 item, 1 crystal.</summary>
    public class CMD_MIRACLE_WING_STRENGTHENCS : CProtoBase
    {
        public byte m_bType;
        public byte m_bCurr;
        public byte m_bWingID;
        public byte m_bStar;
    }

    public class CMD_MIRACLE_WING_STRENGTHENSC : CProtoBase
    {
        public byte m_bType;
        public byte m_bResult;
        public byte m_bWingID;
        public byte m_bWingStar;
    }

    /// <summary>Upgrade the wing or pet (m_bType) of grade m_bWingID, lucky value m_wMerit; m_bCurr 2 item, 1 crystal.</summary>
    public class CMD_MIRACLE_WING_UPGRADECS : CProtoBase
    {
        public byte m_bType;
        public byte m_bCurr;
        public byte m_bWingID;
        public ushort m_wMerit;
    }

    public class CMD_MIRACLE_WING_UPGRADESC : CProtoBase
    {
        public byte m_bType;
        public byte m_bResult;
        public byte m_bWingID;
        public ushort m_wWingMerit;
    }

    public class CMD_MIRACLE_PET_RENAMECS : CProtoBase
    {
        public byte m_bType;
        public byte m_bCurr;
        public byte m_bPetID;
        public string m_szName;
    }

    public class CMD_MIRACLE_PET_RENAMESC : CProtoBase
    {
        public byte m_bType;
        public byte m_bResult;
    }
}

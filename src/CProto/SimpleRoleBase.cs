namespace CProto
{
    /// <summary>A role as others see it (the role area adds the fields its callers read).</summary>
    public class SimpleRoleBase : CProtoBase
    {
        public uint m_dwBaseID;
        public uint m_dwRoleID;
        public string m_szName;
        public uint m_dwRoleZoneID;
        public int m_dwGangID;
        public byte m_cArmyRank;
        public byte m_cGM;
        public uint m_dwVipLevel;
        public PetRoleBase m_petRoleBase = new PetRoleBase();
    }
}

namespace CProto
{
    public static partial class MSG
    {
        public const int CMD_FORMATION_INFOCS = 14400, CMD_FORMATION_INFOSC = 14400;
    }

    /// <summary>A place of a formation: the hero standing there (0: none) and his order in battle (0: none).</summary>
    public class FormationCellInfo : CProtoBase
    {
        public uint m_dwRoleID;
        public byte m_bOrder;
    }

    /// <summary>A formation (its tactic id), whether it is the one used in battle, and its places.</summary>
    public class FormationInfo : CProtoBase
    {
        public uint m_dwFormationID;
        public byte m_bActive;
        public byte m_cells_arraylen;
        public FormationCellInfo[] m_cells;
    }

    /// <summary>Asks for the master's formations.</summary>
    public class CMD_FORMATION_INFOCS : CProtoBase
    {
    }

    public class CMD_FORMATION_INFOSC : CProtoBase
    {
        public byte m_formations_arraylen;
        public FormationInfo[] m_formations;
    }
}

namespace Assets.GameLogic.GameModules.BattleFormation
{
    public enum ChangeReason
    {
        Apply,
        Modify
    }

    public delegate void FormationChange(ChangeReason reason);

    /// <summary>A formation: its tactic id, whether it is the one used in battle, and its places.</summary>
    public class BattleFormation
    {
        public uint ID;
        public bool Active;
        public BattleFormationCell[] Cells;

        /// <summary>The roles standing in the formation.</summary>
        public uint[] GetTeamMembers()
        {
            System.Collections.Generic.List<uint> members = new System.Collections.Generic.List<uint>();
            foreach (BattleFormationCell cell in Cells)
            {
                if (cell != null && cell.PlayerRoleID != 0)
                {
                    members.Add(cell.PlayerRoleID);
                }
            }
            return members.ToArray();
        }
    }

    /// <summary>A place of a formation: the hero standing there (0: none) and his order in battle (0: none).</summary>
    public class BattleFormationCell
    {
        public uint PlayerRoleID;
        public uint Order;
    }
}

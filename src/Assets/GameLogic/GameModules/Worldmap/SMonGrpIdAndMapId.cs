/*
 * One row per open elite copy, built by GetMonGrpMapByChapterId. Ids of -1 and an empty name mean
 * those fields were never filled, and bAvail starts true.
 */
namespace Assets.GameLogic.GameModules.Worldmap
{
    public class SMonGrpIdAndMapId
    {
        public bool bAvail;
        public bool bSweep;
        public short MapId;
        public short MonGrpId;
        public string monName;
        public int monQuality;

        public SMonGrpIdAndMapId()
        {
            this.MonGrpId = -1;
            this.MapId = -1;
            this.monName = string.Empty;
            this.bAvail = true;
            this.bSweep = false;
            this.monQuality = 0;
        }
    }
}

/*
 * Loads the dungeon table from the "Data/DungeonData" resource once, when the static instance is
 * first created, and shares it with every reader.
 */
namespace Assets.GameLogic.GameModules.Worldmap
{
    using Assets.Core.DataManager;
    using Assets.GameLogic.Data;

    public class DungeonDataMgr
    {
        public static DungeonDataMgr Instance = new DungeonDataMgr();
        public DataManager<DungeonData> _dungeonDataMgr = new DataManager<DungeonData>();

        public DungeonDataMgr()
        {
            this._dungeonDataMgr.Load("Data/DungeonData");
        }
    }
}

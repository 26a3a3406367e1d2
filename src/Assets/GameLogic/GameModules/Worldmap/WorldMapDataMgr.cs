/*
 * Loads the world map table from the "Data/WorldMapData" resource once, when the static instance
 * is first created, and shares it with every reader.
 */
namespace Assets.GameLogic.GameModules.Worldmap
{
    using Assets.Core.DataManager;
    using Assets.GameLogic.Data;

    public class WorldMapDataMgr
    {
        public static WorldMapDataMgr Instance = new WorldMapDataMgr();
        public DataManager<WorldMapData> _mapDataMgr = new DataManager<WorldMapData>();

        public WorldMapDataMgr()
        {
            this._mapDataMgr.Load("Data/WorldMapData");
        }
    }
}

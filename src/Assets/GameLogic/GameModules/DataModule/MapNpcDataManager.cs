/*
 * Loads the map NPC table from "Data/MapNpcData" once and returns rows by short ID as
 * Data.MapNpcData; Dispose releases nothing.
 */
using System;
using Assets.Core.DataManager;

namespace Assets.GameLogic.GameModules.DataModule
{
    public class MapNpcDataManager : IDisposable
    {
        private DataManager<Data.MapNpcData> _dataMgr;

        private MapNpcDataManager()
        {
            _dataMgr = new DataManager<Data.MapNpcData>();
            _dataMgr.Load("Data/MapNpcData");
        }

        public void Dispose()
        {
        }

        public Data.MapNpcData GetNpcData(short id)
        {
            return _dataMgr.GetData(id) as Data.MapNpcData;
        }
    }
}

/*
 * Loads the treasure table from "Data/TreasureData" in its private constructor and returns rows by
 * short ID as Data.TreasureData; Dispose releases nothing.
 */
using System;
using Assets.Core.DataManager;

namespace Assets.GameLogic.GameModules.DataModule
{
    public class TreasureDataManager : IDisposable
    {
        private DataManager<Data.TreasureData> _dataMgr;

        private TreasureDataManager()
        {
            _dataMgr = new DataManager<Data.TreasureData>();
            _dataMgr.Load("Data/TreasureData");
        }

        public void Dispose()
        {
        }

        public Data.TreasureData GetTreasureData(short id)
        {
            return _dataMgr.GetData(id) as Data.TreasureData;
        }
    }
}

/*
 * Loads the drama table from "Data/DramaData" once and returns rows by short ID as Data.DramaData;
 * Dispose does nothing.
 */
using System;
using Assets.Core.DataManager;

namespace Assets.GameLogic.GameModules.DataModule
{
    class DramaDataManager : IDisposable
    {
        private DataManager<Data.DramaData> _Data;

        private DramaDataManager()
        {
            _Data = new DataManager<Data.DramaData>();
            _Data.Load("Data/DramaData");
        }

        public void Dispose()
        {
        }

        public Data.DramaData GetData(short id)
        {
            return _Data.GetData(id) as Data.DramaData;
        }
    }
}

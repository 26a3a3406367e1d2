/*
 * Loads the conduct table from "Data/ConductData" in the private constructor and returns rows by
 * short ID cast with `as` to Data.ConductData; Dispose is empty.
 */
using System;
using Assets.Core.DataManager;

namespace Assets.GameLogic.GameModules.DataModule
{
    public class ConductDataManager : IDisposable
    {
        private DataManager<Data.ConductData> _conductDataMgr;

        private ConductDataManager()
        {
            _conductDataMgr = new DataManager<Data.ConductData>();
            _conductDataMgr.Load("Data/ConductData");
        }

        public void Dispose()
        {
        }

        public Data.ConductData GetConductData(short id)
        {
            return _conductDataMgr.GetData(id) as Data.ConductData;
        }
    }
}

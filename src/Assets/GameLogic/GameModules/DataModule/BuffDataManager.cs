/*
 * Loads the buff table from "Data/BuffData" once in its private constructor and returns rows by
 * short ID as Data.BuffData; Dispose releases nothing.
 */
using System;
using Assets.Core.DataManager;

namespace Assets.GameLogic.GameModules.DataModule
{
    public class BuffDataManager : IDisposable
    {
        private DataManager<Data.BuffData> _buffData;

        private BuffDataManager()
        {
            _buffData = new DataManager<Data.BuffData>();
            _buffData.Load("Data/BuffData");            
        }

        public void Dispose()
        {
        }

        public Data.BuffData GetBuffData(short id)
        {
            return _buffData.GetData(id) as Data.BuffData;
        }
    }
}

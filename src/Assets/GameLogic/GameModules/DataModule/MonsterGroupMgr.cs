/*
 * Loads the monster group table from "Data/MonsterGroupData" in its private constructor and
 * returns rows by short ID cast with `as` to Data.MonsterGroupData; Dispose does nothing.
 */
using System;
using Assets.Core.DataManager;

namespace Assets.GameLogic.GameModules.DataModule
{
    class MonsterGroupMgr : IDisposable
    {
        private DataManager<Data.MonsterGroupData> _monsterGroupData;

        private MonsterGroupMgr()
        {
            _monsterGroupData = new DataManager<Data.MonsterGroupData>();
            _monsterGroupData.Load("Data/MonsterGroupData");
        }

        public void Dispose()
        {
        }

        public Data.MonsterGroupData GetMonsterGroupData(short id)
        {
            return _monsterGroupData.GetData(id) as Data.MonsterGroupData;
        }
    }
}

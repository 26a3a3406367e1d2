/*
 * Loads the quest table from "Data/QuestData" once and returns rows by short ID as Data.QuestData.
 * getKeyList passes the caller's list by reference to DataManager.GetKeyList, which fills it with
 * the table's keys.
 */
using System;
using System.Collections.Generic;
using Assets.Core.DataManager;

namespace Assets.GameLogic.GameModules.DataModule
{
    class QuestDataManager : IDisposable
    {
        private DataManager<Data.QuestData> _Data;

        private QuestDataManager()
        {
            _Data = new DataManager<Data.QuestData>();
            _Data.Load("Data/QuestData");
        }

        public void Dispose()
        {
        }

        public Data.QuestData GetQuestData(short id)
        {
            return _Data.GetData(id) as Data.QuestData;
        }
        public void getKeyList(ref List<Object> keyList)
        {
            _Data.GetKeyList(ref keyList);
        }
    }
}

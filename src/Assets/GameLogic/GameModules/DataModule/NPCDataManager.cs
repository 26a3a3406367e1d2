/*
 * Loads the NPC table from "Data/NPCData" once and returns rows by short ID as Data.NPCData;
 * Dispose is empty.
 */
using System;
using Assets.Core.DataManager;

namespace Assets.GameLogic.GameModules.DataModule
{
    class NPCDataManager : IDisposable
    {
        private DataManager<Data.NPCData> _npcData;

        private NPCDataManager()
        {
            _npcData = new DataManager<Data.NPCData>();
            _npcData.Load("Data/NPCData");
        }

        public void Dispose()
        {
        }

        public Data.NPCData GetNPCData(short id)
        {
            return _npcData.GetData(id) as Data.NPCData;
        }
    }
}

/*
 * Loads the talk message table from "Data/TalkMessageData" once and returns rows by short ID cast
 * with `as` to Data.TalkMessageData; Dispose is empty.
 */
using System;
using Assets.Core.DataManager;

namespace Assets.GameLogic.GameModules.DataModule
{
    class TalkMessageManager : IDisposable
    {
        private DataManager<Data.TalkMessageData> _Data;

        private TalkMessageManager()
        {
            _Data = new DataManager<Data.TalkMessageData>();
            _Data.Load("Data/TalkMessageData");
        }

        public void Dispose()
        {
        }

        public Data.TalkMessageData GetTalkMessageData(short id)
        {
            return _Data.GetData(id) as Data.TalkMessageData;
        }
    }
}

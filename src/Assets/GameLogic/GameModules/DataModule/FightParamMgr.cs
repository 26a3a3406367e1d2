/*
 * Loads the fight parameter table from "Data/FightParam" in its private constructor and returns
 * rows by short ID cast with `as` to Data.FightParam; Dispose is empty.
 */
using Assets.Core.DataManager;
using System;

namespace Assets.GameLogic.GameModules.DataModule
{
    class FightParamMgr : IDisposable
    {

        private DataManager<Assets.GameLogic.Data.FightParam> _Data;

        private FightParamMgr()
        {
            _Data = new DataManager<Data.FightParam>();
            _Data.Load("Data/FightParam");
        }

        public void Dispose()
        {
        }

        public Assets.GameLogic.Data.FightParam GetFightParam(short id)
        {
            return _Data.GetData(id) as Assets.GameLogic.Data.FightParam;
        }
    }
}

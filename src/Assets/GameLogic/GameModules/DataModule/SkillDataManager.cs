/*
 * Loads the skill table from "Data/SkillData" into _buffData in the private constructor and
 * returns rows by short ID cast with `as` to Data.SkillData.
 */
using System;
using Assets.Core.DataManager;

namespace Assets.GameLogic.GameModules.DataModule
{
    public class SkillDataManager : IDisposable
    {
        private DataManager<Data.SkillData> _buffData;

        private SkillDataManager()
        {
            _buffData = new DataManager<Data.SkillData>();
            _buffData.Load("Data/SkillData");            
        }

        public void Dispose()
        {
        }

        public Data.SkillData GetSkillData(short id)
        {
            return _buffData.GetData(id) as Data.SkillData;
        }
    }
}

/*
 * Loads the building table from "Data/BuildingData" when constructed and returns rows by short ID
 * as Data.BuildingData, where the `as` cast yields null for a row of another type.
 */
using System;
using Assets.Core.DataManager;

namespace Assets.GameLogic.GameModules.DataModule
{
    class BuildingDataManager : IDisposable
    {
        private DataManager<Data.BuildingData> _buildingData;

        private BuildingDataManager()
        {
            _buildingData = new DataManager<Data.BuildingData>();
            _buildingData.Load("Data/BuildingData");
        }

        public void Dispose()
        {
        }

        public Data.BuildingData GetBuildingData(short id)
        {
            return _buildingData.GetData(id) as Data.BuildingData;
        }
    }
}

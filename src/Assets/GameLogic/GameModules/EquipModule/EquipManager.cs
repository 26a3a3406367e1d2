using System;
using Assets.Core;
using Assets.Core.DataManager;
using Assets.GameLogic.Data;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.PackModule;
using CProto;

namespace Assets.GameLogic.GameModules.EquipModule
{
    public class EquipManager : IDisposable
    {
        /// <summary>Looking for the map where the material to upgrade an equipment drops (Naving), then shown on the world map.</summary>
        public bool Naving;
        public bool NavingToMap;
        public uint CurrentMaterialMapID;
        public string CurrentMaterialName;

        /// <summary>Which screen opened the assembly screen.</summary>
        public enum EntranceType
        {
            CharactorView
        }

        public EntranceType Entrance;
        public EquipAssembleView.OpenType CurrentOpenType;
        /// <summary>The drawing and the equipment the assembly screen works on.</summary>
        public ItemObj CurrentDrawing;
        public EquipObj Equip;

        private DataManager<AssembleData> _assembleData = new DataManager<AssembleData>();

        /// <summary>While in game, a warp ends the look for a material's map.</summary>
        public void BindWarpHandler()
        {
            Module<Worldmap.WorldmapModule>.Instance.warpHandle += OnWarp;
        }

        public void UnbindWarpHandler()
        {
            Module<Worldmap.WorldmapModule>.Instance.warpHandle -= OnWarp;
        }

        private void OnWarp(int result, uint mapId)
        {
            if (result == 0 && mapId == CurrentMaterialMapID)
            {
                NavingToMap = false;
            }
        }

        public static EquipManager Instance
        {
            get { return Module<EquipManager>.Instance; }
        }

        private EquipManager()
        {
            _assembleData.Load("Data/AssembleData");
        }

        public AssembleData GetAssembleData(short drawingID)
        {
            return _assembleData.GetData(drawingID) as AssembleData;
        }

        /// <summary>Whether the master's level reaches what the drawing asks.</summary>
        public bool CheckLevel(ItemObj drawing)
        {
            AssembleData data = GetAssembleData(drawing.Data.ID);
            return data != null && Module<CharacterManager>.Instance.MasterPlayer().GetAttribute(CONSTANT.LIFEATT_LEVEL) >= data.level;
        }

        public void Dispose()
        {
        }
    }
}

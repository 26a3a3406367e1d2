using System;
using Assets.Core.DataManager;
using Assets.GameLogic.Data;

namespace Assets.GameLogic.GameModules.PackModule
{
    /// <summary>The item table (Data/ItemData) and what an item looks like.</summary>
    public class PackObjManager : IDisposable
    {
        private DataManager<ItemData> _itemData = new DataManager<ItemData>();
        private DataManager<TattooData> _tattooData = new DataManager<TattooData>();

        private PackObjManager()
        {
            _itemData.Load("Data/ItemData");
            _tattooData.Load("Data/TattooData");
        }

        public ItemData GetItemData(short id)
        {
            return _itemData.GetData(id) as ItemData;
        }

        /// <summary>Makes the pack object of an item: equipment (type 10 + wear slot), tattoo (type 6) or a plain item.</summary>
        public PackObject CreatePackObj(short id, byte count)
        {
            ItemData data = GetItemData(id);
            PackObject obj;
            if (data.type >= ItemData.TypeEquip)
            {
                obj = new EquipObj();
            }
            else if (data.type == ItemData.TypeTattoo)
            {
                TattooObj tattoo = new TattooObj();
                tattoo.ExData = _tattooData.GetData(id) as TattooData;
                obj = tattoo;
            }
            else
            {
                obj = new ItemObj();
            }
            obj.Data = data;
            obj.Count = count;
            return obj;
        }

        /// <summary>The sprite name of an item icon.</summary>
        public static string GetItemIcon(int iconID)
        {
            return iconID.ToString();
        }

        public void Dispose()
        {
        }
    }
}

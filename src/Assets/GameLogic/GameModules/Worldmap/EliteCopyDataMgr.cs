/*
 * Holds the per-copy flags around a dungeon record and groups copies into chapters. A chapter
 * counts as open while any of its copies is open.
 */
namespace Assets.GameLogic.GameModules.Worldmap
{
    using Assets.Core;
    using Assets.GameLogic.Data;
    using System.Collections.Generic;

    public class EliteCopyData
    {
        public DungeonData _data = new DungeonData();
        public bool isAvailable;
        public bool isOpen = true;
        public bool isRunning;
        public bool isSweepable;

        /// <summary>
        /// The record replaces the default instance, so _data is the caller's shared table object.
        /// </summary>
        public EliteCopyData(DungeonData data)
        {
            this._data = data;
        }
    }

    public class EliteChapter
    {
        public List<EliteCopyData> copydata = new List<EliteCopyData>();
        public short chapterId;
        public bool isFinish;
        public bool isRunning;
        public string name = string.Empty;

        /// <summary>
        /// Ids follow copy order, which is the order InitLocalData read the table keys.
        /// </summary>
        public List<short> GetCopyIdList()
        {
            List<short> list = new List<short>();
            foreach (EliteCopyData data in this.copydata)
            {
                list.Add(data._data.ID);
            }
            return list;
        }

        /// <summary>
        /// A chapter with no copies is closed; otherwise it is open if any copy is open.
        /// </summary>
        public bool isOpen
        {
            get
            {
                if (this.copydata.Count == 0)
                {
                    return false;
                }
                bool anyOpen = false;
                foreach (EliteCopyData data in this.copydata)
                {
                    anyOpen |= data.isOpen;
                }
                return anyOpen;
            }
        }
    }
}

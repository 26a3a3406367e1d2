/*
 * Describes one world map scene: fixed identity and text set at construction, plus open, unlock
 * and sweep flags that callers change later. The scene name is derived from the type and template
 * id.
 */
namespace Assets.GameLogic.GameModules.Worldmap
{
    using System;
    using System.Collections.Generic;

    public class SceneMap
    {
        private int _type;
        private bool _open;
        private bool _unlock;
        private bool _sweepable;
        private uint _id;
        private string _name;
        private string _description;
        private uint _templateId;
        private string _sceneName;
        private List<uint> _adjoinMaps = new List<uint>();
        private static string _dungeonMapPrefix = "CheckerMap";
        public static string CityMapPrefix = "MainCity";

        /// <summary>
        /// The scene name is computed once here, so it does not follow later changes elsewhere.
        /// </summary>
        public SceneMap(int type, uint id, string name, string desc, uint templateId)
        {
            this._type = type;
            this._id = id;
            this._name = name;
            this._description = desc;
            this._templateId = templateId;
            this._sceneName = MakeName(type, templateId);
        }

        /// <summary>
        /// Type 1 gives "MainCity". Types 2 and 3 give the dungeon prefix followed by the index
        /// padded to at least four digits, so template 12 gives "CheckerMap0012" and 12345 gives
        /// "CheckerMap12345". Any other type gives null.
        /// </summary>
        private static string MakeName(int type, uint index)
        {
            if (type == 1)
            {
                return string.Format("{0}", CityMapPrefix);
            }
            if ((type == 2) || (type == 3))
            {
                return string.Format("{0}{1:d4}", _dungeonMapPrefix, index);
            }
            return null;
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers fill and change it in place.
        /// </summary>
        public List<uint> AdjoinMaps
        {
            get
            {
                return this._adjoinMaps;
            }
        }

        public string Description
        {
            get
            {
                return this._description;
            }
        }

        public uint Id
        {
            get
            {
                return this._id;
            }
        }

        public string Name
        {
            get
            {
                return this._name;
            }
        }

        public bool Open
        {
            get
            {
                return this._open;
            }
            set
            {
                this._open = value;
            }
        }

        /// <summary>
        /// Type 3 marks a PVP scene; it shares the dungeon scene naming in MakeName.
        /// </summary>
        public bool PvpScene
        {
            get
            {
                return (this._type == 3);
            }
        }

        public string SceneName
        {
            get
            {
                return this._sceneName;
            }
        }

        public bool Sweepable
        {
            get
            {
                return this._sweepable;
            }
            set
            {
                this._sweepable = value;
            }
        }

        public uint TemplateId
        {
            get
            {
                return this._templateId;
            }
        }

        public int Type
        {
            get
            {
                return this._type;
            }
        }

        public bool Unlock
        {
            get
            {
                return this._unlock;
            }
            set
            {
                this._unlock = value;
            }
        }
    }
}

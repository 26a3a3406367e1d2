/*
 * Holds one tactic's values as given to the constructor: id, feat cost, level, the role level
 * needed for the next upgrade, display name and description, a script/icon name and an effect
 * value. All members are read-only after construction.
 */
namespace Assets.GameLogic.GameModules.TacticsModule
{
    public class Tactics
    {
        private uint _id;
        private uint _feats;
        private uint _level;
        private uint _updateLevel;
        private string _name;
        private string _description;
        private string _scriptName;
        private int _effect;


        /// <summary>
        /// TacticsModule passes the server's next-feat cost as feats, the next required role level
        /// as updateLevel and the config icon name as scriptName.
        /// </summary>
        public Tactics(uint id, uint feats, uint level, uint updateLevel, string name, string desc, string scriptName, int effect)
        {
            _id = id;
            _feats = feats;
            _level = level;
            _updateLevel = updateLevel;
            _name = name;
            _description = desc;
            _scriptName = scriptName;
            _effect = effect;
        }

        public uint ID
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
        }

        public uint Level
        {
            get { return _level; }
        }

        public uint UpdateLevel
        {
            get { return _updateLevel; }
        }

        public string Description
        {
            get { return _description; }
        }

        public uint Feats
        {
            get { return _feats; }
        }

        public string ScriptName
        {
            get { return _scriptName; }
        }

        public int Effect
        {
            get { return _effect; }
        }
    }
}

using Assets.GameLogic.Data;

namespace Assets.GameLogic.GameModules.QuestModule
{
    /// <summary>A quest of the role: its data and how far it is (Accomplish: 0 done, not handed in; 1 handed in; 2 running).</summary>
    public class Quest
    {
        public QuestData QuestDataObject;
        /// <summary>
        /// Zero is the default of a new Quest, so an unset one reads as done, not handed in.
        /// </summary>
        public int Accomplish;
    }
}

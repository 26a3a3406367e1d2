/*
 * Holds the display fields for one prompt: sprite, name, explanation, scale and prompt type.
 */
using UnityEngine;

namespace Assets.GameLogic.GameModules.BattleModule
{
    public class LostInfo
    {
        public string spriteName;
        public string Name;
        public string explanation;
        public int scale;
        public PromptType promptType;
    }
}

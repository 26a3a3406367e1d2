using UnityEngine;

namespace Assets.GameLogic.GameModules.BattleModule
{
    /// <summary>A fighter being hit and the effect shown on it (which effect, its animation, where on the model).</summary>
    public struct DefenderParam
    {
        public GameObject Defender;
        public string effectName;
        public string EffectAnim;
        public string bindPoint;
    }
}

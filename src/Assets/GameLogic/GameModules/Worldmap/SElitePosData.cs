/*
 * Position, scale and rotation of one elite marker, filled by EliteCopy.LoadPosData.
 */
namespace Assets.GameLogic.GameModules.Worldmap
{
    using UnityEngine;

    public class SElitePosData
    {
        public Quaternion rot;
        public Vector3 scale;
        public Vector3 pos;
    }
}

using UnityEngine;

/// <summary>A monster on the battle stage and its kind's data.</summary>
public class Monster : MonoBehaviour
{
    public Assets.GameLogic.Data.MonsterData Data;
}

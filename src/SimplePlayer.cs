using UnityEngine;
using CProto;

/// <summary>Another role shown in a scene (on the battle stage): what the server says of it and its kind's data.</summary>
public class SimplePlayer : MonoBehaviour
{
    public SimpleRoleBase RoleDynamicInfo;
    public Assets.GameLogic.Data.RoleBaseParam RoleBaseInfo;
}

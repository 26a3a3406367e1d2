/*
 * Tags a model's collider with the role ID that CreateRoleUI selects on tap.
 */
using UnityEngine;

public class LoginRole : MonoBehaviour
{
    public int RoleID;
}

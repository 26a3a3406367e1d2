using UnityEngine;

/// <summary>The root of the game's GUI: holds the camera that draws it.</summary>
public class GUIRoot : MonoBehaviour
{
    public Camera UICamera;
}

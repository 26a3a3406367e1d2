using UnityEngine;

/// <summary>A button of the login panels that switches between two looks.</summary>
public class SwitchButton : MonoBehaviour
{
}

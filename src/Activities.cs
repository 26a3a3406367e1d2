/*
 * An empty Unity component whose Start and Update do nothing.
 */
using UnityEngine;

public class Activities : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}

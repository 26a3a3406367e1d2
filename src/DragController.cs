using System.Collections.Generic;
using UnityEngine;

/// <summary>The cameras through which icons are dragged (the UI's, and those of screens with a 3D field).</summary>
public static class DragController
{
    static readonly List<Camera> _uiCameras = new List<Camera>();

    public static void AddUICamera(Camera camera)
    {
        _uiCameras.Add(camera);
    }

    public static void RemoveUICamera(Camera camera)
    {
        _uiCameras.Remove(camera);
    }
}

using UnityEngine;

// Global: Drama and EliteCopy name it with no using of Assets.Core.
/// <summary>Loads the game's resources (data tables, prefabs, audio) by their path under Resources.</summary>
public class ResourceMgr : MonoBehaviour
{
    public static ResourceMgr Instance;

    void Awake()
    {
        Instance = this;
    }

    public static Object Load(string path)
    {
        Object obj = Resources.Load(path);
        if (obj == null)
        {
            Debug.LogWarning("Resource not found: " + path);
        }
        return obj;
    }

    public static Object Load(string path, System.Type type)
    {
        return Resources.Load(path, type);
    }

    /// <summary>Runs a task (coroutine) that no view of its own outlives.</summary>
    public void RunTask(System.Collections.IEnumerator task)
    {
        StartCoroutine(task);
    }
}

using UnityEngine;

/// <summary>The main city's objects: the statues raised for the champions.</summary>
public class MainCityManager : MonoBehaviour
{
    public static MainCityManager Instance;

    GameObject _arenaStatue;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>Raises the arena champion's statue (the champion's role look, by its base id), replacing the last one.</summary>
    public void CreateArenaStatue(CProto.SimpleRoleBase info)
    {
        if (_arenaStatue != null)
        {
            Destroy(_arenaStatue);
        }
        _arenaStatue = new GameObject("ArenaStatue");
        _arenaStatue.transform.parent = transform;
        _arenaStatue.AddComponent<UILabel>().text = info.m_szName;
        Debug.Log("Arena statue of " + info.m_szName + " (role " + info.m_dwRoleID + ", look " + info.m_dwBaseID + ")");
    }
}

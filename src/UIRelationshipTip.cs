using UnityEngine;

/// <summary>The choices offered about a player (up to seven, name and function pairs); a choice calls its function on the target.</summary>
public class UIRelationshipTip : MonoBehaviour
{
    public static UIRelationshipTip Instance;
    public UILabel Label;

    private GameObject _target;
    private string[] _funcs;

    void Awake()
    {
        Instance = this;
    }

    public void Show(GameObject target, string name1, string func1, string name2, string func2, string name3, string func3, string name4, string func4,
        string name5, string func5, string name6, string func6, string name7, string func7)
    {
        _target = target;
        _funcs = new string[] { func1, func2, func3, func4, func5, func6, func7 };
        string[] names = { name1, name2, name3, name4, name5, name6, name7 };
        Label.text = string.Empty;
        for (int i = 0; i < names.Length && names[i] != null; i++)
        {
            Label.text += (i + 1) + " " + names[i] + "\n";
        }
        gameObject.SetActive(true);
    }

    /// <summary>The choices go with the screen of the row that offered them.</summary>
    void Update()
    {
        if (_target == null || !_target.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>The choice of that number (from 1).</summary>
    void OnChoose(string number)
    {
        gameObject.SetActive(false);
        _target.SendMessage(_funcs[int.Parse(number) - 1]);
    }
}

// Stand-in for the NGUI plug-in: the widgets and helpers that the game's screens call, without drawing.
using System.Text.RegularExpressions;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    /// <summary>Size in units of the widget's scale; a widget that measures nothing is one unit square.</summary>
    public virtual Vector2 relativeSize { get { return Vector2.one; } }
}

public class UILabel : UIWidget
{
    string mText = "";
    public int lineWidth;

    public string text { get { return mText; } set { mText = value ?? ""; } }

    /// <summary>One unit a printed character (colour symbols are not printed) by one unit a line.</summary>
    public override Vector2 relativeSize
    {
        get
        {
            string[] lines = NGUITools.StripSymbols(mText).Split('\n');
            int width = 0;
            foreach (string line in lines) width = Mathf.Max(width, line.Length);
            return new Vector2(Mathf.Max(width, 1), lines.Length);
        }
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UISlicedSprite : UISprite
{
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
    public bool widgetsAreStatic;
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
    string _value = "";

    public string value
    {
        get { return _value; }
        set { _value = value ?? ""; if (label != null) label.text = _value; }
    }

    public string text { get { return value; } set { this.value = value; } }
}

public class UIImageButton : MonoBehaviour
{
}

/// <summary>On a click, sends functionName to target (itself when none) with the clicked object.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (!enabled || string.IsNullOrEmpty(functionName)) return;
        if (target == null) target = gameObject;
        target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>A click flips it and sends functionName(isChecked) to eventReceiver; it starts checked, as NGUI's startsChecked does.</summary>
public class UICheckbox : MonoBehaviour
{
    public bool isChecked = true;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";

    void OnClick()
    {
        if (!enabled) return;
        isChecked = !isChecked;
        if (eventReceiver != null) eventReceiver.SendMessage(functionName, isChecked, SendMessageOptions.DontRequireReceiver);
    }
}

public class UISlider : MonoBehaviour
{
    float mValue = 1f;

    public float sliderValue { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

/// <summary>Lays its active children out in one row, a cell (NGUI's default 200 units) apart, in child order.</summary>
public class UIGrid : MonoBehaviour
{
    const float cellWidth = 200f;

    void Start()
    {
        Reposition();
    }

    public void Reposition()
    {
        int x = 0;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeInHierarchy) continue;
            t.localPosition = new Vector3(cellWidth * x++, 0f, t.localPosition.z);
        }
    }

    /// <summary>The game's addition: lays the children out and centres the index-th (through a UICenterOnChild beside it).</summary>
    public void Reposition(int index)
    {
        Reposition();
        UICenterOnChild center = GetComponent<UICenterOnChild>();
        if (center != null) center.SetCurrentSel(index);
    }
}

/// <summary>SetCurrentSel is the game's addition to NGUI's class: it brings the index-th child to the centre.</summary>
public class UICenterOnChild : MonoBehaviour
{
    /// <summary>The active child nearest the centre, as NGUI recentres on it.</summary>
    public GameObject centeredObject
    {
        get
        {
            GameObject best = null;
            float min = float.MaxValue;
            foreach (Transform t in transform)
            {
                float d = Mathf.Abs(t.localPosition.x + transform.localPosition.x) + Mathf.Abs(t.localPosition.y + transform.localPosition.y);
                if (t.gameObject.activeSelf && d < min)
                {
                    min = d;
                    best = t.gameObject;
                }
            }
            return best;
        }
    }

    public void SetCurrentSel(int index)
    {
        if (index < 0 || index >= transform.childCount) return;
        Vector3 p = transform.GetChild(index).localPosition;
        transform.localPosition = new Vector3(-p.x, -p.y, transform.localPosition.z);
    }
}

public class UICursor : MonoBehaviour
{
    /// <summary>Puts the cursor back to its own sprite; no cursor is drawn here, so nothing is held.</summary>
    public static void Clear()
    {
    }
}

/// <summary>From NGUI's HUD Text add-on: keeps the widget over a world object (the cameras here map points unchanged).</summary>
public class UIFollowTarget : MonoBehaviour
{
    public Transform target;

    /// <summary>The game's addition: picks the cameras again; there are none to pick here.</summary>
    public void ResetCamera()
    {
    }

    void Update()
    {
        if (target != null) transform.position = target.position;
    }
}

public static class NGUITools
{
    /// <summary>Instantiates prefab under parent, at its origin, in the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>Removes the colour symbols [RRGGBB] and [-].</summary>
    public static string StripSymbols(string text)
    {
        return text == null ? null : Regex.Replace(text, @"\[([0-9a-fA-F]{6}|-)\]", "");
    }
}

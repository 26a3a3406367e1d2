// Stand-in for the uScript runtime: the base of graphs and nodes, the node attributes and the events a graph listens to.
using System;
using UnityEngine;

/// <summary>Base of uScript graphs and of the action nodes they create.</summary>
public class uScriptLogic : MonoBehaviour
{
    public delegate void uScriptEventHandler(object sender, EventArgs args);
}

/// <summary>Base of the components that raise events into a graph.</summary>
public class uScriptEvent : MonoBehaviour
{
    public delegate void uScriptEventHandler(object sender, EventArgs args);
}

/// <summary>Raises the graph's start event when the object starts.</summary>
public class uScript_Global : uScriptEvent
{
    public event uScriptEventHandler uScriptStart;

    void Start()
    {
        if (uScriptStart != null) uScriptStart(this, new EventArgs());
    }
}

/// <summary>The OnGUI listener a graph may keep on its object.</summary>
public class uScript_GUI : uScriptEvent
{
}

[AttributeUsage(AttributeTargets.All)]
public class FriendlyNameAttribute : Attribute
{
    public FriendlyNameAttribute(string name) { }
    public FriendlyNameAttribute(string name, string desc) { }
}

[AttributeUsage(AttributeTargets.All)]
public class NodePath : Attribute { public NodePath(string path) { } }

[AttributeUsage(AttributeTargets.Class)]
public class NodeCopyright : Attribute { public NodeCopyright(string s) { } }

[AttributeUsage(AttributeTargets.Class)]
public class NodeToolTip : Attribute { public NodeToolTip(string s) { } }

[AttributeUsage(AttributeTargets.Class)]
public class NodeAuthor : Attribute { public NodeAuthor(string name, string url) { } }

[AttributeUsage(AttributeTargets.Class)]
public class NodeHelp : Attribute { public NodeHelp(string url) { } }

[AttributeUsage(AttributeTargets.Class)]
public class NodeDescription : Attribute { public NodeDescription(string s) { } }

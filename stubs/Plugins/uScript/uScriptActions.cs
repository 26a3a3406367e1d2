// Stand-in for the uScript runtime: the action nodes that the game's graphs use, each doing its small job through the engine.
using System;
using System.Collections.Generic;
using UnityEngine;

public class uScriptAct_SetActive : uScriptLogic
{
    public bool Out { get { return true; } }

    public void In(GameObject[] Target, bool Active)
    {
        foreach (GameObject g in Target) if (g != null) g.SetActive(Active);
    }
}

/// <summary>Driven by the graph each frame (DrivenDelay) until the delay is over.</summary>
public class uScriptAct_Delay : uScriptLogic
{
    float m_TimeToTrigger;
    bool m_Delaying;
    public bool Immediate { get; private set; }
    public bool AfterDelay { get; private set; }

    public void In(float Duration, bool SingleFrame)
    {
        Immediate = true;
        AfterDelay = false;
        m_Delaying = true;
        m_TimeToTrigger = SingleFrame ? 0 : Duration;
    }

    /// <summary>True while delaying and on the frame the delay ends (then AfterDelay is true).</summary>
    public bool DrivenDelay()
    {
        Immediate = false;
        AfterDelay = false;
        if (!m_Delaying) return false;
        m_TimeToTrigger -= Time.deltaTime;
        AfterDelay = m_TimeToTrigger <= 0;
        m_Delaying = !AfterDelay;
        return true;
    }
}

/// <summary>A node that runs for a time counted down by the graph's Update, then raises Finished once.</summary>
public abstract class uScriptTimedAct : uScriptLogic
{
    public event uScriptEventHandler Finished;
    protected float m_Time = -1;

    public void Update()
    {
        if (m_Time < 0) return;
        m_Time -= Time.deltaTime;
        Step();
        if (m_Time > 0) return;
        m_Time = -1;
        Done();
        if (Finished != null) Finished(this, new EventArgs());
    }

    protected virtual void Step() { }
    protected virtual void Done() { }
}

/// <summary>Fades the NGUI widgets of the targets in (alpha 0 to 1) or out over Duration.</summary>
public class uScriptAct_UIFadeInOut : uScriptTimedAct
{
    readonly List<UIWidget> m_Widgets = new List<UIWidget>();
    float m_Duration;
    bool m_FadeIn;

    public void In(GameObject[] Target, float Duration, bool IsFadeIn)
    {
        m_Widgets.Clear();
        foreach (GameObject g in Target)
        {
            UIWidget w = g != null ? g.GetComponent<UIWidget>() : null;
            if (w != null) m_Widgets.Add(w);
            Debug.Log("UIFadeInOut " + (IsFadeIn ? "in " : "out ") + (g != null ? g.name : "none"));
        }
        m_Duration = Duration;
        m_FadeIn = IsFadeIn;
        m_Time = Duration;
        Step();
    }

    protected override void Step()
    {
        float t = m_Duration > 0 ? Mathf.Clamp01(1 - m_Time / m_Duration) : 1;
        foreach (UIWidget w in m_Widgets)
        {
            Color c = w.color;
            c.a = m_FadeIn ? t : 1 - t;
            w.color = c;
        }
    }
}

/// <summary>Plays a clip on the targets' Animation and finishes after the clip's length.</summary>
public class uScriptAct_PlayAnimation : uScriptTimedAct
{
    public void In(GameObject[] Target, string Animation, float SpeedFactor, WrapMode AnimWrapMode, bool StopOtherAnimations)
    {
        m_Time = 0;
        foreach (GameObject g in Target)
        {
            if (g == null || g.animation == null) continue;
            if (StopOtherAnimations) g.animation.Stop();
            AnimationState s = g.animation[Animation];
            s.speed = SpeedFactor;
            s.wrapMode = AnimWrapMode;
            g.animation.Play(Animation);
            m_Time = Mathf.Max(m_Time, s.length / SpeedFactor);
        }
    }
}

/// <summary>Shows a line on the target's UILabel for Duration, then clears it.</summary>
public class uScriptAct_PlaySubtitle : uScriptTimedAct
{
    UILabel m_Label;

    public void In(GameObject Target, string Text, float Duration)
    {
        m_Label = Target != null ? Target.GetComponent<UILabel>() : null;
        if (m_Label != null) m_Label.text = Text;
        Debug.Log("Subtitle: " + Text);
        m_Time = Duration;
    }

    protected override void Done()
    {
        if (m_Label != null) m_Label.text = string.Empty;
    }
}

/// <summary>Plays a clip on the target's AudioSource; Finished when the clip is over.</summary>
public class uScriptAct_PlayAudioSource : uScriptLogic
{
    public event EventHandler Finished;
    AudioSource m_Source;
    float m_Time = -1;

    public void Play(GameObject target, AudioClip audioClip)
    {
        m_Source = target != null ? target.GetComponent<AudioSource>() ?? target.AddComponent<AudioSource>() : null;
        if (m_Source != null)
        {
            m_Source.clip = audioClip;
            m_Source.Play();
        }
        m_Time = audioClip != null ? audioClip.length : 0;
    }

    public void Update()
    {
        if (m_Time < 0 || (m_Time -= Time.deltaTime) > 0) return;
        m_Time = -1;
        if (m_Source != null) m_Source.Stop();
        if (Finished != null) Finished(this, new EventArgs());
    }
}

/// <summary>Destroys the targets after DelayTime; driven by the graph for one tick (WaitOneTick) before Out.</summary>
public class uScriptAct_Destroy : uScriptLogic
{
    bool m_WaitOneTick;
    public bool Out { get; private set; }

    public void In(GameObject[] Target, float DelayTime)
    {
        foreach (GameObject g in Target) if (g != null) Destroy(g, DelayTime);
        Out = false;
        m_WaitOneTick = true;
    }

    public bool WaitOneTick()
    {
        Out = m_WaitOneTick;
        m_WaitOneTick = false;
        return Out;
    }
}

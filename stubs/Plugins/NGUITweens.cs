// Stand-in for the NGUI plug-in: the tweens, advanced each frame by the unscaled frame time (NGUI's ignoreTimeScale default).
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    /// <summary>
    /// Only these easing methods and styles exist here; NGUI's UITweener also offers EaseIn,
    /// EaseInOut and BounceOut, and a Loop style.
    /// </summary>
    public enum Method { Linear, EaseOut, BounceIn }
    public enum Style { Once, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f;

    float mFactor, mDirection = 1f;

    void Update()
    {
        mFactor += mDirection * Time.unscaledDeltaTime / (duration > 0f ? duration : 0.001f);
        if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDirection = -mDirection;
        }
        // Finishing a Once tween here only clamps the factor and disables the component. NGUI also
        // notifies its finish listeners at this point.
        if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            enabled = false;
        }
        Sample(mFactor);
    }

    protected void Sample(float factor)
    {
        float val = Mathf.Clamp01(factor);
        if (method == Method.EaseOut) val = Mathf.Sin(0.5f * Mathf.PI * val);
        else if (method == Method.BounceIn) val = Bounce(val);
        OnUpdate(val);
    }

    static float Bounce(float val)
    {
        if (val < 0.363636f) return 7.5685f * val * val;
        if (val < 0.727272f) { val -= 0.545454f; return 7.5625f * val * val + 0.75f; }
        if (val < 0.909090f) { val -= 0.818181f; return 7.5625f * val * val + 0.9375f; }
        val -= 0.9545454f;
        return 7.5625f * val * val + 0.984375f;
    }

    protected abstract void OnUpdate(float factor);

    /// <summary>Runs the tween towards its end (forward) or its start.</summary>
    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
        Update();
    }

    /// <summary>Goes back to where the current direction starts.</summary>
    public void Reset()
    {
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor);
    }

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;

    protected override void OnUpdate(float factor)
    {
        transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
    }

    /// <summary>Turns go from its present rotation to rot over duration seconds; at once when duration is 0.</summary>
    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = Begin<TweenRotation>(go, duration);
        comp.from = go.transform.localRotation.eulerAngles;
        comp.to = rot.eulerAngles;
        if (duration <= 0f)
        {
            comp.Sample(1f);
            comp.enabled = false;
        }
        return comp;
    }
}

// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenVolume) and EventDelegate: a plain stand-in, linear and played once.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A method to call when a tween finishes: a method of a target found by name (private ones too), or a callback.
/// </summary>
public class EventDelegate
{
    public delegate void Callback();

    MonoBehaviour mTarget;
    string mMethodName;
    Callback mCallback;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    /// <summary>
    /// Runs the callback, or the named method on the target unless the target was destroyed.
    /// Returns false when there was nothing to run.
    /// </summary>
    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName))
            return false;
        for (System.Type type = mTarget.GetType(); type != null; type = type.BaseType)
        {
            MethodInfo method = type.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
            if (method != null)
            {
                method.Invoke(mTarget, null);
                return true;
            }
        }
        return false;
    }

    internal bool SameAs(Callback call)
    {
        return mCallback != null && mCallback.Equals(call);
    }
}

/// <summary>
/// Base of the tweens. Plays while enabled, in real time (timeScale is ignored): after `delay` seconds the
/// factor moves from 0 to 1 (forward, toward `to`) or from 1 to 0 (reverse, back to `from`) over `duration`
/// seconds; at the end it sets the final value, disables itself and runs every onFinished delegate.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    bool mForward = true;
    bool mStarted;
    float mStartTime;

    /// <summary>How far the tween is from `from` (0) to `to` (1).</summary>
    public float tweenFactor
    {
        get { return mFactor; }
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void Play(bool forward)
    {
        mForward = forward;
        if (!enabled)
        {
            enabled = true;
            mStarted = false;
        }
        DoUpdate();
    }

    /// <summary>Adds the callback unless it is already in onFinished.</summary>
    public void AddOnFinished(EventDelegate.Callback del)
    {
        foreach (EventDelegate d in onFinished)
        {
            if (d.SameAs(del))
                return;
        }
        onFinished.Add(new EventDelegate(del));
    }

    protected void Update()
    {
        DoUpdate();
    }

    protected void OnDisable()
    {
        mStarted = false;
    }

    void DoUpdate()
    {
        float delta = Time.unscaledDeltaTime;
        float time = Time.unscaledTime;
        if (!mStarted)
        {
            delta = 0f;
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime)
            return;

        float step = duration > 0f ? delta / duration : 1f;
        mFactor += mForward ? step : -step;
        if ((mForward && mFactor >= 1f) || (!mForward && mFactor <= 0f))
        {
            mFactor = mForward ? 1f : 0f;
            OnUpdate(mFactor);
            enabled = false;
            foreach (EventDelegate d in new List<EventDelegate>(onFinished))
                d.Execute();
        }
        else
        {
            OnUpdate(mFactor);
        }
    }

    /// <summary>Sets the tweened value for the factor (0 is `from`, 1 is `to`).</summary>
    protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }
}

public class TweenVolume : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        AudioSource source = GetComponent<AudioSource>();
        if (source != null)
            source.volume = from * (1f - factor) + to * factor;
    }
}

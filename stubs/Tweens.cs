// Stand-in for the UI tween components (outside code that can't be had here): each moves its
// transform from `from` to `to` over its duration, forward or in reverse, then stops.
using System.Collections.Generic;
using UnityEngine;

public enum TweentriggerType
{
    None
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public int tweenGroup;
    public TweentriggerType trigger;

    private float factor;
    private bool forward = true;

    /// <summary>
    /// Plays towards `to` from where it stands.
    /// </summary>
    public void PlayForward()
    {
        Play(true);
    }

    /// <summary>
    /// Plays back towards `from` from where it stands.
    /// </summary>
    public void PlayReverse()
    {
        Play(false);
    }

    /// <summary>
    /// Back to the start of the direction it plays in; true means the reverse direction.
    /// </summary>
    public void ResetToBeginning(bool reverse)
    {
        forward = !reverse;
        factor = forward ? 0f : 1f;
        Apply(factor);
    }

    private void Play(bool isForward)
    {
        forward = isForward;
        enabled = true;
    }

    private void Update()
    {
        float step = duration > 0 ? Time.deltaTime / duration : 1f;
        factor = System.Math.Clamp(forward ? factor + step : factor - step, 0f, 1f);
        Apply(factor);
        if ((forward && factor >= 1f) || (!forward && factor <= 0f))
        {
            enabled = false;
        }
    }

    protected abstract void Apply(float t);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(float t)
    {
        transform.localPosition = Vector3.Lerp(from, to, t);
    }
}

public class TweenRotation : UITweener
{
    /// <summary>
    /// Euler angles in degrees.
    /// </summary>
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(float t)
    {
        transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), t);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Apply(float t)
    {
        transform.localScale = Vector3.Lerp(from, to, t);
    }
}

/// <summary>
/// Plays, reverses or resets the tweens of one trigger and group under a transform.
/// </summary>
public class TweenElement
{
    private readonly List<UITweener> tweens = new List<UITweener>();

    public TweenElement(Transform main, TweentriggerType type, bool isReset, bool isForward, int group)
    {
        foreach (UITweener tween in main.GetComponentsInChildren<UITweener>())
        {
            if (tween.trigger == type && (group == -1 || tween.tweenGroup == group))
            {
                tweens.Add(tween);
                if (isReset)
                {
                    tween.ResetToBeginning(false);
                    tween.enabled = false;
                }
                else if (isForward)
                {
                    tween.PlayForward();
                }
                else
                {
                    tween.PlayReverse();
                }
            }
        }
    }

    /// <summary>
    /// Stops every tween it plays.
    /// </summary>
    public void DoClear()
    {
        DoClear(default(TweentriggerType), -1);
    }

    /// <summary>
    /// Stops its tweens of that trigger and group (-1: every group); gives null once none is left.
    /// </summary>
    public TweenElement DoClear(TweentriggerType type, int group)
    {
        tweens.RemoveAll(tween =>
        {
            bool match = group == -1 || (tween.trigger == type && tween.tweenGroup == group);
            if (match && tween != null)
            {
                tween.enabled = false;
            }
            return match;
        });
        return tweens.Count > 0 ? this : null;
    }
}

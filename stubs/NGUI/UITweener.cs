// Replaces NGUI for running the UI scripts outside Unity: the tween settings and the play state
// (direction and factor) that the scripts set and read; nothing animates here.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Style style = Style.Once;
    public int tweenGroup = 0;
    public float duration = 1f;
    public float delay = 0f;
    public bool ignoreTimeScale = true;
    public AnimationCurve animationCurve = new AnimationCurve();
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    public Direction direction { get; private set; } = Direction.Forward;

    /// <summary>
    /// Progress from 0 (from) to 1 (to).
    /// </summary>
    public float factor { get; private set; }

    public void Play(bool forward)
    {
        direction = forward ? Direction.Forward : Direction.Reverse;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        factor = direction == Direction.Forward ? 0f : 1f;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
}

public class TweenScale : UITweener
{
    public Vector3 from;
    public Vector3 to;
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;
}

/*
 * Keeps serializable settings for position, scale, alpha and color tweens in per-kind lists. Each
 * group's Awake adds one tween component to the given object per entry, in list order. The entry's
 * Set then copies the shared timing fields and the kind-specific from and to values onto that
 * component.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Holds the settings common to all four kinds, which every Set copies field by field onto its
/// tween.
/// </summary>
[Serializable]
public abstract class UITweenData
{
	public UITweener.Style style = UITweener.Style.Once;
	public int tweenGroup = 0;
	public float duration = 1f;
	public float delay = 0f;
	public bool ignoreTimeScale = true;
	/// <summary>
	/// Both keys have tangent 1 on the joining side, so by default progress rises linearly from 0
	/// at time 0 to 1 at time 1.
	/// </summary>
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public bool enabled = true;
}

[Serializable]
public class TweenPositionGroup
{
	[Serializable]
	public sealed class TweenPositionData : UITweenData
	{
		public Vector3 from = Vector3.zero;
		public Vector3 to = Vector3.zero;

		public void Set(TweenPosition tween)
		{
			tween.enabled = enabled;
			tween.tweenGroup = tweenGroup;
			tween.style = style;
			tween.delay = delay;
			tween.duration = duration;
			tween.ignoreTimeScale = ignoreTimeScale;
            tween.animationCurve = animationCurve;
            // The curve and the onFinished list are assigned by reference, so the component shares
            // them with this entry and later edits to one show in the other.
            tween.onFinished = onFinished;

			tween.from = from;
			tween.to = to;
		}
	}

	[SerializeField]
	private List<TweenPositionData> tweenDatas = new List<TweenPositionData>();
	private List<TweenPosition> tweens = new List<TweenPosition>();

	/// <summary>
	/// Calling this again adds a second set of components and appends them too, which is why
	/// TweenGroup.Refresh destroys existing tweeners first. An empty list adds nothing.
	/// </summary>
	public void Awake(GameObject gameObject)
	{
		for (int i = 0; i < tweenDatas.Count; ++i)
		{
			var t = tweenDatas[i];
			var tween = gameObject.AddComponent<TweenPosition>();
			t.Set(tween);
			tweens.Add(tween);
		}
	}
}

/// <summary>
/// Same pattern as the position group, creating TweenScale components.
/// </summary>
[Serializable]
public class TweenScaleGroup
{
	[Serializable]
	public sealed class TweenScaleData : UITweenData
	{
		/// <summary>
		/// Both ends default to zero, so an unedited entry animates the scale to zero.
		/// </summary>
		public Vector3 from = Vector3.zero;
		public Vector3 to = Vector3.zero;

		public void Set(TweenScale tween)
		{
			tween.enabled = enabled;
			tween.tweenGroup = tweenGroup;
			tween.style = style;
			tween.delay = delay;
			tween.duration = duration;
			tween.ignoreTimeScale = ignoreTimeScale;
            tween.animationCurve = animationCurve;
            tween.onFinished = onFinished;

			tween.from = from;
			tween.to = to;
		}
	}

	[SerializeField]
	private List<TweenScaleData> tweenDatas = new List<TweenScaleData>();
	private List<TweenScale> tweens = new List<TweenScale>();

	public void Awake(GameObject gameObject)
	{
		for (int i = 0; i < tweenDatas.Count; ++i)
		{
			var t = tweenDatas[i];
			var tween = gameObject.AddComponent<TweenScale>();
			t.Set(tween);
			tweens.Add(tween);
		}
	}
}

/// <summary>
/// Same pattern, creating TweenAlpha components.
/// </summary>
[Serializable]
public class TweenAlphaGroup
{
	[Serializable]
	public sealed class TweenAlphaData : UITweenData
	{
		/// <summary>
		/// Both ends default to 1, fully opaque, so nothing changes until edited.
		/// </summary>
		public float from = 1;
		public float to = 1;

		public void Set(TweenAlpha tween)
		{
			tween.enabled = enabled;
			tween.tweenGroup = tweenGroup;
			tween.style = style;
			tween.delay = delay;
			tween.duration = duration;
			tween.ignoreTimeScale = ignoreTimeScale;
            tween.animationCurve = animationCurve;
            tween.onFinished = onFinished;

			tween.from = from;
			tween.to = to;
		}
	}

	[SerializeField]
	private List<TweenAlphaData> tweenDatas = new List<TweenAlphaData>();
	private List<TweenAlpha> tweens = new List<TweenAlpha>();

	public void Awake(GameObject gameObject)
	{
		for (int i = 0; i < tweenDatas.Count; ++i)
		{
			var t = tweenDatas[i];
			var tween = gameObject.AddComponent<TweenAlpha>();
			t.Set(tween);
			tweens.Add(tween);
		}
	}
}

/// <summary>
/// Same pattern, creating TweenColor components.
/// </summary>
[Serializable]
public class TweenColorGroup
{
	[Serializable]
	public sealed class TweenColorData : UITweenData
	{
		/// <summary>
		/// Both ends default to white, so an unedited entry produces no visible color change.
		/// </summary>
		public Color from = Color.white;
		public Color to = Color.white;

		public void Set(TweenColor tween)
		{
			tween.enabled = enabled;
			tween.tweenGroup = tweenGroup;
			tween.style = style;
			tween.delay = delay;
			tween.duration = duration;
			tween.ignoreTimeScale = ignoreTimeScale;
            tween.animationCurve = animationCurve;
            tween.onFinished = onFinished;

			tween.from = from;
			tween.to = to;
		}
	}

	[SerializeField]
	private List<TweenColorData> tweenDatas = new List<TweenColorData>();
	private List<TweenColor> tweens = new List<TweenColor>();

	public void Awake(GameObject gameObject)
	{
		for (int i = 0; i < tweenDatas.Count; ++i)
		{
			var t = tweenDatas[i];
			var tween = gameObject.AddComponent<TweenColor>();
			t.Set(tween);
			tweens.Add(tween);
		}
	}
}

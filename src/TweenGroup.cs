/*
 * Builds tweens for preview in the editor. The Refresh context-menu command destroys every
 * UITweener on this object and its children, including inactive ones. It then has each of the four
 * serialized groups add fresh tween components to this object.
 */
using UnityEngine;

public class TweenGroup : MonoBehaviour
{
	[SerializeField]
	TweenPositionGroup tweenPositionGroup = new TweenPositionGroup();

	[SerializeField]
	TweenScaleGroup tweenScaleGroup = new TweenScaleGroup();

	[SerializeField]
	TweenAlphaGroup tweenAlphaGroup = new TweenAlphaGroup();

	[SerializeField]
	TweenColorGroup tweenColorGroup = new TweenColorGroup();

	private void Awake()
	{
		// 这个组件只用于预览，实际挂载的时候会自动删掉
		DestroyImmediate(this);
	}

	[ContextMenu("Refresh")]
	private void Refresh()
	{
		// 先清除上次记录
		var tweens = GetComponentsInChildren<UITweener>(true);
		// Without this pass, each Refresh would add another full set of tweens on top of the
		// previous ones.
		foreach (var t in tweens)
		{
			DestroyImmediate(t);
		}

		// 重新添加
		tweenPositionGroup.Awake(gameObject);
		tweenScaleGroup.Awake(gameObject);
		tweenAlphaGroup.Awake(gameObject);
		tweenColorGroup.Awake(gameObject);
	}
}

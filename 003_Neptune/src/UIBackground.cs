/*
 * Barrier fixed to the background role. Its attribute is forced to MustCreateButNotFullScreen plus
 * IsFillBarrier on awake and again on every inspector change. CreatePlain builds one under a
 * parent from plain data.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode] // インスペクタからの書き換えを反映
public class UIBackground : UIBarrier
{
	public enum BackgroundType
	{
		Screen = 0,
		Dialog = 1,
	}
	public BackgroundType backgroundType = BackgroundType.Screen;

	protected sealed override void OnAwake()
	{
		attribute = UIAttribute.MustCreateButNotFullScreen
				| UIAttribute.IsFillBarrier;
		base.OnAwake();
	}

	protected sealed override IEnumerator Init()
	{
		yield break;
	}

	/// <summary>
	/// Left empty, so hiding a background skips UIBarrier's deactivation and focus handling.
	/// </summary>
	protected sealed override void OnHidden()
	{
	}

	// !インスペクタの変更検知
	private void OnValidate()
	{
		attribute = UIAttribute.MustCreateButNotFullScreen
			| UIAttribute.IsFillBarrier;
	}

	static public UIBackground CreatePlain(GameObject _parent)
	{
		UIBarrierPlain plain = new UIBarrierPlain
		{
			name = string.Empty,
			depth = 0,
			color = Color.white,
			barrierType = BarrierType.Background,
			prefab = null,
			sortingOrder = 0,
			layer = _parent.layer,		// 親の情報を使用する.
		};

		// The plain data selects the Background barrier type and a white color.
		return CreatePlainUI<UIBackground>(plain, _parent);
	}
}

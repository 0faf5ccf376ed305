using UnityEngine;

/// <summary>
/// Base of the talk scene's parts (textures, characters, labels, windows, ...): the id the talk
/// script names a part by, its depth, and the eased moves, scales, turns and fades that iTween
/// plays. Positions are percent of half the talk screen from its centre; float.MaxValue (a "*" in
/// the script) keeps that axis where it is.
/// </summary>
public class UIPartsTalkBase : MonoBehaviour
{
	/// <summary>
	/// スクリプト上のID
	/// </summary>
	public string ControlId = string.Empty;

	private int baseDepth;

	/// <summary>
	/// The widget on this object, if it has one.
	/// </summary>
	public UIWidget BaseWidget
	{
		get { return GetComponent<UIWidget>(); }
	}

	/// <summary>
	/// 表示深度: the depth of this object's panel, or else of its widget.
	/// </summary>
	public int BaseDepth
	{
		get { return baseDepth; }
		set
		{
			baseDepth = value;
			UIPanel panel = GetComponent<UIPanel>();
			if (panel != null)
			{
				panel.depth = value;
			}
			else if (BaseWidget != null)
			{
				BaseWidget.depth = value;
			}
		}
	}

	/// <summary>
	/// パラメーターをセット
	/// </summary>
	public virtual void SetParameter(string ControlId, int Depth)
	{
		this.ControlId = ControlId;
		BaseDepth = Depth;
	}

	/// <summary>
	/// 位置を設定する
	/// </summary>
	public void SetPosition(float PosPerX, float PosPerY)
	{
		transform.localPosition = GetVectorPerValue(transform.localPosition, PosPerX, PosPerY);
	}

	/// <summary>
	/// サイズを変更する
	/// </summary>
	public virtual void SetScale(Vector3 Scale)
	{
		transform.localScale = Scale;
	}

	/// <summary>
	/// 拡大率を百分率で設定する, e.g. 150 for one and a half times.
	/// </summary>
	public void SetPercentScale(float ScalePerX, float ScalePerY)
	{
		transform.localScale = new Vector3(ScalePerX / 100f, ScalePerY / 100f, 1f);
	}

	/// <summary>
	/// 不透明度を変更する
	/// </summary>
	public virtual void SetWidgetAlpha(float Alpha)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null)
		{
			rect.alpha = Alpha;
		}
	}

	/// <summary>
	/// オブジェクトを指定位置に、Easing付きで移動させる
	/// </summary>
	public virtual void SetEaseMove(float PosPerX, float PosPerY, TalkCommand.TWEEN TweenType, float MoveTime)
	{
		MoveTo(GetVectorPerValue(transform.localPosition, PosPerX, PosPerY), TweenType, MoveTime);
	}

	/// <summary>
	/// Like SetEaseMove, to a point given in units rather than percent.
	/// </summary>
	public void SetEaseMovePoint(float PosX, float PosY, TalkCommand.TWEEN TweenType, float MoveTime)
	{
		Vector3 org = transform.localPosition;
		MoveTo(new Vector3((PosX == float.MaxValue) ? org.x : PosX, (PosY == float.MaxValue) ? org.y : PosY, org.z), TweenType, MoveTime);
	}

	/// <summary>
	/// 拡大縮小 (ScaleX and ScaleY are factors; z takes their mean)
	/// </summary>
	public virtual void SetEaseScale(float ScaleX, float ScaleY, TalkCommand.TWEEN TweenType, float MoveTime)
	{
		Vector3 dest = new Vector3(ScaleX, ScaleY, (ScaleX + ScaleY) / 2.0f);
		iTween.ValueTo(gameObject, iTween.Hash("from", transform.localScale, "to", dest, "time", MoveTime, "easetype", GetTweenEaseType(TweenType), "onUpdate", "SetScale"));
	}

	/// <summary>
	/// z軸の回転
	/// </summary>
	public virtual void SetEaseRotate(float RotateZ, TalkCommand.TWEEN TweenType, float Time)
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", transform.localEulerAngles.z, "to", RotateZ, "time", Time, "easetype", GetTweenEaseType(TweenType), "onUpdate", "SetRotateZ"));
	}

	/// <summary>
	/// 不透明度の演出: fades to Alpha (0 to 1) over Time.
	/// </summary>
	public void SetEaseEffect(TalkCommand.TWEEN TweenType, float Time, float Alpha)
	{
		UIRect rect = GetComponent<UIRect>();
		float from = (rect != null) ? rect.alpha : 1f;
		iTween.ValueTo(gameObject, iTween.Hash("from", from, "to", Mathf.Clamp01(Alpha), "time", Time, "easetype", GetTweenEaseType(TweenType), "onUpdate", "SetWidgetAlpha"));
	}

	/// <summary>
	/// Percent of half the talk screen to units, e.g. 50,50 is midway to the top-right corner;
	/// float.MaxValue keeps that axis of Org.
	/// </summary>
	protected Vector3 GetVectorPerValue(Vector3 Org, float PosPerX, float PosPerY)
	{
		float x = (PosPerX == float.MaxValue) ? Org.x : (TalkManager.GetScreenWidth() / 2) * (PosPerX / 100.0f);
		float y = (PosPerY == float.MaxValue) ? Org.y : (TalkManager.GetScreenHeight() / 2) * (PosPerY / 100.0f);
		return new Vector3(x, y, Org.z);
	}

	/// <summary>
	/// LINEAR is constant speed, ADD speeds up and DEC slows down.
	/// </summary>
	protected iTween.EaseType GetTweenEaseType(TalkCommand.TWEEN TweenType)
	{
		switch (TweenType)
		{
			case TalkCommand.TWEEN.ADD: return iTween.EaseType.easeInQuad;
			case TalkCommand.TWEEN.DEC: return iTween.EaseType.easeOutQuad;
			default: return iTween.EaseType.linear;
		}
	}

	private void MoveTo(Vector3 Dest, TalkCommand.TWEEN TweenType, float MoveTime)
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", Dest, "time", MoveTime, "islocal", true, "easetype", GetTweenEaseType(TweenType), "oncomplete", "CompleteHandler"));
	}

	private void SetRotateZ(float RotateZ)
	{
		Vector3 angles = transform.localEulerAngles;
		transform.localEulerAngles = new Vector3(angles.x, angles.y, RotateZ);
	}

	/// <summary>
	/// Receives iTween's end of a move.
	/// </summary>
	private void CompleteHandler()
	{
	}
}

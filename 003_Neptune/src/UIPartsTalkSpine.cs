/*
 * Shows a Spine character for a talk scene through an NGUIForSpine component that Initialize adds.
 * Until that component reports load end, SetEaseMove and SetMotion store their latest arguments
 * instead of acting. _LoadEndCallback clears the loading flag and then calls the caller's
 * callback. SetScale, SetSkin, SetWink and SetParameter pass straight to the component, so they
 * need Initialize to have run.
 */
using System;
using UnityEngine;
using TalkScript;

/// <summary>
/// トークシーン用のスパインUI
/// </summary>
public class UIPartsTalkSpine : UIPartsTalkBase
{
	[SerializeField]
	private NGUIForSpine m_Spine;
	private bool m_NowLoading = false;
	private System.Action m_LoadEndCallback;

	//ロード遅延時の処理中アップデート
	private string m_MotionName;
	private TalkCommand.LOOP m_LoopType;
	private bool m_Moving = false;
	private float m_PosPerX;
	private float m_PosPerY;
	private TalkCommand.TWEEN m_TweenType;
	private float m_MoveTime;	

	/// <summary>
	/// パーツの初期化
	/// </summary>
	public void Initialize(int AvatarId, System.Action LoadEndCallback = null)
	{
		// Clears the motion and move requests stored for a previous avatar.
		m_MotionName = string.Empty;
		m_Moving = false;

		// Set before SetAvatarId, so even if the load-end callback runs inside that call, the flag
		// still ends up cleared.
		m_NowLoading = true;
		m_LoadEndCallback = LoadEndCallback;
		// A new NGUIForSpine is added on every call; the one held before is removed first.
		if(null != m_Spine) {
			Destroy(m_Spine);
		}
		m_Spine = gameObject.AddComponent<NGUIForSpine>();
		// The wrapper clears m_NowLoading before the caller's callback runs.
		m_Spine.SetAvatarId(AvatarId, _LoadEndCallback);
	}

	void OnDestroy()
	{
		if(null != m_Spine) {
			Destroy(m_Spine);
			m_Spine = null;
		}
	}

	#region CallBack

	/// <summary>
	/// パラメーターをセット
	/// </summary>
	public override void SetParameter(string ControlId, int Depth)
	{
		base.SetParameter(ControlId, Depth);
		m_Spine.depth = Depth;
	}

	/// <summary>
	/// 位置を設定する
	/// </summary>
	public void SetPosition(float PosPerX, float PosPerY)
	{
		gameObject.transform.localPosition = new Vector3((TalkManager.GetScreenWidth() / 2) * (PosPerX / 100.0f), (TalkManager.GetScreenHeight() / 2) * (PosPerY / 100.0f), 0);
	}
	
	/// <summary>
	/// オブジェクトを指定位置に、Easing付きで移動させる
	/// </summary>
	public override void SetEaseMove(float PosPerX, float PosPerY, TalkCommand.TWEEN TweenType, float MoveTime)
	{
		if (m_NowLoading) { //ロード中は、ためる
			// Only the latest request is kept; a second call during loading overwrites the first.
			m_Moving = true;
			m_PosPerX = PosPerX;
			m_PosPerY = PosPerY;
			m_TweenType = TweenType;
			m_MoveTime = MoveTime;
		}
		else {
			_SetEaseMove(PosPerX, PosPerY, TweenType, MoveTime);
		}
	}

	public void _SetEaseMove(float PosPerX, float PosPerY, TalkCommand.TWEEN TweenType, float MoveTime)
	{
		Vector3 Org = gameObject.transform.localPosition;
		Vector3 Dest = GetVectorPerValue(Org, PosPerX, PosPerY);
		
		iTween.EaseType Ease = GetTweenEaseType(TweenType);
		
		// Moves in local space; iTween calls CompleteHandler on this object when the move ends.
		iTween.MoveTo(gameObject, iTween.Hash("position", Dest, "time", MoveTime,
		                                      "islocal", true, "easetype", Ease, "oncomplete", "CompleteHandler"));

		// Clears the stored-move flag, because any move has now been issued.
		m_Moving = false;
	}

	/// <summary>
	/// キャラクターをEaseScaleで移動
	/// </summary>
	public override void SetEaseScale(float ScaleX, float ScaleY, TalkCommand.TWEEN TweenType, float MoveTime)
	{
		//イージング名称の置き換え
		iTween.EaseType Ease = GetTweenEaseType(TweenType);
		
		//遷移開始地点でのスケール値
		Vector3 Org = gameObject.transform.localScale;
		
		//遷移先スケール値
		Vector3 Dest = new Vector3(ScaleX, ScaleY, (ScaleX + ScaleY) / 2.0f);
		
		//スケールの変更
		iTween.ValueTo(gameObject, iTween.Hash("from", Org, "to", Dest, "time", MoveTime, "easetype", Ease,
		                                       "onUpdate", "SetScale"));
	}

	/// <summary>
	/// サイズを変更する
	/// </summary>
	public override void SetScale(Vector3 Scale)
	{
		m_Spine.SetScale(Scale);
	}

	public void SetSkin(string SkinName)
	{
		m_Spine.SetSkin(SkinName);
	}

	public void SetWink(bool Wink)
	{
		m_Spine.SetWink(Wink);
	}

	/// <summary>
	/// SpineLoadEndコールバック。
	/// </summary>
	void _LoadEndCallback()
	{
		m_NowLoading = false;
		if(null != m_LoadEndCallback)	m_LoadEndCallback();
	}
	#endregion

	/// <summary>
	/// Spineのモーションを変更する
	/// </summary>
	public void SetMotion(string MotionName, TalkCommand.LOOP LoopType)
	{
		if (m_NowLoading) {
			// The latest motion wins while loading, and m_MotionName keeps it until a motion is
			// played after load.
			m_MotionName = MotionName;
			m_LoopType = LoopType;
		}else {
			_SetMotion(MotionName, LoopType);
			// Emptied after playing, so an empty name means no motion is waiting.
			m_MotionName = string.Empty;
		}
	}

	public void _SetMotion(string MotionName, TalkCommand.LOOP LoopType)
	{
		bool Loop = false;
		// Any LOOP value other than LOOP_ON plays once.
		if (LoopType == TalkCommand.LOOP.LOOP_ON) {
			Loop = true;
		}
		m_Spine.SetMotion(MotionName, Loop);
	}
}

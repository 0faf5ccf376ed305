/*
 * Shows an animated quest-information banner built from a number label and a name label.
 * InitAnimaiton hides both labels and caches the UIWidget, and it must run first because m_widget
 * is only assigned there. StartAnimation runs a coroutine that makes the widget opaque, starts
 * animTrans and registers EndAnimation as its callback. The coroutine then slides and fades in the
 * number label, and a quarter second later the name label. EndAnimation fades the whole widget out
 * and deactivates the object. StopAnimation and ExitAnimation halt the sequence early.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class EffectQuestInformation : MonoBehaviour
{
	[SerializeField]private AnimationTransformController				animTrans;

	[SerializeField]private GameObject									barTitle;
	[SerializeField]private TextMeshPro									textQuestNum;
	[SerializeField]private TextMeshPro									textQuestName;
	
	[SerializeField]private UILabel										labelQuestNum;
	[SerializeField]private UILabel										labelQuestName;

	/// <summary>
	/// The labels read these values only when the coroutine reaches them (about 0.6 s and 0.85 s
	/// after start), so a later set does not change text already shown.
	/// </summary>
	private string														m_questNum;
	private string														m_questName;

	private UIWidget													m_widget;

	/// <summary>
	/// Scratch values reused for every tween; each name must match the one StopAnimation passes to
	/// iTween.StopByName, or that tween keeps running.
	/// </summary>
	private string														m_tweenId;
	private Hashtable													m_hash;

	public string QuestNum
	{
		get
		{
			return m_questNum;
		}
		set
		{
			m_questNum = value;
		}
	}

	public string QuestName
	{
		get
		{
			return m_questName;
		}
		set
		{
			m_questName = value;
		}
	}

	//=====================================
	/**
	 * 初期化
	 */
	public void InitAnimaiton()
	{
		labelQuestNum.gameObject.SetActive( false );
		labelQuestName.gameObject.SetActive( false );
		// Also read by co_StartAnimation and OnUpdateAlpha, so calling either before this line
		// leaves them without a widget.
		m_widget = gameObject.GetComponent<UIWidget>();
	}

	/**
	 * シーン開始
	 */
	public void StartAnimation()
	{
		// Passes the method name, the same name that StopAnimation and ExitAnimation give to
		// StopCoroutine.
		RsUtil.StartCoroutineSafe(this, "co_StartAnimation", null);
	}

	//=====================================
	/**
	 * アニメーション用
	 */
	private IEnumerator co_StartAnimation()
	{
		yield return null;


		m_widget.alpha = 1f;
		animTrans.AnimationSequence();
		// The fade-out is started by animTrans through this callback, not by the coroutine itself.
		animTrans.Callback = EndAnimation;

		yield return new WaitForSeconds( 0.6001f );

		Vector3 fromPosition = new Vector3( 200f, 0f, 0f );
		Vector3 toPosition = Vector3.zero;

		// A name of three or more characters raises the number label: for "ABC" it slides from
		// (200,17,0) to (0,17,0), while a null, empty or two-character name keeps it at y 0.
		if( !RsUtil.IsNullOrEmpty( QuestName ) && QuestName.Length >= 3 )
		{
			fromPosition.y = 17;
			toPosition.y = 17;
		}

		labelQuestNum.transform.localPosition = fromPosition;
		labelQuestNum.text = m_questNum;
		labelQuestNum.alpha = 0f;
		labelQuestNum.gameObject.SetActive( true );

		m_tweenId = "MoveTo__labelQuestNum";
		// Stopping a tween of the same name first keeps a rerun from stacking two moves on one
		// label.
		iTween.StopByName( labelQuestNum.gameObject, m_tweenId );
		m_hash = iTween.Hash
		(
			"name",			m_tweenId,
			"position",		toPosition,
			"islocal",		true,
			"time",			0.6f,
			"easeType",		iTween.EaseType.easeInOutExpo,
			"onupdate",		"OnUpdate_Color"
		);
		iTween.MoveTo( labelQuestNum.gameObject, m_hash );
		m_tweenId = "ValueTo__labelQuestNum";
		iTween.StopByName( gameObject, m_tweenId );

		// The move only changes position, so a separate 0-to-1 value tween on this object drives
		// the label alpha through OnUpdate_Num_Color.
		m_hash = iTween.Hash
		(
			"name",			m_tweenId,
			"from",			0f,
			"to",			1f,
			"time",			0.6f,
			"easeType",		iTween.EaseType.easeInOutExpo,
			"onupdate",		"OnUpdate_Num_Color"
		);
		iTween.ValueTo( gameObject, m_hash );


		// Staggers the name label 0.25 s behind the number label.
		yield return new WaitForSeconds( 0.2501f );

		// The name label always sits at y -33 and slides 200 units left, whatever the name length.
		labelQuestName.transform.localPosition = new Vector3( 200f, -33f, 0f );
		labelQuestName.text = m_questName;
		labelQuestName.alpha = 0f;
		labelQuestName.gameObject.SetActive( true );
		
		m_tweenId = "MoveTo__labelQuestName";
		iTween.StopByName( labelQuestName.gameObject, m_tweenId );
		m_hash = iTween.Hash
		(
			"name",			m_tweenId,
			"position",		new Vector3( 0f, -33f, 0f ),
			"islocal",		true,
			"time",			0.6f,
			"easeType",		iTween.EaseType.easeInOutExpo
		);
		iTween.MoveTo( labelQuestName.gameObject, m_hash );
		m_tweenId = "ValueTo__labelQuestName";
		iTween.StopByName( gameObject, m_tweenId );

		m_hash = iTween.Hash
		(
			"name",			m_tweenId,
			"from",			0f,
			"to",			1f,
			"time",			0.6f,
			"easeType",		iTween.EaseType.easeInOutExpo,
			"onupdate",		"OnUpdate_Name_Color"
		);
		iTween.ValueTo( gameObject, m_hash );

		yield return new WaitForSeconds( 0.6001f );
	}

	/**
	 * アニメーション終了
	 */
	public void StopAnimation()
	{
		// Labels are left at their current position and alpha; nothing here resets them.
		StopCoroutine( "co_StartAnimation" );

		m_tweenId = "MoveTo__labelQuestNum";
		iTween.StopByName( labelQuestNum.gameObject, m_tweenId );
		m_tweenId = "ValueTo__labelQuestNum";
		iTween.StopByName( gameObject, m_tweenId );

		m_tweenId = "MoveTo__labelQuestName";
		iTween.StopByName( labelQuestName.gameObject, m_tweenId );
		m_tweenId = "ValueTo__labelQuestName";
		iTween.StopByName( gameObject, m_tweenId );

		m_tweenId = "ValueTo__gameObject";
		// Also stops the fade-out that EndAnimation starts.
		iTween.StopByName( gameObject, m_tweenId );
	}

	private void OnUpdate_Num_Color( float _a )
	{
		labelQuestNum.alpha = _a;
	}
	
	private void OnUpdate_Name_Color( float _a )
	{
		labelQuestName.alpha = _a;
	}

	/**
	 * エフェクト終了
	 */
	public void EndAnimation()
	{
		// Any earlier fade is stopped first, so the fade always restarts from alpha 1 even if it
		// was already part way down.
		m_tweenId = "ValueTo__gameObject";
		iTween.StopByName( gameObject, m_tweenId );

		m_hash = iTween.Hash
		(
			"name",			m_tweenId,
			"from",			1f,
			"to",			0f,
			"time",			0.3f,
			"easeType",		iTween.EaseType.easeOutQuad,
			"onupdate",		"OnUpdateAlpha",
			"oncomplete",	"OnCompleteAlpha"
		);
		iTween.ValueTo( gameObject, m_hash );
	}

	private void OnUpdateAlpha( float _a )
	{
		m_widget.alpha = _a;
	}

	private void OnCompleteAlpha()
	{
		// The widget alpha stays 0 until co_StartAnimation sets it back to 1.
		gameObject.SetActive( false );
	}

	/**
	 * エフェクト強制終了
	 */
	public void ExitAnimation()
	{
		// Only the coroutine is stopped; tweens it already started run to their end.
		StopCoroutine( "co_StartAnimation" );
	}
}

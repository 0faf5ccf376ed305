/*
 * Scrolls a label's text across a belt as a looping state machine driven by Update. The text
 * slides in from initPosition to startPosition in 0.5 seconds, waits, and scrolls left until its
 * right edge passes endPosition. After a pause, ReStart shows the next string in the list. Init
 * derives the three positions from the belt widget's left edge and width. ReStart sizes the label
 * from the next string's character count and sets the scroll time from that width and the speed. A
 * fade-out state keeps scrolling while the alpha drops, then also restarts.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 流れるテキストのクラス
/// </summary>
[RequireComponent(typeof(UILabel))]
public class UIScrollStringFont : MonoBehaviour
{
	/// <summary>横スクロールの初期座標</summary>
	[SerializeField]
	private float		initPosition = 500.0f;

	/// <summary>横スクロールの開始座標</summary>
	[SerializeField]
	private float startPosition = -530f;
	
	/// <summary>横スクロールの終了座標</summary>
	[SerializeField]
	private float endPosition = -550.0f;


	/// <summary>横スクロールの速度</summary>
	private float speedPerSec = 70.0f ;

	/// <summary>画像を止める時間</summary>
	[SerializeField]
	private float delayTime = 3.0f ;


	/// <summary>スクロール動作終了時の動作待ち時間</summary>
	[SerializeField]
	private float waitTimeForComplete = 1.0f;

	/// <summary>UILabelの文字部分のリスト</summary>
	private List<string>		textBuffer;
	
	/// <summary>文字部分のindex</summary>
	private int			  		indexBuffer;

	/// <summary>UILabel</summary>
	private UILabel 			label;


	/// <summary>
	/// Belt whose left edge and width define the positions; if unset, Init takes the only UISprite
	/// under the parent.
	/// </summary>
	[SerializeField]
	private UIWidget	beltObj;

	/// <summary>
	/// When true, Start scrolls the label's existing text; when false, Start clears it and stays
	/// idle.
	/// </summary>
	[SerializeField]
	private bool	playOnAwake;

	/// <summary>
	/// Refers to the same list as textBuffer after SetTextList.
	/// </summary>
	public List<string>		viewTextBuffer;

	/// <summary>
	/// Added to startPosition only.
	/// </summary>
	[SerializeField]
	private float additionalOffsetX;

	/// <summary>オフセット.</summary>
	private static readonly float OFFSET_START_X		= 20f;

	/// <summary>移動時間.</summary>
	private static readonly float SCROLL_NEED_TIME	= 0.5f;

	/// <summary>表示するテキストを差し替えるための関数.</summary>
	public TextBuildAction TextBuilder;
	/// <summary>
	/// When set, ReStart calls it every cycle and replaces the text list with its result.
	/// </summary>
	public delegate List<string> TextBuildAction();

	// private
	private float timerCount;
	/// <summary>
	/// Seconds for the scroll phase, set in ReStart as label width over speed.
	/// </summary>
	private float scrollNeedTime;

	
	/// <summary>動作状態.</summary>
	private enum STATUS
	{
		/// <summary>何もしてない.</summary>
		NONE,
		/// <summary>画面内に入ってくる.</summary>
		MOVE_IN,
		/// <summary>動作完了待ち.</summary>
		MOVE_WAIT,
		/// <summary>スクロール中</summary>
		SCROLL,
		/// <summary>スクロール完了待ち</summary>
		SCROLL_WAIT,
		/// <summary>フェード</summary>
		FADE_OUT,		
	}
	
	/// <summary>フェードに使用.</summary>
	private STATUS		status		= STATUS.NONE;
	/// <summary>
	/// Separate from timerCount, so the fade has its own clock while the position keeps following
	/// timerCount.
	/// </summary>
	private float 		fadeTimerCount;
	
	/// <summary>移動の起点.</summary>
	private float 		startX;

	/// <summary>取り出すテキストのGetter.</summary>
	public string text
	{
		get
		{
			if(this.textBuffer == null)
			{
				return null;
			}

			// Returns the first entry, not necessarily the one being shown.
			return this.textBuffer[0];
		}
		set
		{
			// Replaces any list with a single entry, so ReStart keeps showing that one string.
			this.textBuffer = new List<string>();
			this.textBuffer.Add(value);
		}
	}

	/// <summary>
	/// スピードを設定する.
	/// </summary>
	/// <param name="speed">Speed.</param>
	public void SetSpeed(float speed)
	{
		this.speedPerSec = speed;
	}

	/// <summary>
	/// テキストリストを設定する.
	/// </summary>
	/// <param name="textList">Text list.</param>
	public void SetTextList(List<string> textList)
	{
		this.textBuffer = textList;
		this.viewTextBuffer = this.textBuffer;
	}

	/// <summary>
	/// 起動直後.
	/// </summary>
	protected void Awake()
	{
		this.label = gameObject.GetComponent<UILabel>();
		this.label.overflowMethod = UILabel.Overflow.ClampContent;

		if(this.label == null)
		{
			LogHelper.LogError("no exist UILabel at " + base.gameObject.name);
		}
	}

	/// <summary>
	/// 初回処理.
	/// </summary>
	protected void Start()
	{
		if(this.playOnAwake)
		{
			this.text = this.label.text;
			// Start calls ReStart before Init, so this first pass uses the serialized positions
			// until Init overwrites them.
			this.ReStart();
		}
		else
		{
			this.label.text = string.Empty;
			this.Status = STATUS.NONE;
		}

		this.Init();
	}

	/// <summary>
	/// 初期化処理.
	/// </summary>
	private void Init()
	{
		//オブジェクトが設定されていなければ親から探す
		if(this.beltObj == null)
		{
			// The belt is taken only when exactly one UISprite is under the parent; with none or
			// several, Init returns and the serialized positions stay.
			UISprite[] objs = this.gameObject.transform.parent.GetComponentsInChildren<UISprite>();
			if(objs != null && objs.Length == 1)
			{
				this.beltObj = objs[0];
			}

			if(this.beltObj == null) return;
		}
		
		//---pivotを退避して変更し、中央座標を割り出す-------
		//　ラベルはPivotが左端になっている
		this.label.pivot = UIWidget.Pivot.Left;
		
		//ベルトのPivotを退避しておいて、ローカル座標だけ取得します、
		//置く場所をBeltの横にすると、NPからBeltが見えない場合があり、disactiveで処理されないことがあるため
		float beltPosLeft        = 0.0f;
		// The pivot is set to Left just long enough to read the belt's left-edge x, then put back.
		UIWidget.Pivot beltPivot = this.beltObj.pivot;  //ベルトのピボットを退避
		this.beltObj.pivot = UIWidget.Pivot.Left;
		beltPosLeft        = this.beltObj.transform.localPosition.x;
		this.beltObj.pivot = beltPivot;                 //Pivotをもとに戻す

		//---設置----------
		this.startPosition  = beltPosLeft + OFFSET_START_X + this.additionalOffsetX;
		// Example: belt left at -300, width 600 and additionalOffsetX 0 give startPosition -280,
		// endPosition -320 and initPosition 320.
		this.endPosition    = beltPosLeft - OFFSET_START_X;
		this.initPosition   = beltPosLeft + this.beltObj.width + OFFSET_START_X;
	}
	#region 位置調整

	/// <summary>
	/// 状態を変更する.
	/// </summary>
	private STATUS Status
	{
		get
		{
			return this.status;
		}
		set
		{
			this.status = value;
			// FADE_OUT keeps timerCount and the current alpha, so the scroll position carries on;
			// every other state restores alpha 1 and restarts the timer.
			if( this.status == STATUS.FADE_OUT )
			{
			}
			else
			{
				if(this.label)
				{
					//透過率を元に戻す
					this.label.alpha = 1.0f;
				}
				
				//通常動作時は時間を初期化
				this.timerCount = 0.0f;
			}
		}
	}
	
	/// <summary>ベルトに表示されなくなった時.</summary>
	private float PosMoveInEnd
	{
		get
		{
			return this.startPosition;
		}
	}
	
	/// <summary>
	/// スクロールの終了位置
	/// </summary>
	private float PosScrollEnd
	{
		get
		{
			// With the label pivoted left, this x puts its right edge at endPosition; e.g.
			// endPosition -320 and width 100 give -420.
			return this.endPosition - this.label.width;
		}
	}
	#endregion

	/// <summary>
	/// 更新.
	/// </summary>
	private void Update()
	{
		float x = 0f ;

		switch (this.Status)
		{
		case STATUS.NONE:
			break;
			
		case STATUS.MOVE_IN:
			this.timerCount += Time.deltaTime;
			x = this.GetXForMoveIn( this.timerCount );
			RsUtil.SetLocalX( this.transform, x );

			// Interpolation clamps at the end, so x reaches PosMoveInEnd exactly and this test
			// ends the slide.
			if( x <= this.PosMoveInEnd )
			{
				this.Status = STATUS.MOVE_WAIT;
			}
			break;

		case STATUS.MOVE_WAIT:
			this.timerCount += Time.deltaTime;

			// Waits twice waitTimeForComplete, 2 seconds by default, before scrolling.
			if( this.timerCount > this.waitTimeForComplete * 2.0f )
			{
				this.Status = STATUS.SCROLL;
			}

			break;

		case STATUS.SCROLL:
			this.timerCount += Time.deltaTime;
			x = this.GetXForScroll( this.timerCount );
			RsUtil.SetLocalX ( this.transform, x );

			if (x <= this.PosScrollEnd)
			{
				this.Status = STATUS.SCROLL_WAIT;
			}
			break;

		case STATUS.SCROLL_WAIT:
			this.timerCount += Time.deltaTime;
			// Holds 0.5 seconds at the end before the next text.
			if( this.timerCount > 0.5f )
			{
				this.ReStart();
			}

			break;

		case STATUS.FADE_OUT:
			this.timerCount += Time.deltaTime;

			// Uses the same timerCount as SCROLL, carried over by the Status setter.
			x = this.GetXForScroll( this.timerCount );
			RsUtil.SetLocalX ( this.transform, x );

			//フェードアウトの場合は別動作
			this.fadeTimerCount += Time.deltaTime;
			float alpha = this.GetAlphaForFadeOut( this.fadeTimerCount );
			this.label.alpha = alpha;

			// Alpha reaches 0 after 1 second, and the restart comes at 1.5 seconds.
			if (this.fadeTimerCount > 1.5f)
			{
				//リスタート
				this.ReStart();
			}
			
			break;
		default:
			//状態異常の時はすべて初期化
			this.ResetPosition();
			break;
		}
	}

	/// <summary>
	/// フェード時の透過率を算出.
	/// </summary>
	/// <returns>The alpha for fade out.</returns>
	/// <param name="time">Time.</param>
	private float GetAlphaForFadeOut(float time)
	{
		// For example, 0.4 seconds gives 0.6, and 1 second or more gives 0.
		return System.Math.Max(1 - time / 1f * 1f, 0);
	}
	
	/// <summary>時間からx座標を返します</summary>
	/// <returns>The x1.</returns>
	/// <param name="time">Time.</param>
	private float GetXForMoveIn(float time)
	{
		return this.GetXForRate(this.initPosition, this.PosMoveInEnd, UIScrollStringFont.SCROLL_NEED_TIME, time);
	}
	
	/// <summary>時間からx座標を返します</summary>
	/// <returns>The x1.</returns>
	/// <param name="time">Time.</param>
	private float GetXForMoveOut(float time)
	{
		return this.GetXForRate(this.startX, this.PosScrollEnd, UIScrollStringFont.SCROLL_NEED_TIME, time);
	}
	
	/// <summary>時間からx座標を返します</summary>
	/// <returns>The x.</returns>
	/// <param name="timer">Timer.</param>
	private float GetXForScroll(float time)
	{
		return this.GetXForRate(this.startPosition, this.PosScrollEnd, this.scrollNeedTime, time);
	}

	/// <summary>
	/// 時間で位置を割り出す関数.
	/// </summary>
	/// <returns>The for rate.</returns>
	/// <param name="startPos">Start position.</param>
	/// <param name="endPos">End position.</param>
	/// <param name="needTime">Need time.</param>
	/// <param name="nowTime">Now time.</param>
	private float GetXForRate(float startPos,float endPos, float needTime, float nowTime)
	{
		// Linear interpolation clamped at rate 1: start 320, end -280, needTime 0.5 and nowTime
		// 0.25 give rate 0.5 and x 20. A needTime of 0 with a positive nowTime gives an infinite
		// rate, which clamps to 1.
		float rate = nowTime / needTime ;

		if ( rate > 1 ) rate = 1;

		float move = startPos - endPos;
		return startPos - move * rate;
	}
	
	/// <summary>
	/// 初期座標から移動開始させる.
	/// </summary>
	public void ResetPosition()
	{        
		this.Status = STATUS.MOVE_IN;
		// The Status setter has already zeroed the timer, so the slide-in starts from initPosition
		// at time 0.
		RsUtil.SetLocalX( this.transform, this.initPosition );
	}

	/// <summary>
	/// スクロール開始。次リストのテキストを設置し、移動完了時間を再設定する
	/// </summary>
	public void ReStart()
	{
		this.ResetPosition();

		if(this.TextBuilder != null)
		{
			this.SetTextList(this.TextBuilder());
		}

		//現在のテキストを次のテキストへ
		//次のテキスト指定
		if(this.textBuffer != null && this.textBuffer.Count > 0 && this.label != null)
		{
			int nextIndex = this.indexBuffer;
			if(this.textBuffer != null && this.textBuffer.Count > 0)
			{
				// Advances cyclically: with 3 texts, index 2 goes to 0, and with 1 text it stays
				// 0. The modulo keeps it in range even after TextBuilder supplies a shorter list.
				nextIndex = (this.indexBuffer + 1) % this.textBuffer.Count;
			}
			
			string nextText = this.textBuffer[nextIndex];
			
			if(this.label.bitmapFont != null)
			{
				// Width is estimated as font size times the character count with markup stripped;
				// dynamic fonts use the label's font size the same way.
				this.label.width = this.label.bitmapFont.defaultSize * NGUIText.StripSymbols(nextText).Length;
			}
			else
			{
				this.label.width = this.label.fontSize * NGUIText.StripSymbols(nextText).Length;
			}
			
			this.label.text = nextText;
			this.indexBuffer = nextIndex;
		}

		//アニメの時間を再取得
		if(this.label != null)
		{
			float startToEnd = this.label.width;
			// Time depends on width alone; e.g. width 100 at 70 per second gives about 1.43
			// seconds. The distance scrolled is the width plus startPosition minus endPosition, so
			// the on-screen speed runs somewhat above speedPerSec.
			float needTime = startToEnd / this.speedPerSec;
			this.scrollNeedTime = needTime;
		}
	}

	/// <summary>
	/// 消えていくように見せる
	/// </summary>
	public void SetFadeOut()
	{
		// Only the fade clock restarts, while timerCount keeps running, so the text keeps moving
		// as it fades.
		this.fadeTimerCount = 0.0f;
		this.Status = STATUS.FADE_OUT;
	}

	/// <summary>
	/// アニメを開始していたらtrueをかえします.
	/// </summary>
	/// <returns><c>true</c> if this instance is tween running the specified go; otherwise, <c>false</c>.</returns>
	public bool IsTweenRunning(GameObject go)
	{
		// The answer comes from this object's activeInHierarchy; the argument is not read.
		return this.gameObject.activeInHierarchy;
	}
}

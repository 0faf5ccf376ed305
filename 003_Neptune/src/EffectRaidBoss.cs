/*
 * Shows a three-ring target (large, middle, small circles, each with an arrow sprite and four edge
 * sprites) under a local state machine with IDLE, DISPLAY and HIDE states. DoDisplay and DoHide
 * ask the machine to switch state after an optional wait, and Update advances it each frame.
 * Entering DISPLAY starts at the large ring and calls DispTarget, which resets every circle and
 * arrow and shows the ones for the current step, while m_goArrow spins each frame. The Hide
 * helpers grow a ring and its arrow to 1.5 times and fade them out. CheckHitArea tests an angle
 * against edge values, and co_StopTarget either ends the effect through EventOnEnd or redisplays
 * the current step.
 */
using UnityEngine;
using System.Collections;

public class EffectRaidBoss : MonoBehaviour
{
    [System.Serializable]
    private class localStateMachine : RsStateMachine<localState> {
        public localStateMachine() : base(false){} // フレーム末の状態更新無効にしてください
    };

    private enum localState {
        IDLE,
        DISPLAY,
        HIDE
    }

	/// <summary>
	/// Current ring; NONE makes co_StopTarget end the effect instead of showing another ring.
	/// </summary>
	private enum eTargetStep
	{
		NONE,
		LARGE,
		MIDDLE,
		SMALL
	}

	private localState state;

	// 状態管理
	[SerializeField] private localStateMachine		sm = new localStateMachine();

	[SerializeField]
	UISprite m_sprTargetLarge;

	[SerializeField]
	UISprite m_sprLarge_u;

	[SerializeField]
	UISprite m_sprLarge_d;

	[SerializeField]
	UISprite m_sprLarge_l;

	[SerializeField]
	UISprite m_sprLarge_r;
	
	[SerializeField]
	UISprite m_sprTargetMiddle;
	
	[SerializeField]
	UISprite m_sprMiddle_u;

	[SerializeField]
	UISprite m_sprMiddle_d;

	[SerializeField]
	UISprite m_sprMiddle_l;

	[SerializeField]
	UISprite m_sprMiddle_r;
	
	[SerializeField]
	UISprite m_sprTargetSmall;

	
	[SerializeField]
	UISprite m_sprSmall_u;

	[SerializeField]
	UISprite m_sprSmall_d;

	[SerializeField]
	UISprite m_sprSmall_l;

	[SerializeField]
	UISprite m_sprSmall_r;
	
	/// <summary>
	/// Rotated every frame while in DISPLAY.
	/// </summary>
	[SerializeField]
	GameObject m_goArrow;

	
	[SerializeField]
	UISprite m_sprArrowL;

	[SerializeField]
	UISprite m_sprArrowM;

	[SerializeField]
	UISprite m_sprArrowS;

	private eTargetStep m_eTargetStep;

	/// <summary>
	/// Read by co_StopTarget to decide whether the effect continues; DispTarget clears it.
	/// </summary>
	private bool m_IsHit;

	/// <summary>
	/// DispTarget sets this to true each time a ring is shown.
	/// </summary>
	private bool m_IsTap;
	public bool IsTap {
		get{ return m_IsTap;}
		set{ m_IsTap = value;}
	}

	/** SE制御用 */
	public System.Action EventOnEnd;

	void Awake ()
	{
		sm.Add( localState.IDLE,	OnInit_IDLE,	OnUpdate_IDLE,		OnExit_IDLE		);
		sm.Add( localState.DISPLAY,	OnInit_DISPLAY,	OnUpdate_DISPLAY,	OnExit_DISPLAY	);
		sm.Add( localState.HIDE,	OnInit_HIDE,	OnUpdate_HIDE,		OnExit_HIDE		);
		// All three states are registered before SetState, and the machine starts in IDLE.
		sm.SetState( localState.IDLE );
	}
	// Use this for initialization
	void Start ()
	{
		m_eTargetStep = eTargetStep.NONE;
		m_IsTap = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs the update handler of the current state; only DISPLAY does work each frame.
		sm.Update();
	}

	#region IDLE
	void OnInit_IDLE(){
    }

    void OnUpdate_IDLE(){

	}
	void OnExit_IDLE(){
    }
	#endregion
	
	#region DISPLAY
	Vector3 originalpos;

	void OnInit_DISPLAY(){
		// Every display restarts at the large ring, whatever step was reached before.
		m_eTargetStep = eTargetStep.LARGE;
		DispTarget();
	}
	void OnUpdate_DISPLAY(){
		// The spin is -5° per frame, so one full turn takes 72 frames and its speed follows the
		// frame rate.
		m_goArrow.transform.Rotate (new Vector3 (0f, 0f, -5f));
		// eulerAngles.z is read back in the 0 to 360 range, so any angle within 5° of zero, such
		// as 3 or 357.5, is snapped to exactly 0, discarding drift gathered over a turn.
		if( m_goArrow.transform.eulerAngles.z < 5f || m_goArrow.transform.eulerAngles.z > 355f ){
			m_goArrow.transform.eulerAngles = new Vector3(0f,0f,0f);
		}
	}
	void OnExit_DISPLAY(){
    }
	#endregion

	/// <summary>
	/// Rebuilds the target for m_eTargetStep from a known state, undoing the 1.5 scale and zero
	/// alpha left by the Hide helpers.
	/// </summary>
	private void DispTarget(){
		this.m_IsTap = true;
		this.m_IsHit = false;
		this.m_sprTargetLarge.gameObject.SetActive(true);
		this.m_sprTargetMiddle.gameObject.SetActive(true);
		this.m_sprTargetSmall.gameObject.SetActive(true);
		
		this.m_sprTargetLarge.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		this.m_sprTargetMiddle.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		this.m_sprTargetSmall.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);

		m_sprTargetLarge.color = new Color(1f, 1f, 1f, 1f);
		m_sprTargetMiddle.color = new Color(1f, 1f, 1f, 1f);
		m_sprTargetSmall.color = new Color(1f, 1f, 1f, 1f);
		this.m_sprTargetSmall.alpha = 1f;
		this.m_sprTargetMiddle.alpha = 1f;
		this.m_sprTargetLarge.alpha = 1f;

		this.m_sprArrowL.gameObject.SetActive(false);
		this.m_sprArrowM.gameObject.SetActive(false);
		this.m_sprArrowS.gameObject.SetActive(false);
		
		this.m_sprArrowL.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		this.m_sprArrowM.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		this.m_sprArrowS.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);

		m_sprArrowL.color = new Color(1f, 1f, 1f, 1f);
		m_sprArrowM.color = new Color(1f, 1f, 1f, 1f);
		m_sprArrowS.color = new Color(1f, 1f, 1f, 1f);
		

		LogHelper.Log("m_sprArrowL:" + this.m_sprArrowL.alpha);
		LogHelper.Log("m_sprArrowM:" + this.m_sprArrowM.alpha);
		LogHelper.Log("m_sprArrowS:" + this.m_sprArrowS.alpha);
		LogHelper.Log("m_sprTargetSmall:" + this.m_sprTargetSmall.alpha);
		LogHelper.Log("m_sprTargetMiddle:" + this.m_sprTargetMiddle.alpha);
		LogHelper.Log("m_sprTargetLarge:" + this.m_sprTargetLarge.alpha);

		// LARGE shows all three circles with the large arrow, MIDDLE drops the large circle, SMALL
		// drops large and middle; NONE leaves all three circles shown and no arrow.
		switch (m_eTargetStep) {
		case eTargetStep.LARGE:
			this.m_sprArrowL.gameObject.SetActive(true);
			LogHelper.Log("eTargetStep.LARGE");
			break;
		case eTargetStep.MIDDLE:
			this.m_sprTargetLarge.gameObject.SetActive(false);
			this.m_sprArrowM.gameObject.SetActive(true);
			LogHelper.Log("eTargetStep.MIDDLE");
			break;
		case eTargetStep.SMALL:
			this.m_sprTargetLarge.gameObject.SetActive(false);
			this.m_sprTargetMiddle.gameObject.SetActive(false);
			this.m_sprArrowS.gameObject.SetActive(true);
			LogHelper.Log("eTargetStep.SMALL");
			break;
		}
	}
	
	#region HIDE
	void OnInit_HIDE(){
		// Deactivating the object also stops Update, so the state machine does not advance again
		// until the object is reactivated.
		this.gameObject.SetActive(false);
    }
    void OnUpdate_HIDE(){
		
	}
	void OnExit_HIDE(){
    }
	#endregion
	
	/**
	 * 表示開始
	 */
	public void DoDisplay( float _wait = 0 ){
		// _wait goes to sm.Next; the default 0 asks for the switch with no delay.
		sm.Next( localState.DISPLAY, _wait );
	}
	
	/**
	 * 非表示開始
	 */
	public void DoHide( float _wait = 0 ){
		sm.Next( localState.HIDE, _wait );
	}

	/// <summary>
	/// Only sprites active in the hierarchy are animated; "onupdatetarget" sends the fade values
	/// from the sprite's tween back to this component's updateAlpha methods.
	/// </summary>
	private void HideLarge(){
		LogHelper.Log("HideLarge");
		if (this.m_sprTargetLarge.gameObject.activeInHierarchy) {
			iTween.ScaleTo(
				this.m_sprTargetLarge.gameObject,
				iTween.Hash(
					"name", "Scale_LargeCircle",
					"scale", new Vector3(1.5f, 1.5f, 1f),
					"islocal", true,
					"time", 0.1f, 
					"easetype", iTween.EaseType.spring)
				);
			iTween.ValueTo(
				m_sprTargetLarge.gameObject,
				iTween.Hash(
					"name", "Alpha_LargeCircle",
					"from", 1.0f,
					"to", 0.0f,
					"time", 0.1f, 
					"easetype", iTween.EaseType.spring,
					"onupdate", "updateAlphaLargeCircle",
					"onupdatetarget", gameObject)
				);
		}
		
		if (this.m_sprArrowL.gameObject.activeInHierarchy) {
			iTween.ScaleTo(
				this.m_sprArrowL.gameObject,
				iTween.Hash(
					"name", "Scale_LargeArrow",
					"scale", new Vector3(1.5f, 1.5f, 1f),
					"islocal", true,
					"time", 0.1f, 
					"easetype", iTween.EaseType.spring)
				);
			iTween.ValueTo(
				m_sprArrowL.gameObject,
				iTween.Hash(
					"name", "Alpha_LargeArrow",
					"from", 1.0f,
					"to", 0.0f,
					"time", 0.1f, 
					"easetype", iTween.EaseType.spring,
					"onupdate", "updateAlphaLargeArrow",
					"onupdatetarget", gameObject)
				);
		}
	}
	
	private void HideMiddle(){
		LogHelper.Log("HideMiddle");
		if (this.m_sprTargetMiddle.gameObject.activeInHierarchy) {
			iTween.ScaleTo(
				this.m_sprTargetMiddle.gameObject,
				iTween.Hash(
					"name", "Scale_MiddleCircle",
					"scale", new Vector3(1.5f, 1.5f, 1f),
					"islocal", true,
					"time", 0.1f, 
					"easetype", iTween.EaseType.spring)
				);
			iTween.ValueTo(
				m_sprTargetMiddle.gameObject,
				iTween.Hash(
					"name", "Alpha_MiddleCircle",
					"from", 1.0f,
					"to", 0.0f,
					"time", 0.1f, 
					"easetype", iTween.EaseType.spring,
					"onupdate", "updateAlphaMiddleCircle",
					"onupdatetarget", gameObject)
				);
		}
		
		if (this.m_sprArrowM.gameObject.activeInHierarchy) {
			iTween.ScaleTo(
				this.m_sprArrowM.gameObject,
				iTween.Hash(
					"name", "Scale_MiddleArrow",
					"scale", new Vector3(1.5f, 1.5f, 1f),
					"islocal", true,
					"time", 0.1f, 
					"easetype", iTween.EaseType.spring)
				);
			iTween.ValueTo(
				m_sprArrowM.gameObject,
				iTween.Hash(
					"name", "Alpha_MiddleArrow",
					"from", 1.0f,
					"to", 0.0f,
					"time", 0.1f, 
					"easetype", iTween.EaseType.spring,
					"onupdate", "updateAlphaMiddleArrow",
					"onupdatetarget", gameObject)
				);
		}
	}
	
	private void HideSmall(){
		LogHelper.Log("HideSmall");
		if (this.m_sprTargetSmall.gameObject.activeInHierarchy) {
			iTween.ScaleTo(
				this.m_sprTargetSmall.gameObject,
				iTween.Hash(
					"name", "Scale_SmallCircle",
					"scale", new Vector3(1.5f, 1.5f, 1f),
					"islocal", true,
					"time", 0.1f, 
					"easetype", iTween.EaseType.spring)
				);
			iTween.ValueTo(
				m_sprTargetSmall.gameObject,
				iTween.Hash(
					"name", "Alpha_SmallCircle",
					"from", 1.0f,
					"to", 0.0f,
					"time", 0.1f, 
					"easetype", iTween.EaseType.spring,
					"onupdate", "updateAlphaSmallCircle",
					"onupdatetarget", gameObject)
				);
		}
		
		if (this.m_sprArrowS.gameObject.activeInHierarchy) {
			iTween.ScaleTo(
				this.m_sprArrowS.gameObject,
				iTween.Hash(
					"name", "Scale_SmallArrow",
					"scale", new Vector3(1.5f, 1.5f, 1f),
					"islocal", true,
					"time", 0.1f, 
					"easetype", iTween.EaseType.spring)
				);
			iTween.ValueTo(
				m_sprArrowS.gameObject,
				iTween.Hash(
					"name", "Alpha_SmallArrow",
					"from", 1.0f,
					"to", 0.0f,
					"time", 0.1f, 
					"easetype", iTween.EaseType.spring,
					"onupdate", "updateAlphaSmallArrow",
					"onupdatetarget", gameObject)
				);
		}
	}
	
	/// <summary>
	/// Takes an angle in [0,360) and four edge values, and returns false for any angle outside that
	/// range. Each quadrant measures pitch back from its upper bound (0 to 90) and checks two
	/// edges: one scaled by 180 and shifted by -90, floored at 0, the other scaled by 180 and
	/// capped at 90. Example: _rot 300 gives pitch 60; _u 0.6 gives u 18, _r 0.4 gives r 72, and 60
	/// ≤ 72 is a hit; with _r 0.3, r is 54 and it misses.
	/// </summary>
	private bool CheckHitArea(float _rot,float _u, float _d, float _l, float _r){
		bool ret = false;
		float pitch 	= 0;
		float u 		= 0;
		float d 		= 0;
		float l 		= 0;
		float r 		= 0;

		if(270f <= _rot && _rot < 360f){
			pitch	= 360f - _rot;
			u		= 180f * _u - 90f;
			r		= 180f * _r;
			if( u <0f){u=0;}
			if( r > 90f){r=90;}
			if(pitch <= u || pitch <= r){
				ret = true;
			}
		}else if(180f <= _rot && _rot < 270f){
			pitch	= 270f - _rot;
			r		= 180f * _r - 90f;
			d		= 180f * _d;
			if( r < 0f){r=0;}
			if( d > 90f){d=90;}
			if(pitch <= r || pitch <= d){
				ret = true;
			}
		}else if(90f <= _rot && _rot < 180f){
			pitch	= 180f - _rot;
			d		= 180f * _d - 90f;
			l		= 180f * _l;
			if( d < 0f){d=0;}
			if( l > 90f){l=90;}
			if(pitch <= d || pitch <= l){
				ret = true;
			}
		}else if(0f <= _rot && _rot < 90f){
			pitch	= 90f - _rot;
			l		= 180f * _l - 90f;
			u		= 180f * _u;
			if( l < 0f){l=0;}
			if( u > 90f){u=90;}
			if(pitch <= l || pitch <= u){
				ret = true;
			}
		}

		LogHelper.Log("isHit : " + ret);
		return ret;
	}
	/// <summary>
	/// A miss ends the run by setting the step to NONE; on a hit, DispTarget shows whichever step
	/// m_eTargetStep holds after the 0.125 s wait.
	/// </summary>
	private IEnumerator co_StopTarget(){
		if (!this.m_IsHit) {
			this.m_eTargetStep = eTargetStep.NONE;
		}

		yield return new WaitForSeconds( 0.125f );

		if (this.m_eTargetStep == eTargetStep.NONE) {
			if( EventOnEnd != null ){
				EventOnEnd.Invoke();
			}
		}else{
			this.DispTarget ();
		}
	}
	/// <summary>
	/// These six callbacks receive the 1-to-0 values of the named alpha tweens in the Hide helpers.
	/// </summary>
	private void updateAlphaLargeCircle(float x){
		m_sprTargetLarge.alpha = x;
	}
	
	private void updateAlphaLargeArrow(float x){
		m_sprArrowL.alpha = x;
	}

	private void updateAlphaMiddleCircle(float x){
		m_sprTargetMiddle.alpha = x;
	}
	
	private void updateAlphaMiddleArrow(float x){
		m_sprArrowM.alpha = x;
	}
	
	private void updateAlphaSmallCircle(float x){
		m_sprTargetSmall.alpha = x;
	}
	
	private void updateAlphaSmallArrow(float x){
		m_sprArrowS.alpha = x;
	}
}

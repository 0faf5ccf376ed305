/*
 * Drives a treasure-box effect through four states (idle, move, hit, death) held in an
 * RsStateMachine that Awake fills and Update ticks every frame. Callers change state through
 * DoIdle, DoMove and DoHit, which set the scroll fields before asking the machine for the next
 * state. While moving, the box slides along x at ScrollX units per second from the position
 * captured when IsScroll turned on. ChangeScrollSpeed sets that speed at once or eases it with an
 * iTween tween.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Chopin;
using RsLib;




/// <summary>
/// Treasure Box Effect Control
/// </summary>
public class EffectTreasure:CharacterBase2
{
	//====================================================================================
	// 定数
	//====================================================================================
	public const float SCROLL_MIN	= -24.0f;
	/// <summary>
	/// With SCROLL_MIN above, these are speed presets in units per second along x. All are
	/// negative, so OnUpdate_MOVE moves the box toward lower x. At SCROLL_MIN and 60 fps that is
	/// about 24 × 0.0167 ≈ 0.4 units per frame.
	/// </summary>
	public const float SCROLL_MID	= -32.0f;
	public const float SCROLL_MAX	= -40.0f;
	public const float SCROLL_MEGA	= -48.0f;
	public const float SCROLL_GIGA	= -56.0f;
	public const float SCROLL_TERA	= -64.0f;

	//====================================================================================
	// Private変数
	//====================================================================================
	[SerializeField]
	private ParticleActivation ptclOpenEffect;

	private bool		m_isScroll = false;
	private Vector3		m_vPos;

	private float		m_scrollX		= 0.0f;
	private float		m_scrollSec	= 0.0f;

	public ShakebleObject shakeScreen;

	//====================================================================================
	// Property関数
	//====================================================================================
	/// <summary>
	/// 動かす？
	/// </summary>
	public bool IsScroll
	{
		get
		{
			return m_isScroll;
		}

		set
		{
			m_isScroll	= value;

			// Only turning scrolling on snapshots Position, so movement resumes from where the
			// object stands. Turning it off leaves the old snapshot untouched.
			if( value == true )
			{
				m_vPos	= Position;

				LogHelper.Log("m_vPos @@@@@ @@@@@ @@@@@ @@@@@ @@@@@ " + m_vPos);
			}

		}
	}

	/// <summary>
	/// 入ってくるX値
	/// </summary>
	public float ScrollX
	{
		get
		{
			return m_scrollX;
		}
		set
		{
			m_scrollX	= value;

			LogHelper.Log("ScrollX @@@@@ @@@@@ @@@@@ @@@@@ @@@@@ " + m_scrollX);
		}
	}


	public float ScrollSec
	{
		get
		{
			return m_scrollSec;
		}
		set
		{
			m_scrollSec	= value;
		}
	}

	//====================================================================================
	// 状態遷移
	
	/// <summary>
	/// ローカルステート
	/// </summary>
	private enum localState
	{
		IDLE,
		MOVE,
		HIT,

		DEATH
	}
	
    /// <summary>
    /// ローカルステートマシーン
    /// </summary>
    [Serializable]
    private class localStateMachine : RsStateMachine<localState>
    {
        public localStateMachine() : base(false) { }
    }
    
    [SerializeField]
    private localStateMachine sm = new localStateMachine();
	
	/// <summary>
	/// 状態
	/// </summary>
    private localState state;


	//=================================================================================
	// BaseCharacter実装


	protected override void Awake()
	{
		base.Awake();

		// The object must carry an RsRelativeRotation. Otherwise GetComponent returns null and the
		// next line throws.
		RsRelativeRotation rsRelativeRotation = GetComponent<RsRelativeRotation>();
		rsRelativeRotation.origin = ObjectManager.Cam.GetComponent<Camera>();

		// All four states get their enter, per-frame and exit handlers before SetState picks IDLE
		// as the start.
		sm.Add(localState.IDLE,		OnInit_IDLE,	OnUpdate_IDLE,	OnExit_IDLE);
		sm.Add(localState.MOVE,		OnInit_MOVE,	OnUpdate_MOVE,	OnExit_MOVE);
		sm.Add(localState.HIT,		OnInit_HIT,		OnUpdate_HIT,	OnExit_HIT);
		sm.Add(localState.DEATH,	OnInit_DEATH,	OnUpdate_DEATH,	OnExit_DEATH);

		sm.SetState(localState.IDLE);
	}


	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		sm.Update();
	}




	/// <summary>
	/// サイズ変更
	/// </summary>
	public void ChangeScale( float _per )
	{
		// Adds a fraction of the current x scale and applies the result to x and y, with z forced
		// to 1. For example, x = 2 with _per = 0.5 gives 3, _per = -0.5 gives 1, and _per = -1
		// gives 0.
		Vector3 vol		= transform.localScale;
		float	vSize	= vol.x;
		float	vChg	= vSize * _per;

		float	vTrans	= vSize + vChg;

		transform.localScale	= new Vector3( vTrans, vTrans, 1.0f );
	}
	
	//=================================================================================
	// 待機


	private void OnInit_IDLE()
	{

		// Closed look: the open particle is hidden so it cannot show before a hit, and the color
		// is reset to opaque white.
		behavior	= "treasure_close_shadow";
		action	= string.Empty;

		if ( ptclOpenEffect != null )
		{
			ptclOpenEffect.gameObject.SetActive( false );
		}

		ColorTo(new Color(1f, 1f, 1f, 1f), 0f, 0f, iTween.EaseType.easeOutCubic);
	}


	private void OnUpdate_IDLE()
	{
	}


	private void OnExit_IDLE()
	{
	}



	/// <summary>
	/// 待機に無条件でうつる
	/// </summary>
	public void DoIdle()
	{
		IsScroll	= false;
		ScrollX		= 0.0f;

		sm.Next(localState.IDLE, 0.0f);
	}


	//=================================================================================
	// 移動

	private void OnInit_MOVE()
	{
		behavior	= "treasure_close_shadow";
		action		= "treasure_a_00";
		
		ColorTo(new Color(1f, 1f, 1f, 1f), 0f, 0f, iTween.EaseType.easeOutCubic);
	}


	private void OnUpdate_MOVE()
	{
		if( IsScroll == true )
		{
			// Only x changes, by speed × frame time. For example, -24 × 0.5 s moves it -12 units.
			// y and z keep their snapshot values.
			m_vPos.x	+= ScrollX * Time.deltaTime;

			Position	= m_vPos;
		}
	}


	private void OnExit_MOVE()
	{
	}


	/// <summary>
	/// 移動に無条件で移る
	/// </summary>
	public void DoMove( float _speed = SCROLL_MIN )
	{
		LogHelper.Log("OtherQuestAvatar - DoMove");

		// IsScroll is set before the switch so that m_vPos already holds the current position when
		// OnUpdate_MOVE first runs.
		IsScroll	= true;
		ScrollX		= _speed;

		sm.Next(localState.MOVE, 0.0f);
	}




	//=================================================================================
	// 攻撃を受けた


	private void OnInit_HIT()
	{
        RsUtil.StartCoroutineSafe(this, co_WaitSE());
	}


    /// <summary>
    /// SE発射
    /// </summary>
    private IEnumerator co_WaitSE()
    {
        SoundManager.SeStagingPlay("box", 1f, false);

        // The open look is applied 0.1 s after the box sound. The particle and the light sound
        // follow another 0.1 s later, 0.2 s after the hit.
        yield return new WaitForSeconds(0.1f);

        behavior = "treasure_open_shadow";
        action = "treasure_a_02";


        yield return new WaitForSeconds(0.1f);


        if (ptclOpenEffect != null)
        {
            ptclOpenEffect.PlayOneShot(true);
        }

        SoundManager.SeStagingPlay("light01", 1f, false);
    }


	private void OnUpdate_HIT()
	{
	}


	private void OnExit_HIT()
	{
	}

    /// <summary>
    /// 死亡SE
    /// </summary>
    private IEnumerator co_WaitDeath()
    {
        // The 0.21 s wait outlasts the 0.2 passed to ColorTo, so the fade to alpha 0 runs its
        // course before the object is deactivated.
        yield return new WaitForSeconds(0.2f);

        ColorTo(new Color(1f, 1f, 1f, 0f), 0.2f, 0f, iTween.EaseType.easeOutCubic);

        yield return new WaitForSeconds(0.21f);

        gameObject.SetActive(false);
    }


	/// <summary>
	/// 攻撃を受けたへ無条件で遷移
	/// </summary>
	public void DoHit()
	{
		// The particle object is reactivated here because OnInit_IDLE deactivates it. co_WaitSE
		// plays it later.
		if ( ptclOpenEffect != null )
		{
			ptclOpenEffect.gameObject.SetActive( true );
		}

		sm.Next(localState.HIT, 0.0f);
	}



	//=================================================================================
	// 死亡


	private void OnInit_DEATH()
	{
		Destroy(gameObject, 0.6f);
	}


	private void OnUpdate_DEATH()
	{
	}


	private void OnExit_DEATH()
	{
	}



	//=================================================================================
	// スクロール速度変更

	public void ChangeScrollSpeed( float _to, float _time = 0.0f, float _delay = 0.0f, iTween.EaseType _ease = iTween.EaseType.easeOutCubic )
	{
		// A zero or negative _time sets the speed at once. Any running speed tween is stopped
		// first, because it would otherwise overwrite the value on its next step.
		if( _time <= 0.0f )
		{
			iTween.StopByName( gameObject, "Update__ScrollSpeed" );

			ScrollX	= _to;
		}
		else
		{
			float	vFrom	= ScrollX;

			iTween.StopByName( gameObject, "Update__ScrollSpeed" );

			// The new tween starts from the current speed, and it is the only tween writing
			// ScrollX.
			iTween.ValueTo( gameObject, iTween.Hash(
				"name",		"Update__ScrollSpeed",
				"from",		vFrom,
				"to",		_to,
				"time",		_time,
				"delay",	_delay,
				"onupdate",	"updateScrollSpeed",
				"easetype",	_ease
			));
		}
	}


	/// <summary>
	/// iTween calls this by name on each tween step through the onupdate entry, so renaming it
	/// breaks the tween.
	/// </summary>
	private void updateScrollSpeed( float _spd )
	{
		ScrollX = _spd;
	}

}

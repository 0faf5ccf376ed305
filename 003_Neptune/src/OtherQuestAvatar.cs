/*
 * Controls another player's quest avatar through five states that Awake registers and Update ticks
 * each frame. INIT stops movement and runs a coroutine that waits for the avatar's skeleton data
 * and skeleton object, starts loading the skeleton asset, then calls DoIdle. Callers then use
 * DoMove, DoLast and DoHide. Each enter handler chooses a Spine animation through
 * SetSkeletonAnimation, and HIDE deactivates the object. While moving, the avatar slides along x
 * from the position captured when IsScroll turned on.
 */
using UnityEngine;
using System;
using System.Collections;
using Chopin;
using RsLib;


/// <summary>
/// Other Player Quest Avatar Control
/// </summary>
public class OtherQuestAvatar:CharacterBase2
{
	//====================================================================================
	// 定数
	//====================================================================================
	public const float SCROLL_MIN	= -24.0f;
	/// <summary>
	/// With SCROLL_MIN above, these are negative speed presets in units per second. DoMove defaults
	/// to SCROLL_MIN.
	/// </summary>
	public const float SCROLL_MID	= -32.0f;
	public const float SCROLL_MAX	= -40.0f;
	public const float SCROLL_MEGA	= -48.0f;
	public const float SCROLL_GIGA	= -56.0f;
	public const float SCROLL_TERA	= -64.0f;
	//====================================================================================
	// Private変数
	//====================================================================================
	private bool		m_isScroll = false;
	private Vector3		m_vPos;

	private float		m_scrollX		= 0.0f;
	private float		m_scrollSec	= 0.0f;

	private int			m_avatarId;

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

			if( value == true )
			{
				// Only turning scrolling on snapshots Position, so movement resumes from where the
				// avatar stands.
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


	public int AvatarId
	{
		get
		{
			return m_avatarId;
		}

		set
		{
			m_avatarId	= value;
		}
	}

	//====================================================================================
	// 状態遷移
	
	/// <summary>
	/// ローカルステート
	/// </summary>
	private enum localState
	{
		INIT,
		IDLE,
		MOVE,
		LAST,
		HIDE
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

		RsRelativeRotation rsRelativeRotation = GetComponent<RsRelativeRotation>();
		// The object must carry an RsRelativeRotation, or this line throws.
		rsRelativeRotation.origin = ObjectManager.Cam.GetComponent<Camera>();

        // stateChange event set
        sm.StateChangedCallback = (localState s) =>
        {
            return; // no action now
        };


        // add state control event
        sm.Add(localState.INIT,	    OnInit_INIT,    null,           null);
		sm.Add(localState.IDLE,		OnInit_IDLE,	OnUpdate_IDLE,	OnExit_IDLE);
		sm.Add(localState.MOVE,		OnInit_MOVE,	OnUpdate_MOVE,	OnExit_MOVE);
		sm.Add(localState.LAST,		OnInit_LAST,	OnUpdate_LAST,	OnExit_LAST);
		sm.Add(localState.HIDE,	    OnInit_HIDE,	null,	        null);

		sm.SetState(localState.INIT);
	}


	void Update ()
	{
		sm.Update();
	}

	//===================================================================================
	// Spine操作系

    /// <summary>
    /// スケルトンアニメーション切り替え
    /// </summary>
	private void SetSkeletonAnimation( string _anim, bool _is_loop = false, bool _is_inter = false, Action _act = null )
	{
		// アニメーション再生		
		if(skeletonAnim.state != null && skeletonAnim.state.GetCurrent(0) != null)
		{
			// If track 0 has a current animation, _is_inter true replaces it at once and false
			// queues _anim after it with no extra delay. If nothing is playing, _anim is set
			// directly. If there is no state, nothing happens.
			if( _is_inter == true )
			{
				skeletonAnim.state.SetAnimation(0, _anim, _is_loop );

				if( _act != null )
				{
					// イベント登録
					actionEndCallback = delegate(Spine.AnimationState s, int i)
					{
						eventActionEndCallback	-= actionEndCallback;
						_act();
					};

					eventActionEndCallback += actionEndCallback;
				}

			}
			else
			{
				skeletonAnim.state.AddAnimation(0, _anim, _is_loop, 0.0f);
			}
		}
		else if(skeletonAnim.state != null)
		{
			skeletonAnim.state.SetAnimation(0, _anim, _is_loop);
		}

	}

	//=================================================================================
	// 切り替え


	private void OnInit_INIT()
	{
		IsScroll	= false;
		ScrollX		= 0.0f;

		RsUtil.StartCoroutineSafe(this, co_ChangeAvatar());
	}


	private IEnumerator co_ChangeAvatar()
	{
		// AvatarId is read only after one frame, so a value assigned in the frame the object was
		// created is used.
		yield return null;

		var skeletonData = masterDataManager.Instance.GetAvatarSkeletonData(AvatarId);

		if(skeletonData == null)
		{
			// The error is logged once, and the loop below retries every frame until master data
			// returns skeleton data.
			LogHelper.LogError("SetAvatar Error NotavatarId: " + AvatarId);
		}

		// スケルトンデータ取得を待つ
		while(skeletonData == null)
		{
			yield return null;

			skeletonData = masterDataManager.Instance.GetAvatarSkeletonData(AvatarId);
		}

		// オブジェクト生成を待つ
		while(skeletonAnim == null)
		{
			yield return null;
		}

		// スケルトンデータ取得
		RsSingleton<RsAssetManager>.Instance.LoadAvatarSkeletonAsync( skeletonData.Filename, (SkeletonDataAsset obj)=>
		{
			// スケルトンアニメーションにデータ反映
			skeletonAnim.skeletonDataAsset = obj;
			skeletonAnim.Reset();
		});

		skeletonAnim.Reset();
		
		// 1フレーム待つ
		yield return null;
		
		// 待機へ
		DoIdle();
	}


	//=================================================================================
	// 待機

	private void OnInit_IDLE()
	{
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
		LogHelper.Log("OtherQuestAvatar - DoIdle");

		// The idle loop replaces the current animation at once.
		SetSkeletonAnimation( "idle_battle_lp", true, true );

		IsScroll	= false;
		ScrollX		= 0.0f;

		sm.Next(localState.IDLE, 0.0f);
	}


	//=================================================================================
	// 移動


	private void OnInit_MOVE()
	{
		SetSkeletonAnimation( "run_lp", true, true );
	}


	private void OnUpdate_MOVE()
	{
		if( IsScroll == true )
		{
			// Only x changes, by speed × frame time. For example, -24 × 0.5 s moves it -12 units.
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

		// IsScroll is set before the switch so that m_vPos holds the current position when
		// OnUpdate_MOVE runs.
		IsScroll	= true;
		ScrollX		= _speed;

		sm.Next(localState.MOVE, 0.0f);
	}





	//=================================================================================
	// ラスト


	private void OnInit_LAST()
	{
		// The avatar stops moving in LAST because only OnUpdate_MOVE moves it. IsScroll and
		// ScrollX keep their values.
		SetSkeletonAnimation( "charge_lp", true, true );
	}


	private void OnUpdate_LAST()
	{
	}


	private void OnExit_LAST()
	{
	}


	/// <summary>
	/// ラストへ無条件で遷移
	/// </summary>
	public void DoLast()
	{
		LogHelper.Log("OtherQuestAvatar - DoLast");

		sm.Next(localState.LAST, 0.0f);
	}



	//=================================================================================
	// 非表示


	private void OnInit_HIDE()
	{
		// Once the GameObject is inactive, Unity stops calling Update, so the state machine stops
		// ticking until the object is enabled again.
		this.gameObject.SetActive( false );
	}


	/// <summary>
	/// 非表示へ無条件で遷移
	/// </summary>
	public void DoHide( float _wait = 0.0f  )
	{
		LogHelper.Log("OtherQuestAvatar - DoHide");

		// _wait is passed as the second argument of Next. The other Do methods pass 0.
		sm.Next(localState.HIDE, _wait);
	}




	//=================================================================================
	// スクロール速度変更

	public void ChangeScrollSpeed( float _to, float _time = 0.0f, float _delay = 0.0f, iTween.EaseType _ease = iTween.EaseType.easeOutCubic )
	{
		// A zero or negative _time sets the speed at once, after stopping any running speed tween
		// that would overwrite it.
		if( _time <= 0.0f )
		{
			iTween.StopByName( gameObject, "Update__ScrollSpeed" );

			ScrollX	= _to;
		}
		else
		{
			float	vFrom	= ScrollX;

			iTween.StopByName( gameObject, "Update__ScrollSpeed" );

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


	private void updateScrollSpeed( float _spd )
	{
		// iTween calls this by name through the onupdate entry, so renaming it breaks the tween.
		ScrollX = _spd;
	}
}

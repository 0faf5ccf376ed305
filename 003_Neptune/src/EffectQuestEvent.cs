/*
 * Plays one Spine animation per quest event type. StartAnimation activates the object and picks a
 * one-shot animation, an optional loop to follow it, and a local position and scale. It then
 * starts track 0. A given callback runs once, on the first End event the animation state raises
 * afterward.
 */
using UnityEngine;
using Spine;

[RequireComponent(typeof(SkeletonAnimation))]
public class EffectQuestEvent : MonoBehaviour {

	public enum eEventType
	{
		NONE = 0,
		AP_RECOVERY,
		BP_RECOVERY,
		WEAPON_GET,
		RANK_UP,
		TRANCE_SWITCH,
		END,
	}

	[SerializeField]
	private SkeletonAnimation _skeletonAnim;
	public SkeletonAnimation skeletonAnim
	{
		get
		{
			if (_skeletonAnim == null) _skeletonAnim = GetComponent<SkeletonAnimation>();
			return _skeletonAnim;
		}
	}

	public event Spine.AnimationState.StartEndDelegate eventAnimEndCallback
	{
		add { skeletonAnim.state.End += value; }
		remove { skeletonAnim.state.End -= value; }
	}
	/// <summary>
	/// Holds the current one-shot handler so it can remove itself from the End event.
	/// </summary>
	public Spine.AnimationState.StartEndDelegate animEndCallback;

	#region Position

	public Vector3 Position {
		set { transform.position = value; }
		get { return transform.position; }
	}


	public Vector3 LocalPosition
	{
		set { transform.localPosition = value; }
		get { return transform.localPosition; }
	}

	public Vector3 LocalScale
	{
		set { transform.localScale = value; }
		get { return transform.localScale; }
	}


	#endregion
	
	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{
	}

	public void StartAnimation(eEventType _event, int _type = 1, System.Action _act = null)
	{
		this.gameObject.SetActive(true);
		// Scale is reset on each call because only WEAPON_GET shrinks it.
		LocalScale = new Vector3(1, 1, 1f);

		string _str_main = string.Empty;
		string _str_loop = string.Empty;
		switch (_event)
		{
		// AP回復
		case eEventType.AP_RECOVERY:
			// _type is zero-padded to two digits, e.g. 1 gives ap_recovery01 and 12 gives
			// ap_recovery12.
			_str_main	= "ap_recovery" + string.Format("{0:D2}", _type);
			_str_loop	= string.Empty;
			LocalPosition	= new Vector3(-200f, 100f, 0f);
			break;
		// BP回復
		case eEventType.BP_RECOVERY:
			_str_main	= "bp_recovery" + string.Format("{0:D2}", _type);
			_str_loop	= string.Empty;
			LocalPosition	= new Vector3(-200f, 100f, 0f);
			break;
		// 武器ゲット
		case eEventType.WEAPON_GET:
			_str_main	= "treasure_01";
			_str_loop	= "treasure_01_lp";
			LocalPosition	= new Vector3(0, 92f, 0f);
			LocalScale	= new Vector3(0.5f, 0.5f, 1f);
			break;
		// 昇格
		case eEventType.RANK_UP:
			_str_main	= "rank_up";
			_str_loop	= "rank_up_lp";
			LocalPosition	= new Vector3(0, 300f, 0f);
			break;
		// トランス切り替え
		case eEventType.TRANCE_SWITCH:
			_str_main	= "musou";
			_str_loop	= string.Empty;
			LocalPosition	= new Vector3(0, 200f, 0f);
			// Only this event also plays a sound effect.
			SoundManager.SeStagingPlay("rush_mode");
			break;
		}

		LogHelper.Log("_str_main : " + _str_main);
		LogHelper.Log("_str_loop : " + _str_loop);

		// アニメーション再生
		skeletonAnim.state.SetAnimation(0, _str_main, false);
		// The loop is queued behind the one-shot with no delay, so it starts when the one-shot
		// finishes.
		if( _str_loop != string.Empty) {
			skeletonAnim.state.AddAnimation(0, _str_loop, true, 0f);
		}

		if(_act != null) {
			// アニメが終了したらコールバックを実行
			animEndCallback = (s, i) =>
			{
				// Removing the handler first keeps the callback from running on later End events.
				eventAnimEndCallback -= animEndCallback;

				LogHelper.Log("END EVENT ANIM");
				_act();
			};
			eventAnimEndCallback += animEndCallback;
		}
	}
}

/*
 * Controls one tappable enemy: Init plays a move animation and shows its skeleton, and an
 * EasyTouch touch on its own object while active plays a hit effect. The owner's callback gets 1 a
 * second after a hit, or 0 when finish ends it without a hit.
 */
using UnityEngine;
using System.Collections;

public class UnitEnemyController : MonoBehaviour {
	
	[SerializeField]
	private SkeletonAnimation enemy_skelton;
	
	[SerializeField]
	private ParticleSystem effect;
	
	[SerializeField]
	private Animator animator;

	public bool active = false;
	public int index = 0;
	
	private System.Action<int> _callback;
	public System.Action<int> Callback { set { _callback = value; } }

	void Awake() 
	{
		enemy_skelton.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () 
	{
	}

    /// <summary>
    /// The touch handler is attached while enabled and detached on disable or destroy.
    /// </summary>
    void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
    }

    void OnDisable()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }

    void OnDestroy()
    {
		EasyTouch.On_TouchStart -= On_TouchStart;
    }

	public void Init(int mode, float speed=1f)
	{
		Debug.Log("entry " + index);

		this.StartCoroutine(co_init(mode, speed));
	}

	/// <summary>
	/// Marks the enemy touchable at once, plays "move_" plus the mode from its start, and shows the
	/// skeleton one frame later.
	/// </summary>
	private IEnumerator co_init(int mode, float speed = 1f)
	{
		active = true;
		
		animator.speed = speed;
		animator.Play("move_" + mode , 0, 0f);
		effect.Stop();

		yield return null;
		enemy_skelton.gameObject.SetActive(true);

	}

    //EasyTouch touch event subscription (Pickable selectable
    public void On_TouchStart(Gesture gesture)
    {
        // Verify if the collider of the object is touched
        if (gesture.pickedObject == this.gameObject && active == true)
        {
			// Clearing active first makes repeat touches and a later finish unable to hit again.
			active = false;
			this.StartCoroutine(co_Shot());
		}
	}

	private IEnumerator co_Shot()
	{
		Debug.Log("hit " + index);
		effect.Play();
		enemy_skelton.gameObject.SetActive(false);
		yield return new WaitForSeconds(1f);

		// The callback fires only after the 1s wait, and only if one was set.
		if(_callback != null) { _callback(1);  }
	}
	
	/// <summary>
	/// Reports 0 to the callback, where a hit reports 1.
	/// </summary>
	public void finish()
	{
		active = false;
		Debug.Log("finish " + index);
		enemy_skelton.gameObject.SetActive(false);
		
		if(_callback != null) { _callback(0);  }
	}

}

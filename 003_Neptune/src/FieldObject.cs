/*
 * Scrolls a field backdrop along local x in an endless loop. Start places it at x 4000, and while
 * IsScroll is on, Update moves it by ScrollPos × frame time × ScrollX, wrapping it forward by 4000
 * whenever x reaches zero. ScrollX works as a speed multiplier that ChangeScrollSpeed sets at once
 * or eases with iTween. ChangeFieldColor tints every assigned floor and object piece at once or by
 * tween.
 */
using UnityEngine;

using ModeCommon;

using ConstantEnum;

using RsLib;



public class FieldObject  : MonoBehaviour {
	//====================================================================================
	// 定数
	//====================================================================================
	public const float SCROLL_MIN	= -24.0f;
	public const float SCROLL_MID	= -28.0f;
	public const float SCROLL_MAX	= -40.0f;
	public const float SCROLL_MEGA	= -48.0f;
	public const float SCROLL_GIGA	= -56.0f;
	public const float SCROLL_TERA	= -64.0f;

	//====================================================================================
	// SerializeField変数
	//====================================================================================
    [SerializeField]
    private GameObject floorObj1;
    [SerializeField]
    private GameObject floorObj2;
    [SerializeField]
    private GameObject floorObj3;

    [SerializeField]
    private GameObject ObjectObj1;
    [SerializeField]
    private GameObject ObjectObj2;
    [SerializeField]
    private GameObject ObjectObj3;

    //====================================================================================
    // Private変数
    //====================================================================================
    private bool	m_isScroll = false;
	private float	m_scrX;

	private Vector3 m_vPos;
	private Vector3 m_vMov;



	public	Vector3	scrollSize = new Vector3();		// スクロールスクロールサイズ






	// スクロールスピード
	public Vector3 ScrollPos = new Vector3( -3500, 0, 0 );


	//====================================================================================
	// Property関数
	//====================================================================================
	public bool IsScroll
	{
		get
		{
			return m_isScroll;
		}
		set
		{
			m_isScroll	= value;
		}
	}


	public float ScrollX
	{
		get
		{
			return m_scrX;
		}
		set
		{
			m_scrX = value;

			m_vMov	= new Vector3( m_scrX, 0.0f, 0.0f );
		}
	}


	//=============================================================================================
	// Unity固有関数
 
	// Use this for initialization
	void Start() {

		IsScroll	= false; 

		transform.localPosition = new Vector3( 4000, 0, 0 );
		m_vPos	= transform.localPosition;

		// ScrollX starts at 1, so the full ScrollPos velocity applies once IsScroll is turned on.
		ScrollX	= 1.0f;

        // floorObj1 to floorObj3 must be assigned, because their parents are read here without a
        // null check.
        AdjustFieldObj(floorObj1.transform.parent);
        AdjustFieldObj(floorObj2.transform.parent);
        AdjustFieldObj(floorObj3.transform.parent);
	}


    private void AdjustFieldObj(Transform trans)
    {
        // Only a parent raised above y 0 is changed: y goes to 0, z goes to 600, and it is tilted
        // 5 degrees about x. Its x is kept.
        if (trans.localPosition.y > 0)
        {
            trans.localPosition = new Vector3(trans.localPosition.x, 0.0f, 600.0f);
            trans.localRotation = Quaternion.Euler(new Vector3(5.0f, 0.0f, 0.0f));
        }
    }



	// Update is called once per frame
	void Update() {
		if( m_isScroll == true )
		{
			// Example at 60 fps with ScrollX 1: -3500 × 0.0167 ≈ -58 per frame. So x = 30 becomes
			// about -28, and the wrap below turns that into about 3972, also resetting y and z to
			// 0.
			m_vPos	+= ScrollPos  * Time.deltaTime * ScrollX;

			if( m_vPos.x <= 0.0f )
			{
				m_vPos	= new Vector3( m_vPos.x + 4000, 0.0f, 0.0f );
			}

			transform.localPosition	= m_vPos;
		}
	}




	/// <summary>
	/// スクロールスピードを変更する
	/// </summary>
	public void ChangeScrollSpeed( float _to, float _time = 0.0f, float _delay = 0.0f, iTween.EaseType _ease = iTween.EaseType.easeOutCubic )
	{
		// A zero or negative _time applies the multiplier at once, after stopping any running
		// speed tween that would otherwise overwrite it.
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
		// iTween calls this by name through onupdate. Going through ScrollX keeps m_vMov in step
		// with the new value.
		ScrollX = _spd;
	}



	/// <summary>
	/// フィールドの色を変更する
	/// </summary>
	public void ChangeFieldColor( Color _col, float _time = 0.0f, float _delay = 0.0f )
	{
		if( _time <= 0.0f )
		{
            // Reading Renderer.material gives each renderer its own material instance. An assigned
            // object without a Renderer throws here.
            if (floorObj1 != null) { floorObj1.GetComponent<Renderer>().material.color = _col; }
            if (floorObj2 != null) { floorObj2.GetComponent<Renderer>().material.color = _col; }
            if (floorObj3 != null) { floorObj3.GetComponent<Renderer>().material.color = _col; }

            if (ObjectObj1 != null) { ObjectObj1.GetComponent<Renderer>().material.color = _col; }
            if (ObjectObj2 != null) { ObjectObj2.GetComponent<Renderer>().material.color = _col; }
            if (ObjectObj3 != null) { ObjectObj3.GetComponent<Renderer>().material.color = _col; }
        }
        else
		{
			// The tween starts from grey, replaced by floorObj1's color and then by ObjectObj1's,
			// so ObjectObj1 wins when both are set. The other pieces jump to this color on the
			// first step.
			Color	vFrom	= new Color( 0.5f, 0.5f, 0.5f, 1.0f );

            if (floorObj1 != null) { vFrom = floorObj1.GetComponent<Renderer>().material.color; }
            if (ObjectObj1 != null) { vFrom = ObjectObj1.GetComponent<Renderer>().material.color; }

            iTween.ValueTo(gameObject, iTween.Hash(
                "name", "Update__FieldColor",
                "from", vFrom,
                "to", _col,
                "time", _time,
                "delay", _delay,
                "onupdate", "updateFieldColor"
            ));
		}
	}


	/// <summary>
	/// iTween calls this by name with the eased color, and it applies that color to every assigned
	/// piece.
	/// </summary>
	private void updateFieldColor( Color _col )
	{
        if (floorObj1 != null) { floorObj1.GetComponent<Renderer>().material.color = _col; }
        if (floorObj2 != null) { floorObj2.GetComponent<Renderer>().material.color = _col; }
        if (floorObj3 != null) { floorObj3.GetComponent<Renderer>().material.color = _col; }

        if (ObjectObj1 != null) { ObjectObj1.GetComponent<Renderer>().material.color = _col; }
        if (ObjectObj2 != null) { ObjectObj2.GetComponent<Renderer>().material.color = _col; }
        if (ObjectObj3 != null) { ObjectObj3.GetComponent<Renderer>().material.color = _col; }
    }

}

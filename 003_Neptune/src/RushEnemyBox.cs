/*
 * Scrolls an object along world x at a speed that can either jump or ease to a new value. Turning
 * IsScroll on snapshots the current position; Update then adds speed times frame time to that copy
 * and writes it back. ChangeScrollSpeed sets the speed directly, or through an iTween value tween.
 */
using UnityEngine;

public class RushEnemyBox : MonoBehaviour {

    /// <summary>
    /// Preset x speeds, stepping down by 8 from -48 to -88.
    /// </summary>
    public const float SCROLL_MIN = -48.0f;
    public const float SCROLL_MID = -56.0f;
    public const float SCROLL_MAX = -64.0f;
    public const float SCROLL_MEGA = -72.0f;
    public const float SCROLL_GIGA = -80.0f;
    public const float SCROLL_TERA = -88.0f;

    // スクロール中？
    bool m_isScroll;
    // スクロール中？ を受け取る用(set/get)
    public bool IsScroll {
        get { return m_isScroll; }
        set {
            m_isScroll = value;
            if (value) {
                // Scrolling resumes from the live position, so any moves made while scrolling was
                // off are kept.
                m_vPos = Position;
            } else {
            }
        }
    }

    // Position変数
    public Vector3 Position {
        get { return transform.position; }
        set { transform.position = value; }
    }

    // 座標計算用変数
    Vector3 m_vPos;
    public Vector3 VPos {
        get { return m_vPos; }
        set { m_vPos = value; }
    }

    // X軸スクロール速度(Vector2型でなく、外から呼ばないため、float型)
    float m_scrollX;
    public float ScrollX {
        get { return m_scrollX; }
        set { m_scrollX = value; }
    }

    // X軸スクロールにかかる時間
    float m_scrollSec;
    public float ScrollSec {
        get { return m_scrollSec; }
        set { m_scrollSec = value; }
    }

	void Start () {
        IsScroll = false;
        ScrollX = 0f;
    }
	
	void Update () {
        if (IsScroll) {
            // スクロール処理
            m_vPos.x += ScrollX * Time.deltaTime;
            // The whole stored vector is written back, so any other change to the position made
            // while scrolling is overwritten every frame.
            Position = m_vPos;      // 実際の座標更新
        }
    }

    public void ChangeScrollSpeed( float _to , float _time = 0f , float _delay = 0f , iTween.EaseType _ease = iTween.EaseType.linear ) {
        // Both branches stop any running speed tween first, so it cannot overwrite the new value.
        if ( _time <= 0f ) {
            iTween.StopByName( gameObject , "Update__ScrollSpeed" );
            ScrollX = _to;
        }
        else {
            var from = ScrollX;
            iTween.StopByName( gameObject , "Update__ScrollSpeed" );
            // Eases from the current speed. For example, -48 to -64 over 1 s linear is -56 at the
            // halfway point. iTween calls updateScrollSpeed by name on each step.
            iTween.ValueTo( gameObject , iTween.Hash(
                "name" , "Update__ScrollSpeed",
                "from" , from,
                "to" , _to,
                "time" , _time,
                "delay" , _delay,
                "onupdate" , "updateScrollSpeed",
                "easetype" , _ease) );
        }
    }
    void updateScrollSpeed( float _spd ) {
        ScrollX = _spd;
    }
}

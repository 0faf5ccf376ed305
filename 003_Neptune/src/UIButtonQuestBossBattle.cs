/*
 * Drives one tappable boss-battle button that fades in, takes one tap, reports it to BattleManager
 * and fades out. Initialize activates the object, enables the button and starts a 0.3 s alpha
 * tween from 0 to 1. A tap disables the button before starting a 0.2 s fade-out, so a second tap
 * during the fade does nothing. Both tweens share one iTween name and stop any running one first,
 * so show and hide never run together. Each frame's tween value goes to the sprite alpha.
 */
using UnityEngine;
using System.Collections;

public class UIButtonQuestBossBattle : MonoBehaviour {

    #region object valiable
    [SerializeField]
    private UISprite m_sprite;    
    [SerializeField]
    private Collider m_collider;
    [SerializeField]
    private GameObject m_particleAct;


    [SerializeField]
    private UIButtonTween button;
    #endregion

    #region local valiable
    private string m_tweenId;
    private Hashtable m_hash;
    /// <summary>
    /// Guards the one-time component lookup so repeated Initialize calls reuse the cached sprite
    /// and collider.
    /// </summary>
    private bool m_isInitialized = false;
    #endregion

    #region property
    public bool IsInitialized
    {
        get {
            return m_isInitialized;
        }
        set {
            m_isInitialized = value;
        }
    }
    #endregion

    // Use this for initialization
    public void Initialize () 
    {
		this.button.IsConvertClickFromPress = true;
        this.gameObject.SetActive( true );

        if( IsInitialized == false )
        {
            m_sprite = this.gameObject.GetComponent<UISprite>();
            m_collider = this.gameObject.GetComponent<Collider>();

            IsInitialized = true;
        }
        // Starts fully transparent so the show tween's 0 to 1 ramp has no visible jump.
        m_sprite.alpha = 0.0f;

        // 当たり判定をつけとく
        ChangeEnableCollider( true );

        // 表示演出
        ShowButtonQBB();
    }

    #region button event
    void OnClick_QBB()
    {
		if (this.button.enabled == true) {
			ChangeEnableCollider (false);

			HideButtonQBB ();
			RsSingleton<BattleManager>.Instance.OnTapBossBattleAction ();
		}
    }
    #endregion

    /// <summary>
    /// ボタンの有効設定
    /// </summary>
    /// <param name="_is"></param>
    public void ChangeEnableCollider( bool _is )
    {
		UISupporter.SetEnableButtonTween (this.button, _is);
    }

    #region show/hide button
    public void ShowButtonQBB()
    {
        m_tweenId = "ValueTo__buttonBB";
        iTween.StopByName(gameObject, m_tweenId);
        m_hash = iTween.Hash(
            "name", m_tweenId,
            "from", 0.0f,
            "to", 1.0f,
            "time", 0.3f,
            "easeType", iTween.EaseType.easeOutQuad,
            "onupdate", "OnUpdateQBBAlpha",
            "oncomplete", "OnCompleteShowQBB"
        );
        iTween.ValueTo(gameObject, m_hash);
    }

    public void HideButtonQBB()
    {
        m_tweenId = "ValueTo__buttonBB";
        iTween.StopByName(gameObject, m_tweenId);
        m_hash = iTween.Hash(
            "name", m_tweenId,
            "from", 1.0f,
            "to", 0.0f,
            "time", 0.2f,
            "easeType", iTween.EaseType.easeInOutQuad,
            "onupdate", "OnUpdateQBBAlpha",
            "oncomplete", "OnCompleteHideQBB"
        );
        iTween.ValueTo(gameObject, m_hash);
    }


    void OnUpdateQBBAlpha( float _a )
    {
        if( m_sprite != null )
        {
            m_sprite.alpha = _a;
        }
    }
    void OnCompleteShowQBB()
    {

    }
    void OnCompleteHideQBB()
    {
        // Ending inactive makes activeInHierarchy false, which the spawner reads as this slot
        // being free to reuse.
        this.gameObject.SetActive( false );
    }
    #endregion


}

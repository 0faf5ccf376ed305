/*
 * Plays the reward reveal for a monster combo. InitReward hides every part and resets the
 * shutters. SetReward then fills in the label, icons, wait time and animation name for the current
 * McType, and stores two callbacks. StartRewardAnim runs a timed coroutine that opens the
 * shutters, plays the get effect, and swaps the base icon for its effect, calling the callbacks
 * around the final hide. The coroutine reads the choices made in SetReward back through shared
 * fields, so the three calls are meant to run in that order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class RewardObject : MonoBehaviour {

    //------------------------------
    /* 定数 */
    //------------------------------
    // クーポン獲得パターン
    public enum MonsterComboType {
        NONE = 0,
        MUSOUSTOCK_GET,
        AP_RECOVERY,
        BP_RECOVERY,
        COMPITEM_GET,
        MANA_UP,
        EXP_UP,
    };

    // 暗幕の演出時間
    const float TIME_SHUTTER_OPEN = 0.5f;

    // ゲットしたエフェクトの演出時間
    const float TIME_GET_EFFECT = 0.7f;

    // 無双ゲットの演出時間  無双用エフェクトのアニメが連続しているため、再生はMusouBarで行う
    const float TIME_MUSOU_EFFECT = 0.75f;

    // サムネイルゲットの演出時間
    const float TIME_THUMB_EFFECT = 0.67f;
    // 回復
    const float TIME_RECOVERY_EFFECT = 0f;

    // コンプアイテムゲットの演出時間
    const float TIME_COMP_EFFECT = 1f;

    // マナゲットの演出時間
    const float TIME_MANA_EFFECT = 0.84f;

    // 経験値取得演出時間
    const float TIME_EXP_EFFECT = 0.67f;

    //------------------------------
    /* public変数 */
    //------------------------------
    //
    // 背景
    //
    [SerializeField]
    UISprite bgSprite0 = null;
    [SerializeField]
    UISprite bgSprite1 = null;
    [SerializeField]
    UISprite bgSprite2 = null;

    //
    // 暗幕の寄せたりひらいたりのオブジェクト
    //
    [SerializeField]
    GameObject shutterL = null;
    [SerializeField]
    GameObject shutterR = null;

    //
    // アイテムのテキスト
    //
    [SerializeField]
    UILabel labelItemInfo = null;

    // ゲットしたエフェクト
    [SerializeField]
    GameObject effectGet = null;

    // Tween
    [SerializeField]
    public UIHideTween hideTween = null;

    
    // アイテムサムネイル(土台用)  ※マナなどのアイコンのときはそれを使う
    [SerializeField]
    UITexture baseItemThumb = null;
    // 無双アイコン(土台用)      ※演出が大きすぎてアイコンでの演出にできないので、土台用のみ作成
    [SerializeField]
    GameObject baseMusouIcon = null;
    // マナアイコン(土台用)
    [SerializeField]
    GameObject baseManaIcon = null;
    // 経験値アイコン(土台用)
    [SerializeField]
    GameObject baseExpIcon = null;

    // アイテムサムネイル(演出用)  ※マナなどのアイコンのときはそれを使う
    [SerializeField]
    UITexture effectItemThumb = null;
    // 無双アイコン(演出用)
    [SerializeField]
    GameObject effectMusouIcon = null;
    // コンプアイテムサムネイル(演出用)
    [SerializeField]
    UITexture effectCompThumb = null;
    // マナアイコン(演出用)
    [SerializeField]
    GameObject effectManaIcon = null;
    // 経験値アイコン(演出用)
    [SerializeField]
    GameObject effectExpIcon = null;

    //------------------------------
    /* private変数 */
    //------------------------------
    // アイテムゲット中のアクション
    System.Action m_middleAction = null;
    // アイテム獲得タイプ別終了アクション
    System.Action m_endAction = null;

    //------------------------------
    /* Coupon引き継ぎ情報 */
    //------------------------------
    int m_musouBallNum = 0;
    public int MusouBallNum {
        get { return m_musouBallNum; }
        set { m_musouBallNum = value; }
    }

    uQuestMissionStaminaRecovery m_apRecoveryInfo = null;
    public uQuestMissionStaminaRecovery ApRecoveryInfo {
        get { return m_apRecoveryInfo; }
        set { m_apRecoveryInfo = value; }
    }

    // マナアップ
    int m_addMana = 0;
    public int AddMana {
        get { return m_addMana; }
        set { m_addMana = value; }
    }

    // ユーザー経験値
    int m_addExp = 0;
    public int AddExp {
        get { return m_addExp; }
        set { m_addExp = value; }
    }

    MonsterComboType m_mcType = MonsterComboType.NONE;
    public MonsterComboType McType {
        get { return m_mcType; }
        set { m_mcType = value; }
    }
    

    /// <summary>
    /// SetReward sets these four fields and co_RewardAnim reads them. A null object skips its show
    /// or hide step, and an empty name plays the default clip.
    /// </summary>
    GameObject m_goBase = null;
    GameObject m_goEffect = null;
    float m_timeWait = 0f;
    string m_nameAnim = "";

    //------------------------------
    /*            関数            */
    //------------------------------
    void Start ()
    {

    }
    /// <summary>
    /// 初期表示時に設定するもの
    /// </summary>
    public void InitReward( )
    {
        // コンポーネントのsetActive
        bgSprite0.gameObject.SetActive( false );
        bgSprite1.gameObject.SetActive( false );
        bgSprite2.gameObject.SetActive( false );
		// The shutters start near the centre, at 23 and -23 on x. SetReward puts them back there,
		// so a repeated reveal opens from the same place.
		shutterL.transform.localPosition = new Vector3(23, 0.0f, 0.0f );
		shutterR.transform.localPosition = new Vector3(-23, 0.0f, 0.0f );
        shutterL.SetActive( true );
        shutterR.SetActive( true );
        labelItemInfo.gameObject.SetActive( false );
        effectGet.SetActive( false );
        baseItemThumb.gameObject.SetActive( false );
        baseMusouIcon.SetActive( false );
        baseManaIcon.SetActive( false );
        baseExpIcon.SetActive( false );
        effectItemThumb.gameObject.SetActive( false );
        effectMusouIcon.SetActive( false );
        effectCompThumb.gameObject.SetActive( false );
        effectManaIcon.SetActive( false );
        effectExpIcon.SetActive( false );


        // アクションをnull
        m_middleAction = null;
        m_endAction = null;
    }

    /// <summary>
    /// 獲得アイテムに合わせて値を設定する
    /// </summary>
    /// <param name="_middleAct">アイテム獲得実際の演出をしているときに行われる行動</param>
    /// <param name="_endAct">終わったあとの処理</param>
    public void SetReward( System.Action _middleAct = null, System.Action _endAct = null )
    {
        // 土台部分のsetActive
        bgSprite0.gameObject.SetActive( true );
		shutterL.transform.localPosition = new Vector3(23, 0.0f, 0.0f );
		shutterR.transform.localPosition = new Vector3(-23, 0.0f, 0.0f );
        m_goBase = null;
        m_goEffect = null;
        m_timeWait = 0f;
        m_nameAnim = "";
        string nameitem = string.Empty;
        switch ( McType ){
        case MonsterComboType.MUSOUSTOCK_GET:
            bgSprite2.gameObject.SetActive( true );
            labelItemInfo.text = "[ffff00]無双玉（仮）×1";
            m_goBase = baseMusouIcon;
            m_goEffect = effectMusouIcon;
            m_timeWait = TIME_MUSOU_EFFECT;
            // The clip number is one above the current ball count; for example, MusouBallNum 2
            // gives Effect_QuestMusouGet3.
            m_nameAnim = "Effect_QuestMusouGet" + (MusouBallNum + 1 );
            break;
            
        case MonsterComboType.AP_RECOVERY:
            bgSprite1.gameObject.SetActive( true );
            nameitem = "AP回復";
            // ApRecoveryInfo must be set before an AP reward, because its size is read here. Sizes
            // other than l, m or s keep the plain label.
            if (m_apRecoveryInfo.size == "l")
            {
                nameitem = "AP大回復";
            }
            else if (m_apRecoveryInfo.size == "m")
            {
                nameitem = "AP中回復";
            }
            else if (m_apRecoveryInfo.size == "s")
            {
                nameitem = "AP小回復";
            }
                labelItemInfo.text = nameitem;
            // Recovery types set no base or effect object, so the coroutine shows only the label
            // and the background for them.
            m_timeWait = TIME_RECOVERY_EFFECT;
            m_nameAnim = string.Empty;
            break;

        case MonsterComboType.BP_RECOVERY:
            bgSprite1.gameObject.SetActive( true );
            nameitem = "BP回復";
            labelItemInfo.text = nameitem;
            m_timeWait = TIME_RECOVERY_EFFECT;
            m_nameAnim = string.Empty;
            break;

        case MonsterComboType.COMPITEM_GET:
            bgSprite1.gameObject.SetActive( true );
            labelItemInfo.text = "コンプアイテム";
            m_goBase = baseItemThumb.gameObject;
            m_goEffect = effectCompThumb.gameObject;
            m_timeWait = TIME_COMP_EFFECT;
            m_nameAnim = "Effect_QuestCompGet1";
            break;

        case MonsterComboType.MANA_UP:
            bgSprite1.gameObject.SetActive( true );
            labelItemInfo.text = "マナ獲得";
            m_goBase = baseManaIcon;
            m_goEffect = effectManaIcon;
            m_timeWait = TIME_MANA_EFFECT;
            m_nameAnim = string.Empty;
            break;

        case MonsterComboType.EXP_UP:
            bgSprite1.gameObject.SetActive( true );
            labelItemInfo.text = "経験値獲得";
            m_goBase = baseExpIcon;
            m_goEffect = effectExpIcon;
            m_timeWait = TIME_EXP_EFFECT;
            m_nameAnim = string.Empty;
            break;
        }
        // With McType NONE no case runs, so the label keeps whatever text it last had and only the
        // first background appears.
        labelItemInfo.gameObject.SetActive( true );
        if ( m_goBase != null ) {
            m_goBase.SetActive( true );
        }

        // 終了時のアクションを格納
        m_middleAction = _middleAct;
        m_endAction = _endAct;
    }

    /// <summary>
    /// 獲得アイテム用の演出
    /// </summary>
    public void StartRewardAnim()
    {
        hideTween.Show( true , false );
        RsUtil.StartCoroutineSafe(this, co_RewardAnim());
    }

    IEnumerator co_RewardAnim()
    {
        // Timeline for MANA_UP: wait 0.4 s; the shutters slide over 0.5 s inside a 1.0 s wait; the
        // get effect plays, then 1.2 s; the mana effect runs for 0.84 s; the middle action fires;
        // wait 0.5 s; then the hide and the end action, about 3.94 s in all.
        yield return new WaitForSeconds( 0.4f );
        // 右、左から暗幕
        MoveToShutter(shutterL, -253.0f, TIME_SHUTTER_OPEN, iTween.EaseType.easeOutCubic);
        MoveToShutter(shutterR, 253.0f, TIME_SHUTTER_OPEN, iTween.EaseType.easeOutCubic);
        yield return new WaitForSeconds( 1.0f );
        // ゲットエフェクト
        StartEffectGet();
        yield return new WaitForSeconds( 1.2f );

        // アイコン類を消してエフェクトの表示
        if ( m_goBase != null ) {
            m_goBase.SetActive( false );
        }
        if ( m_goEffect != null ) {
            StartEffect( m_goEffect , m_nameAnim );
        }
        // The middle action runs only after the type's effect time, so it lands as that effect
        // ends.
        yield return new WaitForSeconds( m_timeWait );

        // 終わるまで待ちたい行動
        if ( m_middleAction != null ) { m_middleAction(); }

        // 一応非表示に
        if( m_goEffect != null ) { m_goEffect.SetActive( false ); }
        yield return new WaitForSeconds( 0.5f );

        // 暗幕をとじる
        hideTween.Hide( true , false );

        // 表示させるためのアクションをDMissionDescriptionに送る
        if( m_endAction != null ) { m_endAction();       }
    }

    void MoveToShutter(GameObject _go, float _to_x, float _time = 0.0f, iTween.EaseType _ease = iTween.EaseType.linear)
    {
        // A zero or negative time snaps the object into place instead of tweening it.
        if (_time <= 0.0f)
        {
            _go.transform.localPosition = new Vector3( _to_x, 0.0f, 0.0f );
            return;
        }
        // Naming the tween after the object gives each shutter its own tween name; only the local
        // x is set.
        iTween.MoveTo(_go, iTween.Hash("name", "MoveTo__" + _go.name,
                                       "x", _to_x,
                                       "islocal", true,
                                       "time", _time,
                                       "easetype", _ease));
    }

    public void StartEffectGet()
    {
        effectGet.SetActive( true );
        // Rewinding first makes the clip restart from the beginning even if it has played before.
        effectGet.GetComponent<Animation>().Rewind();
        effectGet.GetComponent<Animation>().Play();
    }

    void StartEffect(GameObject _go, string _animName = "")
    {
        _go.SetActive( true );
        // An empty name plays the object's default clip. Otherwise the named clip is rewound and
        // played, so the object's Animation must contain that clip.
        if (_animName == string.Empty)
        {
            _go.GetComponent<Animation>().Rewind();
            _go.GetComponent<Animation>().Play();
        }
        else
        {
            _go.GetComponent<Animation>().Rewind( _animName );
            _go.GetComponent<Animation>().Play(_animName);
        }
    }
}

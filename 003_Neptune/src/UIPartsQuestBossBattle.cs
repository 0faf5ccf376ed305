/*
 * Runs the boss-battle screen: it fades the UI in, spawns tap buttons at random while the boss is
 * alive and keeps the boss HP bar in step. InitUI resets the gauge and sets the start flag only
 * after the fade-in, so Update spawns nothing until it finishes. Every 0.15 s Update picks one of
 * the first five buttons and initializes it if it is inactive. SetBossHpGauge handles HP changes;
 * at zero HP it clears the start flag and hides every button still shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPartsQuestBossBattle : MonoBehaviour {
    #region EDIT
    private const float COUNTDOWN_MAX = 10.0f;
    #endregion

    #region Game Object

    [SerializeField]
    private List<UIButtonQuestBossBattle> buttonQBB;

    [SerializeField]
    private UILabel labelCountdown;

    [SerializeField]
    private UITexture timeNeedle;

    [SerializeField]
    private UISprite timeCircleSprite;    



    [SerializeField]
    private UIProgressBar bossHpBar;

    [SerializeField]
    private UICanvasWidgetBase canvas;
    #endregion


    #region local valiable
    private float m_countdownNum;
    private float m_circleCount;
    private float m_timeBtnWait;

    private int m_bossHpMax;

    private bool m_isBossBattleStart;
    #endregion

    #region プロパティ
    public bool IsBossBattleStart {
        get {
            return m_isBossBattleStart;
        }
        set {
            m_isBossBattleStart = value;
        }
    }
    #endregion

    #region method
    public IEnumerator InitUI()
    {
        this.canvas.CanvasIn();
        yield return null;

        m_timeBtnWait = 0.0f;

        ResetTimeObject();
        yield return null;

        // UIキャンバスイン
        yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn());
        yield return null;

        // カウントダウンスタート
        m_isBossBattleStart = true;
    }

    public IEnumerator HideUI()
    {
        // 一旦UI消す
        this.canvas.CanvasOut();
        yield return null;

		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut(false, false));
    }
    #endregion

    // Update is called once per frame
    void Update () {
        // ボス戦スタートが開始されているかつ、タイマーが回っているとき
        if (m_isBossBattleStart && RsSingleton<BattleManager>.Instance.BossObject.HP > 0 ) 
        {
            #region EDIT
            m_timeBtnWait += Time.deltaTime;

            // A pick that is already active spawns nothing that tick; it stays busy until its
            // fade-out deactivates it.
            if (m_timeBtnWait > 0.15f)
            {
                m_timeBtnWait = 0.0f;

                // Range with int arguments excludes the upper bound, giving 0 to 4, so the list
                // needs at least five entries.
                int buttonIndex = UnityEngine.Random.Range(0, 5);
                if (!buttonQBB[buttonIndex].gameObject.activeInHierarchy)
                {
                    buttonQBB[buttonIndex].Initialize();
                }
            }
            #endregion
        }
	}

    #region time count
    /// <summary>
    /// イベントクエストのボス討伐時間計測
    /// </summary>
    private void ResetTimeObject()
    {
        m_countdownNum = COUNTDOWN_MAX;
        labelCountdown.text = ((int)m_countdownNum).ToString();
        timeNeedle.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        m_circleCount = 1.0f;
        timeCircleSprite.fillAmount = 1.0f;


        // Cached here so the gauge divides by the maximum taken when the battle started.
        m_bossHpMax = RsSingleton<BattleManager>.Instance.BossHpMax;

        SetBossHpGauge();
    }

    public void SetBossHpGauge()
    {
        float hp    = RsSingleton<BattleManager>.Instance.BossObject.HP;
        float hpMax = m_bossHpMax;

        LogHelper.Log("dev_log @@@@@ SetBossHpGauge : " + (hp / hpMax));
        if( RsSingleton<BattleManager>.Instance.BossObject.HP == 0 )
        {
            m_isBossBattleStart = false;
            for (int i = 0; i < buttonQBB.Count; i++)
            {
                if ( buttonQBB[i].gameObject.activeInHierarchy)
                {
                    buttonQBB[i].ChangeEnableCollider(false);
                    buttonQBB[ i ].HideButtonQBB();
                }
            }

        }

        // For example, 300 HP out of 1200 sets the bar to 0.25.
        bossHpBar.value = hp / hpMax;
    }
    #endregion
}

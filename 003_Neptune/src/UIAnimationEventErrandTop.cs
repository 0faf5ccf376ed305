/*
 * Shows the user's team members as Spine characters that run in from offscreen and then loop
 * through idle, action and state poses. SetGuildMembers builds the animation name lists, stops
 * running coroutines and starts co_SetSkel. co_SetSkel reads the member count from master data,
 * fills one slot per member (click button, stand position, avatar) and hides the rest. It then
 * starts an enter animation for each shown slot. After entering, each member cycles idle → action
 * or state → idle indefinitely. Per-slot coroutine handles are kept in three parallel lists so a
 * slot's running coroutine can be stopped before a new one starts.
 */
using System.Collections;
using UnityEngine;

public class UIAnimationEventErrandTop : AnimatorBase
{
    #region //var

    //デバッグ用
    bool m_IsDebug = false;

    #region //SerializeField

    //アバター
    [SerializeField]
    GameObject GuildMembers = null;

    //キャラ
    [SerializeField]
    System.Collections.Generic.List<GameObject> SkelCharacterList = null;

    //ギルドメンバーボタン
    [SerializeField]
    System.Collections.Generic.List<UIButtonTween> Btn_GuildMemberAvatar = null;

    #endregion

    #region //anim

    //共通アニメーションリスト
    private System.Collections.Generic.List<string> m_IdleAnimList = null;
    private System.Collections.Generic.List<string> m_ActionAnimList = null;
    private System.Collections.Generic.List<string> m_StateAnimList = null;

    //メンバー数
    private int m_MemberNum = 0;

    //立ち位置
    System.Collections.Generic.List<float> m_StandPos = new System.Collections.Generic.List<float>();

    //コルーチン用
    System.Collections.Generic.List<Coroutine> m_CoroutineIdle = new System.Collections.Generic.List<Coroutine>();
    /// <summary>
    /// These handle lists are indexed by character slot like SkelCharacterList; co_SetSkel pads
    /// them with null so every slot index is valid.
    /// </summary>
    System.Collections.Generic.List<Coroutine> m_CoroutineAction = new System.Collections.Generic.List<Coroutine>();
    System.Collections.Generic.List<Coroutine> m_CoroutineState = new System.Collections.Generic.List<Coroutine>();

    #endregion

    #endregion

    /// <summary>
    /// Nothing starts automatically; the display is built only when SetGuildMembers is called.
    /// </summary>
    public void Start()
    {
    }

    /// <summary>
    /// 各アニメーションの初期化
    /// </summary>
    private void InitializeAnimation()
    {
        //共通
        m_IdleAnimList = new System.Collections.Generic.List<string>();
        // With one idle name, the random pick in PlayIdleAnimation always selects index 0.
        m_IdleAnimList.Add("idle_lp");

        m_ActionAnimList = new System.Collections.Generic.List<string>();

        m_ActionAnimList.Add("skillpose");
        m_ActionAnimList.Add("levelup");

        m_StateAnimList = new System.Collections.Generic.List<string>();
        m_StateAnimList.Add("idle_battle_lp");

        // Stops this component's coroutines so idle/action/state loops from an earlier build do
        // not keep driving characters.
        RsUtil.StopCoroutineSafeAll(this);
    }

    #region テスト用

    /// <summary>
    /// テスト用、バトルシーン戻ってきたメンバー反映
    /// </summary>
    [ContextMenu("Set Guild Members")]
    public void SetGuildMembers()
    {
        // This must run before co_SetSkel, because every animation coroutine picks names from
        // these lists.
        InitializeAnimation();

        if (this.GuildMembers != null)
        {
            this.GuildMembers.SetActive(true);
        }

        //キャラクター反映
        RsUtil.StartCoroutineSafe(this, co_SetSkel());
    }


    /// <summary>
    /// キャラクターをシーンに反映
    /// </summary>
    /// <returns></returns>
    IEnumerator co_SetSkel()
    {

        //ギルド員数取得
        m_MemberNum = 0;
        // If team info is null, the count stays 0, so every slot is hidden.
        uTeamInfo userTeamInfo = masterDataManager.Instance.UserTeamInfo;
        if (userTeamInfo != null)
        {
            m_MemberNum = userTeamInfo.memberList.Count;
        }

        yield return null;

        LogHelper.Log("dev_log !!!!! m_MemberNum : " + m_MemberNum);

        //ギルドメンバーのスキル・職業に合わせてアバターを変更
        m_StandPos.Clear();
        // Iterates over character slots, not members, so members beyond SkelCharacterList.Count
        // are not shown. Btn_GuildMemberAvatar needs at least as many entries as
        // SkelCharacterList.
        for (int i = 0; i < SkelCharacterList.Count; i++)
        {
            //コルーチンリストのキャパを増やす
            if (m_CoroutineIdle.Count <= i)
            {
                // The handle lists only grow, so slots from a previous build keep their entries.
                m_CoroutineIdle.Add(null);
            }
            if (m_CoroutineAction.Count <= i)
            {
                m_CoroutineAction.Add(null);
            }
            if (m_CoroutineState.Count <= i)
            {
                m_CoroutineState.Add(null);
            }


            //ギルド有無判定
            if (i < m_MemberNum)
            {
                //ギルドメンバーを表示する
                Btn_GuildMemberAvatar[i].gameObject.SetActive(true);
                Btn_GuildMemberAvatar[i].CallbackOnClick.Clear();
                // Clearing first keeps repeated builds from stacking callbacks; the member's
                // userId is passed as the parameter to OnClick_Member.
                Btn_GuildMemberAvatar[i].CallbackOnClick.Add(new EventDelegate(this, "OnClick_Member", userTeamInfo.memberList[i].userData.userId));

                //元の座標をセット
                float posX = SkelCharacterList[i].transform.localPosition.x;
                float borderPosX = 0.0f;
                float startPosX = 0.0f;
                float moveDistance = 400;//画面外に移動させる距離
                LogHelper.Log("dev_log !!!!! posX : " + posX);
                // m_StandPos gets entries only for shown slots. Index i still lines up because
                // shown slots are always 0..m_MemberNum-1.
                m_StandPos.Add(posX);

                // Characters at or right of x = 0 start offscreen to the right, others to the
                // left. For example, posX 150 gives a start of 550, and posX -120 gives -520.
                if (borderPosX <= posX)
                {
                    startPosX = posX + moveDistance;
                }
                else
                {
                    startPosX = posX - moveDistance;
                }

                //画面外にキャラクターを移動して、表示
                Vector3 startVal = new Vector3(startPosX, SkelCharacterList[i].transform.localPosition.y, SkelCharacterList[i].transform.localPosition.z);
                LogHelper.Log("dev_log !!!!! startVal : " + startVal);
                // The character is moved offscreen before it is activated, so it is not displayed
                // at its stand position first.
                SkelCharacterList[i].transform.localPosition = startVal;
                SkelCharacterList[i].SetActive(true);
            }
            else
            {
                //ギルドメンバーを消す
                Btn_GuildMemberAvatar[i].gameObject.SetActive(false);

                //ギルド員が足りない場合は、キャラクターを非表示にする
                SkelCharacterList[i].SetActive(false);
            }

        }

        yield return null;

        //キャラクター情報を反映
        for (int i = 0; i < SkelCharacterList.Count; i++)
        {
            //ギルド有無判定
            if (i < m_MemberNum)
            {
                //逐次マテリアルを取得する処理に変更
                SkelCharacterList[i].GetComponent<NGUIForSpine>().ResetStoredMaterials();

                // Avatars are applied one slot at a time, each awaited before the next slot
                // starts.
                yield return SetAvatar(SkelCharacterList[i], userTeamInfo.memberList[i].userData.jobData.jobAvatarId, true);
            }
        }

        yield return null;

        //キャラクターアニメーション再生
        for (int i = 0; i < SkelCharacterList.Count; i++)
        {
            //ギルド有無判定
            if (i < m_MemberNum)
            {
                //停止
                if (m_CoroutineIdle[i] != null)
                {
                    // Any running loop for this slot is stopped before re-entry, so two loops
                    // never drive the same character.
                    RsUtil.StopCoroutineSafe(this, m_CoroutineIdle[i]);
                    m_CoroutineIdle[i] = null;
                }
                if (m_CoroutineAction[i] != null)
                {
                    RsUtil.StopCoroutineSafe(this, m_CoroutineAction[i]);
                    m_CoroutineAction[i] = null;
                }
                if (m_CoroutineState[i] != null)
                {
                    RsUtil.StopCoroutineSafe(this, m_CoroutineState[i]);
                    m_CoroutineState[i] = null;
                }

                //入場アニメーション
                RsUtil.StartCoroutineSafe(this, this.PlayEnterAnimation(i));
            }
        }

        yield break;
    }

    /// <summary>
    /// クリックしたギルドメンバー情報ダイアログ
    /// </summary>
    /// <param name="_user_id"></param>
    private void OnClick_Member(int _user_id)
    {
        UIDialogGuildMemberInfo _dialog = RsGUIManager.ReqDialog<UIDialogGuildMemberInfo>("Guild/UIDialogGuildMemberInfo");
        _dialog.UserId = _user_id;
    }



    #endregion

    /// <summary>
    /// ギルド員を入場させて、Idleに遷移
    /// </summary>
    /// <param name="memberId"></param>
    /// <returns></returns>
    IEnumerator PlayEnterAnimation(int memberId)
    {
        //アニメーション設定
        try
        {
            // The try/catch turns a missing component or a rejected animation name into a warning,
            // so the coroutine continues.
            SkelCharacterList[memberId].GetComponent<SkeletonAnimation>().AnimationName = "run_lp";
        }
        catch
        {
            LogHelper.LogWarning("EventErrand : Animation name is invalid.");
        }

        LogHelper.Log("dev_log !!!!! PlayEnterAnimation - memberId : " + memberId);

        // Recomputes the same offscreen start as co_SetSkel from the saved stand x, so the run-in
        // always ends at the original position.
        float posX = m_StandPos[memberId];
        float borderPosX = 0.0f;
        float startPosX = 0.0f;
        float moveDistance = 400;//画面外に移動させる距離
        LogHelper.Log("dev_log !!!!! PlayEnterAnimation - posX : " + posX);

        if (borderPosX <= posX)
        {
            startPosX = posX + moveDistance;
        }
        else
        {
            startPosX = posX - moveDistance;
        }
        LogHelper.Log("dev_log !!!!! PlayEnterAnimation - startPosX : " + startPosX);

        //画面外にキャラクターを移動して、登場させる
        Vector3 startVal = new Vector3(startPosX, SkelCharacterList[memberId].transform.localPosition.y, SkelCharacterList[memberId].transform.localPosition.z);
        Vector3 targetVal = SkelCharacterList[memberId].transform.localPosition;
        float delayTime = 0.0f;
        float moveTime = (float)1.0;//ギルド員が移動する時間

        SkelCharacterList[memberId].transform.localPosition = startVal;

        // Tweens only local x back to the stand position, linearly over moveTime (1 second) with
        // no delay.
        iTween.MoveTo(SkelCharacterList[memberId], iTween.Hash(
          "delay", delayTime,
          "time", moveTime,
          "islocal", true,
          "x", posX,
          "easeType", "linear"
        ));

        // Waits exactly the tween length (0 + 1 = 1 second) before switching to idle.
        yield return new WaitForSeconds(delayTime + moveTime);

        LogHelper.Log("dev_log !!!!! EndMove");

        //待機アニメーション
        //停止
        if (m_CoroutineIdle[memberId] != null)
        {
            RsUtil.StopCoroutineSafe(this, m_CoroutineIdle[memberId]);
            m_CoroutineIdle[memberId] = null;
        }
        if (m_CoroutineAction[memberId] != null)
        {
            RsUtil.StopCoroutineSafe(this, m_CoroutineAction[memberId]);
            m_CoroutineAction[memberId] = null;
        }
        if (m_CoroutineState[memberId] != null)
        {
            RsUtil.StopCoroutineSafe(this, m_CoroutineState[memberId]);
            m_CoroutineState[memberId] = null;
        }

        //idleモーションを再生
        m_CoroutineIdle[memberId] = RsUtil.StartCoroutineSafe(this, this.PlayIdleAnimation(memberId));
    }

    /// <summary>
    /// アイドルアニメーション
    /// 瞬きをして、アクションかステートアニメーションをランダムで再生
    /// </summary>
    /// <param name="memberId"></param>
    /// <returns></returns>
    IEnumerator PlayIdleAnimation(int memberId)
    {
        LogHelper.Log("dev_log !!!!! PlayIdleAnimation - memberId : " + memberId);

        //待機アニメ―ション
        //瞬き
        PlayWinkAnimation(memberId);
        //ポーズ
        int minId = 0;
        int maxId = this.m_IdleAnimList.Count;
        // The int overload of Random.Range excludes the max, so the index is always a valid list
        // position.
        int animId = UnityEngine.Random.Range(minId, maxId);

        //アニメーション設定
        try
        {
            SkelCharacterList[memberId].GetComponent<SkeletonAnimation>().AnimationName = m_IdleAnimList[animId];
        }
        catch
        {
            LogHelper.LogWarning("EventErrand : Animation name is invalid.");
        }


        //待機モーションを再生
        float minTime = 2.0f;
        float maxTime = 10.0f;
        //前のキャラとの再生タイミングをずらす為に
        float waitTime = UnityEngine.Random.Range(minTime, maxTime);
        float adjustRate = 0.1f;
        // Scales the wait by the team size. For example, a random 5 s with 3 members gives 5 + 5 ×
        // 0.1 × 3 = 6.5 s.
        waitTime += waitTime * adjustRate * m_MemberNum;
        //待機モーションを再生
        yield return new WaitForSeconds(waitTime);


        // The result is 0 or 1, so action and state are each chosen half the time.
        int rand = Random.Range(0, 2);
        bool isAction = (rand == 1) ? true : false;
        //どちらかを再生
        if (isAction)
        {
            //アクションアニメーション
            if (m_CoroutineAction[memberId] != null)
            {
                RsUtil.StopCoroutineSafe(this, m_CoroutineAction[memberId]);
                m_CoroutineAction[memberId] = null;
            }
            // The idle coroutine ends right after starting the follow-up, so its stored handle
            // then refers to a finished coroutine.
            m_CoroutineAction[memberId] = RsUtil.StartCoroutineSafe(this, this.PlayActionAnimation(memberId));
        }
        else
        {
            //ステートアニメーション
            if (m_CoroutineState[memberId] != null)
            {
                RsUtil.StopCoroutineSafe(this, m_CoroutineState[memberId]);
                m_CoroutineState[memberId] = null;
            }
            m_CoroutineState[memberId] = RsUtil.StartCoroutineSafe(this, this.PlayStateAnimation(memberId));
        }


        yield break;
    }

    /// <summary>
    /// アクションアニメーション
    /// 再生が終わったらIdleに戻る
    /// </summary>
    /// <param name="memberId"></param>
    /// <returns></returns>
    IEnumerator PlayActionAnimation(int memberId)
    {
        LogHelper.Log("dev_log !!!!! PlayActionAnimation - memberId : " + memberId);

        //アニメーション決定
        int minId = 0;
        int maxId = this.m_ActionAnimList.Count;
        // With the two action names, this picks skillpose or levelup with equal chance.
        int animId = UnityEngine.Random.Range(minId, maxId);
        //アニメーション設定
        try
        {
            SkelCharacterList[memberId].GetComponent<SkeletonAnimation>().AnimationName = m_ActionAnimList[animId];
        }
        catch
        {
            LogHelper.LogWarning("EventErrand : Animation name is invalid.");
        }

        //待機アニメーション終了までウェイト
        Spine.TrackEntry entry = SkelCharacterList[memberId].GetComponent<SkeletonAnimation>().state.GetCurrent(0);
        float duration = entry.EndTime - (float)0.2;//初期ポーズになるので、少し前にidleに戻しておく
        yield return new WaitForSeconds(duration);

        //idleモーションを再生
        if (m_CoroutineIdle[memberId] != null)
        {
            RsUtil.StopCoroutineSafe(this, m_CoroutineIdle[memberId]);
            m_CoroutineIdle[memberId] = null;
        }
        // Restarting idle here closes the loop, so each member keeps cycling until its coroutines
        // are stopped.
        m_CoroutineIdle[memberId] = RsUtil.StartCoroutineSafe(this, this.PlayIdleAnimation(memberId));


        yield break;
    }

    /// <summary>
    /// ステートアニメーション
    /// 再生が終わったらIdleに戻る
    /// </summary>
    /// <param name="memberId"></param>
    /// <returns></returns>
    IEnumerator PlayStateAnimation(int memberId)
    {
        LogHelper.Log("dev_log !!!!! PlayStateAnimation - memberId : " + memberId);

        //アニメーション決定
        int minId = 0;
        int maxId = this.m_StateAnimList.Count;
        int animId = UnityEngine.Random.Range(minId, maxId);

        //アニメーション設定
        try
        {
            SkelCharacterList[memberId].GetComponent<SkeletonAnimation>().AnimationName = m_StateAnimList[animId];
        }
        catch
        {
            LogHelper.LogWarning("EventErrand : Animation name is invalid.");
        }

        //待機アニメーション終了までウェイト
        float minTime = 0.5f;
        float maxTime = 1.5f;
        // Unlike actions, state poses last a random 0.5–1.5 s rather than the clip length.
        float waitTime = UnityEngine.Random.Range(minTime, maxTime);
        yield return new WaitForSeconds(waitTime);

        //idleモーションを再生
        if (m_CoroutineIdle[memberId] != null)
        {
            RsUtil.StopCoroutineSafe(this, m_CoroutineIdle[memberId]);
            m_CoroutineIdle[memberId] = null;
        }
        m_CoroutineIdle[memberId] = RsUtil.StartCoroutineSafe(this, this.PlayIdleAnimation(memberId));
        yield break;
    }

    //瞬きを再生
    void PlayWinkAnimation(int memberId)
    {
        LogHelper.Log("dev_log !!!!! PlayWinkAnimation - memberId : " + memberId);

        //ランダムで瞬きを再生
        int rand = Random.Range(0, 2);
        // Each idle cycle turns the wink on or off with equal chance.
        bool isWink = (rand == 1) ? true : false;
        SkelCharacterList[memberId].GetComponent<NGUIForSpine>().SetWink(isWink);
    }
}

/*
 * Runs the door challenge dialog, in which the player taps a door and a random roll decides
 * whether the infiltration succeeds. Init locks every button, fills the point labels and the next
 * reward, and hooks the door effect's end to EndEffectCallback. OnShown opens the first-time help
 * if it has not been seen and unlocks the buttons after a delay. The caller must register a result
 * handler through SetSelectDoorCallback before a door is tapped. That handler receives 0 on
 * success after the clear animation, 1 on failure, or 2 when points are collected without
 * entering, and it is cleared after each call so it fires once per registration.
 */
using Chopin;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UIDialogDoorChallenge :  UIDialog
{
	//------------------------------------
	//定数
	//------------------------------------
	public const int DOOR_CHALLENGE_SUCCESS_RATES = 70;

	//-----------------------------------
    //Unityの画面IF
    //-----------------------------------

    /// <summary> 残り何回か </summary>
    [SerializeField] UILabel Label_ChallengeNum;
    /// <summary>　潜入するごとに増える pt  </summary>
    [SerializeField] UILabel Label_PointTmp;
    /// <summary>　今持っている　pt  </summary>
    [SerializeField] UILabel Label_TotalPoint;
	/// <summary> して〜していない画面の親  </summary>
	[SerializeField] GameObject Object_Main;
    /// <summary> して〜しているエフェクト画面の親  </summary>
    [SerializeField] GameObject Object_Effect;
    /// <summary> エフェクト全体  </summary>
    [SerializeField] AnimationTransformController Anim_Effect;
    /// <summary>
    /// Icon, remaining-point and name widgets for the first unreceived reward, filled by
    /// SetNextReward.
    /// </summary>
    [SerializeField] UITexture nextRewardTexture;
    [SerializeField] UILabel nextRewardPointLabel;
    [SerializeField] UILabel nextRewardNameLabel;

    /// <summary>
    /// クリア演出
    /// </summary>
    [SerializeField] private AnimationTransformController clearAnimController;

    // フレーム開封アニメ.
    [SerializeField] private AnimationTransformController openAnim;

    /// <summary> ドアボタンたち </summary>
    [SerializeField] List<UIButtonTween> doorButtons;
    [SerializeField] UIButtonTween removeDoorButton;
    [SerializeField] UIButtonTween showHelpButton;
    [SerializeField] UIButtonTween showRewardListButton;
    /// <summary>
    /// Raised to at least 1 second in FirstDoorChallengeHelp; Unity runs that coroutine up to its
    /// first wait as soon as it starts, so co_RemoveButtonLock then reads the raised value.
    /// </summary>
    [SerializeField] float showHelpWaitTime = 1.0f;
    /// <summary>
    /// Raised to at least 1.5 seconds before use, so the inspector cannot make the door buttons
    /// unlock sooner.
    /// </summary>
    [SerializeField] float doorSelectWaitTime = 1.5f;
    /// <summary>
    /// Result handler, nulled right after every invoke; a second tap or a return request without a
    /// new registration then has no handler.
    /// </summary>
    private Action<int> m_DoorCallback;

    //-----------------------------------------------
    //UIBase の実装
    //-----------------------------------------------
    /// <summary> 初期化処理 </summary>
    protected override IEnumerator Init()
    {
        // Buttons stay locked until co_RemoveButtonLock finishes its delay, so nothing can be
        // tapped while the dialog opens or while the help is pending.
        ButtonLock();
        ///->クリア演出のアニメーションのコールバック登録
        Anim_Effect.Callback = EndEffectCallback;

        // "{0:#,0}" inserts thousands separators and prints zero as "0", for example 12345 becomes
        // "12,345".
        Label_TotalPoint.text = string.Format("{0:#,0}", masterDataManager.Instance.DoorQuest.worldStatus.point);
        Label_PointTmp.text = string.Format("{0:#,0}", masterDataManager.questWork.DoorPointTmpUIPoint);
        SetNextReward();
        yield break;
    }

    /// <summary> 表示処理 </summary>
    protected override void OnShown()
    {
        base.OnShown();
        // A false flag means the help has not been completed; it becomes true only inside the help
        // dialog's callback.
        if(!RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstDoorChallenge)
        {
            StartCoroutine(FirstDoorChallengeHelp());
        }
        // Started by name, so the string must stay equal to the coroutine's method name.
        RsUtil.StartCoroutineSafe(this, "co_RemoveButtonLock", null);
    }

    private IEnumerator co_RemoveButtonLock()
    {
        // When the help will open, the buttons unlock after the same delay as the help, so they
        // come back as it appears.
        if (!RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstDoorChallenge)
        {
            yield return new WaitForSeconds(showHelpWaitTime);
        }
        else
        {
            if(doorSelectWaitTime < 1.5f)
            {
                doorSelectWaitTime = 1.5f;
            }
            yield return new WaitForSeconds(doorSelectWaitTime);
        }
        RemoveButtonLock();
    }

    /// <summary>
    /// 潜入-クリアポイント-で反映させる報酬のUI表示をセット.
    /// </summary>
    private void SetNextReward()
    {
        // Null when every reward is already received; the reward widgets then keep whatever they
        // showed before.
        uDoorQuestRewardStatus reward = NextReward();
        if (reward != null)
        {
            uDoorQuestRewardList rewardList = reward.rewardList[0];

            if (rewardList != null)
            {
                ShowReward(reward, nextRewardTexture);

                nextRewardNameLabel.text = AssetSupport.GetAssetNameAndNum((masterDataManager.eAssetCategory)rewardList.assetCategoryId, rewardList.assetValue, rewardList.assetNum);
                // Points still needed, for example a border of 5000 with 3200 held shows "1,800".
                nextRewardPointLabel.text = string.Format("{0:#,0}", (reward.borderPoint - masterDataManager.Instance.DoorQuest.worldStatus.point));
            }
        }
    }

    /// <summary>
    /// 次に受け取れる報酬.
    /// </summary>
    private uDoorQuestRewardStatus NextReward()
    {
        // Takes the first entry with receiveFlg 0 in list order, or null if none.
        uDoorQuestReward questReward = RsSingleton<BattleManager>.Instance.doorQuestRewardBuffer;

        uDoorQuestRewardStatus nextReward = null;
        foreach (uDoorQuestRewardStatus questRewardStatus in questReward.rewardStatus)
        {
            // 受け取っていない報酬の中から最初のものを選択.
            if (questRewardStatus.receiveFlg == 0)
            {
                nextReward = questRewardStatus;
                break;
            }
        }
        return nextReward;
    }

    /// <summary>
    /// Loads the icon of the first reward entry asynchronously; the optional kakutoku object is
    /// shown only when the reward's receiveFlg is 1.
    /// </summary>
    private void ShowReward(uDoorQuestRewardStatus reward, UITexture tex2D, GameObject kakutoku = null)
    {
        if (reward != null && reward.rewardList != null && reward.rewardList.Count > 0)
        {
            AssetSupport.LoadIconAsync(tex2D, (masterDataManager.eAssetCategory)reward.rewardList[0].assetCategoryId, reward.rewardList[0].assetValue, reward.rewardList[0].assetNum, true);
            if (kakutoku != null)
            {
                kakutoku.SetActive(reward.receiveFlg == 1);
            }
        }
    }

    /// <summary>
    /// The seen flag is set and saved only inside the callback passed to Boot, so the help keeps
    /// appearing on each open until that callback runs.
    /// </summary>
    private IEnumerator FirstDoorChallengeHelp()
    {
        if(showHelpWaitTime < 1f)
        {
            showHelpWaitTime = 1f;
        }
        yield return new WaitForSeconds(showHelpWaitTime);

        var dialog = RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage", true);
        List<string> strlist = new List<string>()
        {
            "Images/Help/ST_Event_Rodori_03",//潜入ヘルプ
        };

        dialog.Boot(() =>
        {
            RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstDoorChallenge = true;
            RsSingleton<SaveDataManager>.Instance.Save();
        }, strlist, UIDialogHelpImage.TOUCH_TYPE.CIRCLE);
    }

    //-----------------------------
    //opne
    //-----------------------------
    
    // 潜入回数を外部からセットする
    public void SetChallengeNum(int num)
    {
        Label_ChallengeNum.text = num.ToString() ; 
    }
    // 潜入Ptを外部からセットする
    public void SetPointTmp(int point)
    {
        Label_PointTmp.text = string.Format("{0:#,0}", point);
    }

    //クリア時の挙動
    public void SetSelectDoorCallback(Action<int> doorCallback)
    {
        // Must precede any door tap; EndEffectCallback invokes the handler without checking it.
        m_DoorCallback=doorCallback;
    }

    //-----------------------------
    //Activityから呼ばれる
    //-----------------------------

    /// <summary>
    /// クリア演出用のコールバック
    /// </summary>
    private void EndEffectCallback()
    {
        // 成功、失敗表示を非表示にする
        Object_Effect.SetActive(false);

        //-------------------------
        // 潜入結果判定
        //-------------------------
        int successRates = DOOR_CHALLENGE_SUCCESS_RATES;
        // The rate starts at 70 and is replaced by master data when a text value is present.
        uDataBaseUnityConst baseData = masterDataManager.Instance.DataBaseUnityConst;
        if (baseData != null)
        {
            if (baseData.doorChallengeRates != null)
            {
                // TryParse writes 0 on failure, so the default is put back; for example "55" gives
                // 55, while text that is not a number gives 70.
                if (!int.TryParse(baseData.doorChallengeRates.unityValue, out successRates))
                {
                    successRates = DOOR_CHALLENGE_SUCCESS_RATES;
                }
            }
        }

        // Range with ints excludes the upper bound, giving 0 to 99; with rate 70 the values 0 to
        // 69 succeed, which is 70 of 100; a rate of 100 or more always succeeds and 0 or less
        // always fails.
        int rates = UnityEngine.Random.Range(0, 100);

        int challengeResult = 0;
        if (rates < successRates)
        {
            //成功
            challengeResult = 0;
            LogHelper.Log(" ############# Door Challenge 成功 : " + rates + " , rates : " + successRates);

            // クリア演出を再生して、コールバックを登録する
            clearAnimController.gameObject.SetActive(true);
            // On success the handler waits until the clear animation reports its end.
            clearAnimController.Callback = () =>
            {
                m_DoorCallback.Invoke(challengeResult);
                m_DoorCallback = null;
            };
        }
        else
        {
            // 失敗
            challengeResult = 1;
            LogHelper.Log(" ############# Door Challenge 失敗 : " + rates + " , rates : " + successRates);

            //画面が切り替わる感じ
            UISupporter.FadeBlackOut();

            // 成否のコールバック.
            m_DoorCallback.Invoke(challengeResult);
            m_DoorCallback = null;
        }
    }

    /// <summary>
    /// Locks or unlocks the same set of buttons as RemoveButtonLock, which must mirror this method.
    /// </summary>
    private void ButtonLock()
    {
        foreach (var button in doorButtons)
        {
            UISupporter.SetEnableButtonTween(button, false);
        }
        UISupporter.SetEnableButtonTween(removeDoorButton, false);
        UISupporter.SetEnableButtonTween(showHelpButton, false);
        UISupporter.SetEnableButtonTween(showRewardListButton, false);
    }

    private void RemoveButtonLock()
    {
        foreach (var button in doorButtons)
        {
            UISupporter.SetEnableButtonTween(button, true);
        }
        UISupporter.SetEnableButtonTween(removeDoorButton, true);
        UISupporter.SetEnableButtonTween(showHelpButton, true);
        UISupporter.SetEnableButtonTween(showRewardListButton, true);
    }

    //-----------------------------
    //ボタンの実装
    //-----------------------------

    /// <summary> 扉を開く </summary>
    public void OnClick_Door()
    {
        // The effect object is active from the tap until EndEffectCallback hides it, so repeated
        // taps cannot start a second roll.
        if (Object_Effect.activeSelf)
        {
            // 既にアニメ中
            return;
        }

        // 扉のタップエフェクトを再生
        Object_Main.SetActive(false);

        // 扉が開いた演出
        Object_Effect.SetActive(true);
        Anim_Effect.AnimationSequence();
	}

    /// <summary> 潜入に利用せずに pt を回収 </summary>
    public void OnClick_ReturnPt()
    {
        // Result 2 reports points collected without entering; the dialog closes only when a
        // handler was still registered.
        if(m_DoorCallback != null)
        {
            m_DoorCallback.Invoke(2);
            m_DoorCallback = null;
            OnClick_BackButton();
        }
    }

    public void OnClick_RemoveDoor()
    {
        // The confirm dialog shows the held temporary points, and its decide button runs
        // OnClick_ReturnPt.
        var dialog = RsGUIManager.ReqDialog<UIDialogDoorChallengeConfirm>("Door/UIDialogDoorChallengeConfirm", true);
        dialog.SetPointLabel();
        
        dialog.callback = OnClick_ReturnPt; 
    }

    public void OnClick_ShowHelpDoorChallenge()
    {
        var dialog = RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage", true);
        List<string> strlist = new List<string>()
        {
            "Images/Help/ST_Event_Rodori_03",//潜入ヘルプ
        };

        // Same help image as the first-time help, but with no callback, so the seen flag is left
        // unchanged.
        dialog.Boot(null, strlist, UIDialogHelpImage.TOUCH_TYPE.CIRCLE);
    }

    public void OnClick_Reward()
    {
        RsGUIManager.ReqDialog("ErrandRodori/UIDialogErrandRodoriRewardList", true);
    }
}

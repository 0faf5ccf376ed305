/*
 * Shows one raid list entry in either an owner or an assist summary and, when confirmed, checks
 * the raid with the server before entering battle. Assigning UserRaidListData sends an entry with
 * no userData to the owner view and any other entry to the assist view, and isOwner then decides
 * which view the getter, SetParam and LoadedTexture use. OnClick_ConfirmButton blocks repeat taps
 * and runs co_RaidConfirm, which fetches raid info. A defeated or expired boss ends in a dialog
 * and reloadCallBack; otherwise GoToRaidTop fills the battle data, calls mCallBack, sends a
 * marquee request and starts the raid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsRaidList : UIPartsObjectSkelton
{
    [SerializeField]
    private UIViewRaidListSummary Script_OwnerRaidSummary;
    [SerializeField]
    private UIViewRaidListSummary Script_AssistRaidSummary;

    public delegate void BattleClick();
    /// <summary>
    /// Invoked in GoToRaidTop after the battle data is set and before the marquee request and
    /// InitRaid.
    /// </summary>
    public BattleClick mCallBack;
    public System.Action reloadCallBack;    // レイドリストから更新処理のコールバック

    public bool QuestFlg = false;              // クエストフラグ

    /// <summary>
    /// Set only by the UserRaidListData setter; until then it is false, so the getter and SetParam
    /// use the assist summary.
    /// </summary>
    private bool isOwner;
    private GameObject Object_OwnerRaid { get { return Script_OwnerRaidSummary.gameObject; } }
    private GameObject Object_AssistRaid { get { return Script_AssistRaidSummary.gameObject; } }

    /// <summary>
    /// Cleared in Start and by either dialog callback; on the path into battle it stays true, so
    /// further taps on this row are ignored.
    /// </summary>
    private bool isOneButton;

    public uUserRaidListData UserRaidListData
    {
        get
        {
            return isOwner ? Script_OwnerRaidSummary.UserRaidListData : Script_AssistRaidSummary.UserRaidListData;
        }
        set
        {
            if (value.userData == null)
            {
                Script_OwnerRaidSummary.UserRaidListData = value;
                if (Object_OwnerRaid)
                {
                    Object_OwnerRaid.SetActive(true);
                }
                if (Object_AssistRaid)
                {
                    Object_AssistRaid.SetActive(false);
                }
                isOwner = true;
            }
            else
            {
                Script_AssistRaidSummary.UserRaidListData = value;
                if (Object_OwnerRaid)
                {
                    Object_OwnerRaid.SetActive(false);
                }
                if (Object_AssistRaid)
                {
                    Object_AssistRaid.SetActive(true);
                }
                isOwner = false;
            }
        }
    }

    private void Start()
    {
        isOneButton = false;
    }

    public void SetParam()
    {
        if (isOwner)
        {
            Script_OwnerRaidSummary.ApplyParam();
        }
        else
        {
            Script_AssistRaidSummary.ApplyParam();
        }
    }

    public bool LoadedTexture()
    {
        if (isOwner)
        {
            return Script_OwnerRaidSummary.loadedTexture;
        }
        return Script_AssistRaidSummary.loadedTexture;
    }

    /// <summary>
	/// 決定ボタン押下
	/// </summary>
	public void OnClick_ConfirmButton() {
        // Runs before the repeat guard, so even an ignored tap clears the stored attack.
        masterDataManager.Instance.UserRaidbossAttack = null;
        if (isOneButton)
        {
            return;
        }
        isOneButton = true;
        // 通信中インジケータを出す
        APIAgent.Instance.ForceShowConnectingIndicator(0.0f, 0.0f);
        // The loading dialog stays off and the indicator stays up until a dialog below or either
        // marquee callback switches them back.
        APIAgent.Instance.ShowLoadingDialog = false;
        RsUtil.StartCoroutineSafe(this, co_RaidConfirm());
    }

    /// <summary>
    /// The access callbacks are empty; once the request finishes, the outcome is read from
    /// masterDataManager.Instance.UserRaidbossInfo.
    /// </summary>
    private IEnumerator co_RaidConfirm()
    {
        var request = new APIRequestRaidbossInfo();

        // ユーザーレイドボスIDを入れる.
        request.userRaidbossId = this.UserRaidListData.userRaidbossId;
        // リクエストを送る
        yield return APIAgent.Instance.Access<uRaidbossInfo>(request, delegate(uRaidbossInfo _res) {
        }, delegate(APIError _err) {
        });

        // result keeps the wait loop below running while a dialog is open, and isRelesed records
        // that the dialog was closed. With winFlg set, result becomes true, the loop yields each
        // frame until OK is pressed, the callback sets result false and isRelesed true, and the
        // coroutine calls reloadCallBack and stops.
        var result = false;
        var isRelesed = false;
        // The defeat check comes first, so a boss that is both defeated and out of time shows the
        // defeat message; a limitSecond of 0 or below counts as expired.
        if (masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.winFlg)
        {
            result = true;
            APIAgent.Instance.ShowLoadingDialog = true;
            APIAgent.Instance.ForceHideConnectingIndicator();
            UIDialogMsg.ShowDialog(string.Empty, "すでに討伐されています", UIDialog.CommandType.OK, delegate (int _answer)
            {
                isOneButton = false;
                result = false;
                isRelesed = true;
            });
        }
        else if (masterDataManager.Instance.UserRaidbossInfo.limitSecond <= 0)
        {
            result = true;
            APIAgent.Instance.ShowLoadingDialog = true;
            APIAgent.Instance.ForceHideConnectingIndicator();
            UIDialogMsg.ShowDialog(string.Empty, "討伐時間が過ぎました", UIDialog.CommandType.OK, delegate (int _answer)
            {
                isOneButton = false;
                result = false;
                isRelesed = true;
            });
        }
        while (result)
        {
            yield return null;
        }

        if (isRelesed)
        {
            if (reloadCallBack != null)
            {
                reloadCallBack();
            }
            yield break;
        }

        GoToRaidTop();
	}

    private void GoToRaidTop()
    {
        // バトルに進む前の状態に変える
        masterDataManager.Instance.CurrentBattleProcessType = masterDataManager.ProcessType.RaidAppear2nd;
        RaidbossData boss = masterDataManager.Instance.GetRaidbossData(this.UserRaidListData.raidbossId);
        masterDataManager.AnimationRaidBattleData.RaidBossId = this.UserRaidListData.raidbossId;
        // For a boss named Golem at level 12 the text reads Golem Lv12が現れた.
        masterDataManager.AnimationRaidBattleData.BossNameAndLevel = boss.RaidbossName + " Lv" + this.UserRaidListData.raidbossLevel + "が現れた";
        masterDataManager.AnimationRaidBattleData.SetBossAppearBgColor(boss.RaidbossAttribute);
        masterDataManager.AnimationRaidBattleData.IsPatiPatiRaid = this.UserRaidListData.sparkFlg;

        //Raid演出が破棄された後にも生き残ってるかもしれない物の確保と生成
        AnimatorManager.PreLoadInit(AnimatorManager.TAKE_NAME.BATTLE, null);

        RsSingleton<RaidBattleManager>.Instance.IsLoaded = true;

        // バトル演出に行く前に挟むタイミングのコールバック(画面ロック等止めたいならここ)
        if(mCallBack != null)
        {
            mCallBack();
        }

        // 討伐情報

        RaidBattleManager.isRaidbossInfoAccessSuccess = false;
        // The flag is cleared before the request and only the success callback sets it back, so an
        // error leaves it false.
        var reqs = new List<APIRequestBase>();
        var request = new APIRequestUserMarqueeRaid();
        request.userRaidbossId = this.UserRaidListData.userRaidbossId;
        reqs.Add(request);
        APIAgent.Instance.Access<APIResponseUserMarquee>(reqs, delegate (APIResponseUserMarquee _res)
        {
            cbSuccessForRaidbossInfo();
        },
        delegate (APIError _err)
        {
            cbErrorForRaidbossInfo();
        }
        );

        // Called right after sending the marquee request, without waiting for either callback.
        RaidBattleManager.InitRaid(QuestFlg, false, isOwner);
    }

    private void cbSuccessForRaidbossInfo()
    {
        RaidBattleManager.isRaidbossInfoAccessSuccess = true;
        APIAgent.Instance.ShowLoadingDialog = true;
        APIAgent.Instance.ForceHideConnectingIndicator();
    }

    private void cbErrorForRaidbossInfo()
    {
        APIAgent.Instance.ShowLoadingDialog = true;
        APIAgent.Instance.ForceHideConnectingIndicator();
    }
}

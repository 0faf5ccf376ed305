/*
 * Fills a raid list row with data from a raid history entry, using the raid list base class for
 * the shared fields. Each of the two history setters builds a fresh uUserRaidListData from its
 * history record, calls the base ApplyParam, and then calls its own routine for the history-only
 * widgets. For normal raids these are the win badge, banner, defeat time and defeater name or
 * avatar. For platina battles they are the reward icon, name, count and clear badge. Most widgets
 * are tested before use, so prefabs that lack some of them still render. Clicking a banner opens
 * the battle result dialog for that raid and history entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class UIViewRaidHistoryListSummary : UIViewRaidListSummary
{
    [SerializeField]
    private UILabel labelRaidName;          // 討伐レイド名

    [SerializeField]
    private UILabel labelRaidNameLose;          // 討伐レイド名

    [SerializeField]
    private UILabel Label_RaidLvLose;          // 討伐レイドLv	負け

    [SerializeField]
    private UITexture textureRaidIcon;      // 討伐レイドアイコン

    [SerializeField]
    private UITexture textureRaidBanner;      // 討伐レイドバナー
    [SerializeField]
    private UITexture textureMaterialRaidBanner;      // 討伐レイドバナー(マテリアル)

    [SerializeField]
    private Shader grayscaleShader;      // レイドアイコン用グレースケールシェーダー

    [SerializeField]
    private UISprite spriteWin;             //	勝利マーク

    [SerializeField]
    private UICompositeToggle toggleResultBadge;              // 勝敗リザルト用バッジ

    [SerializeField]
    private UILabel labelBattleEndTime;     // 討伐日時

    [SerializeField]
    private UILabel labelBattleEndDateTime;     // 討伐日時

    [SerializeField]
    private UILabel labelEscapeTimeValue;     // 逃走猶予時間

    [SerializeField]
    private UILabel labelEscapeTimeLabel;     // 逃走猶予時間ラベル

    [SerializeField]
    private UILabel labelDefeatUserName;    // 討伐者名

	[SerializeField]
	private UICompositeToggle Toggle_DefeatUserName;

    [SerializeField]
    private UITexture textureDefeatUserIcon;    // 討伐者アイコン

    [SerializeField]
    private UITexture textureDefeatUserIconTall;    // 討伐者アイコン(潰れ)


    // Platina

    /// <summary>
    /// プラチナ戦レイド名
    /// </summary>
    [SerializeField]
    private UILabel labelPlatinaRaidName;

    /// <summary>
    /// プラチナ戦報酬アイコン
    /// </summary>
    [SerializeField]
    private UITexture texturePlatinaRewardIcon;

    /// <summary>
    /// プラチナ戦報酬名
    /// </summary>
    [SerializeField]
    private UILabel labelPlatinaRewardName;

    /// <summary>
    /// プラチナ戦報酬数
    /// </summary>
    [SerializeField]
    private UILabel labelPlatinaRewardNum;

    /// <summary>
    /// 攻略済みか
    /// </summary>
    [SerializeField]
    private UICompactToggle togglePlatinaResultBadge;


	[SerializeField]
	public GameObject AreaAndRareRaidObject;



	[SerializeField]
	private UICompositeToggle toggleSparkIcon;

	[SerializeField]
	private UICompositeToggle toggleOwnIcon;





    /// <summary>
    /// Set only by the RaidbossHistoryData setter; the platina setter leaves it as it was, and both
    /// click handlers read it.
    /// </summary>
    private uRaidbossHistoryData raidbossHistoryData;

    private uRaidbossHistoryPlatinaData raidbossHistoryPlatinaData;



    //============================================================
    // Property

    /// <summary>
    /// レイド履歴データ
    /// </summary>
    public uRaidbossHistoryData RaidbossHistoryData
    {
        get { return raidbossHistoryData; }
        set {
            raidbossHistoryData = value;
            // A new object each time keeps fields from a previously shown entry from carrying
            // over; all fields are copied before ApplyParam runs.
            this.UserRaidListData = APIResponseBase.CreateInstanceMethod<uUserRaidListData>(null);  // データ構造合せ用処置
            this.UserRaidListData.userRaidbossId        = raidbossHistoryData.userRaidbossId;
            this.UserRaidListData.userId                = raidbossHistoryData.userId;
            this.UserRaidListData.raidbossCpuBattleUserId = raidbossHistoryData.raidbossCpuBattleUserId;
            this.UserRaidListData.raidbossId            = raidbossHistoryData.raidbossId;
            this.UserRaidListData.raidbossHp            = raidbossHistoryData.raidbossHp;
            this.UserRaidListData.raidbossMaxHp         = raidbossHistoryData.raidbossMaxHp;
            this.UserRaidListData.raidbossLevel         = raidbossHistoryData.raidbossLevel;
            this.UserRaidListData.raidbossType          = raidbossHistoryData.raidbossType;
            this.UserRaidListData.encountUnixtime       = raidbossHistoryData.encountUnixtime;
            this.UserRaidListData.helpFlg               = raidbossHistoryData.helpFlg;
            this.UserRaidListData.winFlg                = raidbossHistoryData.winFlg;
            this.UserRaidListData.chainLimitTime        = raidbossHistoryData.chainLimitTime;
            this.UserRaidListData.chainUserId           = raidbossHistoryData.chainUserId;
            this.UserRaidListData.chainCount            = raidbossHistoryData.chainCount;
            this.UserRaidListData.maxChainCount         = raidbossHistoryData.maxChainCount;
            this.UserRaidListData.joinUserCount         = raidbossHistoryData.joinUserCount;
            this.UserRaidListData.createDate            = raidbossHistoryData.createDate;
            // ownerUser becomes userData, and a null here makes addApplyParam treat the raid as
            // the player's own.
            this.UserRaidListData.userData              = raidbossHistoryData.ownerUser;
			this.UserRaidListData.sparkFlg              = raidbossHistoryData.sparkFlg;


			ApplyParam();
			addApplyParam();
        }
    }

    /// <summary>
    /// プラチナ戦戦歴データ
    /// </summary>
    public uRaidbossHistoryPlatinaData RaidbossHistoryPlatinaData
    {
        get { return raidbossHistoryPlatinaData; }
        set {
            raidbossHistoryPlatinaData = value;
            UserRaidListData = APIResponseBase.CreateInstanceMethod<uUserRaidListData>(null);
            // The platina record carries no owner, so the current player's id is used; only
            // raidbossId, chainCount and createDate come from the history.
            UserRaidListData.userId                 = masterDataManager.Instance.UserStatus.playerInfo.userId;
            // The platina master row maps the platina raid id to the regular RaidbossId used by
            // the shared list code.
            PlatinaRaidbossData platinaRaidbossData = masterDataManager.Instance.GetPlatinaRaidbossData(raidbossHistoryPlatinaData.platinaRaidbossId);
            UserRaidListData.raidbossId             = platinaRaidbossData.RaidbossId;
            UserRaidListData.chainCount             = raidbossHistoryPlatinaData.chainNum;
            UserRaidListData.createDate             = raidbossHistoryPlatinaData.createDate;

            ApplyParam();
			addApplyParamPlatina();
        }
    }


    //============================================================
	// Method
	//============================================================
	/// <summary>
	/// レイドリストのUIにパラメータを適用する.
	/// </summary>
	private void addApplyParam()
	{
		// 自身の参加したレイド情報.

		// レイド情報.
		LogHelper.Log("dev_log @@@@@ raidbossHistoryData.raidbossId : " + raidbossHistoryData.raidbossId);

		// The lookup can return null; the name and banner block is then skipped and a log line is
		// written instead.
		RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(raidbossHistoryData.raidbossId);

		// 自身がownerかどうか.
		bool bOwnRaid = (this.UserRaidListData.userData == null ||
						this.UserRaidListData.userData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId);


		// 勝利or敗北フラグ
		if (toggleResultBadge)
		{
			if (raidbossHistoryData.winFlg == true)
			{
				// 勝利時.
				toggleResultBadge.booleanValue = true;
			}
			else
			{
				// 敗北時.
				toggleResultBadge.booleanValue = false;
			}
		}

		
		if (raidbossData != null)
		{
			// 名称表示.
			if (this.labelRaidName != null)
			{	// [DIR検討] （搬入出直書き込みにより）コンポーネントへの参照が切れることがある
				this.labelRaidName.text = raidbossData.RaidbossName;
			}
            if(this.labelRaidNameLose != null)
            {	// [DIR検討] （搬入出直書き込みにより）コンポーネントへの参照が切れることがある
                this.labelRaidNameLose.text = raidbossData.RaidbossName;
            }
			
			// レイドバナー.
			if (this.textureRaidBanner)
			{
				RsSingleton<RsAssetManager>.Instance.LoadRaidListSelfAsync((int)raidbossData.RaidbossId, (x) =>
				{
					textureRaidBanner.mainTexture = x;
				});

				UIButtonTween tRaidInfo = this.textureRaidBanner.GetComponent<UIButtonTween>();
				// OnClick_RaidInfo is bound by name with the raid id as its argument, so renaming
				// that method or changing its parameter breaks this binding.
				tRaidInfo.CallbackOnClick.Add(new EventDelegate(this, "OnClick_RaidInfo", raidbossData.RaidbossId));
			}
			if (this.textureMaterialRaidBanner)
			{
				if( bOwnRaid == true)
				{
					// 自分のレイドバナー.
					RsSingleton<RsAssetManager>.Instance.LoadRaidListSelfMaterialAsync((int)raidbossData.RaidbossId, (x) =>
					{
						textureMaterialRaidBanner.material = x;
					});
				}
				else
				{
					// 他人のレイドバナー.
					RsSingleton<RsAssetManager>.Instance.LoadRaidListSupportMaterialAsync((int)raidbossData.RaidbossId, (x) =>
					{
						textureMaterialRaidBanner.material = x;
					});
				}

				UIButtonTween tRaidInfo = this.textureMaterialRaidBanner.GetComponent<UIButtonTween>();
				// The material banner gets the same click binding as the plain banner, so either
				// one opens the result dialog.
				tRaidInfo.CallbackOnClick.Add(new EventDelegate(this, "OnClick_RaidInfo", raidbossData.RaidbossId));
			}
			
		}
		else
		{
			LogHelper.Log("dev_log @@@@@ raidbossData = null");
		}

		// レイドLv 負け
		if (this.Label_RaidLvLose) {
			Label_RaidLvLose.text = this.UserRaidListData.raidbossLevel.ToString ();
		}

		// アイコン表示
		if (this.textureRaidIcon)
		{
			if (raidbossHistoryData.winFlg == true)
			{
				// 負け時.
				textureRaidIcon.mainTexture = (Texture2D)Resources.Load("Images/Single/MonsterSubjugation_BossLose", typeof(Texture2D));
			}
			else
			{
				// 勝利時.
				textureRaidIcon.mainTexture = (Texture2D)Resources.Load("Images/Single/MonsterSubjugation_BossWin", typeof(Texture2D));
			}
		}


		// 勝利or敗北フラグ
		if (this.spriteWin)
		{
			if (raidbossHistoryData.winFlg == true)
			{
				// 勝利時.
				spriteWin.gameObject.SetActive(true);
			}
			else
			{
				// 敗北時.
				spriteWin.gameObject.SetActive(false);
			}
		}

		// 討伐日時（日本時間で表示, 分まで）
		if (this.labelBattleEndTime)
		{
			// createDate is shown exactly as received, without parsing.
			labelBattleEndTime.text = raidbossHistoryData.createDate;
		}
		// 討伐日時（日本時間で表示,月/日 時:分 形式）
		if (this.labelBattleEndDateTime)
		{
            
            //日付表示が正しく動作していなかったので、処理を変更
			System.DateTime unixTimeCenter = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
			// defeatTime counts seconds from the Unix epoch in UTC and is shown in the device's
			// local time zone; e.g. 86400 is 1970-01-02 00:00 UTC before conversion.
			System.DateTime battleEndDate = unixTimeCenter.AddSeconds(raidbossHistoryData.defeatTime).ToLocalTime();
            labelBattleEndDateTime.text = UISupporter.GetDateStringFull(battleEndDate);
        }


        // 討伐者名
        if (raidbossHistoryData.winFlg == true)
        { // 履歴内部はレイドボスを倒したかどうかが勝敗の根拠年

            if (this.UserRaidListData.winFlg == true)
            {  // Raidlistのlist構造に沿っているかどうか
                if (this.labelDefeatUserName && raidbossHistoryData.defeatUser != null)
                {
                    // This reads defeatUser only when it is present, as the icon loads below do.
                    labelDefeatUserName.text = raidbossHistoryData.defeatUser.nickname;
                }
                // 討伐者のアバター
                if (this.textureDefeatUserIcon)
                {

                    // When the defeater or its job data is missing, the fixed avatar id 41 is
                    // loaded instead.
                    if (raidbossHistoryData != null &&
                        raidbossHistoryData.defeatUser != null &&
                        raidbossHistoryData.defeatUser.jobData != null)
                    {
                        RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync((int)raidbossHistoryData.defeatUser.jobData.jobAvatarId, (x) =>
                        {
                            textureDefeatUserIcon.mainTexture = x;
                        });
                    }
                    else
                    {
                        RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(41, (x) =>
                        {
                            textureDefeatUserIcon.mainTexture = x;
                        });
                    }

                }


                if (this.textureDefeatUserIconTall)
                {
                    // アバター(潰れ版)ロード
                    if (raidbossHistoryData != null &&
                        raidbossHistoryData.defeatUser != null &&
                        raidbossHistoryData.defeatUser.jobData != null)
                    {
                        RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync(raidbossHistoryData.defeatUser.jobData.jobAvatarId, (x) =>
                        {
                            textureDefeatUserIconTall.mainTexture = x;
                        }, true);
                    }
                    else
                    {
                        // The tall avatar uses the same fallback id as the normal icon above.
                        RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync(41, (x) =>
                        {
                            textureDefeatUserIconTall.mainTexture = x;
                        }, true);
                    }


                }
            }
            if (this.labelEscapeTimeValue)
            {
                // The escape limit string is shown only for wins; the loss branch below blanks
                // both its value and its label.
                labelEscapeTimeValue.text = raidbossHistoryData.escapeLimit;
            }

        }
        else
        {

            if (this.labelEscapeTimeValue)
            {
                labelEscapeTimeValue.text = string.Empty;
            }
            if (this.labelEscapeTimeLabel)
            {
                labelEscapeTimeLabel.text = string.Empty;
            }

			// Toggle_DefeatUserName [enable]
			if(this.Toggle_DefeatUserName != null)
			{
				// On a loss the defeater toggle is forced on, and the avatar is replaced by the
				// no-image placeholder.
				Toggle_DefeatUserName.booleanValue = true;
			}

            // アバター画像のロードとセット
			if (this.textureDefeatUserIcon)
			{
				RsSingleton<RsAssetManager>.Instance.LoadImageAsync("UIParts/CommonParts/CommonParts_Avatar_NoImage", (x) =>
				{
					textureDefeatUserIcon.mainTexture = x;
				});
			}
		}


        // レイド一覧Summaryの既存パラメータでローラさせていただく
		if (toggleSparkIcon)
		{
			// sparkFlg was copied from the history record in the setter.
			toggleSparkIcon.booleanValue = this.UserRaidListData.sparkFlg;
		}

		if (toggleOwnIcon != null)
		{
			toggleOwnIcon.booleanValue = bOwnRaid;
		}

	}
	
	
	
	/// <summary>
	/// プラチナ戦Listにパラメータを適用する
	/// </summary>
	private void addApplyParamPlatina()
	{
        //レイドボスの画像を変更

        // プラチナ戦データ
        PlatinaRaidbossData platinaRaidbossData = masterDataManager.Instance.GetPlatinaRaidbossData(raidbossHistoryPlatinaData.platinaRaidbossId);

        // プラチナ戦報酬リスト
        List<PlatinaRaidbossRewardData> platinaRewardList = masterDataManager.Instance.GetPlatinaRaidbossRewardListGroupRaidbossId(platinaRaidbossData.PlatinaRaidbossId);

        // 勝てば勝利報酬、負ければ不発報酬を取得
        var rewardType = (raidbossHistoryPlatinaData.attackType == uRaidbossHistoryPlatinaData.eAttackType.Success) ? PlatinaRaidbossRewardData.eRewardType.Success : PlatinaRaidbossRewardData.eRewardType.Flop;
        // The lambda below captures this local copy.
        var _tempfuckingCSharp = rewardType;
        // Find returns the first reward of the chosen type; the icon, name and count below read
        // it.
        var reward = platinaRewardList.Find((x) => { return (x.RewardType == _tempfuckingCSharp); });

        // プラチナ戦名
        if (labelPlatinaRaidName)
        {
            labelPlatinaRaidName.text = platinaRaidbossData.RaidData.RaidbossName;
        }

        if (textureRaidIcon)
        {
            // Platina entries always show the BossLose image, whatever the outcome.
            textureRaidIcon.mainTexture = (Texture2D)Resources.Load("Images/Single/MonsterSubjugation_BossLose", typeof(Texture2D));
        }
        // 報酬アイコン
        if (this.texturePlatinaRewardIcon)
        {
            AssetSupport.LoadAsync(this.texturePlatinaRewardIcon,
                                    reward.AssetCategoryId, reward.AssetValue,
                                    (x) => texturePlatinaRewardIcon.mainTexture = x, null);
        }
        // 報酬名
        if (this.labelPlatinaRewardName)
        {
            this.labelPlatinaRewardName.text = AssetSupport.GetRewardName(reward.AssetCategoryId, reward.AssetValue);
        }
        // 報酬数
        if (this.labelPlatinaRewardNum)
        {
            // The count is prefixed with a multiplication sign, e.g. AssetNum 3 gives "×3".
            this.labelPlatinaRewardNum.text = "×" + reward.AssetNum;
        }
        // 攻略済み
        if (this.togglePlatinaResultBadge)
        {
            // 攻略済みか
            if (raidbossHistoryPlatinaData.attackType == uRaidbossHistoryPlatinaData.eAttackType.Success)
            {
                // The badge is active only for Success; any other attackType deactivates it.
                togglePlatinaResultBadge.Active();
            }
            else
            {
                togglePlatinaResultBadge.Deactive();
            }
        }

        // 履歴時間
        if (this.labelBattleEndTime)
        {
            this.labelBattleEndTime.text = this.raidbossHistoryPlatinaData.createDate;
        }
        // 全時間
        if (this.labelBattleEndDateTime)
        {
            // createTime is parsed with DateTime.Parse under the current culture, which throws
            // FormatException on text it cannot read; no UTC conversion is applied here, unlike
            // the normal path.
            DateTime time = DateTime.Parse(this.raidbossHistoryPlatinaData.createTime);
            this.labelBattleEndDateTime.text = UISupporter.GetDateStringFull(time);
        }


        // レイド一覧Summaryの既存パラメータでローラさせていただく
		if (toggleSparkIcon)
		{
			// The platina setter does not copy sparkFlg, so this shows whatever value the freshly
			// created UserRaidListData starts with.
			toggleSparkIcon.booleanValue = this.UserRaidListData.sparkFlg;
		}

	}

	
	
	
	
	
    /**
     * レイド情報画面を開く.
     */
    private void OnClick_RaidInfo(int raidId)
    {
        // The dialog receives both the raid id bound at click registration and the history record
        // currently held by this row.
        UIDialogRaidBossBattleResultInfo tDialog = RsGUIManager.ReqDialog<UIDialogRaidBossBattleResultInfo>("QuestUI/UIDialogRaidBossBattleResultInfo", false);
        tDialog.RaidbossId = raidId;
		tDialog.RaidbossHistoryData = this.raidbossHistoryData;
    }

    /**
     * 戦闘結果情報を開く.
     */
    private void OnClick_Profile()
    {
        //プロフィール表示
        if (raidbossHistoryData.defeatUser != null && raidbossHistoryData.defeatUser.userId > 0)
        {
            // The target id is stored before the dialog is requested so it is in place when the
            // profile dialog opens; only a present defeater with a positive id gets this far.
            masterDataManager.profileWork.TargetUserId = raidbossHistoryData.defeatUser.userId;
            RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile", true);
        }
    }

}

/*
 * Shows the result of one raid boss battle history entry. Init waits until a caller sets
 * RaidbossId, then sends a reward-list request keyed by RaidbossHistoryData, so both must be set
 * first. The success callback starts a coroutine that fills labels, toggles, textures and the
 * reward table from the response and the raid boss master data. It sizes the panels by whether a
 * reward list came back. Rare and event-rare bosses get a different kill and last-reward breakdown
 * from normal bosses. Button handlers open related dialogs or web views, and the back button fades
 * the canvas out before closing.
 */
using System.Collections;
using System.Collections.Generic;

using TMPro;

using UnityEngine;

public class UIDialogRaidBossBattleResultInfo : UIDialog {
	[SerializeField] private UITexture			TextureRaidBoss;
	/// <summary>
	/// Assigned to TextureRaidBoss only when the history entry is a win, after the boss image
	/// finishes loading.
	/// </summary>
	[SerializeField] private Shader				shaderGrayscale;						////!< グレースケールシェーダ.

	[SerializeField] public UICompositeToggle	toggleBossBokoBoko;						//!< モンスターボコボコトグル.

	[SerializeField] private UICompositeToggle	toggleEndTimeTitle;						//!< ステージクリア、ステージミッションコンプリートの表示切替.

	[SerializeField] public TextMeshPro	EnemyName;									//!< モンスター名.
	[SerializeField] public UILabel	EnemyNameLabel;									//!< 成功演出用モンスター名.
	[SerializeField] public UILabel	EnemyNameAndLevelLabel;									//!< モンスター名.
	[SerializeField] public UILabel			EnemyNameDetail;						//!< モンスター名説明.
	[SerializeField] public UILabel			EnemyDetail;							//!< モンスター説明.
	[SerializeField] public UILabel			EnemyLv;								//!< モンスターLv.

	[SerializeField] public UICompositeToggle	toggleBossAttribute;					//!< モンスター属性.
	[SerializeField] public UICompositeToggle	toggleBossType;							//!< モンスタータイプ.
	[SerializeField] public UICompositeToggle	toggleIsRareRaid;						//!< レアレイドか否か.

	[SerializeField] public UILabel			labelBossWeakAttribute;						//!< モンスター弱点属性.
	[SerializeField] public UILabel			labelBossWeakType;						//!< モンスター弱点タイプ.
	[SerializeField] public UICompositeToggle	toggleBossWeakAttribute;				//!< モンスター弱点属性.
	[SerializeField] public UICompositeToggle	toggleBossWeakType;						//!< モンスター弱点タイプ.
	[SerializeField] public SkeletonAnimation	RaidSkeleton;
	
	[SerializeField] private GameObject		objectRainbowOrbKill;					//!< レアレイドかつ、虹玉イルミVerのオブジェクト.
	[SerializeField] private UILabel			labelRainbowOrbKill;					//!< レアレイドかつ、虹玉イルミVerの討伐数.
	[SerializeField] private UILabel			labelRainbowOrbKillRare;				//!< レアレイドかつ、虹玉イルミVerの討伐数（Rare）.
	[SerializeField] private GameObject		objectKill;								//!< 討伐数
	[SerializeField] private UILabel			labelKillText;							//!< 討伐数のテキスト.
	[SerializeField] private UILabel			labelAllKill;							//!< レアレイドかつ、虹玉イルミVerでない場合の総討伐数.
	[SerializeField] private UILabel			labelSelfKill;							//!< レアレイドかつ、虹玉イルミVerでない場合の自討伐数.
	[SerializeField] private UILabel			labelSelfKillAndMaxKill;				//!< ボス討伐ランキングの自討伐数/首数.
	[SerializeField] private UILabel			labelSupportKill;						//!< レアレイドかつ、虹玉イルミVerでない場合の応援数数.
	/// <summary>
	/// Every label in this list is given the same text, so several copies of one value can be
	/// placed in the layout; an empty list is skipped.
	/// </summary>
	[SerializeField] private List<UILabel>		labelLastGetRewardNum;					//!< ラスト報酬数.
	[SerializeField] private List<UILabel>		labelLastGetRewardNameText;				//!< ラスト報酬名テキスト.
	[SerializeField] private List<UILabel>		labelLastGetRewardNumRare;				//!< ラスト報酬数（レア用）.
	[SerializeField] private List<UILabel>		labelLastGetRewardNameTextRate;			//!< 報酬倍率（レア用）.
	[SerializeField] private UITexture			textureLastGetRewardItem;				//!< ラスト撃破報酬 アセットのテクスチャ.
	[SerializeField] private GameObject		objectRareRaidAllKill;					//!< レアレイドかつ、虹玉イルミVerのオブジェクト.
	[SerializeField] private TextMeshPro		tmpRareRaidAllKillNum;					//!< 全討伐数.
	[SerializeField] private GameObject		objectRareRaidAllKillReward;			//!< レアレイドかつ、虹玉イルミVerのオブジェクト.

	[SerializeField] private UILabel			labelRewardTitle;						//!< 報酬リストのタイトル.

	/// <summary>
	/// Init polls until this is nonzero, so leaving it at 0 keeps the dialog waiting forever; it
	/// also keys the master data, image, reward and Spine lookups.
	/// </summary>
	public int RaidbossId;															//!< レイドボスマスターのいID.
	[SerializeField] public UICompositeToggle	toggleIsRaidTop;						//!< レイドトップ初変表示トグル.
	/// <summary>
	/// Copied into toggleIsRaidTop near the end of the result coroutine, so it must be set before
	/// the response arrives.
	/// </summary>
	public bool IsRaidTop;															//!< レイドトップ初変表示.
	/// <summary>
	/// Set on API success, on API error and after the Spine avatar load completes.
	/// </summary>
	private bool isAccessEnd = false;

	/// <summary>
	/// Must be assigned before Init passes its wait, because the request reads its
	/// userRaidbossHistoryId and winFlg drives the win toggles and grayscale shader.
	/// </summary>
	public uRaidbossHistoryData RaidbossHistoryData { get; set; }					//!< レイドボス戦闘履歴.

	[SerializeField] private UICanvasWidgetBase canvas;

	[SerializeField] private UICompositeToggle toggleWin;							//!< 勝利か否かのトグル.
	[SerializeField] private UICompositeToggle toggleIsOwn;							//!< 自分の挑戦か.
	[SerializeField] private UIViewRaidHistoryListSummary viewRaidHistoryListSummary;
	[SerializeField] private GameObject Parts;
	[SerializeField] private UIScrollView scrollViewReward;
	[SerializeField] private UIWidget widgetDraggable;
	[SerializeField] private UITable tableMain;
	[SerializeField] private UITable tableRewardList;										//!< 報酬リスト.
	[SerializeField] private UILabel labelRewardNothing;									//!< 報酬なしの文字.
	[SerializeField] private UICompositeToggle toggleRaidTexture;							//!< レイドボスのテクスチャトグル.
	[SerializeField] private UISprite spriteRewardPanel;
	[SerializeField] private UIWidget widgetScrollReaction;
	[SerializeField] private UISprite spriteMainPanel;
	[SerializeField] private UIWidget widgetTop;
	[SerializeField] private UIWidget widgetBottom;
	private const int MAX_LIST_SIZE = 3;

	/// <summary>
	/// Init this instance.
	/// </summary>
	//=========================================================================
	protected override IEnumerator Init() {
		// Checks once per frame rather than blocking, giving the opener time to set the public
		// fields after requesting the dialog.
		while (RaidbossId == 0) {
			yield return null;
		}

		List<APIRequestBase>	requestList = new List<APIRequestBase>();
		APIRequestRaidbossResultRewardList request = new APIRequestRaidbossResultRewardList();
		request.userRaidbossHistoryId = RaidbossHistoryData.userRaidbossHistoryId;

		requestList.Add(request);
		
		// The success callback only starts _cbSuccessForRaidbossProgress as its own coroutine, and
		// Init does not wait for it, so the summary assignment and CanvasIn below can run before
		// the result content is filled.
		yield return APIAgent.Instance.Access<APIResponseRaidbossResultRewardList>(requestList,
		                                                                 (APIResponseRaidbossResultRewardList res) => cbSuccessForRaidbossProgress(res),
		                                                                 (APIError e) => cbErrorForRaidbossProgress());
		
		viewRaidHistoryListSummary.RaidbossHistoryData = this.RaidbossHistoryData;
		
		yield return null;
		
		// One frame after the request, the canvas is shown; on an API error it still appears, with
		// only the summary data set.
		this.canvas.CanvasIn();
	}
	
	//=========================================================================
	//!< OnShown.
	//=========================================================================
	protected override void OnShown() {
		base.OnShown();

		// Fade-in is run through StartCoroutineSafe so OnShown itself returns immediately.
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	//=========================================================================
	//!< APIレイドボス進捗情報取得成功時のコールバック.
	//=========================================================================
	private void cbSuccessForRaidbossProgress(APIResponseRaidbossResultRewardList res) {
		// Wraps the coroutine so the plain delegate passed to APIAgent can start multi-frame work
		// on this dialog.
		RsUtil.StartCoroutineSafe(this, _cbSuccessForRaidbossProgress(res));
	}
	
	//=========================================================================
	//!< APIレイドボス進捗情報取得成功時のコールバック.
	//=========================================================================
	private IEnumerator _cbSuccessForRaidbossProgress(APIResponseRaidbossResultRewardList res) {
		isAccessEnd = true;
		RaidbossData masterData = masterDataManager.Instance.GetRaidbossData(RaidbossId);
		
		// 勝利か
		if (toggleWin != null) {
			toggleWin.booleanValue = RaidbossHistoryData.winFlg;
		}
		// トグルのステージ終了演出用.
		if (toggleEndTimeTitle) {
			toggleEndTimeTitle.booleanValue = RaidbossHistoryData.winFlg;
		}

		if (toggleRaidTexture != null) {
			toggleRaidTexture.booleanValue = RaidbossHistoryData.winFlg;
		}


		// テクスチャ.
		if (TextureRaidBoss != null) {
			// The texture arrives later through the callback; the grayscale shader is swapped in
			// only for wins, so a lost battle keeps the texture's default shader.
			RsSingleton<RsAssetManager>.Instance.LoadRaidbossSubjugationImageAsync(RaidbossId, (Texture2D x) => {
				TextureRaidBoss.mainTexture = x;
				if(RaidbossHistoryData.winFlg == true)
				{
					TextureRaidBoss.shader = shaderGrayscale;
				}
			});
		}

		// モンスターボコボコトグル.
		if (toggleBossBokoBoko != null) {
			toggleBossBokoBoko.booleanValue = RaidbossHistoryData.winFlg;
		}

		// Lv.
		if (EnemyLv != null) {
			// The level shown is the progress win count plus one, e.g. winCount 4 displays "5".
			EnemyLv.text = (res.raidbossProgressData.winCount + 1).ToString();
		}

		// 属性.
		if (toggleBossAttribute) {
			toggleBossAttribute.SetBitMaskValue(masterData.RaidbossAttribute);
		}
		
		// タイプ.
		if( toggleBossType )
		{						
			int iToggle = 0;
			// Maps the master WeakType to a toggle index: FIGHTER 0, MAGIC 1, SPEED 2, MACHINE 3.
			// Any other value falls through and keeps index 0.
			switch( masterData.WeakType )
			{
			case (int)CardData.eCardType.MACHINE :
				iToggle = 3;
				break;
			case (int)CardData.eCardType.FIGHTER:
				iToggle = 0;
				break;
			case (int)CardData.eCardType.MAGIC:
				iToggle = 1;
				break;
			case (int)CardData.eCardType.SPEED:
				iToggle = 2;
				break;
			}
			toggleBossType.SetIndexValue( iToggle );
		}
		
		// ボス名.
		if (EnemyName != null) {
			EnemyName.text = masterData.RaidbossName;
		}
		
		// ボス名ネーム詳細.
		if (EnemyNameDetail != null) {
			EnemyNameDetail.text = masterData.RaidbossDetail;
		}

		if( EnemyNameAndLevelLabel != null )
		{
			// Combines name and history level, e.g. a level of 12 appends " Lv.12" to the boss
			// name.
			EnemyNameAndLevelLabel.text = masterData.RaidbossName + " Lv."+RaidbossHistoryData.raidbossLevel;
		}
		
		// ボス詳細.
		if (EnemyDetail != null) {
			EnemyDetail.text = masterData.RaidbossDetail2;
		}
		
		// ラスト報酬リスト.
		if (res.rewardList != null) {
			UIPartsRaidBossBattleResultInfo	rewardParts = null;
			foreach (uRewardListData data1 in res.rewardList) {
				// One part is created per reward entry under tableRewardList, and each gets the
				// master data and its entry before SetParam builds its display.
				rewardParts = RsGUIManager.CreateUI<UIPartsRaidBossBattleResultInfo>("UIPartsRaidBossBattleResultInfo",
				                                                                     tableRewardList.gameObject, true);
				rewardParts.RaidData = masterData;
				rewardParts.RewardData = data1;
				rewardParts.SetParam();
			}


			// Counted from the table's children after creation rather than from rewardList, so the
			// layout reacts to what is actually in the table.
			int onCount = tableRewardList.GetChildList ().Count;

			tableRewardList.Reposition();

			if (labelRewardNothing) {
				if (onCount > 0) {
					labelRewardNothing.gameObject.SetActive(false);
				} else {
					labelRewardNothing.gameObject.SetActive(true);
				}
			}

			// The heights and y positions in both branches are fixed pairs. With rewards the main
			// panel is 1096 tall with top at 562 and bottom at -512; without a list it is 1026
			// with top at 512 and bottom at -462.
			if (spriteRewardPanel != null) {
				if (onCount > 0) {
					this.spriteRewardPanel.height = 356;
				} else {
					this.spriteRewardPanel.height = 256;
				}
			}

			if (spriteMainPanel != null) {
				this.spriteMainPanel.height = 1096;
			}

			if (widgetTop != null) {
				Vector3 newLocalPos = this.widgetTop.transform.localPosition;
				newLocalPos.y = 562;
				this.widgetTop.transform.localPosition = newLocalPos;
			}

			if (widgetBottom != null) {
				Vector3 newLocalPos = this.widgetBottom.transform.localPosition;
				newLocalPos.y = -512;
				this.widgetBottom.transform.localPosition = newLocalPos;
			}



		} else {
			if (labelRewardNothing) {
				labelRewardNothing.gameObject.SetActive(true);
			}

			if (spriteRewardPanel != null) {
				this.spriteRewardPanel.height = 256;
			}

			if (spriteMainPanel != null) {
				this.spriteMainPanel.height = 1026;
			}

			if (widgetTop != null) {
				Vector3 newLocalPos = this.widgetTop.transform.localPosition;
				newLocalPos.y = 512;
				this.widgetTop.transform.localPosition = newLocalPos;
			}
			
			if (widgetBottom != null) {
				Vector3 newLocalPos = this.widgetBottom.transform.localPosition;
				newLocalPos.y = -462;
				this.widgetBottom.transform.localPosition = newLocalPos;
			}

			if (scrollViewReward != null) {
				scrollViewReward.gameObject.SetActive(false);
			}

			if (widgetDraggable != null) {
				widgetDraggable.gameObject.SetActive(false);
			}
		}

		yield return null;

		//報酬リストの表示が終わったタイミングでリポジション
		tableMain.Reposition();

		// Rare and EventRare bosses share one branch, and every other type uses the normal branch
		// below.
		if (masterData.RaidbossType == RaidbossData.eRaidbossType.Rare
		    || masterData.RaidbossType == RaidbossData.eRaidbossType.EventRare) {
			if (toggleIsRareRaid != null) {
				toggleIsRareRaid.booleanValue = true;
			}

			// Takes the first reward row for this boss whose AssetValue equals 30; Find returns
			// null when no row matches.
			RaidbossRewardData raidbossRewardData = masterDataManager.Instance.GetRaidbossRewardListGroupRaidbossId (masterData.RaidbossId).Find(x => x.AssetValue == 30);
			
			if (raidbossRewardData == null)
			{
				LogHelper.LogWarning ("@@ illigal no reward = " + masterData.RaidbossId);
			}
			
			// raidbossRewardData is logged when missing, and the lines below use it only when the
			// lookup found a row.
			if (raidbossRewardData != null && this.labelLastGetRewardNumRare.Count > 0) {
				foreach(UILabel l in this.labelLastGetRewardNumRare) {
					// "{0:#,0}" adds thousands separators and still prints a single zero, e.g.
					// 12345 becomes "12,345" and 0 becomes "0".
					l.text = string.Format("{0:#,0}",raidbossRewardData.Count);	
				}	
			}

			if (raidbossRewardData != null && this.labelLastGetRewardNameTextRate.Count > 0) {
				foreach(UILabel l in this.labelLastGetRewardNameTextRate) {
					l.text = AssetSupport.GetRewardName (raidbossRewardData.AssetCategoryId, raidbossRewardData.AssetValue);
				}	
			}
			
			if (raidbossRewardData != null && this.textureLastGetRewardItem) {
				AssetSupport.LoadAsync (this.textureLastGetRewardItem, raidbossRewardData.AssetCategoryId, raidbossRewardData.AssetValue, (Texture2D x) => {
					this.textureLastGetRewardItem.mainTexture = x;
				}, null);
			}	

			if (labelAllKill) {
				labelAllKill.text = string.Format("{0:#,0}", res.raidbossProgressData.totalWinCount);	// 総討伐数.
			}
			
			if (this.labelSelfKill) {
				// In the rare branch self kills come from the history entry's defeatWinCount,
				// whereas the normal branch uses the progress winCount.
				this.labelSelfKill.text = string.Format("{0:#,0}", this.RaidbossHistoryData.defeatWinCount);	// 自撃破数.
			} 
			
			if (this.labelSupportKill) {
				this.labelSupportKill.text = string.Format("{0:#,0}", res.raidbossProgressData.helpWinCount);	// 他撃破数（たすけて）.
			}
			
			if (this.labelRewardTitle) {
				this.labelRewardTitle.text = "次元獣報酬";
			}
			
			if (this.labelSelfKillAndMaxKill) {
				// For rare bosses only the plain self count is shown, without the "/max" part the
				// normal branch adds.
				this.labelSelfKillAndMaxKill.text = 
					string.Format("{0:#,0}", this.RaidbossHistoryData.defeatWinCount);	// 自首数.
			}
		} else {
			if (toggleIsRareRaid != null) {
				toggleIsRareRaid.booleanValue = false;
			}

			if (objectRainbowOrbKill) {
				objectRainbowOrbKill.SetActive(false);
			}
			
			if (objectKill) {
				objectKill.SetActive(true);
			}
			
			// Picks the reward row whose Count equals the boss's max level and logs the lookup
			// result as a warning whether or not it was found.
			RaidbossRewardData	masterRewardData = masterDataManager.Instance.GetRaidbossRewardListGroupRaidbossId(masterData.RaidbossId).Find(x => x.Count == masterData.RaidbossMaxLevel);

			LogHelper.LogWarning ("@@@ masterRewardData = " + masterRewardData + " , RaidbossId = " + masterData.RaidbossId +", RaidbossMaxLevel = " + masterData.RaidbossMaxLevel);
			
			if (labelLastGetRewardNum.Count > 0) {
				foreach(UILabel l in labelLastGetRewardNum) {
					// These labels show RaidbossMaxLevel itself, not a field of masterRewardData,
					// so they are filled even when that row is missing.
					l.text = string.Format("{0:#,0}",masterData.RaidbossMaxLevel);
				}			
			}

			if (masterRewardData != null && labelLastGetRewardNameText.Count > 0) {
				foreach(UILabel l in labelLastGetRewardNameText) {
					l.text = AssetSupport.GetRewardName (masterRewardData.AssetCategoryId, masterRewardData.AssetValue);
				}
			}
			
			if (masterRewardData != null && this.textureLastGetRewardItem) {
				AssetSupport.LoadAsync (this.textureLastGetRewardItem, masterRewardData.AssetCategoryId, masterRewardData.AssetValue, (Texture2D x) => {
					this.textureLastGetRewardItem.mainTexture = x;
				}, null);
			}

			if (labelAllKill) {
				labelAllKill.text = string.Format("{0:#,0}", res.raidbossProgressData.totalWinCount);	// 総討伐数.
			}
			
			if (this.labelSelfKill) {
				this.labelSelfKill.text = string.Format("{0:#,0}", res.raidbossProgressData.winCount);	// 自撃破数.
			} 
			
			if (this.labelSupportKill) {
				this.labelSupportKill.text = string.Format("{0:#,0}", res.raidbossProgressData.helpWinCount);	// 他撃破数（たすけて）.
			}
			
			if (this.labelRewardTitle) {
				this.labelRewardTitle.text = "レイドボス報酬";
			}

			if (objectRareRaidAllKill) {
				this.objectRareRaidAllKill.SetActive (false);
			}
			
			if (objectRareRaidAllKillReward) {
				this.objectRareRaidAllKillReward.SetActive (false);
			}
			
			if (this.labelSelfKillAndMaxKill) {
				// A missing last-reward row hides the self/max label instead of leaving stale
				// text.
				RaidbossRewardData	raidbossLastReward = masterDataManager.Instance.GetRaidbossLastReward(masterData.RaidbossId);
				if(raidbossLastReward != null)
				{
					// Caps the self count at the maximum, e.g. defeatWinCount 12 with a
					// last-reward Count of 10 shows "10/10".
					int selfKill = Mathf.Min(RaidbossHistoryData.defeatWinCount,raidbossLastReward.Count);

					labelSelfKillAndMaxKill.text = 
						string.Format("{0:#,0}", selfKill) + "/"
							+ string.Format("{0:#,0}", raidbossLastReward.Count);	// 自首数/最大首数.
				}
				else
				{
					labelSelfKillAndMaxKill.gameObject.SetActive(false);
				}
			}
		}

		// 弱点属性.
		if (this.labelBossWeakAttribute) {
			this.labelBossWeakAttribute.text = string.Empty;
			// Builds the weak attribute names joined by "・", e.g. two attributes give "A・B". An
			// empty list leaves the label empty.
			for (var i = 0; i < masterData.WeakAttributeList.Count; i++) {
				if (i > 0) {
					this.labelBossWeakAttribute.text += "・";
				}
				this.labelBossWeakAttribute.text += 
					RsEnumAliasExt.GetAlias((CardData.eCardAttribute)(masterData.WeakAttributeList[i]));
			}
		}

		// 弱点被弱点属性.
		if (toggleBossWeakAttribute) {
			int setBit = 0;
			// The mask is the sum of the list values, e.g. entries 1 and 4 give 5.
			masterData.WeakAttributeList.ForEach(x => setBit += x);
			toggleBossWeakAttribute.SetBitMaskValue(setBit);
		}
		
		// 弱点タイプ.
		if (this.labelBossWeakType) {
			this.labelBossWeakType.text = RsEnumAliasExt.GetAlias((CardData.eCardType)(masterData.WeakType));
		}
		
		// 弱点タイプ.
		if (toggleBossWeakType) {
			
			// The index is WeakType offset by FIGHTER's enum value, so a FIGHTER weakness gives
			// index 0.
			toggleBossWeakType.SetIndexValue(masterData.WeakType - (int)CardData.eCardType.FIGHTER);
		}

		// スパインアバター.
		if (this.RaidSkeleton != null) {
			int		raidId = masterData.RaidbossId;
			// D3 pads the id to three digits, e.g. id 7 gives
			// "Spine/Raid/Raid_007/Raid_007_SkeletonData". Larger ids print in full.
			string	fileIdStr = string.Format("Spine/Raid/Raid_{0:D3}/Raid_{0:D3}_SkeletonData", raidId);

			RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync(fileIdStr, (SkeletonDataAsset obj) => {
				this.RaidSkeleton.skeletonDataAsset = obj;
				// Reset makes the SkeletonAnimation rebuild from the newly assigned asset.
				this.RaidSkeleton.Reset();
				isAccessEnd = true;
			});
		} else {
			isAccessEnd = true;
		}



		if (this.toggleIsRaidTop != null) {
			this.toggleIsRaidTop.booleanValue = this.IsRaidTop;
		}

		yield return null;
		
		// Waits one more frame so the toggles and labels set above take effect before the layout
		// order is adjusted.
		UILayoutOrder.AdjustLayout(gameObject);
	}

	//=========================================================================
	//!< APIレイドボス進捗情報取得エラー時のコールバック.
	//=========================================================================
	private void cbErrorForRaidbossProgress() {
		// On error nothing is filled in, so the dialog keeps its prefab defaults.
		isAccessEnd = true;
	}

	//=========================================================================
	//!< バックして戻る.
	//=========================================================================
	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	//=========================================================================
	//!< バックして戻る.
	//=========================================================================
	private IEnumerator FadeOut()
	{
		// Waits for the canvas fade-out to finish before the base handler closes the dialog.
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut());

		yield return null;

		base.OnClick_BackButton();
	}

	//=========================================================================
	//!< OnClick_RareRaidRanking.
	//=========================================================================
	private void OnClick_RareRaidRanking()
	{
		// Opens the ranking page in a web view dialog with an OK command and the blue background
		// close-button style.
		UIDialogWebView.ShowDialog("ランキング", "information/InformationEventView", CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}

	//=========================================================================
	//!< 操作方法.
	//=========================================================================
	private void OnClick_OP()
	{
		
	}

	//=========================================================================
	//!< 演出方法.
	//=========================================================================
	private void OnClick_ED()
	{
		
	}

	//=========================================================================
	//!< バトル履歴を開く.
	//=========================================================================
	private void OnClick_BattleHistory()
	{
		// Opens the battle situation dialog as already ended and passes this history entry to it.
		UIDialogMonsterSubjugationBattleSituation	v = RsGUIManager.ReqDialog<UIDialogMonsterSubjugationBattleSituation>("MonsterSubjugation/UIDialogMonsterSubjugationBattleSituation");
		v.IsAlreadyEnd = true;
		v.RaidbossHistoryData = RaidbossHistoryData;
	}

	//=========================================================================
	//!< 報酬を開く.
	//=========================================================================
	private void OnClick_Reward()
	{
		UIDialogWebView.ShowDialog("報酬", "simpleView/Index?page=RaidbossSubjugationReward&isWebViewLaunch=1", CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}

	//=========================================================================
	//!< 弱点を開く.
	//=========================================================================
	private void OnClick_Weak()
	{
		// Only requests the weak point image dialog; nothing from this dialog is passed to it.
		RsGUIManager.ReqDialog<UIDialogRaidWeakPointImage>("QuestUI/UIDialogRaidWeakPointImage");
	}

	//=========================================================================
	//!< 対戦状況.
	//=========================================================================
	private void OnClick_Situation()
	{
		// Same dialog as the battle history button but without history data, only marked as ended.
		UIDialogMonsterSubjugationBattleSituation	v = RsGUIManager.ReqDialog<UIDialogMonsterSubjugationBattleSituation>("MonsterSubjugation/UIDialogMonsterSubjugationBattleSituation");
		v.IsAlreadyEnd = true;
	}
}

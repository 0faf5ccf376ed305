/*
 * Shows a reward dialog for one reward. The reward is either item data (uRewardListData) or
 * team-asset data (uTeamAssetData), and the caller stores it through the Set methods. The caller
 * also fills the public fields, such as ViewType, DirectTitle, DirectSubTitle, DirectGrant, the
 * cost fields and the PvP fields, before Init runs. Init reads all of this once and builds the
 * dialog top to bottom: title, subtitle header, image, detail area, then notice text, and picks a
 * variant of each composite toggle by ViewType. Where both data slots are set, Reward is preferred
 * over TeamAsset in most branches. The close button stays hidden until the OnShown animation ends,
 * and closing runs Callback before the base close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using MasterDataTable;
using SmallModule;

/// <summary>
/// 共通報酬ダイアログ
/// </summary>
public class UIDialogCommonReward : UIDialog
{

	[Header("Toggles")]
	[SerializeField]
	UICompositeToggle Toggle_SubTitle;
	[SerializeField]
	UICompositeToggle Toggle_Texture;
	[SerializeField]
	UICompositeToggle Toggle_Details;

	[SerializeField, Header("Title")]
	UILabel Label_Title;

	[Header("Header")]
	[SerializeField]
	UILabel Label_SubTitle;
	[SerializeField]
	HeaderAreaPvpPt headerAreaPvpPt;
	[SerializeField]
	HeaderAreaPvpDaily headerAreaPvpDaily;

	[Serializable]
	class HeaderAreaPvpPt
	{
		[SerializeField]
		public UILabel Label_PvpLastMonthPt;
	}
	[Serializable]
	class HeaderAreaPvpDaily
	{
		[SerializeField]
		public UILabel Label_PvpDailyWin;
		[SerializeField]
		public UILabel Label_PvpDailyLose;
		[SerializeField]
		public List<UICompositeToggle> ToggleList_PvpDailyResult;//【勝敗トグル】各戦闘の勝敗をトグルで表示しています。

	}

	[Header("ImageArea")]
	[SerializeField]
	UITexture Texture_Default;
	[SerializeField]
	UITexture Texture_DreamGacha;

	[Header("DetailArea")]
	[SerializeField]
	DetailAreaDefault detailAreaDefault;
	[Serializable]
	class DetailAreaDefault
	{
		[SerializeField]
		public UILabel Label_ItemName;			//【アイテム名】

		[SerializeField]
		public UILabel Label_ItemDescription;	//【アイテム説明】

		[SerializeField]
		public UILabel Label_Notice;			//※直接付与されました
	}
	[SerializeField]
	DetailAreaCost detailAreaCost;
	[Serializable]
	class DetailAreaCost
	{
		[SerializeField]
		public UILabel labelWeaponCostBefore;
		[SerializeField]
		public UILabel labelArmorCostBefore;
		[SerializeField]
		public UILabel labelWeaponCostAfter;
		[SerializeField]
		public UILabel labelArmorCostAfter;
	}

	[SerializeField]
	DetailAreaCard detailAreaCard;
	[Serializable]
	class DetailAreaCard
	{
		[SerializeField]
		public UILabel Label_CardOwnNum;		//所持数／所持上限
		[SerializeField]
		public UILabel Label_ItemName;			//【アイテム名】
		[SerializeField]
		public UILabel Label_ItemDescription;	//【アイテム説明】
		[SerializeField]
		public UILabel Label_Notice;			//※直接付与されました 
	}

	[SerializeField]
	DetailAreaDreanGacha detailAreaDreamGacha;
	[Serializable]
	class DetailAreaDreanGacha
	{
		[SerializeField]
		public UILabel Label_No;			//No.1 の部分
		[SerializeField]
		public UILabel Label_ItemName;			//【アイテム名】
		[SerializeField]
		public UILabel Label_Notice;			//※直接付与されました 
	}

	[SerializeField]
	DetailFriendLimit detailAreaFriendLimit;
	[Serializable]
	class DetailFriendLimit
	{
		[SerializeField]
		public UILabel Label_Before;		//拡張フレンド枠の部分
		[SerializeField]
		public UILabel Label_After;		//拡張フレンド枠の部分
		[SerializeField]
		public UILabel Label_After2;		//拡張フレンド枠の部分
	}


	/// <summary>
	/// 武具を獲得した場合の所持数表示。
	/// </summary>
	[SerializeField]
	GameObject detailAreaCardObj;

	[SerializeField]
	UIButtonTween Button_Close;
	[SerializeField]
	AnimationTransformController anim;

	[NonSerialized]
	public Action Callback;					//「とじる」のコールバック
	[NonSerialized]
	public VIEW_TYPE ViewType;				//ダイアログ内容のモード
	[NonSerialized]
	public string DirectTitle;				//「アイテムを獲得しました」の文面
	[NonSerialized]
	public string DirectSubTitle;			//「アイテムを獲得しました」の下の文面
	[NonSerialized]
	public bool DirectGrant = false;		//直接付与以外はfalseにしてください。

	/// <summary>
	/// キャラレベルアップのランク
	/// </summary>
	[NonSerialized]
	public int RankNow;

	[NonSerialized]
	public int WeaponBeforeCost;		//武具前コスト
	[NonSerialized]
	public int ArmorBeforeCost;			//アーマー前コスト
	[NonSerialized]
	public int WeaponAfterCost;			//武具後コスト
	[NonSerialized]
	public int ArmorAfterCost;			//アーマー後コスト

	[NonSerialized]
	public int TrophyId;

	[NonSerialized]
	public int PvpPt;
	[NonSerialized]
	public int PvpPtMonth;
	[NonSerialized]
	public List<APIResponseBattleTowerDailyHistoryItem> PvpDailyResults = null;

	[SerializeField]
	GameObject Obj_ItemEffect;

	public enum VIEW_TYPE
	{
		Default = 0,				//通常
		Card,						//武具獲得
		PvpPoint,					//英傑の証報酬
		PvpDaily,					//闘技場デイリー
		Cost,						//コスト上限
		Trophy,						//トロフィー
		DreamGacha,					//夢幻ガチャの景品
	}
	uRewardListData Reward;
	uTeamAssetData TeamAsset;

	/// <summary>
	/// 報酬表示リストに追加
	/// </summary>
	public void SetAssetValues(masterDataManager.eAssetCategory assetCategoryId, int assetValue, int assetNum)
	{
		// Builds an empty reward through the response factory with a null source, then fills the
		// three fields from the arguments, so a dialog can be shown without a server response.
		uRewardListData reward = APIResponseBase.CreateInstanceMethod<uRewardListData>(null);
		reward.AssetCategoryId = assetCategoryId;
		reward.AssetValue = assetValue;
		reward.AssetNum = assetNum;

		SetRewardData(reward);
	}
	/// <summary>
	/// 報酬表示リストに追加
	/// </summary>
	public void SetTeamAssetValues(masterDataManager.eTeamAssetCategory teamAssetCategoryId, int assetValue, int assetNum)
	{
		uTeamAssetData reward = APIResponseBase.CreateInstanceMethod<uTeamAssetData>(null);
		reward.TeamAssetCategoryId = teamAssetCategoryId;
		reward.AssetValue = assetValue;
		reward.AssetNum = assetNum;
		SetTeamAssetData(reward);
	}

	public void SetRewardData(uRewardListData _reward)
	{
		// Only the last value is kept. Reward and TeamAsset are separate slots, so setting one
		// does not clear the other.
		Reward = _reward;
	}
	public void SetTeamAssetData(uTeamAssetData _asset)
	{
		TeamAsset = _asset;
	}

	/// <summary>
	/// Init
	/// </summary>
	protected override IEnumerator Init()
	{
		// With neither kind of data there is nothing to show, so the dialog reports failure and
		// stops before touching any widget.
		if (Reward == null && TeamAsset == null)
		{
			InitFailed();
			yield break;
		}
		if (Button_Close)
		{
			// The button is hidden here and re-enabled only at the end of Animation, so the dialog
			// cannot be closed while the entrance animation plays.
			UISupporter.SetEnableButtonTweenShowHide(Button_Close, false);
		}

		//一番上のタイトル
		if (ViewType == VIEW_TYPE.Default && Reward != null && Reward.AssetCategoryId == masterDataManager.eAssetCategory.CARD)
		{
			// Promoting Default to Card here changes every later branch: the title, detail variant
			// 2, and the notice written to the card detail label.
			ViewType = VIEW_TYPE.Card;				//UIが変わるためここで認識させておく。
		}

		string titleText = null;
		// A non-empty DirectTitle overrides the per-type title for every view type.
		if (!string.IsNullOrEmpty(DirectTitle))
		{
			titleText = DirectTitle;
		}
		else if (ViewType == VIEW_TYPE.PvpPoint)
		{
			titleText = "闘技場Pt報酬";
		}
		else if (ViewType == VIEW_TYPE.PvpDaily)
		{
			titleText = "本日の勝敗";
		}
		else if (ViewType == VIEW_TYPE.Cost)
		{
			titleText = "コスト獲得";
		}
		else if (ViewType == VIEW_TYPE.Trophy)
		{
			titleText = "トロフィー獲得";
		}
		else if (ViewType == VIEW_TYPE.Card)
		{
			titleText = "武具を獲得しました";
		}
		else
		{
			titleText = "アイテムを獲得しました";
		}
		Label_Title.text = titleText;

		//ヘッダー2個所
		if (!string.IsNullOrEmpty(DirectSubTitle))
		{
			// A non-empty DirectSubTitle also wins over the PvP headers, so the point and win/loss
			// headers are skipped when it is set.
			Toggle_SubTitle.indexValue = 1;
			Label_SubTitle.text = DirectSubTitle;
		}
		else if (ViewType == VIEW_TYPE.PvpPoint)
		{
			Toggle_SubTitle.indexValue = 2;
			// For example, PvpPtMonth 4 and PvpPt 12345 give "4月獲得闘技Pt [99ffff]12,345[-]Pt". The
			// bracketed hex and [-] are NGUI colour tags around the points.
			headerAreaPvpPt.Label_PvpLastMonthPt.text = string.Format("{0}月獲得闘技Pt [99ffff]{1:#,0}[-]Pt", PvpPtMonth, PvpPt);
		}
		else if (ViewType == VIEW_TYPE.PvpDaily)
		{
			Toggle_SubTitle.indexValue = 3;

			// Win and Lose are counted separately. Results with any other value fall into neither
			// total.
			int win = 0, lose = 0;
			if (PvpDailyResults != null)
			{
				win = PvpDailyResults.FindAll(x => x.battleResult == APIResponseBattleTowerDailyHistoryItem.Result.Win).Count;
				lose = PvpDailyResults.FindAll(x => x.battleResult == APIResponseBattleTowerDailyHistoryItem.Result.Lose).Count;
			}

			headerAreaPvpDaily.Label_PvpDailyWin.text = win.ToString();
			headerAreaPvpDaily.Label_PvpDailyLose.text = lose.ToString();
			// Exactly five toggles are addressed, so ToggleList_PvpDailyResult needs at least five
			// entries. Missing results show variant 0, and a sixth or later result is counted in
			// the totals but gets no toggle. Example: results Win, Lose, Win set toggles 0 to 2 to
			// those enum values and toggles 3 and 4 to 0.
			for (int i = 0; i < 5; i++)
			{
				if (PvpDailyResults == null || i >= PvpDailyResults.Count)
				{
					headerAreaPvpDaily.ToggleList_PvpDailyResult[i].indexValue = 0;
				}
				else
				{
					headerAreaPvpDaily.ToggleList_PvpDailyResult[i].indexValue = (int)PvpDailyResults[i].battleResult;
				}
			}
		}
		else if (ViewType == VIEW_TYPE.Cost)
		{
			Toggle_SubTitle.indexValue = 1;
			Label_SubTitle.text = "武具コストが無制限になりました";
		}
		else if (ViewType == VIEW_TYPE.Trophy)
		{
			Toggle_SubTitle.indexValue = 1;
			// The Trophy header reads TeamAsset, so trophy dialogs depend on team-asset data
			// rather than Reward.
			Label_SubTitle.text = TeamAsset.GetTeamAssetDescription();
		}
		else
		{
			Toggle_SubTitle.indexValue = 0;
		}

		//イメージエリア
		if (ViewType == VIEW_TYPE.DreamGacha)
		{
			Toggle_Texture.indexValue = 1;
			// The image load is awaited before the details are filled, so text appears only after
			// the texture is ready. DreamGacha reads Reward.
			yield return Reward.LoadImageAsync(Texture_DreamGacha);
		}
		else
		{
			Debug.LogWarning("@@@@ OK1");
			Toggle_Texture.indexValue = 0;
			// Reward is preferred here. TeamAsset supplies the image only when no Reward was set.
			if (Reward != null)
			{
				Debug.LogWarning("@@@@ OK2");
				yield return Reward.LoadImageAsync(Texture_Default);
			}
			else
			{
				yield return TeamAsset.LoadTeamAssetImageAsync(Texture_Default);
			}
		}

		// 詳細入力
		if (ViewType == VIEW_TYPE.Cost)
		{
			Toggle_Details.indexValue = 1;
			// The before values come from the public cost fields. Both after values pass
			// int.MaxValue to GetCostString, which matches the subtitle saying weapon cost became
			// unlimited.
			detailAreaCost.labelWeaponCostBefore.text = WeaponBeforeCost.ToString();
			detailAreaCost.labelArmorCostBefore.text = ArmorBeforeCost.ToString();
			detailAreaCost.labelWeaponCostAfter.text = UISupporter.GetCostString(int.MaxValue);
			detailAreaCost.labelArmorCostAfter.text = UISupporter.GetCostString(int.MaxValue);
		}
		else if (ViewType == VIEW_TYPE.Card)
		{
			Toggle_Details.indexValue = 2;
			// 武具カード
			APIResponseCardGetNum userCardNum = (masterDataManager.Instance.UserCardNum == null ? null : masterDataManager.Instance.UserCardNum);
			uUserStatusData status = (masterDataManager.Instance.UserStatus == null ? null : masterDataManager.Instance.UserStatus.playerInfo);

			detailAreaCard.Label_ItemName.text = Reward.GetRewardNameWithNum();
			detailAreaCard.Label_ItemDescription.text = Reward.GetRewardDescription();
			// The owned-count row is shown only for the MINE_BEFORE and MINE quest types and is
			// hidden for every other quest type.
			if (RsSingleton<BattleManager>.Instance.questType != BattleManager.QUEST_TYPE.MINE_BEFORE && RsSingleton<BattleManager>.Instance.questType != BattleManager.QUEST_TYPE.MINE)
			{
				detailAreaCardObj.SetActive(false);

			}
			else
			{
				detailAreaCardObj.SetActive(true);
				if (userCardNum != null && status != null)
				{
					// Adds one to the owned count before showing it against the cap. For example,
					// cardNum 49 and cardMaxCount 100 show "50/100". If either source is missing,
					// the label keeps its prefab text.
					detailAreaCard.Label_CardOwnNum.text = string.Empty + (userCardNum.cardNum + 1) + "/" + status.cardMaxCount;
				}
			}
		}
		else if (ViewType == VIEW_TYPE.Trophy)
		{
			Toggle_Details.indexValue = 0;
			detailAreaDefault.Label_ItemName.text = TeamAsset.GetTeamAssetName();
			detailAreaDefault.Label_ItemDescription.text = TeamAsset.GetTeamAssetDescription();
		}
		else if (ViewType == VIEW_TYPE.DreamGacha)
		{
			Toggle_Details.indexValue = 3;
			detailAreaDreamGacha.Label_ItemName.text = Reward.GetRewardNameWithNum();
		}
		else if (Reward != null)
		{
			Toggle_Details.indexValue = 0;
			detailAreaDefault.Label_ItemName.text = Reward.GetRewardNameWithNum();
			detailAreaDefault.Label_ItemDescription.text = Reward.GetRewardDescription();
		}
		else
		{
			Toggle_Details.indexValue = 0;
			detailAreaDefault.Label_ItemName.text = TeamAsset.GetTeamAssetNameWithNum();
			detailAreaDefault.Label_ItemDescription.text = TeamAsset.GetTeamAssetDescription();
		}

		// FRIEND_LIMIT overrides whichever detail variant was chosen above with variant 4,
		// regardless of ViewType. With friendLimitMax 50 and AssetNum 5, Before shows 50 and both
		// After labels show 55.
		if (Reward != null)
		{
			switch (Reward.AssetCategoryId)
			{
				case masterDataManager.eAssetCategory.FRIEND_LIMIT:
					Toggle_Details.indexValue = 4;
					int frindLimit = masterDataManager.Instance.UserStatus.playerInfo.friendLimitMax;
					detailAreaFriendLimit.Label_After.text = (frindLimit + Reward.AssetNum).ToString();
					detailAreaFriendLimit.Label_After2.text = detailAreaFriendLimit.Label_After.text;
					detailAreaFriendLimit.Label_Before.text = frindLimit.ToString();
					break;
			}
		}
		// The notice is built from up to two parts: a PvP note looked up by key in master data,
		// and a line saying where the reward went. If both exist, they are joined with a newline.
		string noticeMessage = null;
		if (ViewType == VIEW_TYPE.PvpPoint)
		{
			noticeMessage = masterDataManager.Instance.MessageForKey("PVP_GOT_MONTHLY_REWARD_NOTE");
		}
		else if (ViewType == VIEW_TYPE.PvpDaily)
		{
			noticeMessage = masterDataManager.Instance.MessageForKey("PVP_GOT_DAILY_REWARD_NOTE");
		}

		string gotMessage = null;

		// Cost and Trophy add no delivery line.
		if (ViewType == VIEW_TYPE.Cost)
		{
			// nop
		}
		else if (ViewType == VIEW_TYPE.Trophy)
		{
			//nop
		}
		else if (DirectGrant)
		{
			gotMessage = ("※直接付与されました");
		}
		else
		{
			// ABILITY_LIMIT reports the slot expansion, EQUIP_LIMIT and CARD_LIMIT report direct
			// granting, and every other category reports delivery to the present box.
			switch (Reward.AssetCategoryId)
			{
				case masterDataManager.eAssetCategory.ABILITY_LIMIT:		//特殊枠解放
					gotMessage = ("※マテリアルスロット枠が拡張されました");
					break;
				case masterDataManager.eAssetCategory.EQUIP_LIMIT:			//装備枠拡張
				case masterDataManager.eAssetCategory.CARD_LIMIT:			//武具枠拡張
					gotMessage = ("※直接付与されました");
					break;
				default:
					gotMessage = ("※プレゼントボックスへ送られました");
					break;
			}
		}
		if (gotMessage != null)
		{
			if (noticeMessage == null)
			{
				noticeMessage = gotMessage;
			}
			else
			{
				noticeMessage = noticeMessage + "\n" + gotMessage;
			}
		}

		switch (ViewType)
		{
			// Cost writes no notice at all.
			case VIEW_TYPE.Cost:
				break;
			case VIEW_TYPE.Card:
				// A single-line notice is pinned to the top pivot. A multi-line notice keeps the
				// pivot set on the prefab.
				if (noticeMessage.IndexOf("\n") == -1)
				{
					detailAreaCard.Label_Notice.pivot = UIWidget.Pivot.Top;
				}
				detailAreaCard.Label_Notice.text = noticeMessage;
				break;
			case VIEW_TYPE.DreamGacha:
				detailAreaDreamGacha.Label_Notice.text = noticeMessage;
				break;
			default:
				if (!RsUtil.IsNullOrEmpty(noticeMessage) && noticeMessage.IndexOf("\n") == -1)
				{
					detailAreaDefault.Label_Notice.pivot = UIWidget.Pivot.Top;
				}
				detailAreaDefault.Label_Notice.text = noticeMessage;
				break;
		}

		// Runs last because the toggled areas and label contents set above change the sizes the
		// layout depends on.
		UILayoutOrder.AdjustLayout(this.gameObject);
	}

	/// <summary>
	/// アニメーション
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, Animation());
	}

	private IEnumerator Animation()
	{
		anim.AnimationSequence();
		// Waits the animation's own duration before enabling the close button.
		yield return new WaitForSeconds(anim.Time);
		if (Button_Close)
		{
			UISupporter.SetEnableButtonTweenShowHide(Button_Close, true);		//ここでボタンを押せるようにする
		}
	}

	/// <summary>
	/// とじるボタン
	/// </summary>
	public override void OnClick_BackButton()
	{
		// The item effect object is hidden before any close handling.
		if (Obj_ItemEffect != null)
		{
			Obj_ItemEffect.SetActive(false);
		}
		// Callback runs before the base close. Both branches close the dialog, so a null Callback
		// only skips the call.
		if (Callback!=null)
		{
			Callback();
			base.OnClick_BackButton();
		}
		else
		{
			base.OnClick_BackButton();
		}
	}
}

/*
 * Shows the outcome of a gacha draw. Init starts a user-status request whose success refreshes the
 * crystal label, hides the three result roots, then builds either a single-result view (an item
 * animation or a card detail panel) or, through MultiGachaResult, a grid with one part per hit
 * card and hit item. The raid variant uses its own root and grid and also works out how many draws
 * the owned stones allow, which later feeds the raid confirm dialog. The buttons open follow-up
 * dialogs, forward re-draws to a UIScreenGachaRare found in the scene, or close the gacha flow on
 * back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// ガチャ演出 結果
/// </summary>
public class UIDialogGachaResult : UIDialog
{
	//ガチャ結果単体
	[SerializeField]
	private GameObject ObjSingle;		// ガチャ演出 結果 UIScreenGachaResult
	//ガチャ結果複数
	[SerializeField]
	private GameObject ObjPlural;		// ガチャ演出 結果 UIScreenGachaResult
	/// <summary>
	/// Card detail panel created for single card results; the reference is kept so its lock button
	/// can be hidden after boot.
	/// </summary>
	private UIPartsCardDetailStatus partCardDetailStatus;
	[SerializeField]
	private GameObject ObjRaidGachaResult;		// ガチャ演出 結果 UIScreenGachaResult

	//ガチャ結果を出す単位グリッド
	[SerializeField]
	private UIGrid grid;
	[SerializeField]
	private UIGrid raidGrid;

	//クリスタル所持数
	[SerializeField]
	private UILabel LabelCrystalNum;

	// 討伐戦ガチャか否か
	[HideInInspector]
	public bool isRaidGacha = false;

	//ガチャの種類(討伐クエスト)
	[HideInInspector]
	public UIDialogMonsterSubjugationGachaSelect.eGachaType GachaType = UIDialogMonsterSubjugationGachaSelect.eGachaType.Silver;

	//シルバーの値段表示用Label
	[SerializeField]
	private UILabel lableSilverPrice;

	//ガチャアニメーション
	private UIAnimationGetItem animationGetItem;
	
	private bool is_item = false;          // 表示しているのがアイテムかどうか
	/// <summary>
	/// Set by BootAsFullMoonGachaResult; when true, Init stops at its first step and builds no
	/// result view.
	/// </summary>
	private bool isBootFullMoon = false;	// フルムーンガチャの演出から呼ばれたか

	// Aboutガチャの枚数用
	[HideInInspector]
	public int GachaNum = 1;

	[SerializeField]
	private UILabel labelDStoneUseNumSerial;	// 入手討伐報酬キューブ数
	[SerializeField]
	private UILabel labelSerialNum;				// 削除できる件数数
	[SerializeField]
	private UILabel labelDStoneHaveNum;		// 所持討伐報酬キューブ数

	/// <summary>
	/// Draw count for the raid serial button. Only GachaRaidMultiCalc sets it, and
	/// OnClick_DoRaidTen passes it on as multiCount, so it stays 0 until that calculation has run.
	/// </summary>
	private int serialNum;						// 削除できる件数数

	/// <summary>
	/// ガチャ結果複数の表示
	/// </summary>
	private void MultiGachaResult()
	{
		if (isRaidGacha)
		{
			ObjRaidGachaResult.SetActive(true);
			GachaRaidMultiCalc();
		}
		else
		{
			ObjPlural.SetActive(true);
		}

		if (!isBootFullMoon)
		{
			AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.GACHA);
		}

		//レアリティの高い順に並べる
		masterDataManager.Instance.GachaPlay.hitCard.Sort((uGachaCard a, uGachaCard b) =>
		{
			// Returns b minus a, so higher Rare comes first: with a at Rare 3 and b at Rare 5 the
			// result is 2 and b is placed before a. The shared hitCard list is reordered in place,
			// so anything that reads it afterwards sees this order.
			return masterDataManager.Instance.GetCardData(UISupporter.GetExtendRewardGachaData(b.extendRewardId).AssetValue).Rare
				- masterDataManager.Instance.GetCardData(UISupporter.GetExtendRewardGachaData(a.extendRewardId).AssetValue).Rare;
		});

		//カードの表示
		for (int i = 0; i < masterDataManager.Instance.GachaPlay.hitCard.Count; i++)
		{
			UIPartsGachaResult parts;
			if (isRaidGacha)
			{
				// Each hit card gets one result part, parented to the raid grid or the normal grid
				// to match the root activated above.
				parts = RsGUIManager.CreateUI<UIPartsGachaResult>("UIPartsGachaResult", raidGrid.gameObject, true);
			}
			else
			{
				parts = RsGUIManager.CreateUI<UIPartsGachaResult>("UIPartsGachaResult", grid.gameObject, true);
			}
			parts.SetCard(UISupporter.GetExtendRewardGachaData(masterDataManager.Instance.GachaPlay.hitCard[i].extendRewardId).AssetValue);

			if (masterDataManager.Instance.GachaPlay.hitCard[i].autoDivide != null)
			{
				//自動分解
				int divideNum = 0;
				parts.SetDivide(divideNum);
				parts.SetDecompCallback(OnClickDecomp);
			}
			else if (masterDataManager.Instance.GachaPlay.hitCard[i].autoEvolution != null)
			{
				//自動進化
				int evolutionNum = 0;
				// Only needed assets whose category id is 2 are summed. For example, needs of 3
				// and 5 in that category plus 4 in another category give 8.
				for (int j = 0; j < masterDataManager.Instance.GachaPlay.hitCard[i].autoEvolution.needAsset.Count; j++)
				{
					if (masterDataManager.Instance.GachaPlay.hitCard[i].autoEvolution.needAsset[j].assetCategoryId == 2)
					{
						evolutionNum += masterDataManager.Instance.GachaPlay.hitCard[i].autoEvolution.needAsset[j].assetNum;
					}
				}
				parts.SetEvolution(evolutionNum);
			}

			// Any positive newGetFlg marks the part as new.
			if (0 < masterDataManager.Instance.GachaPlay.hitCard[i].newGetFlg)
			{
				parts.SetNew();
			}
		}

		//アイテムの表示
		for (int i = 0; i < masterDataManager.Instance.GachaPlay.hitItem.Count; i++)
		{
			UIPartsGachaResult parts;
			if (isRaidGacha)
			{
				parts = RsGUIManager.CreateUI<UIPartsGachaResult>("UIPartsGachaResult", raidGrid.gameObject, true);
			}
			else
			{
				parts = RsGUIManager.CreateUI<UIPartsGachaResult>("UIPartsGachaResult", grid.gameObject, true);
			}
			parts.SetItem(masterDataManager.Instance.GachaPlay.hitItem[i].assetValue);
		}

		if (isRaidGacha)
		{
			// Reposition arranges the children added above inside the grid that received them.
			raidGrid.Reposition();
		}
		else
		{
			grid.Reposition();
		}
	}

	/// <summary>
	/// The user-status request is only started here. Its success callback updates the crystal label
	/// later, possibly after the views below are built, and a failure is ignored.
	/// </summary>
	protected override IEnumerator Init()
	{

		if (this.isBootFullMoon)
		{
			// Full-moon boot: nothing is hidden, no status is requested and no result view is
			// built.
			yield break;
		}

		APIAgent.Instance.AccessUserStatusOnly(
			(result) =>
			{
				this.cbSuccessForUserStatus();
			},
			(e) =>
			{
			}
		);

		ObjSingle.SetActive(false);
		ObjPlural.SetActive(false);
        ObjRaidGachaResult.SetActive(false);
		
		lableSilverPrice.text = "１回 " + masterDataManager.Instance.GetGachaThemeData(GachaThemeData.THEME_ID_RAID_SILVER).Price;

		//ガチャ演出起動
		if (GachaNum == 1 || masterDataManager.AnimationGachaData.IsAnimationNow)
		{
			// The single layout is used for one draw, or whenever an animation is running even if
			// GachaNum is larger; every other case goes to MultiGachaResult.
			ObjSingle.SetActive(true);
			//ガチャ結果単体
			if (masterDataManager.Instance.GachaPlay.hitCard.Count <= 0)
			{
				//カードが無い＝アイテムガチャ
				this.is_item = true;
				// With no hit card, the first hit item decides the category, so hitItem must hold
				// at least one entry here. That category is used even when an animation supplies
				// the id.
				masterDataManager.eAssetCategory category = (masterDataManager.eAssetCategory)masterDataManager.Instance.GachaPlay.hitItem[0].assetCategoryId;
				int asset_value;
				int asset_num;
				if (masterDataManager.AnimationGachaData.IsAnimationNow)
				{
					// During an animation the id comes from newCardId and the count is fixed at 1,
					// instead of the item's own value and number.
					asset_value = masterDataManager.AnimationGachaData.newCardId;
					asset_num = 1;
				}
				else
				{
					asset_value = masterDataManager.Instance.GachaPlay.hitItem[0].assetValue;
					asset_num = masterDataManager.Instance.GachaPlay.hitItem[0].assetNum;
				}
				//アイテム表示	
				this.animationGetItem = RsGUIManager.CreateUI<UIAnimationGetItem>("Animation/UIAnimationGetItem", ObjSingle, true);
				// The animation is filled in and started only in the load callback, once the
				// material has arrived.
				AssetSupport.LoadAsync(null, category, asset_value, null, null, (outmaterial) =>
				{
					this.animationGetItem.TextureMaterial = outmaterial;
					this.animationGetItem.Label_CenterText.text = this.animationGetItem.Label_CenterText.text = AssetSupport.GetAssetNameAndNum(category, asset_value, asset_num);
					this.animationGetItem.Label_UnderText.text = AssetSupport.GetAssetDescription(category, asset_value);
					this.animationGetItem.isEnableTitleBar = false;
					this.animationGetItem.StartAnimation();
				});
			}
			else
			{
				//アイテムでは無い＝カードガチャ
				this.is_item = false;
				if (masterDataManager.AnimationGachaData.IsAnimationNow)
				{
					// While animating, isCard chooses between the card detail panel and an item
					// animation loaded under the ITEM category.
					if (masterDataManager.AnimationGachaData.isCard)
					{
						partCardDetailStatus = RsGUIManager.CreateUI<UIPartsCardDetailStatus>("UIPartsCardDetailStatus", this.ObjSingle, true);
						partCardDetailStatus.BootAsGacha(masterDataManager.AnimationGachaData.newCardId);
						partCardDetailStatus.buttonLockIcon.gameObject.SetActive(false);
					}
					else
					{
						//アニメーション用カード取得
						int asset_value = masterDataManager.AnimationGachaData.newCardId;
						int asset_num = 1;
						//アイテム表示	
						this.animationGetItem = RsGUIManager.CreateUI<UIAnimationGetItem>("Animation/UIAnimationGetItem", this.ObjSingle, true);
						AssetSupport.LoadAsync(null, masterDataManager.eAssetCategory.ITEM, asset_value, null, null, (outmaterial) =>
						{
							this.animationGetItem.TextureMaterial = outmaterial;
							this.animationGetItem.Label_CenterText.text = this.animationGetItem.Label_CenterText.text = AssetSupport.GetAssetNameAndNum(masterDataManager.eAssetCategory.ITEM, asset_value, asset_num);
							this.animationGetItem.Label_UnderText.text = AssetSupport.GetAssetDescription(masterDataManager.eAssetCategory.ITEM, asset_value);
							this.animationGetItem.isEnableTitleBar = false;
							this.animationGetItem.StartAnimation();
						});
					}
				}
				else
				{
					partCardDetailStatus = RsGUIManager.CreateUI<UIPartsCardDetailStatus>("UIPartsCardDetailStatus", this.ObjSingle, true);
					// The card id comes from the extend-reward entry of the first hit card.
					int cardId = UISupporter.GetExtendRewardGachaData(masterDataManager.Instance.GachaPlay.hitCard[0].extendRewardId).AssetValue;
					partCardDetailStatus.BootAsGacha(cardId);
					partCardDetailStatus.buttonLockIcon.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			MultiGachaResult();
		}

		//カードヘッダーにくくりつけてある下線を修正
		this.panel.root.BroadcastMessage("OnUpdateItemNum", SendMessageOptions.DontRequireReceiver);
		yield return null;
	}

	private void cbSuccessForUserStatus()
	{
		// "#,0" formats with thousands separators and no decimals, so 12345 becomes 12,345.
		LabelCrystalNum.text = masterDataManager.Instance.UserStatus.playerInfo.crystal.ToString("#,0");
	}

	protected override void OnReload()
	{
		LabelCrystalNum.text = masterDataManager.Instance.UserStatus.playerInfo.crystal.ToString("#,0");
		base.OnReload();
	}

	/// <summary>
	/// ガチャ演出 結果 終了演出移行
	/// </summary>
	private void EndAnim()
	{

	}

	/// <summary>
	/// フルムーンガチャからの呼出を記録
	/// </summary>
	public void BootAsFullMoonGachaResult()
	{
		// Takes effect only if called before Init reads the flag, since Init checks it at its
		// start.
		this.isBootFullMoon = true;
	}

	/// <summary>
	/// ガチャ演出結果 銀の泉へ
	/// </summary>
	public override void OnClick_BackButton()
	{
		// GameObject.Find returns only active objects, so each particle root is switched off only
		// if it is still showing.
		GameObject ParticleBase1 = GameObject.Find("CardShine1");
		if (ParticleBase1)
		{
			ParticleBase1.SetActive(false);
		}
		GameObject ParticleBase2 = GameObject.Find("CardShine2");
		if (ParticleBase2)
		{
			ParticleBase2.SetActive(false);
		}

		// Mid-animation, only this dialog closes through the base back handling and all four
		// barrier layers are hidden. Once the animation has finished, every dialog is removed and
		// the gacha stage is exited instead.
		if(masterDataManager.AnimationGachaData.IsAnimationNow)
		{
			LogHelper.Log("Gacha Update, IsAnimationNow");
			//途中の場合はガチャもどり
			base.OnClick_BackButton();
			RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.InfrontCurrent);
			RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.BehindCurrent);
			RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.BehindCurrent2);
			RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
			LogHelper.Log("===========call back hide");
		}
		else
		{
			LogHelper.Log("Gacha Complete");
			//ガチャ演出が全部終了したの処理

			//ダイアログ全削除
			RsGUIManager.RemoveDialogAll();

			//グローバルステージ退場
			AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.GACHA);
			// currentScreen2 is switched back on only after the dialogs are removed and the stage
			// is exited.
			RsGUIManager.currentScreen2.gameObject.SetActive(true);

			//連続チャ以外はメイン画面に出るのでフェードを呼ぶ
			if (GachaNum == 1)
			{
				RsGUIManager.CameraFadeBlackIn(0.8f);
			}
		}
	}

	/// <summary>
	/// フルムーンガチャトップ
	/// </summary>
	private void OnClick_FullmoonGachaTop()
	{
	}

	/// <summary>
	/// 銀のガチャ
	/// </summary>
	private void OnClick_SilverSpringGacha()
	{
	}

	/// <summary>
	/// 金のガチャ
	/// </summary>
	private void OnClick_GoldSpringGacha()
	{
	}


	#region 単発連続ガチャ

	/// <summary>
	/// 単発抽選ボタンを押したときの処理　コンファームダイアログを出す
	/// </summary>
	private void OnClick_DoRaidSingle()
	{
		// ガチャ終了判定用の変数を把握しておく
		EndAnim();

		LogHelper.Log("OnClick_SingleButton");
		UIDialogMonsterSubjugationGachaConfirm dialog = RsGUIManager.ReqDialog<UIDialogMonsterSubjugationGachaConfirm>("MonsterSubjugation/UIDialogMonsterSubjugationGachaConfirm");
		dialog.GachaType = this.GachaType;
		dialog.multiCount = 1;
	}


	/// <summary>
	/// 10連続抽選を押したときの処理　コンファームダイアログを出す
	/// </summary>
	private void OnClick_DoRaidTen()
	{
		// ガチャ終了判定用の変数を把握しておく
		EndAnim();

		LogHelper.Log("OnClick_SerialButton");
		UIDialogMonsterSubjugationGachaConfirm dialog = RsGUIManager.ReqDialog<UIDialogMonsterSubjugationGachaConfirm>("MonsterSubjugation/UIDialogMonsterSubjugationGachaConfirm");
		dialog.GachaType = this.GachaType;
		// Uses the count set by GachaRaidMultiCalc, so it is 0 if that has not run.
		dialog.multiCount = serialNum;
	}

	#endregion

	/// <summary>
	/// 討伐戦ガチャの計算処理をする
	/// </summary>
	private void GachaRaidMultiCalc()
	{
		// Both prices come from the raid theme entries, and GachaType decides which one applies
		// below.
		int SilverPrice = masterDataManager.Instance.GetGachaThemeData(GachaThemeData.THEME_ID_RAID_SILVER).Price;
		int GoldPrice = masterDataManager.Instance.GetGachaThemeData(GachaThemeData.THEME_ID_RAID_GOLD).Price;

		// ガチャ回数制限に引っかからないように計算する
		uUserItemListData DStone = masterDataManager.Instance.GetUserItem(33);

		// Holdings come from the user item with id 33. When the user has none, 0 is shown and
		// useMax stays 0.
		int useMax = 0;		// 使用可能な最大数を入れる変数

		if (DStone != null)
		{
			labelDStoneHaveNum.text = string.Format("{0:#,0}", DStone.itemLife);
			useMax = DStone.itemLife;
		}
		else
		{
			labelDStoneHaveNum.text = string.Format("{0:#,0} g", 0);
		}

		// As the gacha select dialog counts it: ten draws, or as many from two to nine as the stones cover.
		int useNum = (GachaType == UIDialogMonsterSubjugationGachaSelect.eGachaType.Gold) ? GoldPrice : SilverPrice;
		// Trace with a price of 100: 1,200 stones give 10, 550 give 550 / 100 = 5, and 150 (under
		// two draws) also give 10. A price of 0 makes useMax >= 0 true, so 10 is chosen without
		// dividing.
		serialNum = (useMax >= useNum * 10 || useMax < useNum * 2) ? 10 : useMax / useNum;
		labelSerialNum.text = serialNum + "回";
		// The cost shown is draws times price, for example 5 × 100 = 500.
		labelDStoneUseNumSerial.text = string.Format("{0:#,0}消費", serialNum * useNum);
	}

	/// <summary>
	/// Passed as CallBackGacha to the select dialog, so this result dialog is removed when that
	/// dialog invokes it.
	/// </summary>
	private void RemoveDialog()
	{
		LogHelper.Log("=========remove dialog");
		// ガチャ終了判定用の変数を把握しておく
		EndAnim();

		RsGUIManager.RemoveDialog(this);
	}

	#region ガチャボタン遷移処理

	/// <summary>
	/// シルバーガチャボタンクリック
	/// ガチャ選択ウィンドウを出現させる
	/// </summary>
	private void OnClick_SilverGachaButton()
	{
		// Both gacha buttons open the same select dialog and differ only in the type they set.
		UIDialogMonsterSubjugationGachaSelect dialog = RsGUIManager.ReqDialog<UIDialogMonsterSubjugationGachaSelect>("MonsterSubjugation/UIDialogMonsterSubjugationGachaSelect");
		dialog.GachaType = UIDialogMonsterSubjugationGachaSelect.eGachaType.Silver;
		dialog.CallBackGacha = RemoveDialog;
	}


	/// <summary>
	/// ゴールドガチャボタンクリック
	/// ガチャ選択ウィンドウを出現させる
	/// </summary>
	private void OnClick_GoldGachaButton()
	{
		UIDialogMonsterSubjugationGachaSelect dialog = RsGUIManager.ReqDialog<UIDialogMonsterSubjugationGachaSelect>("MonsterSubjugation/UIDialogMonsterSubjugationGachaSelect");
		dialog.GachaType = UIDialogMonsterSubjugationGachaSelect.eGachaType.Gold;
		dialog.CallBackGacha = RemoveDialog;
	}
	#endregion

	#region ガチャ引き直しボタン



	/// <summary>
	/// クリック：1回引く
	/// Gacha/UIDialogGachaSR10Confirmの処理
	/// </summary>
	public void OnClick_DoSingle()
	{
		//連続ガチャ画面でガチャを初めている場合のみ処理を走らせる
		GameObject ObjGachaRare = GameObject.Find("Gacha/UIScreenGachaRare");
		// A slash in the name makes Find search by hierarchy path, and only active objects are
		// found. If the screen or its component is missing, the click does nothing.
		if (ObjGachaRare != null)
		{
			UIScreenGachaRare GachaRare = ObjGachaRare.GetComponent<UIScreenGachaRare>();
			if (GachaRare != null)
			{
				GachaRare.OnClick_DoSingle();
			}
		}
	}

	/// <summary>
	/// 10回押したボタンが押された時の処理
	/// Gacha/UIDialogGachaSR10Confirmの処理
	/// </summary>
	public void OnClick_DoTen()
	{
		//連続ガチャ画面でガチャを初めている場合のみ処理を走らせる
		GameObject ObjGachaRare = GameObject.Find("Gacha/UIScreenGachaRare");
		if (ObjGachaRare != null)
		{
			UIScreenGachaRare GachaRare = ObjGachaRare.GetComponent<UIScreenGachaRare>();
			if (GachaRare != null)
			{
				GachaRare.OnClick_DoTen();
			}
		}
	}

	#endregion

	/// <summary>
	/// ショップボタン処理
	/// </summary>
	private void OnClick_Shop()
	{
		RsGUIManager.ReqDialog("Others/UIDialogShop", true);
	}

	/// <summary>
	/// 自動分解設定画面を呼び出す
	/// </summary>
	private void OnClick_Auto()
	{
		RsGUIManager.ReqDialog("Others/UIDialogSettingAutoLimitDecompo", true);
	}

	/// <summary>
	/// 一件分解を呼び出す
	/// </summary>
	private void OnClickDecomp()
	{
		// Registered on each auto-divided card part in MultiGachaResult.
		RsGUIManager.ReqDialog("Gacha/UIDialogGachaAutoDecomp", true);
	}
}

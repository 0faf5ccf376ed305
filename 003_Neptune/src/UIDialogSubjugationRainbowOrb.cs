/*
 * Runs the rainbow orb exchange screen. Init fills the comment label and requests exchange info.
 * On success, cbSuccessForOrbExchangeInfo fills the count labels and computes num; on failure the
 * dialog closes through the back button. OnClick_Exchange sends num to the server. On success a
 * coroutine loads one material per reward, fades to black, hides the UI, turns off input and plays
 * the exchange take. cbFinishAnime then turns input back on and shows the get-item animation. Both
 * success handlers ignore their response argument and read the data stored on
 * masterDataManager.Instance instead.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogSubjugationRainbowOrb : UIDialog
{
	protected override IEnumerator Init()
	{
		this.labelComment.text = masterDataManager.Instance.MessageForKey("ORB_LAPIS_COMMENT");
		APIRequestItemOrbExchangeInfo request = new APIRequestItemOrbExchangeInfo();
		yield return APIAgent.Instance.Access<uOrbExchangeInfo>(request, delegate(uOrbExchangeInfo res)
		{
			this.cbSuccessForOrbExchangeInfo();
		}, delegate(APIError e)
		{
			this.OnClick_BackButton();
		}, null, false, false, false, false, -1, -1, 0f, false);
		yield break;
	}

	private void cbSuccessForOrbExchangeInfo()
	{
		// cbSuccessForOrbExchangeCoroutine and cbFinishAnime later fetch this same component with
		// GetComponent.
		UIViewAssetSummary view = base.gameObject.AddComponent<UIViewAssetSummary>();
		// Only the first reward entry is used for the preview, and indexing [0] needs a non-empty
		// list.
		if (masterDataManager.Instance.UserOrbExchangeInfo.rewardList[0] != null)
		{
			view.AssetCategoryId = masterDataManager.Instance.UserOrbExchangeInfo.rewardList[0].assetCategoryId;
			view.AssetValue = masterDataManager.Instance.UserOrbExchangeInfo.rewardList[0].assetValue;
		}
		this.labelExchangeNowNum.text = masterDataManager.Instance.UserOrbExchangeInfo.userStatus.saveCount.ToString();
		this.labelExchangeMaxNum.text = "/" + masterDataManager.Instance.UserOrbExchangeInfo.exchangeData.needAssetNum.ToString();
		// num is the smaller of needAssetNumLast and the number of orbs owned. For example, a last
		// need of 5 with 3 owned gives 3, and 5 with 8 owned gives 5. If no orbs are owned, num is
		// not assigned here and keeps its previous value, which starts at 0.
		if (masterDataManager.Instance.UserOrbExchangeInfo.userStatus.userAssetNum > 0)
		{
			this.num = masterDataManager.Instance.UserOrbExchangeInfo.exchangeData.needAssetNumLast;
			if (masterDataManager.Instance.UserOrbExchangeInfo.exchangeData.needAssetNumLast > masterDataManager.Instance.UserOrbExchangeInfo.userStatus.userAssetNum)
			{
				this.num = masterDataManager.Instance.UserOrbExchangeInfo.userStatus.userAssetNum;
			}
			this.labelExchangeNum.text = "ラピスに虹のオーブを\n" + this.num + "個渡します";
			this.ButtonToggle.booleanValue = false;
		}
		else
		{
			this.labelExchangeNum.text = "虹のオーブを所持していません";
			this.ButtonToggle.booleanValue = true;
		}
	}

	private void OnClick_Exchange()
	{
		APIRequestItemOrbExchange request = new APIRequestItemOrbExchange();
		// Sends the num computed in cbSuccessForOrbExchangeInfo.
		request.saveNum = this.num;
		APIAgent.Instance.Access<uOrbExchange>(request, delegate(uOrbExchange res)
		{
			this.cbSuccessForOrbExchange();
		}, delegate(APIError e)
		{
		}, null, false, false, false, false, -1, -1, 0f, false);
	}

	private void cbSuccessForOrbExchange()
	{
		RsUtil.StartCoroutineSafe(this, this.cbSuccessForOrbExchangeCoroutine());
	}

	private IEnumerator cbSuccessForOrbExchangeCoroutine()
	{
		// saveCount comes from the exchange info stored on masterDataManager.Instance, and num is
		// the amount just sent to the server.
		masterDataManager.AnimationExchangeAUBEData.AlreadyAubeQuantity = masterDataManager.Instance.UserOrbExchangeInfo.userStatus.saveCount;
		masterDataManager.AnimationExchangeAUBEData.SetAubeQuantity = this.num;
		if (masterDataManager.Instance.UserOrbExchange.rewardList != null && masterDataManager.Instance.UserOrbExchange.rewardList.Count > 0)
		{
			UIViewAssetSummary summary = base.gameObject.GetComponent<UIViewAssetSummary>();
			int i = 0;
			// Every reward reuses the one summary component. The loop waits each time until
			// MaterialLoaded is true before copying the material into slot i, so rewards load one
			// after another.
			foreach (uOrbExchangeRewardData reward in masterDataManager.Instance.UserOrbExchange.rewardList)
			{
				summary.AssetCategoryId = reward.assetCategoryId;
				summary.AssetValue = reward.assetValue;
				while (!summary.MaterialLoaded)
				{
					yield return null;
				}
				masterDataManager.AnimationExchangeAUBEData.OutItemMaterials[i] = summary.TextureMaterial;
				masterDataManager.AnimationExchangeAUBEData.IsOutItemNews[i] = false;
				i++;
			}
		}
		else
		{
			LogHelper.Log("===こちら2");
			// With no rewards, the animation gets a null output material.
			masterDataManager.AnimationExchangeAUBEData.OutItemMaterial = null;
		}
		// The UI is hidden and input is turned off only after the 0.8-second fade to black
		// completes; cbFinishAnime turns input back on when the take ends.
		RsGUIManager.CameraFadeBlackOut(0.8f, delegate()
		{
			RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.BehindCurrent);
			RsGUIManager.currentScreen2.gameObject.SetActive(false);
			this.MainPanel.alpha = 0f;
			RsGUIManager.uiCamera.useMouse = false;
			RsGUIManager.uiCamera.useTouch = false;
			AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.EXCHANGE_AUBE, 0);
			AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.EXCHANGE_AUBE, new Action(this.cbFinishAnime));
		}, false);
		yield break;
	}

	private void cbFinishAnime()
	{
		RsGUIManager.uiCamera.useMouse = true;
		RsGUIManager.uiCamera.useTouch = true;
		// The summary is reset to the first reward so its name and textures feed the get-item
		// animation. With no rewards, the same animation plays with empty text, no material, no
		// sound and no particles.
		if (masterDataManager.Instance.UserOrbExchange.rewardList != null && masterDataManager.Instance.UserOrbExchange.rewardList.Count > 0)
		{
			UIViewAssetSummary assetSummary = base.gameObject.GetComponent<UIViewAssetSummary>();
			assetSummary.AssetCategoryId = masterDataManager.Instance.UserOrbExchange.rewardList[0].assetCategoryId;
			assetSummary.AssetValue = masterDataManager.Instance.UserOrbExchange.rewardList[0].assetValue;
			UIAnimationGetItem cont = RsGUIManager.CreateUI<UIAnimationGetItem>("Animation/UIAnimationGetItemRecipe", this.AnimPanel, true);
			cont.TMPro_TopText.text = assetSummary.AssetName + "獲得!";
			cont.TextureMaterial = assetSummary.TextureMaterial;
			cont.Texture = assetSummary.TextureImage;
			cont.AnimType = UIAnimationGetItem.eAnimType.AUBE;
			cont.StartAnimation();
		}
		else
		{
			UIAnimationGetItem cont2 = RsGUIManager.CreateUI<UIAnimationGetItem>("Animation/UIAnimationGetItemRecipe", this.AnimPanel, true);
			cont2.TMPro_TopText.text = string.Empty;
			cont2.Label_CenterText.text = string.Empty;
			cont2.Label_UnderText.text = string.Empty;
			cont2.TextureMaterial = null;
			cont2.PlaySound = false;
			cont2.PlayParticle = false;
			cont2.AnimType = UIAnimationGetItem.eAnimType.AUBE;
			cont2.StartAnimation();
		}
	}

	[SerializeField]
	private UILabel labelExchangeNowNum;

	[SerializeField]
	private UILabel labelExchangeMaxNum;

	[SerializeField]
	private UILabel labelExchangeNum;

	[SerializeField]
	private UITexture OrbImage;

	[SerializeField]
	private UICompositeToggle ButtonToggle;

	[SerializeField]
	private GameObject AnimPanel;

	/// <summary>
	/// The orb count sent with the exchange request; it is set only when the player owns orbs.
	/// </summary>
	private int num;

	[SerializeField]
	private UIPanel MainPanel;

	[SerializeField]
	private UILabel labelComment;
}

using System.Collections;
using UnityEngine;
#if RS_DEBUG
using RsDebug;
#endif

public class UIScreenSubjugationRareRaidTop : UIScreen
{
	[SerializeField]
	private UILabel labelNum;
	[SerializeField]
	private UILabel labelComment;
	[SerializeField]
	private UITexture BG;
	private bool isAPIFinish;

	protected override IEnumerator Init()
	{
		yield return RsSingleton<RsAssetManager>.Instance.LoadMainBackgroundAsync("MonsterSubjugation",
		                                                                          (x) => BG.mainTexture = x);

		labelComment.text = masterDataManager.Instance.MessageForKey("RAID_INFO_LAPIS_COMMENT");

		RsGUIManager.HideFace(true);

		isAPIFinish = false;
		ApiAccess();
		while (!isAPIFinish)
		{
			yield return null;
		}
	}

	protected override void OnReload()
	{
		RsUtil.StartCoroutineSafe(this, OnReloadAPI());
	}

	private IEnumerator OnReloadAPI()
	{
		isAPIFinish = false;
		ApiAccess();
		while (!isAPIFinish)
		{
			yield return null;
		}

		base.OnReload();
	}

	private void ApiAccess()
	{
		APIRequestItemList request = new APIRequestItemList();
		APIAgent.Instance.AccessFlavor<uUserItemList>(request, (res) =>
			{
				CbSuccess(res);
			} 
			, delegate(APIError e)
			{
				OnClick_BackButton();
			}
		);
	}

	private void CbSuccess(uUserItemList res)
	{
		isAPIFinish = true;
		var itemData = masterDataManager.Instance.GetUserItem(30);
		if (itemData != null && itemData.itemLife > 0)
		{
			labelNum.text = itemData.itemLife.ToString();
		}
		else
		{
			labelNum.text = "0";
		}
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void OnClick_RainbowOrbSetButton()
	{
		RsGUIManager.ReqDialog("MonsterSubjugation/UIDialogSubjugationRainbowOrb");
	}

	private void OnClick_RareRaidInfoButton()
	{
		RsGUIManager.ReqDialog("MonsterSubjugation/UIDialogSubjugationRareRaidInfoTop");
	}

	private void OnClick_RainbowOrbHelpButton()
	{
		UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=5&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}

	private void OnClick_HelpButton()
	{
		UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=5&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}
}

/*
 * A dialog that shows the results of one past rare raid boss event. Init waits until RaidbossId is
 * set, then sends a ranking request for openHistoryData's event through APIAgent. The success
 * callback fills the boss image, attribute and type toggles, name, period, kill counts, league and
 * three rankings from master data and the response, and then the canvas animates in.
 * openHistoryData must be assigned no later than RaidbossId, since Init reads it right after the
 * wait ends. The back button waits for the canvas fade-out before the base dialog handles the
 * close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogRaidBossBattleHistory : UIDialog
{
	[SerializeField]
	private Shader grayShader;

	[SerializeField]
	private UITexture TextureRaid;

	[SerializeField]
	public UILabel EnemyNameLabel;

	[SerializeField]
	public UILabel EnemyNameDetail;

	[SerializeField]
	public UILabel EnemyDetail;

	[SerializeField]
	public UICompositeToggle toggleBossAttribute;

	[SerializeField]
	public UICompositeToggle toggleBossType;

	[SerializeField]
	public UILabel labelBossWeakAttribute;

	[SerializeField]
	public UILabel labelBossWeakType;

	[SerializeField]
	public UICompositeToggle toggleBossWeakAttribute;

	[SerializeField]
	public UICompositeToggle toggleBossWeakType;

	[SerializeField]
	private UILabel labelAllKill;

	[SerializeField]
	private UILabel labelSelfKill;

	[SerializeField]
	private UILabel labelSupportKill;

	/// <summary>
	/// Init waits while this is 0, and it keys the boss image load, whereas master data is looked
	/// up by openHistoryData.raidbossId.
	/// </summary>
	public int RaidbossId;

	private bool isAccessEnd;

	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UIScrollView scrollViewReward;

	[SerializeField]
	private UITable tableRewardList;

	[SerializeField]
	private UICompositeToggle toggleRaidTexture;

	[SerializeField]
	public UILabel LabelEventOpenAndCloseTime;

	public APIResponseRaidbossOpenHistoryData openHistoryData;

	[SerializeField]
	private UILabel labelLeagueName;

	[SerializeField]
	private UILabel labelDamageRanking;

	[SerializeField]
	private UILabel labelPointRanking;

	[SerializeField]
	private UILabel labelGuildDamageRanking;

	/// <summary>
	/// This fixed text stays on screen unless the success callback replaces it.
	/// </summary>
	private string eventOpenAndCloseTime = "未開催";

	public string EventOpenAndCloseTime
	{
		get
		{
			return eventOpenAndCloseTime;
		}
		set
		{
			// The value is kept even when no label is assigned; the label is updated only if one
			// is present.
			eventOpenAndCloseTime = value;
			if (LabelEventOpenAndCloseTime != null)
			{
				LabelEventOpenAndCloseTime.text = eventOpenAndCloseTime;
			}
		}
	}

	protected override IEnumerator Init()
	{
		// Polls once per frame and never times out if the value stays 0.
		while (RaidbossId == 0)
		{
			yield return null;
		}
		APIRequestRaidbossOpenHistoryRanking request = new APIRequestRaidbossOpenHistoryRanking();
		request.eventId = openHistoryData.rareRaidbossEventId;
		// The error callback is empty, so on failure the labels keep their scene defaults and
		// CanvasIn still runs afterwards.
		yield return APIAgent.Instance.Access(request, delegate(APIResponseRaidbossOpenHistoryRanking res)
		{
			cbSuccessForRaidbossProgress(res);
		}, delegate
		{
			cbErrorForRaidbossProgress();
		}, null, false, false, false, false, -1, -1, 0f, false);
		canvas.CanvasIn();
		yield return null;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	private void cbSuccessForRaidbossProgress(APIResponseRaidbossOpenHistoryRanking ResData)
	{
		isAccessEnd = true;
		RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(openHistoryData.raidbossId);
		if (TextureRaid != null)
		{
			// The texture arrives asynchronously and may be assigned after the rest of this method
			// has filled the labels.
			RsSingleton<RsAssetManager>.Instance.LoadRaidbossImageIconAsync(RaidbossId, delegate(Texture2D x)
			{
				TextureRaid.mainTexture = x;
			});
		}
		// The bool cast on a Unity object is false when the reference is unassigned or destroyed.
		if ((bool)toggleBossAttribute)
		{
			toggleBossAttribute.SetBitMaskValue(raidbossData.RaidbossAttribute);
		}
		if ((bool)toggleBossType)
		{
			int bossTypeIndex = 0;
			// Maps WeakType to a toggle index: 1→0, 2→1, 3→2, 4→3. Any other value keeps 0.
			switch (raidbossData.WeakType)
			{
			case 1:
				bossTypeIndex = 0;
				break;
			case 2:
				bossTypeIndex = 1;
				break;
			case 3:
				bossTypeIndex = 2;
				break;
			case 4:
				bossTypeIndex = 3;
				break;
			}
			toggleBossType.SetIndexValue(bossTypeIndex);
		}
		if (EnemyNameLabel != null)
		{
			EnemyNameLabel.text = raidbossData.RaidbossName;
		}
		if (EnemyNameDetail != null)
		{
			EnemyNameDetail.text = raidbossData.RaidbossDetail;
		}
		// DateTime.Parse uses the current culture and throws FormatException if a time string
		// cannot be parsed.
		System.DateTime openTime = System.DateTime.Parse(openHistoryData.openTime);
		System.DateTime closeTime = System.DateTime.Parse(openHistoryData.closeTime);
		EventOpenAndCloseTime = UISupporter.GetDateString(openTime) + " 〜 " + UISupporter.GetDateString(closeTime);
		if ((bool)labelAllKill)
		{
			// "#,0" adds group separators and drops decimals, so 12345 becomes "12,345" in an
			// invariant-style culture.
			labelAllKill.text = ResData.progressData.totalWinCount.ToString("#,0");
		}
		if ((bool)labelSelfKill)
		{
			labelSelfKill.text = ResData.progressData.winCount.ToString("#,0");
		}
		if ((bool)labelSupportKill)
		{
			labelSupportKill.text = ResData.progressData.helpWinCount.ToString("#,0");
		}
		if ((bool)labelLeagueName)
		{
			// A leagueId of 0 gets fixed text; any other id is looked up in master data and a
			// suffix is appended to the league name.
			if (ResData.leagueId == 0)
			{
				labelLeagueName.text = "未参加";
			}
			else
			{
				RareRaidbossLeagueData raidbossLeagueDataLeagueId = masterDataManager.Instance.GetRaidbossLeagueDataLeagueId(ResData.leagueId);
				labelLeagueName.text = raidbossLeagueDataLeagueId.RareRaidbossLeagueName + "所属";
			}
		}
		if ((bool)labelPointRanking)
		{
			// Any rank of -1 or lower shows fixed text; otherwise score 1500 and rank 3 give
			// "1,500Pt / [ffd800]3[-]" followed by the suffix, and the bracket tags colour only
			// the rank.
			if (ResData.pointRanking.rank <= -1)
			{
				labelPointRanking.text = "圏外";
			}
			else
			{
				labelPointRanking.text = ResData.pointRanking.score.ToString("#,0") + "Pt / [ffd800]" + ResData.pointRanking.rank.ToString("#,0") + "[-]位";
			}
		}
		if ((bool)labelDamageRanking)
		{
			if (ResData.damageRanking.rank <= -1)
			{
				labelDamageRanking.text = "圏外";
			}
			else
			{
				// Same scheme as the point ranking, using the damage suffix after the score.
				labelDamageRanking.text = ResData.damageRanking.score.ToString("#,0") + "ダメージ / [ffd800]" + ResData.damageRanking.rank.ToString("#,0") + "[-]位";
			}
		}
		if ((bool)labelGuildDamageRanking)
		{
			if (ResData.teamRanking.rank <= -1)
			{
				labelGuildDamageRanking.text = "圏外";
			}
			else
			{
				labelGuildDamageRanking.text = ResData.teamRanking.score.ToString("#,0") + "ダメージ / [ffd800]" + ResData.teamRanking.rank.ToString("#,0") + "[-]位";
			}
		}
	}

	private void cbErrorForRaidbossProgress()
	{
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	private IEnumerator FadeOut()
	{
		// The close is deferred until the fade finishes and one more frame has passed.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
		yield return null;
		base.OnClick_BackButton();
	}

	private void OnClick_RareRaidRanking()
	{
		// Opens a web view dialog that shows only an OK button and uses the blue background
		// close-button parts.
		UIDialogWebView.ShowDialog("ランキング", "information/InformationEventView", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	private void OnClick_OP()
	{
	}

	private void OnClick_ED()
	{
	}

	private void OnClick_Reward()
	{
		UIDialogWebView.ShowDialog("報酬", "simpleView/Index?page=RaidbossSubjugationReward&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	private void OnClick_Weak()
	{
		// Requests the weak-point image dialog by its resource path.
		RsGUIManager.ReqDialog<UIDialogRaidWeakPointImage>("QuestUI/UIDialogRaidWeakPointImage", true, null, null);
	}
}

/*
 * Builds a reward list for one raid boss from master data and plays the canvas in and out around
 * it. Init keeps the reward rows whose RaidbossId matches the public RaidbossId field, with
 * HitType Subjugation and CountType Match, and adds one UIPartsSubdueReward row per reward under
 * Grid_RewardList in ascending Count order. It then lays out the grid and calls CanvasIn. OnShown
 * fades the canvas in. The back button fades it out before the base dialog's back handling runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIDialogQuestWantedRaidReward : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UICompositeToggle Toggle_Title;

	[SerializeField]
	private UICompositeToggle Toggle_BeltSize;

	[SerializeField]
	private UICompositeToggle Toggle_RewardCount;

	[SerializeField]
	private List<GameObject> Dic_Position_1;

	[SerializeField]
	private List<GameObject> Dic_Position_2;

	[SerializeField]
	private List<GameObject> Dic_Position_3;

	[SerializeField]
	private List<GameObject> Dic_Position_4;

	[SerializeField]
	private List<GameObject> Dic_Position_5;

	[SerializeField]
	private UIGrid rewardGrid;

	[SerializeField]
	private UISprite spriteRewardBg;

	[SerializeField]
	[Header("新UI")]
	private UIGrid Grid_RewardList;

	public List<RaidbossRewardData> RewardData;

	public int RaidbossId;

	protected override IEnumerator Init()
	{
		RewardData = new List<RaidbossRewardData>();
		// The empty list made above is replaced here. RaidbossId must be set before Init runs,
		// because the filter reads it.
		RewardData = masterDataManager.Instance.MasterRaidbossRewardList.FindAll((RaidbossRewardData x) => x.RaidbossId == RaidbossId && x.HitType == RaidbossRewardData.eHitType.Subjugation && x.CountType == RaidbossRewardData.eCountType.Match);
		List<RaidbossRewardData> _list = RewardData;
		// Rows are created in ascending Count order, so counts 10, 3, 5 give rows in the order 3,
		// 5, 10.
		IOrderedEnumerable<RaidbossRewardData> _sortedList = _list.OrderBy((RaidbossRewardData x) => x.Count);
		int _listNum = 0;
		foreach (RaidbossRewardData _elm in _sortedList)
		{
			int rewardId = _elm.RaidbossRewardId;
			ExtendRewardData reward = UISupporter.GetRaidbossReward(rewardId);
			UIPartsSubdueReward ui = RsGUIManager.CreateUI<UIPartsSubdueReward>("SubdueMission/UIPartsSubdueReward", Grid_RewardList);
			ui.Boot(reward, _elm.Count);
			_listNum++;
		}
		// Waits one frame after the rows are created, then repositions the grid if it is assigned.
		yield return null;
		if (Grid_RewardList != null)
		{
			Grid_RewardList.Reposition();
		}
		canvas.CanvasIn();
		yield return null;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, StartEndAnim());
	}

	private IEnumerator StartEndAnim()
	{
		// The fade-out coroutine is awaited in full, so the base back-button handling runs only
		// after the canvas has faded.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
		base.OnClick_BackButton();
	}
}

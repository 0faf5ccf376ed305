/*
 * Shows a guild league promotion or demotion for the grade in ToGrade, driven by GradeUp. Callers
 * set the non-serialized fields before Init runs. Init switches the title, effect and comment
 * toggles, writes the member counts and looks up four rewards for the grade. OnShown then plays
 * only the up or the down animation, and its coroutine waits until that animation's callback
 * fires.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ギルドリーグ 昇格 降格 UI
/// </summary>
public class UIDialogGuildGradeUpDown : UIDialog
{
	[SerializeField][HeaderAttribute("UpOrDown")]	// 昇格 or 降格
	private UICompositeToggle Toggle_UpDownTitle = null;
	[SerializeField] 
	private UICompositeToggle Toggle_UpDownEffect = null;
	[SerializeField] 
	private UICompositeToggle Toggle_UpDownComment = null;

	[SerializeField][HeaderAttribute("Grade")]	// ランク
	private UICompositeToggle Toggle_GradeTitle = null;
	[SerializeField] 
	private UICompositeToggle Toggle_GradeEffect = null;

	[SerializeField][HeaderAttribute("Members")]	// 所属メンバー
	private UICompositeToggle Toggle_Label_MemberCnt = null;
	[SerializeField] 
	private UILabel Label_MemberCnt = null;
	[SerializeField] 
	private UILabel Label_MemberCntMax = null;

	[SerializeField][HeaderAttribute("Rewards")]	// 報酬
	private UILabel Label_RewardJoin = null;
	[SerializeField] 
	private UILabel Label_RewardWin = null;
	[SerializeField]
	private UILabel Label_RewardWin2 = null;
	[SerializeField]
	private UILabel Label_RewardWin3 = null;

	[SerializeField] 
	private AnimationTransformController animUp = null;
	[SerializeField] 
	private AnimationTransformController animDown = null;

	/// <summary>
	/// GradeUp, ToGrade, MemberCnt and MemberCntMax must be set before Init, which reads each of
	/// them once.
	/// </summary>
	[System.NonSerialized]
	public bool GradeUp = true;

	[System.NonSerialized]
	public int ToGrade = 0;

	[System.NonSerialized]
	public int MemberCnt = 0;

	[System.NonSerialized]
	public int MemberCntMax = 0;

	protected override IEnumerator Init()
	{
		Toggle_UpDownTitle.booleanValue = GradeUp;
		Toggle_UpDownEffect.booleanValue = GradeUp;
		Toggle_UpDownComment.booleanValue = GradeUp;

		// Grades are 1-based and toggle indices are 0-based, so grade 3 selects index 2.
		Toggle_GradeTitle.indexValue = ToGrade - 1;
		// エフェクトはランククラスがない
		if (GradeUp)
		{
			// The grade effect is shown only on promotion.
			Toggle_GradeEffect.gameObject.SetActive(true);
			Toggle_GradeEffect.indexValue = ToGrade - 1;
		}
		else
		{
			Toggle_GradeEffect.gameObject.SetActive(false);
		}

		// The member count toggle follows GradeUp, and both counts are written as plain numbers.
		Toggle_Label_MemberCnt.booleanValue = GradeUp;
		Label_MemberCnt.text = MemberCnt.ToString();
		Label_MemberCntMax.text = MemberCntMax.ToString();

		// Label_Reward
		var _rewardsForGrade = masterDataManager.Instance.GetGuildbattleRewardListForGrade(ToGrade);
		
		// 本勝ち報酬
		GuildbattleRewardData _rewardWin = _rewardsForGrade.Find(x => (x.rewardType == GuildbattleRewardData.eRewardType.BattleResult && x.rewardValue == 1));

		// ２回連勝報酬
		GuildbattleRewardData _rewardWin2 = _rewardsForGrade.Find(x => (x.rewardType == GuildbattleRewardData.eRewardType.WinsCounts && x.rewardValue == 2));

		// ３回連勝報酬
		GuildbattleRewardData _rewardWin3 = _rewardsForGrade.Find(x => (x.rewardType == GuildbattleRewardData.eRewardType.WinsCounts && x.rewardValue == 3));

		// 参加報酬
		GuildbattleRewardData _rewardJoin = _rewardsForGrade.Find(x => (x.rewardType == GuildbattleRewardData.eRewardType.BattleResult && x.rewardValue == 2));

		// 本勝ち報酬
		if (_rewardWin == null)
		{
			// Each reward is the first entry that matches its type and value: BattleResult 1 for a
			// win, BattleResult 2 for joining, and WinsCounts 2 or 3 for win streaks. Find returns
			// null when nothing matches, and that case is shown with the none text.
			Label_RewardWin.text = "なし";
		}
		else
		{
			Label_RewardWin.text = AssetSupport.GetAssetNameAndNum(_rewardWin.assetCategoryId, _rewardWin.assetValue, _rewardWin.assetNum);
		}

		if (_rewardJoin == null)
		{
			Label_RewardJoin.text = "なし";
		}
		else
		{
			Label_RewardJoin.text = AssetSupport.GetAssetNameAndNum(_rewardJoin.assetCategoryId, _rewardJoin.assetValue, _rewardJoin.assetNum);
		}

		if (_rewardWin2 == null)
		{
			Label_RewardWin2.text = "なし";
		}
		else
		{
			Label_RewardWin2.text = AssetSupport.GetAssetNameAndNum(_rewardWin2.assetCategoryId, _rewardWin2.assetValue, _rewardWin2.assetNum);
		}
		if (_rewardWin3 == null)
		{
			Label_RewardWin3.text = "なし";
		}
		else
		{
			Label_RewardWin3.text = AssetSupport.GetAssetNameAndNum(_rewardWin3.assetCategoryId, _rewardWin3.assetValue, _rewardWin3.assetNum);
		}

		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, Animation());
	}

	IEnumerator Animation()
	{
		// The chosen animation's Callback clears this flag. The loop below yields one frame at a
		// time until then, so the coroutine keeps waiting if the callback never runs.
		bool _animation = true;

		if (GradeUp)
		{
			// Only one of the two animations stays active.
			animDown.gameObject.SetActive(false);
			animUp.Callback = () =>
			{
				_animation = false;
			};
			animUp.AnimationSequence();
		}
		else
		{
			animUp.gameObject.SetActive(false);
			animDown.Callback = () =>
			{
				_animation = false;
			};
			animDown.AnimationSequence();
		}

		while (_animation == true)
		{
			yield return null;
		}
	}
}

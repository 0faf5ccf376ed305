using System.Collections;

/// <summary>
/// The play bonuses won with a draw.
/// </summary>
public abstract partial class UIScreenGachaBase
{
	/// <summary>
	/// プレイボーナス: each bonus of the last draw (collected by SetPlayBonus) is shown in a reward
	/// dialog, one after another, each waited for until it is closed; the list is then emptied so
	/// no bonus shows twice. Nothing shows on a screen without play bonuses.
	/// </summary>
	protected IEnumerator ShowPlayBonus()
	{
		if (existPlayBonus == false || playBonusExtendRewardIds.Count == 0)
		{
			yield break;
		}
		foreach (int extendRewardId in playBonusExtendRewardIds)
		{
			ExtendRewardData reward = masterDataManager.Instance.MasterExtendRewardGachaList.Find(x => x.ExtendRewardId == extendRewardId);
			if (reward == null)
			{
				reward = masterDataManager.Instance.MasterExtendRewardList.Find(x => x.ExtendRewardId == extendRewardId);
			}
			if (reward == null)
			{
				continue;
			}
			bool wait = true;
			UIDialogCommonReward dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward", true, (int x) => { wait = false; });
			if (dialog == null)
			{
				continue;
			}
			dialog.ViewType = UIDialogCommonReward.VIEW_TYPE.Default;
			dialog.SetAssetValues(reward.AssetCategoryId, reward.AssetValue, reward.AssetNum);
			while (wait)
			{
				yield return null;
			}
		}
		playBonusExtendRewardIds.Clear();
	}
}

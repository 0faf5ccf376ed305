/*
 * Shows one raid reward at a time and steps through a shared reward list. The caller fills
 * getType, RewardData, index and RewardList, then calls ApplyParam. Each back press advances index
 * and, while rewards remain, opens a new instance of this dialog for the next reward and removes
 * the current one. After the last reward, the dialog closes normally.
 */
using UnityEngine;

public class UIDialogRaidGetReward : UIDialog
{
	public enum eGetType
	{
		Subjugation,
		CompleteSubjugation
	}

	[SerializeField]
	private UISprite spriteReward;

	[SerializeField]
	private UISprite spriteCompleteReward;

	[SerializeField]
	private UITexture textureItem;

	[SerializeField]
	private UILabel labelItemName;

	[SerializeField]
	private UILabel labelItemNum;

	/// <summary>
	/// Selects which of the two banner sprites ApplyParam shows.
	/// </summary>
	public eGetType getType;

	public uRaidbossAttackRewardData RewardData;

	public int index;

	public System.Collections.Generic.List<uRaidbossAttackRewardData> RewardList;

	/// <summary>
	/// Needs RewardData to be set whenever any of the three item widgets exists. The texture
	/// arrives through a callback, so it may show up after this method returns.
	/// </summary>
	public void ApplyParam()
	{
		if (getType == eGetType.Subjugation)
		{
			if (spriteReward != null)
			{
				((Component)spriteReward).gameObject.SetActive(true);
			}
			if (spriteCompleteReward != null)
			{
				((Component)spriteCompleteReward).gameObject.SetActive(false);
			}
		}
		else if (getType == eGetType.CompleteSubjugation)
		{
			if (spriteReward != null)
			{
				((Component)spriteReward).gameObject.SetActive(false);
			}
			if (spriteCompleteReward != null)
			{
				((Component)spriteCompleteReward).gameObject.SetActive(true);
			}
		}
		if (textureItem != null)
		{
			RewardData.GetRewardTexture(textureItem, delegate(Texture2D x)
			{
				textureItem.mainTexture = x;
			});
		}
		if (labelItemName != null)
		{
			labelItemName.text = RewardData.GetRewardName();
		}
		if (labelItemNum != null)
		{
			labelItemNum.text = RewardData.AssetNum.ToString();
		}
	}

	public override void OnClick_BackButton()
	{
		// For example, with three rewards, index 0 opens a dialog for index 1 and then one for
		// index 2. At index 2, the next press makes index 3, which is not below 3, so the base
		// close runs.
		index++;
		if (index < RewardList.Count)
		{
			UIDialogRaidGetReward.eGetType obtainMethod;
			// The complete banner is chosen only when the next reward counts by Match, the player
			// owns the battle, there is no rare raid data, and the boss's level equals its maximum
			// level. Every other case uses Subjugation.
			if (RewardList[index].countType == RaidbossRewardData.eCountType.Match && masterDataManager.Instance.UserRaidbossAttack.battleResult.isOwner && masterDataManager.Instance.UserRaidbossAttack.rareRaidData == null && masterDataManager.Instance.GetRaidbossData(masterDataManager.Instance.UserRaidbossAttack.battleResult.userRaidbossData.raidbossId).RaidbossMaxLevel == masterDataManager.Instance.UserRaidbossAttack.battleResult.userRaidbossData.raidbossLevel)
			{
				obtainMethod = UIDialogRaidGetReward.eGetType.CompleteSubjugation;
			}
			else
			{
				obtainMethod = UIDialogRaidGetReward.eGetType.Subjugation;
			}
			UIDialogRaidGetReward rewardDialog = RsGUIManager.ReqDialog<UIDialogRaidGetReward>("QuestUI/UIDialogRaidGetReward");
			rewardDialog.index = index;
			rewardDialog.RewardList = RewardList;
			rewardDialog.getType = obtainMethod;
			rewardDialog.RewardData = RewardList[index];
			rewardDialog.ApplyParam();
			// The new dialog is fully filled before this one is removed.
			RsGUIManager.RemoveDialog(this);
		}
		else
		{
			base.OnClick_BackButton();
		}
	}
}

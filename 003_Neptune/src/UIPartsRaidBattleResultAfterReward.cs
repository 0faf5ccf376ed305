/*
 * Fills the post-battle reward panel from RewardData and loads the reward's icon. With GuyFlg set,
 * the message is a single yellow line and the note always says the reward went to the present box.
 * Otherwise a title chosen by reward type is followed by a line with the name and quantity, and
 * the note depends on prizeReceiveFlg.
 */
using UnityEngine;
using System;

/// <summary>
/// バトルリザルト後の報酬獲得演出部品
/// </summary>
public class UIPartsRaidBattleResultAfterReward : UIPartsObjectSkelton
{
	[SerializeField]
	private UITexture					textureItem						= null;

	[SerializeField]
	private UILabel						labelRewardMessage				= null;

	[SerializeField]
	private UILabel						labelNoteMessage				= null;

	public RaidbossData					RaidData;

	public uRaidbossAttackRewardData	RewardData;

	public bool							GuyFlg;
	public bool							LastKillFlg;

	public void SetParam()
	{
		if (labelRewardMessage)
		{
			if (GuyFlg)
			{
				// [ffff00] and [-] are NGUI color tags that show the reward name in yellow.
				// labelNoteMessage is written without its own null check, so it must be assigned
				// whenever labelRewardMessage is.
				labelRewardMessage.text = "[ffff00]【" + RewardData.GetRewardName() + "】[-]を獲得！";
				labelNoteMessage.text = "※プレゼントボックスへ送られました";
			}
			else
			{
				switch (RewardData.raidbossRewardTypeId)
				{
					case RaidbossRewardData.REWARD_TYPE.SUBJUGATION:
						// isSpark 1 picks the spark variant of the defeat title; any other value
						// picks the plain one.
						if (RewardData.isSpark != 1)
						{
							labelRewardMessage.text = masterDataManager.Instance.MessageForKey("RAID_REWARD_TITLE_SUBJUGATION");
						}
						else
						{
							labelRewardMessage.text = masterDataManager.Instance.MessageForKey("RAID_REWARD_TITLE_SUBJUGATION_SPARK");
						}
						break;

					case RaidbossRewardData.REWARD_TYPE.SUBJUGATION_NUM:
						// The message template takes RewardData.count as its only argument.
						labelRewardMessage.text = String.Format(masterDataManager.Instance.MessageForKey("RAID_REWARD_TITLE_SUBJUGATION_NUM"), RewardData.count);
						break;

					case RaidbossRewardData.REWARD_TYPE.CHAIN:
						labelRewardMessage.text = String.Format(masterDataManager.Instance.MessageForKey("RAID_REWARD_TITLE_CHAIN"), RewardData.count);
						break;

					case RaidbossRewardData.REWARD_TYPE.DROP:
						labelRewardMessage.text = masterDataManager.Instance.MessageForKey("RAID_REWARD_TITLE_DROP");
						break;

					case RaidbossRewardData.REWARD_TYPE.FINISH:
						labelRewardMessage.text = masterDataManager.Instance.MessageForKey("RAID_REWARD_TITLE_FINISH");
						break;

					default:
						//attackからの報酬はスパークからのものか判断して報酬メッセージを決定する
						if (RewardData.isSpark != 1)
						{
							labelRewardMessage.text = masterDataManager.Instance.MessageForKey("RAID_REWARD_TITLE_SUBJUGATION");
						}
						else
						{
							labelRewardMessage.text = masterDataManager.Instance.MessageForKey("RAID_REWARD_TITLE_SUBJUGATION_SPARK");
						}
						break;
				}

				// Adds a line break only when the chosen title is non-empty, so an empty message
				// text does not leave a blank first line. For example, with a CHAIN title and
				// AssetNum 3, the text is the title, a newline, then "[ffff00]Name×3[-]を獲得！".
				if (!RsUtil.IsNullOrEmpty(labelRewardMessage.text))
				{
					labelRewardMessage.text += "\n";
				}
				labelRewardMessage.text += "[ffff00]" + RewardData.GetRewardName() + "×" + string.Format("{0}", RewardData.AssetNum) + "[-]を獲得！";

				if (RewardData.prizeReceiveFlg == false)
				{
					labelNoteMessage.text = "※直接付与されました";
				}
				else
				{
					labelNoteMessage.text = "※プレゼントボックスへ送られました";
				}
			}
		}

		if (textureItem)
		{
			// The icon is set from the callback, so it may appear after SetParam returns.
			RewardData.GetRewardTexture(textureItem, (tex) =>
			{
				textureItem.mainTexture = tex;
			});
		}
	}
}

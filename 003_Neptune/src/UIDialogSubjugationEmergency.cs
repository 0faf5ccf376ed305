/*
 * Plays the talk sequence that follows an emergency raid event, then shows its rewards one after
 * another. Init builds the talk file name from the current event id, registers text macros, reads
 * the subjugation reward count from the raid boss reward list into
 * masterDataManager.eventWork.SubjugationCount, and waits for the raid boss icon to load. After
 * that, each step starts from the completion callback of the step before, in this order: talk
 * EVT_01, the orb reward dialog, EVT_02 with the seven-orb part, EVT_03, the point ranking reward,
 * the damage ranking reward, EVT_04, and finally GotoNext. SubjugationCount is written during Init
 * and read again when the reward dialog's text is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogSubjugationEmergency : UIDialog
{
	protected override IEnumerator Init()
	{
		int event_id = masterDataManager.eventWork.EventId;
		// The "D3" format pads the id to three digits, so event 7 gives
		// "RaidOp/evt_talk_raid_op_007".
		string file_name = "RaidOp/evt_talk_raid_op_" + event_id.ToString("D3");
		RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, file_name);
		RsSingleton<TalkManager>.Instance.AddTalkCharaEx(this.m_NaviChara, "LAPIS");
		RsSingleton<TalkManager>.Instance.AddMacro("LEAGUE_NAME", "αⅡリーグ");
		RareRaidbossData event_data = masterDataManager.Instance.GetRareRaidbossDataEventId(event_id);
		List<RaidbossRewardData> reward_data_list = masterDataManager.Instance.GetRaidbossRewardListGroupRaidbossId(event_data.RaidbossId);
		// Takes the first reward row whose hit type is Subjugation, whose category is ITEM and
		// whose asset value is 30, and stores its Count. If no row matches, SubjugationCount keeps
		// whatever value eventWork already held, and that value is what the macro and the dialog
		// text show.
		foreach (RaidbossRewardData data in reward_data_list)
		{
			if (data.HitType == RaidbossRewardData.eHitType.Subjugation)
			{
				if (data.AssetCategoryId == masterDataManager.eAssetCategory.ITEM)
				{
					if (data.AssetValue == 30)
					{
						masterDataManager.eventWork.SubjugationCount = data.Count;
						break;
					}
				}
			}
		}
		// This is registered after the loop, so the macro carries the count the loop found.
		RsSingleton<TalkManager>.Instance.AddMacro("SUBJUGATION_NUM", masterDataManager.eventWork.SubjugationCount.ToString());
		RaidbossData raidboss_data = masterDataManager.Instance.GetRaidbossData(event_data.RaidbossId);
		RsSingleton<TalkManager>.Instance.AddMacro("RAIDBOSS_NAME", raidboss_data.RaidbossName);
		// The callback only clears the flag and does not use the texture. The coroutine yields one
		// frame at a time until the flag clears, so the talk cannot start before the icon load has
		// finished.
		bool loading = true;
		RsSingleton<RsAssetManager>.Instance.LoadRaidbossImageIconAsync(event_data.RaidbossId, delegate(Texture2D x)
		{
			loading = false;
		});
		while (loading)
		{
			yield return null;
		}
		// When the talk begins, the screen fades in from white over 0.5 seconds; the completion
		// callback of that fade does nothing.
		RsSingleton<TalkManager>.Instance.SetBeginCallback(delegate
		{
			RsGUIManager.CameraFadeWhiteIn(0.5f, delegate()
			{
			}, false);
		});
		// The steps are nested as completion callbacks, so each one starts only after the previous
		// talk or dialog has finished.
		RsSingleton<TalkManager>.Instance.StartTalk("EVT_01", delegate(int x)
		{
			UIDialogSubjugationRewardRainbowOrb dialog = RsGUIManager.ReqDialog<UIDialogSubjugationRewardRainbowOrb>("MonsterSubjugation/UIDialogSubjugationRewardRainbowOrb", false, delegate(int d)
			{
				// The reward dialog has closed at this point. m_RewardDrawToOffObj is hidden while
				// the seven-orb part shows during EVT_02, then the part is hidden and the object
				// is shown again before EVT_03.
				this.m_RewardDrawToOffObj.SetActive(false);
				this.m_SevenRainbowOrb = RsGUIManager.CreateUI<UIPartsSubjugationNoteSevenRainbowOrb>("UIPartsSubjugationNoteSevenRainbowOrb", base.gameObject, true);
				this.m_SevenRainbowOrb.Initialize();
				RsSingleton<TalkManager>.Instance.StartTalk("EVT_02", delegate(int x2)
				{
					this.m_SevenRainbowOrb.gameObject.SetActive(false);
					this.m_RewardDrawToOffObj.SetActive(true);
					RsSingleton<TalkManager>.Instance.StartTalk("EVT_03", delegate(int x3)
					{
						this.OpenPointRanking(delegate()
						{
							this.OpenDamageRanking(delegate
							{
								RsSingleton<TalkManager>.Instance.StartTalk("EVT_04", delegate(int x4)
								{
									this.GotoNext();
								}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
							});
						});
					}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
				}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
			}, null);
			// The item id is the same asset value, 30, that the reward loop matched.
			dialog.ItemId = 30;
			string subjugationNumText = masterDataManager.eventWork.SubjugationCount.ToString();
			dialog.TitleText = "次元獣討伐報酬";
			dialog.RewardText1 = subjugationNumText + "体討伐で";
			dialog.RewardText2 = "虹のオーブ獲得!";
			dialog.DiscriptionTitleText = "虹のオーブとは";
			dialog.DiscriptionBodyText = "自発の次元獣" + subjugationNumText + "体討伐すると獲得\nできる虹の宝珠";
		}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
	}

	public void GotoNext()
	{
		base.OnClick_BackButton();
	}

	/// <summary>
	/// Looks up the rank reward for the current event at difficulty 1, passing 1 as the last
	/// argument. If no row is found, Callback runs at once so the chain still reaches the next
	/// step. A card reward opens the card detail dialog; any other category opens the orb reward
	/// dialog filled with the item's title and description. In both cases Callback runs when that
	/// dialog closes.
	/// </summary>
	private void OpenPointRanking(Action Callback)
	{
		int eventId = masterDataManager.eventWork.EventId;
		int difficulty = 1;
		RareRaidbossRaidPointRankRewardData data = masterDataManager.Instance.GetRareRaidbossRaidPointRankRewardData(eventId, difficulty, 1);
		if (data != null)
		{
			if (data.AssetCategoryId == masterDataManager.eAssetCategory.CARD)
			{
				UIDialogCardDetail dialog = RsGUIManager.ReqDialog<UIDialogCardDetail>("UIDialogCardDetail", false, delegate(int d)
				{
					if (Callback != null)
					{
						Callback();
					}
				}, null);
				dialog.IsNoUseAnim = false;
				dialog.IsUseBg = false;
				dialog.IsUseIcons = false;
				// IsAutoBoot is false, so the dialog is started by the explicit Boot call below.
				dialog.IsAutoBoot = false;
				dialog.IsAutoBootOut = true;
				dialog.CardId = data.AssetValue;
				dialog.Boot(masterDataManager.ProcessType.RaidOpCardDetailStatus);
			}
			else
			{
				UIDialogSubjugationRewardRainbowOrb dialog2 = RsGUIManager.ReqDialog<UIDialogSubjugationRewardRainbowOrb>("MonsterSubjugation/UIDialogSubjugationRewardRainbowOrb", false, delegate(int d)
				{
					if (Callback != null)
					{
						Callback();
					}
				}, null);
				// RewardText1 and RewardText2 are left empty here, so the reward dialog hides its
				// label window.
				ItemData itemdata = masterDataManager.Instance.GetItemData(data.AssetValue);
				dialog2.TitleText = "ポイントランキング上位報酬";
				dialog2.ItemId = data.AssetValue;
				dialog2.DiscriptionTitleText = itemdata.ItemTitle;
				dialog2.DiscriptionBodyText = itemdata.ItemDescription;
			}
		}
		else if (Callback != null)
		{
			Callback();
		}
	}

	/// <summary>
	/// Follows the same flow as OpenPointRanking, but uses the first-attack rank reward table and
	/// the damage ranking title.
	/// </summary>
	private void OpenDamageRanking(Action Callback)
	{
		int eventId = masterDataManager.eventWork.EventId;
		int difficulty = 1;
		RareRaidbossFirstAttackRankRewardData data = masterDataManager.Instance.GetRareRaidbossFirstAttackRankRewardData(eventId, difficulty, 1);
		if (data != null)
		{
			if (data.AssetCategoryId == masterDataManager.eAssetCategory.CARD)
			{
				UIDialogCardDetail dialog = RsGUIManager.ReqDialog<UIDialogCardDetail>("UIDialogCardDetail", false, delegate(int d)
				{
					if (Callback != null)
					{
						Callback();
					}
				}, null);
				dialog.IsNoUseAnim = false;
				dialog.IsUseBg = false;
				dialog.IsUseIcons = false;
				dialog.IsAutoBoot = false;
				dialog.IsAutoBootOut = true;
				dialog.CardId = data.AssetValue;
				dialog.Boot(masterDataManager.ProcessType.RaidOpCardDetailStatus);
			}
			else
			{
				UIDialogSubjugationRewardRainbowOrb dialog2 = RsGUIManager.ReqDialog<UIDialogSubjugationRewardRainbowOrb>("MonsterSubjugation/UIDialogSubjugationRewardRainbowOrb", false, delegate(int d)
				{
					if (Callback != null)
					{
						Callback();
					}
				}, null);
				ItemData itemdata = masterDataManager.Instance.GetItemData(data.AssetValue);
				dialog2.TitleText = "ダメージランキング上位報酬";
				dialog2.ItemId = data.AssetValue;
				dialog2.DiscriptionTitleText = itemdata.ItemTitle;
				dialog2.DiscriptionBodyText = itemdata.ItemDescription;
			}
		}
		else if (Callback != null)
		{
			Callback();
		}
	}

	[SerializeField]
	private UIPartsTalkCharaEx m_NaviChara;

	[SerializeField]
	private GameObject m_RewardDrawToOffObj;

	/// <summary>
	/// Created in the EVT_02 step; it is null until the first reward dialog closes.
	/// </summary>
	private UIPartsSubjugationNoteSevenRainbowOrb m_SevenRainbowOrb;
}

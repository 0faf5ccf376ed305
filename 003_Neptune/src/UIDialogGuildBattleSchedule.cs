/*
 * Shows the guild battle week. Init requests the rule info, fills seven day rows with dates, rule
 * names and on/off states, and moves a marker to the current day. Tapping a day's detail button
 * builds a title and message from that day's rule flags and stores them in m_dialogTitle and
 * m_dialogMessage. It then fades this canvas out and opens a message dialog, and closing that
 * dialog runs co_ReturnMain to bring the canvas back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGuildBattleSchedule : UIDialog
{
	// 共通
	[SerializeField] private UILabel labelMainSchedule;

	[SerializeField] private List<UILabel> labelDateList;

	[SerializeField] private List<UILabel> labelModeList;

	[SerializeField] private List<UICompositeToggle> cToggleOnOff;

	[SerializeField] private UICompositeToggle cToggleIsTobatsu;

	[SerializeField] private UISprite spriteNoah;

	private string platinaMsg;
	[SerializeField] private UICanvasWidgetBase canvas;

	private string m_dialogTitle;
	private string m_dialogMessage;

	// Base
	protected override System.Collections.IEnumerator Init()
	{

		APIRequestGuildBattleRuleInfo request = new APIRequestGuildBattleRuleInfo();
		// The success callback reads UserGuildbattleRuleInfo from masterDataManager rather than
		// from res. On error the dialog closes, and in either case CanvasIn runs after the request
		// has completed.
		yield return APIAgent.Instance.Access<uGuildbattleRuleInfo>( request, (res) =>
		{
			DateTime startday = DateTime.Parse(masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.startTime);
			DateTime lastday = DateTime.Parse(masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.endTime);
			labelMainSchedule.text = string.Format("{0}/{1}(月)〜{2}/{3}(日)", startday.Month, startday.Day, lastday.Month, lastday.Day);
			List<uRuleListData> list = masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.ruleList;


			// Exactly seven rows are filled, so labelDateList, labelModeList and cToggleOnOff each
			// need at least seven entries. ruleList may be shorter, and days past its end show
			// "-".
			for (int i = 0; i <= 6; i++)
			{

				labelModeList [i].GetComponent<UICompositeToggle> ().booleanValue = false;
				// nowWeek is 1-based: with nowWeek 3, only row index 2 is highlighted.
				if(masterDataManager.Instance.UserGuildbattleRuleInfo.nowWeek - 1 == i)
				{
					labelModeList [i].GetComponent<UICompositeToggle> ().booleanValue = true;
				}

				// Row dates count forward from startTime, so row 0 is the start day and row 6 is
				// six days later.
				DateTime weekday = DateTime.Parse(masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.startTime).AddDays(i);

				string rulename = string.Empty;
				if (list.Count > i)
				{
					uRuleListData ruledata = list[i];
					rulename = ruledata.str;
				}
				else
				{
					rulename = "-";
				}

				
				labelDateList [i].text = string.Format ("{0}/{1}", weekday.Month, weekday.Day);
				labelModeList [i].text =  string.Format ("{0}",rulename);
				

				// Today and later days are on, and earlier days are off. With nowWeek 3, rows 0
				// and 1 are off and rows 2 to 6 are on.
				if(masterDataManager.Instance.UserGuildbattleRuleInfo.nowWeek - 1 <= i)
				{
					cToggleOnOff [i].booleanValue = true;
				}
				else
				{
					cToggleOnOff [i].booleanValue = false;
				}
			}

			// Moves the marker 68 units down for each day past the first; with nowWeek 3 it shifts
			// by -136.
			RsUtil.AddLocalPosY(spriteNoah.gameObject.transform, (masterDataManager.Instance.UserGuildbattleRuleInfo.nowWeek - 1) * -68);

		}, 
		(error) =>
		{
			OnClick_BackButton();
		}
		);

		canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown(){
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
		base.OnShown();
	}

	private System.Collections.IEnumerator co_ReturnMain()
	{
		canvas.CanvasIn();

		// Waits one frame after CanvasIn before starting the fade-in.
		yield return null;

		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	private void OnClick_Detail(UIButtonTween _v)
	{
		LogHelper.Log("dev_log @@@@@ _v.commandValue : " + _v.commandValue);

		// If any step of the rule data is null or the list is empty, the tap is logged and ends
		// without opening anything.
		if( masterDataManager.Instance.UserGuildbattleRuleInfo == null )
		{
			LogHelper.Log("dev_log @@@@@ UserGuildbattleRuleInfo : NULL");
			return;
		}
		if( masterDataManager.Instance.UserGuildbattleRuleInfo.schedule == null )
		{
			LogHelper.Log("dev_log @@@@@ UserGuildbattleRuleInfo.schedule : NULL");
			return;
		}
		if( masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.ruleList == null )
		{
			LogHelper.Log("dev_log @@@@@ UserGuildbattleRuleInfo.schedule.ruleList : NULL");
			return;
		}

		LogHelper.Log("dev_log @@@@@ UserGuildbattleRuleInfo.schedule.ruleList.Count : " + masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.ruleList.Count);

		if (masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.ruleList.Count == 0)
		{
			LogHelper.Log("dev_log @@@@@ UserGuildbattleRuleInfo.schedule.ruleList.Count : 0");
			return;
		}

		// Button command values start at 11 for the first day, so 11 maps to ruleList[0]; a value
		// past the list's end shows no detail.
		if (_v.commandValue - 11 >= masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.ruleList.Count)
		{
			LogHelper.Log("dev_log @@@@@ commandValue past ruleList end : " + _v.commandValue);
			return;
		}
		uRuleListData data = masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.ruleList[_v.commandValue - 11];

		string detailTitle = string.Empty;
		string detailMessage = string.Empty;
		uGuildbattleRuleInfo.eScheduleFlg flg = (uGuildbattleRuleInfo.eScheduleFlg)data.type;

		// A NORMAL rule is matched by equality and shows only its own message. Any other value is
		// tested flag by flag in a fixed order (FORGROUND, HIGHTENSHION, RANKING, ACTION,
		// PLATINA2), and each set flag appends its text.
		if ( flg == uGuildbattleRuleInfo.eScheduleFlg.GUILDBATLE_RULE_NORMAL ) 
		{
			SimpleMessageData message = masterDataManager.Instance.GetSimpleMessageForKey("GUILDBATLE_RULE_NORMAL");
			// The first piece gets no separator; later titles are joined with "・" and later
			// messages with a blank line. For example, RANKING plus ACTION gives the RANKING
			// title, "・", then the ACTION title.
			detailTitle += detailTitle == string.Empty ? message.MessageTitle : "・" + message.MessageTitle;
			detailMessage += detailMessage == string.Empty ? message.Message : "\n\n" + message.Message;

		}else
		{
			if ( RsUtil.HasFlag(flg, uGuildbattleRuleInfo.eScheduleFlg.GUILDBATLE_RULE_FORGROUND) ) 
			{
				SimpleMessageData message = masterDataManager.Instance.GetSimpleMessageForKey("GUILDBATLE_RULE_FORGROUND");
				detailTitle += detailTitle == string.Empty ? message.MessageTitle : "・" + message.MessageTitle;
				detailMessage += detailMessage == string.Empty ? message.Message : "\n\n" + message.Message;

			}
			if ( RsUtil.HasFlag(flg, uGuildbattleRuleInfo.eScheduleFlg.GUILDBATLE_RULE_HIGHTENSHION) ) 
			{
				SimpleMessageData message = masterDataManager.Instance.GetSimpleMessageForKey("GUILDBATLE_RULE_HIGHTENSHION");
				detailTitle += detailTitle == string.Empty ? message.MessageTitle : "・" + message.MessageTitle;
				detailMessage += detailMessage == string.Empty ? message.Message : "\n\n" + message.Message;

			}				
			if ( RsUtil.HasFlag(flg, uGuildbattleRuleInfo.eScheduleFlg.GUILDBATLE_RULE_RANKING) ) 
			{
				SimpleMessageData message = masterDataManager.Instance.GetSimpleMessageForKey("GUILDBATLE_RULE_RANKING");
				detailTitle += detailTitle == string.Empty ? message.MessageTitle : "・" + message.MessageTitle;
				detailMessage += detailMessage == string.Empty ? message.Message : "\n\n" + message.Message;

			}
			if ( RsUtil.HasFlag(flg, uGuildbattleRuleInfo.eScheduleFlg.GUILDBATLE_RULE_ACTION) ) 
			{
				SimpleMessageData message = masterDataManager.Instance.GetSimpleMessageForKey("GUILDBATLE_RULE_ACTION");
				detailTitle += detailTitle == string.Empty ? message.MessageTitle : "・" + message.MessageTitle;
				detailMessage += detailMessage == string.Empty ? message.Message : "\n\n" + message.Message;

			}
			if ( RsUtil.HasFlag(flg, uGuildbattleRuleInfo.eScheduleFlg.GUILDBATLE_RULE_PLATINA2) ) 
			{
				SimpleMessageData message = masterDataManager.Instance.GetSimpleMessageForKey("GUILDBATLE_RULE_PLATINA2");
				detailTitle += detailTitle == string.Empty ? message.MessageTitle : "・" + message.MessageTitle;
				detailMessage += detailMessage == string.Empty ? message.Message : "\n\n" + message.Message;

			}
		}

		m_dialogTitle = detailTitle;
		m_dialogMessage = detailMessage;

		RsUtil.StartCoroutineSafe(this, co_FadeToDetail());
	}

	/// <summary>
	/// The fade runs to completion and the canvas is hidden before the message dialog opens, so
	/// only the message is visible.
	/// </summary>
	private System.Collections.IEnumerator co_FadeToDetail()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));

		canvas.CanvasOut();

		UIDialogMsg.ShowDialog(m_dialogTitle, m_dialogMessage, UIDialog.CommandType.OK, (arg) =>
			{
				RsUtil.StartCoroutineSafe(this, co_ReturnMain());

			});
	}
}

/*
 * Shows the guild battle countdown on the my page screen. SetValue runs once in Start and again
 * each time the timer finishes. It hides the whole object when there is no entry info or battle
 * data, and shows a centered not-entered message when the user has no team or has not entered.
 * Otherwise it counts down to the battle end, the battle start or the scheduled start, depending
 * on the entry sequence.
 */
using System;
using UnityEngine;

public class UIPartsMypageGVGCountDown : MonoBehaviour
{
	[SerializeField]
	private UIPartsCountDownTimer	CDTimer_RemainTime;

	[SerializeField]	private UILabel	Label_Message;

	[SerializeField]	private UILabel	Label_Message_TextCenter;

	private void	Start()
	{
		SetValue();
	}
	public void SetValue()
	{
		uGuildbattleEntryInfo	info = masterDataManager.Instance.UserGuildbattleEntryInfo;
		if( info == null )
		{
			this.gameObject.SetActive(false);
			return;
		}
		
		uGuildbattleData	battle = info.guildbattleData;
		if( battle == null )
		{
			this.gameObject.SetActive(false);
			return;
		}

		// Reactivates the object, since an earlier call may have hidden it.
		this.gameObject.SetActive(true);

		// A missing team is checked before the sequence, so it shows the not-entered message
		// regardless of the sequence.
		if( masterDataManager.Instance.UserTeamInfo == null ||
			masterDataManager.Instance.UserTeamInfo.teamData == null )
		{
			Label_Message_TextCenter.gameObject.SetActive( true );
			Label_Message_TextCenter.text = "ギルドバトル未エントリー";
			Label_Message.gameObject.SetActive( false );
			CDTimer_RemainTime.gameObject.SetActive( false );
			return;
		}

		if( info.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.NO_ENTRY )
		{
			Label_Message_TextCenter.gameObject.SetActive( true );
			Label_Message_TextCenter.text = "ギルドバトル未エントリー";
			Label_Message.gameObject.SetActive( false );
			CDTimer_RemainTime.gameObject.SetActive( false );
			return;
		}

		if( info.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS )
		{
			Label_Message.text = "ギルドバトル終了まで";

			CDTimer_RemainTime.SetEndTime( battle.BattleEndTime );

			// When the countdown ends, SetValue runs again and reads fresh entry info, so the
			// display moves on to the next phase's target time.
			CDTimer_RemainTime.CountdownFinishCallback = 
				new System.Action(SetValue);
		}
		else
		if( info.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING )
		{
			Label_Message.text = "ギルドバトル開戦まで";

			CDTimer_RemainTime.SetEndTime( battle.BattleStartTime );
			
			CDTimer_RemainTime.CountdownFinishCallback = 
				new System.Action(SetValue);
		}
		else
		{
			// Any sequence other than NO_ENTRY, IN_PROCESS or AFTER_MATHING counts down to the
			// scheduled start time from the entry info, not to the battle data.
			Label_Message.text = "ギルドバトル開戦まで";

			
			CDTimer_RemainTime.SetEndTime( info.ScheduledBattleStartTime );
			
			CDTimer_RemainTime.CountdownFinishCallback = 
				new System.Action(SetValue);
		}

		
	}

	

}

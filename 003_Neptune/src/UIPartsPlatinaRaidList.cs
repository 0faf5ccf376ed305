/*
 * Shows one platinum raid boss entry in a list: its name, its reward slots and, while the user has
 * that raid active, a chain count and a ticking remaining-time readout. Assigning
 * UserPlatinaRaidData looks up the master data, and that setter redraws the entry through
 * SetParam. Update counts the timer down in whole seconds. When it reaches zero, Update clears the
 * user data and redraws the entry greyed out, with the battle button disabled.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIパーツ
/// プラチナレイド一覧
/// </summary>
public class UIPartsPlatinaRaidList : UIPartsObjectSkelton
{
	/// <summary>
	/// Signature of mCallBack, which OnClick_BattleButton invokes before choosing between opening
	/// the raid screen and showing the expiry dialog.
	/// </summary>
	public delegate void BattleClick( );

	[SerializeField] private UITexture Texture_RaidImage;
	[SerializeField] private UILabel Label_RaidName;
	[SerializeField] private UISprite Sprite_BG;
	[SerializeField] private GameObject Object_EscapeTime;
	[SerializeField] private UILabel Label_EscapeTime;
	[SerializeField] private UILabel Label_AdventTime1;
	[SerializeField] private UILabel Label_AdventTime2;
	[SerializeField] private UILabel Label_AdventTime3;
	[SerializeField] private UILabel Label_AdventTime4;
	[SerializeField] private List<UIPartsPlatinaRaidListReward> PartsRewardList;
	[SerializeField] private GameObject Object_Chain;
	[SerializeField] private UILabel Label_ChainNum;

	/// <summary>
	/// Whole seconds of Time.time at the last countdown step; Update measures elapsed time against
	/// it.
	/// </summary>
	private int startTime;
	/// <summary>
	/// Seconds remaining; it drives the label and decides which branch the battle button takes.
	/// </summary>
	private int escapeTime;

	[SerializeField] private UISprite Sprite_BattleButton;

	public uUserPlatinaRaidData UserPlatinaRaidData
	{
		get
		{
			return userPlatinaRaidData;
		}
		set
		{
			userPlatinaRaidData = value;
			// A null value skips the lookup, so nothing is redrawn here; callers that clear it
			// call SetParam themselves.
			if( userPlatinaRaidData == null )
			{
				return;
			}
			MasterPlatinaRaidData = masterDataManager.Instance.GetPlatinaRaidbossData( userPlatinaRaidData.platinaRaidbossId );
		}
	}
	public PlatinaRaidbossData MasterPlatinaRaidData
	{
		get
		{
			return masterPlatinaRaidData;
		}
		set
		{
			masterPlatinaRaidData = value;
			SetParam();
		}
	}
	private void SetParam()
	{
		Label_RaidName.text = MasterPlatinaRaidData.RaidData.RaidbossName;
		List<PlatinaRaidbossRewardData> rewardList = masterDataManager.Instance.GetPlatinaRaidbossRewardListGroupRaidbossId( MasterPlatinaRaidData.PlatinaRaidbossId );
		// Fills slots up to the smaller of the two counts; spare slots keep whatever reward they
		// last showed.
		for( int i = 0; i < rewardList.Count; i++ )
		{
			if( PartsRewardList.Count <= i )
			{
				break;
			}
			PartsRewardList[i].RewardData = rewardList[i];
		}

		// No active user raid: silver panel, grey button with its collider off, and a dimmed boss
		// image.
		if( UserPlatinaRaidData == null )
		{
			Sprite_BG.spriteName = "Raid01_Panel_Silver";
			Sprite_BattleButton.spriteName = "CommonUI01_Btn_Gray";
			Object_Chain.SetActive( false );
			Object_EscapeTime.SetActive( false );
			Texture_RaidImage.color = new Color( 0.5f, 0.5f, 0.5f );
			Sprite_BattleButton.gameObject.GetComponent<Collider>().enabled = false;
		}
		else
		{
			Sprite_BG.spriteName = "Raid01_Panel_Gold";
			Sprite_BattleButton.spriteName = "CommonUI01_Btn_Red";
			Object_Chain.SetActive( true );
			Object_EscapeTime.SetActive( true );
			Texture_RaidImage.color = new Color( 1.0f, 1.0f, 1.0f );
			Sprite_BattleButton.gameObject.GetComponent<Collider>().enabled = true;
			Label_ChainNum.text = UserPlatinaRaidData.chainNum.ToString();
			startTime = (int)Time.time;
			escapeTime = UserPlatinaRaidData.reminderTimeEnd;
			// Example: 3725 seconds gives 01:02:05; hours are not wrapped, so 90000 gives
			// 25:00:00.
			Label_EscapeTime.text =
				string.Format( "{0:D2}", escapeTime / 3600 ) +
				":" +
				string.Format( "{0:D2}", ( escapeTime / 60 ) % 60 ) +
				":" +
				string.Format( "{0:D2}", escapeTime % 60 );
		}
	}

	private void Update()
	{
		if( UserPlatinaRaidData != null )
		{
			// A countdown that starts at zero never ticks here, so the entry stays gold until the
			// button is pressed.
			if( escapeTime > 0 )
			{
				if( startTime < (int)Time.time )
				{
					// Subtracts the whole seconds elapsed. For example, with startTime 10 and
					// Time.time 12.4, two seconds come off.
					escapeTime += startTime -  (int)Time.time;
					startTime = (int)Time.time;
					if( escapeTime <= 0 )
					{
						escapeTime = 0;
					}
					if( escapeTime <= 0 )
					{
						// The setter returns early on null, so SetParam is called explicitly to
						// switch to the greyed layout.
						UserPlatinaRaidData = null;
						SetParam();
					}
					else
					{
						Label_EscapeTime.text =
							string.Format( "{0:D2}", escapeTime / 3600 ) +
							":" +
							string.Format( "{0:D2}", ( escapeTime / 60 ) % 60 ) +
							":" +
							string.Format( "{0:D2}", escapeTime % 60 );
					}
				}
			}
		}
	}
	
	public void OnClick_BattleButton()
	{
		LogHelper.Log( "OnClick_ConfirmButton" );
		mCallBack();
		// At zero, a message dialog appears instead, and closing it clears the data and greys the
		// entry.
		if( escapeTime > 0 )
		{
			RsGUIManager.ReqScreen<UIScreenPlatinaRaidTop>( "Quest/UIScreenPlatinaRaidTop", true, false, false, ( uiScreen ) => { uiScreen.UserPlatinaRaidData = UserPlatinaRaidData; } );
		}
		else
		{
			UIDialogMsg.ShowDialog( string.Empty, "討伐時間が過ぎました", UIDialog.CommandType.OK, ( x ) => { UserPlatinaRaidData = null; SetParam(); } );
		}
	}

	public BattleClick mCallBack;

	private uUserPlatinaRaidData userPlatinaRaidData;
	private PlatinaRaidbossData masterPlatinaRaidData;
}

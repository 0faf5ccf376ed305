/*
 * Fills one row of a guild member ranking from a uTeamMemberList record. Assigning GuildMemberData
 * with a value that differs by != runs ApplyParam. ApplyParam loads the avatar texture and writes
 * the name, the total attack, the login time, the position toggles and the rank badge. PowerRank
 * and CanChangePosition are only read inside ApplyParam, so they must be set before
 * GuildMemberData. Changing them later does not redraw the row.
 */
using UnityEngine;
using System;

///----------------------------------------------------------------------------
/// <summary>
/// GVGメンバー戦力順位アイテム（インゲーム用）
/// </summary>
///----------------------------------------------------------------------------
public class UIViewGuildMemberRankItemSummary : MonoBehaviour
{
	[SerializeField]
	protected UITexture			textureUserIcon;
	[SerializeField]
	protected UILabel			labelUserName;
	[SerializeField]
	protected UILabel			labelBattlePower;
	[SerializeField]
	private GameObject m_objBeforeRank;
	[SerializeField]
	private GameObject m_objAfterRank;

	/// <summary>
	/// These values match uTeamMemberList.battlePosition. ApplyParam compares against BEFORE (1)
	/// and treats every other value as not before.
	/// </summary>
	private enum Position{
		BEFORE = 1,
		AFTER  = 2
	}
	[SerializeField]
	private GameObject m_objPositionWanted;
	[SerializeField]
	private GameObject m_objPositionDecided;
	[SerializeField]
	private UILabel labelLoginTime;


	private uTeamMemberList		_GuildMemberData;
	public uTeamMemberList GuildMemberData
	{
		get { return _GuildMemberData; }
		set {
			// Assigning the same record again skips the redraw, so edits to PowerRank made after
			// that assignment never reach the view.
			if (_GuildMemberData != value) {
				_GuildMemberData = value;
				ApplyParam();
			}
		}
	}

	private int				_powerRank;
	public int PowerRank
	{
		get { return _powerRank; }
		set { _powerRank = value; }
	}


	private bool			_canChangePosition;
	public bool CanChangePosition
	{
		get { return _canChangePosition; }
		set { _canChangePosition = value; }
	}

	/// <summary>
	/// Indexed directly by rank: ranks 1 to 3 pick the medal sprites and rank 0 picks the "-"
	/// entry.
	/// </summary>
	private string[] randImgArray = new string[]{"-","CommonUI01_Icon_No1","CommonUI01_Icon_No2","CommonUI01_Icon_No3"};
	
	///----------------------------------------------------------------------------
	/// <summary>
	/// ビュー更新
	/// </summary>
	///----------------------------------------------------------------------------
	private void ApplyParam()
	{
		LogHelper.Log("UIViewGuildMemberRankItemSummary ApplyParam");
		if (textureUserIcon) {
			// An avatar id of 12 gives "Images/Avater/Avater_12". If that resource is missing,
			// Resources.Load returns null and the texture is cleared.
			string userTexturePath = "Images/Avater/Avater_"+GuildMemberData.userEquipJob.jobAvatarId;

			Texture2D textureUserIconLoad = Resources.Load (userTexturePath, typeof (Texture2D)) as Texture2D;

			textureUserIcon.mainTexture =textureUserIconLoad;
		}

		if (labelUserName) {

			labelUserName.text = GuildMemberData.userData.nickname;
		}
		
		if (labelBattlePower) {
			// The "#,0" format adds group separators, so 1234567 becomes "1,234,567" in a
			// comma-grouping culture.
			labelBattlePower.text = String.Format ("{0:#,0}", GuildMemberData.totalAttack);
		}

		// Both toggles always get the same state: battlePosition 1 turns them on, and any other
		// value turns them off.
		if(GuildMemberData.battlePosition == (int)Position.BEFORE){
			m_objPositionDecided.GetComponent<UICompactToggle>().Active(true, true);
			m_objPositionWanted.GetComponent<UICompactToggle>().Active(true, true);
		}else{
			m_objPositionDecided.GetComponent<UICompactToggle>().Deactive(true, true);
			m_objPositionWanted.GetComponent<UICompactToggle>().Deactive(true, true);
		}

		// Exactly one of the two position objects stays visible: the wanted one when the position
		// can be changed, the decided one otherwise.
		if (CanChangePosition) {
			m_objPositionWanted.SetActive (true);
			m_objPositionDecided.SetActive (false);
		} else {
			m_objPositionWanted.SetActive (false);
			m_objPositionDecided.SetActive (true);
		}


		// Rank 2 shows the "CommonUI01_Icon_No2" sprite, while rank 7 hides the sprite and shows
		// the text "7位".
		if(_powerRank <= 3)
		{
			m_objBeforeRank.SetActive(true);
			m_objAfterRank.SetActive(false);
			m_objBeforeRank.GetComponent<UISprite>().spriteName = randImgArray[_powerRank];
		}
		else
		{
			m_objBeforeRank.SetActive(false);
			m_objAfterRank.SetActive(true);
			m_objAfterRank.GetComponent<UILabel>().text = _powerRank + "位";
		}

		if (labelLoginTime) {
			labelLoginTime.text = GuildMemberData.userData.loginTime;
		}
	}
}

/*
 * Shows one row of a rare raid ranking dialog. SetRankingNo records the rank and turns on exactly
 * one badge object for it. SetLayout fits the ribbon and points widget to the ranking type and
 * stores that type. OnClick_Self uses the stored type and clickId to open either a guild profile
 * or a user profile.
 */
using UnityEngine;

public class UIPartsRareRaidFirstDamageRanking : MonoBehaviour {

	public GameObject m_Obj_RankDetail_1;
	public GameObject m_Obj_RankDetail_2;
	public GameObject m_Obj_RankDetail_3;
	public GameObject m_Obj_RankDetail_etc;
    public GameObject m_Obj_RankDetail_etc_10000;
    public UILabel m_Label_RankEtc;
    public UILabel m_Label_RankEtc_10000;
	public UILabel m_Label_UserName;
	public UILabel m_Label_RankName;
	public UILabel m_Label_WinCnt;
	public UILabel m_Label_Point;
	public UILabel m_Label_Damage;
	public UITexture m_Texture_Avatar;
	public UISprite spriteRibon;
	public UIWidget widgetPt;

	/// <summary>
	/// A team id for guild-damage rankings and a user id for the other types; OnClick_Self passes
	/// it on as the profile target.
	/// </summary>
	public int clickId;
	private int m_Ranking;

	private UIDialogRareRaidFirstDamageRanking.eRankingType typeRank;

	public int ranking {
		get {
			return m_Ranking;
		}
	}
	/// <summary>
	/// All five badges are switched off first, so a reused row ends with only one visible. Ranks 1
	/// to 3 get their own badges, 7 shows the plain label as 7, 25 shows the wide label as 25位, and
	/// 0 or negative values fall to the plain label.
	/// </summary>
	public void SetRankingNo( int no ) {
		m_Ranking = no;
		m_Obj_RankDetail_1.SetActive( false );
		m_Obj_RankDetail_2.SetActive( false );
		m_Obj_RankDetail_3.SetActive( false );
		m_Obj_RankDetail_etc.SetActive( false );
        m_Obj_RankDetail_etc_10000.SetActive(false);
		switch( no ) {
		case 1: 
			m_Obj_RankDetail_1.SetActive( true );
			break;
		case 2:
			m_Obj_RankDetail_2.SetActive( true );
			break;
		case 3:
			m_Obj_RankDetail_3.SetActive( true );
			break;
		default:
            if (no >= 10)
            {
                m_Obj_RankDetail_etc_10000.SetActive(true);
                m_Label_RankEtc_10000.text = no.ToString() + "位";
            }
            else
            {
                m_Obj_RankDetail_etc.SetActive(true);
                m_Label_RankEtc.text = no.ToString();
            }

			break;
		}
	}


	/// <summary>
	/// Damage and guild-damage rankings use a 380-wide ribbon with no points widget, while PT uses
	/// 240 and shows the widget; any other value leaves both unchanged but is still stored.
	/// </summary>
	public void SetLayout( UIDialogRareRaidFirstDamageRanking.eRankingType _type ) {
		typeRank = _type;
		switch( _type ) {
		case UIDialogRareRaidFirstDamageRanking.eRankingType.DAMAGE:
			spriteRibon.width = 380;
			widgetPt.gameObject.SetActive( false );
			break;
		case UIDialogRareRaidFirstDamageRanking.eRankingType.PT:
			spriteRibon.width = 240;
			widgetPt.gameObject.SetActive( true );
			break;
		case UIDialogRareRaidFirstDamageRanking.eRankingType.GUILD_DAMAGE:
			spriteRibon.width = 380;
			widgetPt.gameObject.SetActive( false );
			break;
		}
	}

	/// <summary>
	/// Guild-damage rows open the guild profile with clickId as the team id; every other type opens
	/// the common profile with clickId as the user id.
	/// </summary>
	private void OnClick_Self() {
		LogHelper.Log ("====self");
		if( typeRank == UIDialogRareRaidFirstDamageRanking.eRankingType.GUILD_DAMAGE ) {
			masterDataManager.guildWork.IsVisitLeave = true;
			masterDataManager.guildWork.GuildData.teamId = clickId;
			RsGUIManager.ReqDialog( "Guild/UIDialogGuildProfile", true );
		} else {
			masterDataManager.profileWork.TargetUserId = clickId;
			RsGUIManager.ReqDialog( "Profile/UIDialogCommonProfile", true );
		}
	}
}

/*
 * Fills a guild summary panel of NGUI labels, an icon texture, the guild master's summary parts
 * and per-member attack labels from one team record. Start calls ApplyParam once, and setting
 * GuildId to a new value calls it again. ApplyParam first gathers every value into locals that
 * default to zeros and empty strings. It then writes each value only to the widgets that are
 * assigned, so a prefab may leave any label unset.
 */
using UnityEngine;
using System.Collections.Generic;

using Rendaren;

public class UIViewGeneralGuildSummary : MonoBehaviour
{
	// 画像アイコン
	[SerializeField]
	protected	UITexture	textureIcon;
	// 名前
	[SerializeField]
	protected	UILabel		labelName;
	// コメント
	[SerializeField]
	protected	UILabel		labelComment;
	// 戦績値
	[SerializeField]
	protected	UILabel		labelGP;
	// 1戦目開始時間
	[SerializeField]
	protected	UILabel		labelFirstTime;
	// 2戦目開始時間
	[SerializeField]
	protected	UILabel		labelSecondTime;
	// 上限
	[SerializeField]
	protected	UILabel		labelLimitCount;
	// 現在
	[SerializeField]
	protected	UILabel		labelNowCount;
	// 勝利数
	[SerializeField]
	protected	UILabel		labelWinCount;
	// 敗退数
	[SerializeField]
	protected	UILabel		labelLoseCount;
	// 引き分け数
	[SerializeField]
	protected	UILabel		labelDrawCount;
	// 開始日
	[SerializeField]
	protected	UILabel		labelStartData;
	// 終了日
	[SerializeField]
	protected	UILabel		labelEndData;
	// ロイヤル開催日
	[SerializeField]
	protected	UILabel		labelRoyalTime;
	// ギルドバトル開始予定
	[SerializeField]
	protected	UILabel		labelGuildBattlelTime;
	// ギルドクエスト開始予定
	[SerializeField]
	protected	UILabel		labelGuildQuestTime;

	// アイテムパーツ GuildMasterデータ
	[SerializeField]
	protected UIViewGenaralUserSummary DataGuildMaster;
	[SerializeField]
	protected List<UIViewGenaralUserSummary> DataMemberList;

	/// <summary>
	/// Public field that ApplyParam does not read; the values it shows come from its own locals.
	/// </summary>
	public	uTeamRecruitData	GuildItemData;	// 全体データ

		// Guildリクエストデータ読み取り用
	[SerializeField]
	private int					_guildId = -1;

	/** ユニークID プロパティ. */
	public int GuildId {
		get {
			return _guildId;
		}
		set {
			// Equal assignments are ignored, so setting the same id twice does not redraw the
			// panel.
			if (_guildId != value) {
				_guildId = value;

				// 自動で反映
				ApplyParam();
			}
		}
	}

	protected	virtual void ApplyParam()
	{
		uTeamInfo							teamInfo			= null;
		int									id					= 0;
		int									adminUserId			= 0;
		string								name				= string.Empty;
		int									icon				= 0;
		string								comment				= string.Empty;
		int									gp					= 0;
		int									battleStartTime		= 0;
		int									battleStartTime2	= 0;
		int									limitCount			= 0;
		int									nowCount			= 0;
		int									winCount			= 0;
		int									loseCount			= 0;
		int									drawCount			= 0;
		string								startData			= string.Empty;
		string								endData				= string.Empty;
		string								royalData			= string.Empty;
		string								guildBattleTime		= string.Empty;
		string								guildQuestTime		= string.Empty;
		List<uTeamMemberList>				memberList			= new List<uTeamMemberList>();
		uTeamMemberList						adminUserData		= null;
		Texture2D							texture				= null;

		// The two battle start times read battleHopeEntryList at indices 0 and 1, so that list
		// needs at least two entries here.
		if( teamInfo != null )
		{
			id				= teamInfo.teamData.teamId;
			adminUserId		= teamInfo.teamData.teamAdminId;
			adminUserData	= masterDataManager.Instance.GetUserTeamInfo( adminUserId );
			name			= teamInfo.teamData.teamName;
			icon			= teamInfo.teamData.teamAvatar;
			comment			= teamInfo.teamData.teamComment;
			gp				= teamInfo.teamData.teamPoint;
			battleStartTime	= teamInfo.battleHopeEntryList[0].hopeStartTime;
			battleStartTime2= teamInfo.battleHopeEntryList[1].hopeStartTime;
			// The member limit is a literal 15 rather than a value from teamData, and the
			// current-count label below also appends 15 on its own.
			limitCount		= 15;								// 仕様上15固定
			nowCount		= (int)teamInfo.teamData.memberCount;
			winCount		= (int)teamInfo.teamData.winCount;
			// Losses are derived as battles minus wins: 20 battles with 13 wins give 7. Draws are
			// not subtracted, and drawCount stays 0.
			loseCount		= (int)teamInfo.teamData.battleCount - (int)teamInfo.teamData.winCount;
			memberList		= teamInfo.memberList;

			// An avatar id of 3 builds "Images/Avater/Avater_3", which Resources.Load looks up
			// under a Resources folder.
			string path = "Images/Avater/Avater_" + icon.ToString();
			LogHelper.LogWarning( path );

			texture = Resources.Load( path, typeof(Texture2D) ) as Texture2D;
		}

		// When no texture was loaded, the icon keeps whatever texture it already had.
		if( texture != null )
		{
			textureIcon.mainTexture = texture;
		}

		// UnityEngine.Object converts to false when unassigned or destroyed, so each label is
		// written only if it exists.
		if( labelName )
		{
			labelName.text   = name;
		}

		if( labelComment )
		{
			labelComment.text = comment;
		}

		if( labelGP )
		{
			// "[ffff00]" is an NGUI color tag for yellow, and "{0:#,0}" groups thousands, so 12345
			// shows as yellow "12,345".
			labelGP.text = "[ffff00]" + string.Format( "{0:#,0}", gp );
		}

		if( labelFirstTime )
		{
			labelFirstTime.text = "[ffff00]" + masterDataManager.GetBattleStartTimeIntervalString( battleStartTime );
		}

		if( labelSecondTime )
		{
			labelSecondTime.text = "[ffff00]" + masterDataManager.GetBattleStartTimeIntervalString( battleStartTime2 );
		}

		if( labelLimitCount )
		{
			labelLimitCount.text = limitCount.ToString();
		}

		if( labelNowCount )
		{
			// 12 members show as "[ffff00]12/15".
			labelNowCount.text = "[ffff00]" + nowCount.ToString() + "/" + 15;
		}

		if( labelWinCount )
		{
			// Win, loss and draw counts are combined into one string, e.g. 13, 7 and 0 give
			// "13勝7負0分".
			labelWinCount.text = winCount.ToString() + "勝" + loseCount.ToString() + "負" + drawCount.ToString() + "分";
		}

		if( labelLoseCount )
		{
			labelLoseCount.text = loseCount.ToString();
		}

		if( labelDrawCount )
		{
			labelDrawCount.text = drawCount.ToString();
		}

		if( labelStartData )
		{
			labelStartData.text = startData;
		}

		if( labelEndData )
		{
			labelEndData.text = endData;
		}

		if( labelRoyalTime )
		{
			labelRoyalTime.text = royalData;
		}

		if( labelGuildBattlelTime )
		{
			labelGuildBattlelTime.text = royalData;
		}

		if( labelGuildQuestTime )
		{
			labelGuildQuestTime.text = guildQuestTime;
		}

		if( DataGuildMaster )
		{
			// Each master field is written only when both its target label and its source object
			// test true.
			if( DataGuildMaster.m_Attack && adminUserData	)DataGuildMaster.m_Attack.text	 = string.Format( "{0:#,0}", adminUserData.totalAttack  );
			if( DataGuildMaster.Level && adminUserData		)DataGuildMaster.Level.text		 = (adminUserData.userData.level).ToString();
			if( DataGuildMaster.m_Comment && teamInfo		)DataGuildMaster.m_Comment.text = teamInfo.teamData.teamComment.ToString();
		}

		// Member i's total attack goes to DataMemberList[i], so DataMemberList must hold at least
		// as many entries as memberList.
		if( DataMemberList.Count > 0 && memberList.Count > 0 )
		{
			for( int i = 0; i < memberList.Count; i++ )
			{
				DataMemberList[i].m_Attack.text	= string.Format( "{0:#,0}", memberList[i].totalAttack );
			}
		}
	}

	// Use this for initialization
	protected	virtual	void Start()
	{
		ApplyParam();
	}
	
	// Update is called once per frame
	protected	virtual	void Update()
	{
	}
}

/*
 * Fills one row of a guild member list with a player's icon, rank, name, comment, battle power and
 * role, and picks the layout from a screen type set in the inspector. Assigning GuildMemberData,
 * SolicitationMemberData or JoinMemberData stores the record and calls ApplyParam, which sends
 * control to one Show method per screen type. Each Show method reads only the record its own
 * screen uses and fills only the label and texture references that are assigned. The guild top and
 * member list screens load images at once through Resources.Load, and the other four screens
 * request the avatar icon asynchronously and set it in a callback. Callers can also switch the
 * right-hand status label, the front/back line label and the selection highlight.
 */
using UnityEngine;

public class UIViewGuildMemItemSummary : MonoBehaviour
{
	
	/// <summary>
	/// Values match the int passed to changeDisplayStatus: 0 position, 1 attack, 2 rank, 3 join
	/// time.
	/// </summary>
	private enum DisplayType
	{
		TYPE_POSITION,
		TYPE_ATTACK,
		TYPE_RANK,
		TYPE_JOIN_TIME,
		
	}
	
	/// <summary>
	/// Picks which Show method ApplyParam runs, and so which member record that row reads.
	/// </summary>
	public enum _VIEW_SCREEN_TYPE
	{
		_VIEW_TYPE_GUILD_TOP,
		_VIEW_TYPE_GUILD_MEMBER_LIST,
		_VIEW_TYPE_GUILD_MEMBER_SOLICITATION,
		_VIEW_TYPE_GUILD_MEMBER_JOIN,
		_VIEW_TYPE_GUILD_MEMBER_RANK,
		_VIEW_TYPE_GUILD_OTHERS,

	}
	/// <summary>
	/// Set per prefab in the inspector and never changed here, so one row object always uses the
	/// same layout.
	/// </summary>
	[SerializeField]
	protected UIViewGuildMemItemSummary._VIEW_SCREEN_TYPE m_ViewScreenType = UIViewGuildMemItemSummary._VIEW_SCREEN_TYPE._VIEW_TYPE_GUILD_TOP;	


	[SerializeField]
	protected UITexture		textureUserIcon;				// ユーザーアイコン
	[SerializeField]
	protected UILabel   	labelUserRank;					// ユーザーランク
	[SerializeField]
	protected UILabel		labelUserName;					// ユーザー名
	[SerializeField]
	protected UILabel		labelComment;					// 挨拶コメント
	[SerializeField]
	protected UILabel		labelBattlePower;				// 戦闘力(アタック)
	[SerializeField]
	protected UILabel		labelUserLevel;					// ユーザーLv
	[SerializeField]
	protected UILabel		labelPosition;					// ポジション
	[SerializeField]
	protected UILabel		labelBattlePosition;			// 戦闘位置
	[SerializeField]
	protected UITexture		textureGuildTitleIcon;			// ギルド役職アイコン
	[SerializeField]
	protected UILabel		labelGuildTitle;				// ギルド役職ラベル
	[SerializeField]
	private GameObject 		selection;
	[SerializeField]
	private UILabel			labelRibon;						// 戦闘位置(名前の隣)
	[SerializeField]
	protected UILabel		labelDisplayStatus;				// むかって右に表示するもの.数値を変更することで TYPE_POSITION...役職 TYPE_ATTACK...撃 TYPE_RANK...ランク
	
	
	/// <summary>
	/// Stored only for callers; setting it redraws nothing.
	/// </summary>
	private int  _id = 0;
	
	/// <summary>
	/// Only one of these three records is read for a given screen type: the solicitation screen
	/// reads _solicitationMemberData, the join screen reads _joinMemberData, and every other screen
	/// reads _GuildMemberData.
	/// </summary>
	private uTeamMemberList _GuildMemberData 			= null;
	private uTeamSolicitationMemberData _solicitationMemberData  = null;
	private uJoinRequestMember 			_joinMemberData   = null;
	private string			_comment;
	
	public int MemberId {
		get { return _id; }
		set {
			if (_id != value) {
				_id = value;
			}
		}
	}
	/// <summary>
	/// Unlike the other two setters, this one has no equality check, so assigning the same record
	/// again still redraws the row.
	/// </summary>
	public uTeamMemberList GuildMemberData {
		get { return _GuildMemberData; }
		set {
			
			_GuildMemberData = value;
			
			ApplyParam();
		}
	}
	
	/// <summary>
	/// ApplyParam runs only when the reference changes, and it still dispatches on
	/// m_ViewScreenType, so the row must be on the solicitation screen type for this record to be
	/// shown.
	/// </summary>
	public uTeamSolicitationMemberData SolicitationMemberData {
		get { return _solicitationMemberData; }
		set {
			if (_solicitationMemberData != value) {
				_solicitationMemberData = value;
				
				ApplyParam();
			}
		}
	}
	
	public uJoinRequestMember JoinMemberData {
		get { return _joinMemberData; }
		set {
			if (_joinMemberData != value) {
				_joinMemberData = value;
				
				ApplyParam();
			}
		}
	}
	/// <summary>
	/// Only battlePosition 1 counts as front line; every other value is treated as back line.
	/// </summary>
	public bool isBeforeGuard()
	{		
				//前衛
		if( _GuildMemberData.battlePosition == 1 )				return true; 
		
		return false;
	}
	
	/// <summary>
	/// The getter returns the full description saved by the guild top or others layout, before any
	/// truncation; setting it does not touch labelComment.
	/// </summary>
	public string Comment {
		get { return _comment; }
		set {
			if (_comment != value) {
				_comment = value;
			}
		}
	}

	/// <summary>
	/// Uses the same rule as isBeforeGuard: flag 1 gives the front-line text and anything else
	/// gives the back-line text.
	/// </summary>
	public void changeBPLabel(int flag)
	{
		if(flag == 1)	labelBattlePosition.text = "前衛";
		else			labelBattlePosition.text = "後衛";
	}
	
	public void setSelection( bool _selection )
	{
		selection.SetActive( _selection );
	}
	
	/// <summary>
	/// Does nothing until a guild member record is set, because every case reads _GuildMemberData.
	/// </summary>
	public void changeDisplayStatus(int type)
	{	
		if (labelDisplayStatus == null || _GuildMemberData == null) return;

		// An int outside 0 to 3 matches no case and leaves the label unchanged.
		switch( (UIViewGuildMemItemSummary.DisplayType )type )
		{
		case UIViewGuildMemItemSummary.DisplayType.TYPE_POSITION:	labelDisplayStatus.text =  _GuildMemberData.teamRoleId.ToString(); break;
		// The #,0 format inserts group separators, so 1234567 shows as 1,234,567 in a culture that
		// uses commas.
		case UIViewGuildMemItemSummary.DisplayType.TYPE_ATTACK:		labelDisplayStatus.text =  string.Format("{0:#,0}", _GuildMemberData.totalAttack); break;
		case UIViewGuildMemItemSummary.DisplayType.TYPE_RANK:		labelDisplayStatus.text =  "ランク"+_GuildMemberData.userData.level; break;
		case UIViewGuildMemItemSummary.DisplayType.TYPE_JOIN_TIME:	labelDisplayStatus.text =  _GuildMemberData.createTime; break;
		}
	}
	
	/// <summary>
	/// Applies the param.
	/// </summary>
	void ApplyParam()
	{
		// Runs from the data setters, after the new record is stored.
		switch (m_ViewScreenType)
		{
		case UIViewGuildMemItemSummary._VIEW_SCREEN_TYPE._VIEW_TYPE_GUILD_TOP:
			ShowMemberInfoGuildTop();
			break;
		case UIViewGuildMemItemSummary._VIEW_SCREEN_TYPE._VIEW_TYPE_GUILD_MEMBER_LIST:
			ShowMemberInfoMemberList();
			break;
		case UIViewGuildMemItemSummary._VIEW_SCREEN_TYPE._VIEW_TYPE_GUILD_MEMBER_SOLICITATION:
			ShowMemberInfoMemberSolicitation();
			break;
		case UIViewGuildMemItemSummary._VIEW_SCREEN_TYPE._VIEW_TYPE_GUILD_MEMBER_JOIN:
			ShowMemberInfoMemberJoin();
			break;
		case UIViewGuildMemItemSummary._VIEW_SCREEN_TYPE._VIEW_TYPE_GUILD_MEMBER_RANK:
			ShowMemberInfoMemberRank();
			break;
		case UIViewGuildMemItemSummary._VIEW_SCREEN_TYPE._VIEW_TYPE_GUILD_OTHERS:
			ShowMemberInfoOthers();
			break;

		}
		
	}
	
	/// <summary>
	/// Shows the member info guild top.
	/// </summary>
	void ShowMemberInfoGuildTop()
	{
		LogHelper.Log( "UIViewGuildMemItemSummary ShowMemberInfoGuildTop" );
		
		if( textureUserIcon )	
		{
			// This layout uses one fixed avatar image for every member.
			string filePath = "Images/Avater/Avater_0";
			Texture2D       texture2d = Resources.Load(filePath, typeof(Texture2D)) as Texture2D;
			
			textureUserIcon.mainTexture = texture2d;
		}
		
		if( labelUserRank )	labelUserRank.text = "ランク"+_GuildMemberData.userData.level.ToString();	
		
		if( labelUserName )	labelUserName.text =  _GuildMemberData.userData.nickname;
		
	
		if( labelComment )	
		{
			// The untruncated description is kept in _comment before the label text is shortened
			// below.
			_comment = _GuildMemberData.userData.description;
			labelComment.text = _GuildMemberData.userData.description;
			
			// 文字数が表示行数に収まらない場合は末尾に省略を表わす文字を追加する
			// maxLineCount属性が設定されているラベルでのみ動作する
			if (labelComment.maxLineCount > 0) {
				string keep = string.Empty;
				// The label's font and size settings are pushed into NGUIText first, so WrapText
				// measures with this label's settings.
				labelComment.UpdateNGUIText();
				NGUIText.Update();
				// keep receives the text wrapped to the label's size with newline characters
				// inserted; text beyond the line limit is dropped.
				NGUIText.WrapText(labelComment.text,out keep, false);
				
				var lines = keep.Split ("\n" [0]);
				var lastPosition = NGUIText.CalculatePrintedSize(lines [lines.Length - 1]);
				
				// Truncation can only have happened when the wrapped text fills the whole line
				// limit.
				if (lines.Length == labelComment.maxLineCount) {
					// Subtracting maxLineCount - 1 removes the inserted line breaks from the
					// count. For example, 50 characters in three lines of 40 kept characters give
					// keep.Length 42, and 42 - 3 + 1 = 40 < 50, so text was cut and the last three
					// characters become the marker.
					if (keep.Length - labelComment.maxLineCount + 1< labelComment.text.Length) {
						keep = keep.Substring (0, keep.Length - 3) + "..........";
					}
				}
				
				labelComment.text = keep;
			}		
		}
		
		if( labelBattlePower ) labelBattlePower.text = string.Format("{0:#,0}",  _GuildMemberData.totalAttack );
	
		if( labelUserLevel )	labelUserLevel.text 		= "Lv."+_GuildMemberData.userData.level.ToString();
	
		if( labelPosition )
		{
			// The role name comes from master data by teamRoleId; if no entry is found, the label
			// keeps its previous text.
			TeamRoleData _teamRole = masterDataManager.Instance.GetTeamRoleData( _GuildMemberData.teamRoleId );
			
			if ( _teamRole != null ) 	labelPosition.text  = _teamRole.Name;
		}
		
		if( labelBattlePosition)
		{
			if(isBeforeGuard())	labelBattlePosition.text = "前衛";
			else 				labelBattlePosition.text = "後衛";
		}
	}

	
	
	/// <summary>
	/// Shows the member info member list.
	/// </summary>
	void ShowMemberInfoMemberList()
	{
		LogHelper.Log( "UIViewGuildMemItemSummary ShowMemberInfoMemberList" );
		
		if( textureUserIcon )
		{
			// The image path is built from the equipped job's avatar id.
			string filePath = "Images/Avatar/Image/ava_"+_GuildMemberData.userEquipJob.jobAvatarId;
			Texture2D       texture2d = Resources.Load(filePath, typeof(Texture2D)) as Texture2D;
			
			textureUserIcon.mainTexture = texture2d;
		}
		
		if( labelUserRank )	labelUserRank.text = "ランク"+_GuildMemberData.userData.level.ToString();	
		
		if( labelUserName )	labelUserName.text =  _GuildMemberData.userData.nickname;
	
		if( labelBattlePower ) labelBattlePower.text = "戦闘力 "+string.Format("{0:#,0}",  _GuildMemberData.totalAttack );
		
		// The title icon and name come from the battle tower rank master entry; both stay
		// unchanged if the rank has no entry.
		BattleTowerRankData _battleTowerRank = masterDataManager.Instance.GetBattleTowerRankData( _GuildMemberData.battleTowerStatus.rank );
		
		if( _battleTowerRank != null )
		{
			// ギルドランクのアイコン
			if( textureGuildTitleIcon) 	
			{
				string filePath = "Images/League/org/icon"+_battleTowerRank.Rank;
				Texture2D       texture2d = Resources.Load(filePath, typeof(Texture2D)) as Texture2D;
				
				textureGuildTitleIcon.mainTexture = texture2d;								
			}
			
			if( labelGuildTitle )	labelGuildTitle.text = _battleTowerRank.RankName;
		}
	}
	
	/// <summary>
	/// Shows the member info member join.
	/// </summary>
	void ShowMemberInfoMemberJoin()
	{
		LogHelper.Log( "UIViewGuildMemItemSummary ShowMemberInfoMemberJoin" );
		
		if( textureUserIcon )	
		{
			// The icon is set when the asynchronous load completes, after the labels below are
			// already filled.
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(_joinMemberData.jobData.jobAvatarId, (tex) => {
				textureUserIcon.mainTexture = tex;
			});
		}

		if (labelUserRank)		labelUserRank.text	= "ランク"+_joinMemberData.userData.level.ToString();	                   
	
		if( labelUserName )	labelUserName.text =  _joinMemberData.userData.nickname;

		if( labelBattlePower ) labelBattlePower.text = "戦闘力 "+string.Format("{0:#,0}",  _joinMemberData.totalAttack );

		// ギルドのタイトル等を指定する
		BattleTowerRankData _battleTowerRank = masterDataManager.Instance.GetBattleTowerRankData( _joinMemberData.battleTowerStatus.rank );
		// Only the title name is shown here; this layout has no title icon.
		if( _battleTowerRank != null )
		{
			if( labelGuildTitle )	labelGuildTitle.text = _battleTowerRank.RankName;
		}
	}
	
	/// <summary>
	/// Shows the member info memberRank.
	/// </summary>
	void ShowMemberInfoMemberRank()
	{
		LogHelper.Log( "UIViewGuildMemItemSummary ShowMemberInfoMemberRank" );
		
		if( textureUserIcon )	
		{
			// Reads through the GuildMemberData property, which returns the same _GuildMemberData
			// field the other layouts use.
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync (GuildMemberData.userEquipJob.jobAvatarId, (tex) =>
			{
				textureUserIcon.mainTexture = tex;
			});
		}
		
		// The name is set only when both the user data and the nickname are non-null.
		if (labelUserName && GuildMemberData.userData != null && GuildMemberData.userData.nickname != null) labelUserName.text = GuildMemberData.userData.nickname;

		if (labelBattlePower) labelBattlePower.text = string.Format("{0:#,0}", GuildMemberData.totalAttack);
	}
	
	
	/// <summary>
	/// 募集直下のメンバー表示
	/// </summary>
	
	void ShowMemberInfoMemberSolicitation()
	{
		LogHelper.Log( "UIViewGuildMemItemSummary ShowMemberInfoMemberSolicitation" );
		
		if( textureUserIcon )	
		{
			// The avatar comes from the solicitation record's equipped job.
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(SolicitationMemberData.userEquipJob.jobAvatarId, (tex) => {
				textureUserIcon.mainTexture = tex;
			});
		}

		if( labelUserRank )	labelUserRank.text = "ランク"+SolicitationMemberData.userData.level.ToString();	
		
		if( labelUserName )	labelUserName.text =  SolicitationMemberData.userData.nickname;
		
		if( labelBattlePower ) labelBattlePower.text = "戦闘力 "+string.Format("{0:#,0}",  SolicitationMemberData.totalAttack );
				
		// ギルドのタイトル等を指定する
		BattleTowerRankData _battleTowerRank = masterDataManager.Instance.GetBattleTowerRankData( SolicitationMemberData.battleTowerStatus.rank );
		// If the rank has no master entry, the title label keeps its previous text.
		if( _battleTowerRank != null )
		{
			if( labelGuildTitle )	labelGuildTitle.text = _battleTowerRank.RankName;
		}
	}
	
	void ShowMemberInfoOthers()
	{
		LogHelper.Log( "UIViewGuildMemItemSummary ShowMemberInfoGuildTop" );
		
		if( textureUserIcon )	
		{
			// This layout always requests avatar id 1, whatever the member's job is.
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(1, (tex) => {
				textureUserIcon.mainTexture = tex;
			});
		}

		if( labelUserRank )	labelUserRank.text = "ランク"+_GuildMemberData.userData.level.ToString();	
		
		if( labelUserName )	labelUserName.text =  _GuildMemberData.userData.nickname;
		
		if( labelComment )	
		{
			// Same truncation steps as the guild top layout: the full description is kept and the
			// shown text is cut to the label's line limit.
			_comment = _GuildMemberData.userData.description;
			labelComment.text = _GuildMemberData.userData.description;
			
			// 文字数が表示行数に収まらない場合は末尾に省略を表わす文字を追加する
			// maxLineCount属性が設定されているラベルでのみ動作する
			if (labelComment.maxLineCount > 0) {
				string keep = string.Empty;
				labelComment.UpdateNGUIText();
				NGUIText.Update();
				NGUIText.WrapText(labelComment.text,out keep, false);
				
				var lines = keep.Split ("\n" [0]);
				var lastPosition = NGUIText.CalculatePrintedSize(lines [lines.Length - 1]);
				
				if (lines.Length == labelComment.maxLineCount) {
					if (keep.Length - labelComment.maxLineCount + 1< labelComment.text.Length) {
						keep = keep.Substring (0, keep.Length - 3) + "..........";
					}
				}
				
				labelComment.text = keep;
			}		
		}
		
		if( labelBattlePower ) labelBattlePower.text = "戦闘力 "+string.Format("{0:#,0}",  _GuildMemberData.totalAttack );
		
		if( labelUserLevel )	labelUserLevel.text 		= "Lv."+_GuildMemberData.userData.level.ToString();
		
		// Here the raw role id number is shown, not the master data role name.
		if( labelPosition )	labelPosition.text			= _GuildMemberData.teamRoleId.ToString();
		
		if( labelGuildTitle )	labelGuildTitle.text		= _GuildMemberData.teamRoleId.ToString();
	
		
		if( labelBattlePosition)
		{
			if(isBeforeGuard())	labelBattlePosition.text = "前衛";
			else 				labelBattlePosition.text = "後衛";
		}
		
		// The ribbon next to the name repeats the same front/back line text.
		if( labelRibon ) 
		{
			if(isBeforeGuard())	labelRibon.text = "前衛";
			else 				labelRibon.text = "後衛";			
		}
	}	

}

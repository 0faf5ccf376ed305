/*
 * Renders one row of the guild member list: avatar, name, role, online and battle markers, and one
 * extra column chosen by the sort type. Callers fill the public fields TeamMemberData, IsOwnTeam,
 * IsBattleNow, IsFront and SortType, then call SetView. SetView reads only those fields and never
 * the TeamMember property, which feeds the shared summary instead. A null TeamMemberData is shown
 * as a member who has left, with most markers hidden. Every part of the view is skipped when its
 * serialized reference is unset.
 */
using System;
using UnityEngine;

// <summary>
// 誰しもが見れるユーザー部品
// </summary>
public class UIPartsGuildMemberList : MonoBehaviour
{
    #region SerializeField

    [SerializeField]
    protected UIViewGuildMemberCommonSummary	guildMemberCommonSummary;
    
    [SerializeField]
    private UITable								tableAvatar;

    [SerializeField]
    private UICompositeToggle					toggleMasterSubmaster;
    [SerializeField]
    private GameObject              Go_SelectGlow;
    [SerializeField]
    private UITexture               Texture_UserIconTall;
    [SerializeField]
    private UICompositeToggle       Toggle_FrontBack;
    [SerializeField]
    private UICompositeToggle       Toggle_UserName;
    [SerializeField]
    private UILabel                 Label_UserName;
    [SerializeField]
    private UICompositeToggle       Toggle_Role;
    [SerializeField]
    private UICompositeToggle       Toggle_OnlineDot;
    [SerializeField]
    private UICompositeToggle       Toggle_BattleJoinDot;
    [SerializeField]
    private UICompositeToggle       Toggle_SortType;
    [SerializeField]
    private UILabel Label_PowerNUm;
    [SerializeField]
    private UILabel Label_LoginTime;
    [SerializeField]
    private UILabel Label_JoinDate;

    #endregion // SerializeField

	private bool m_isSelected;
	/// <summary>
	/// Setting the selection also switches the glow object when one is assigned; the getter returns
	/// only the stored flag.
	/// </summary>
	public bool IsSelected
	{
		get { return m_isSelected; }
		set
        { 
            m_isSelected = value; 
            if (Go_SelectGlow != null)
            {
                Go_SelectGlow.SetActive(IsSelected);
            }
        }
	}

    public bool     IsOwnTeam;
    public bool     IsBattleNow;
    public bool     IsFront;

    public uTeamMemberList TeamMemberData;
    public int      ListIndex;
    /// <summary>
    /// Defaults to -1, which matches no case in SetView, so only the header toggle's index is set
    /// for it.
    /// </summary>
    public int      SortType = -1;

    // ボタンプロパティ
    public UIButtonTween buttonProf;
    /// <summary>
    /// Writes into the shared summary rather than TeamMemberData, and a null value is ignored.
    /// After assignment, the summary's flags pick the badge: a master gets the true state, a
    /// sub-master the false state, and anyone else has the badge object hidden. Nothing in this
    /// class shows that object again.
    /// </summary>
    public uTeamMemberList TeamMember
	{
		get { return guildMemberCommonSummary.GuildMemberData; }
		set
		{
			if ( value != null )
            {
                guildMemberCommonSummary.GuildMemberData = value;

				if( guildMemberCommonSummary.isMaster )
				{
					toggleMasterSubmaster.booleanValue = true;
				}
				else if( guildMemberCommonSummary.isSubMaster )
				{
					toggleMasterSubmaster.booleanValue = false;
				}
				else
				{
					toggleMasterSubmaster.gameObject.SetActive( false );
				}
			}
		}
	}

	// <summary>
	// ユーザープロフィール画面へ
	// </summary>
	private void OnClick_AvatarProfile()
	{
		// Both click handlers open the same profile dialog for the member held by the summary, so
		// TeamMember must be set before either one fires.
		masterDataManager.profileWork.TargetUserId = TeamMember.userId;
		RsGUIManager.ReqDialog( "Profile/UIDialogCommonProfile", true, null );
	}

	// <summary>
	// ユーザープロフィール画面へ
	// </summary>
	private void OnClick_DetailUserStatus()
	{
		masterDataManager.profileWork.TargetUserId = TeamMember.userId;
		RsGUIManager.ReqDialog( "Profile/UIDialogCommonProfile", true, null );
	}

    // <summary>
    // ビューセット
    // </summary>
    /// <summary>
    /// Sets the view.
    /// </summary>
    public void SetView()
    {
        // 表示情報を代入
        if (TeamMemberData != null)
        {
            // #1 アバターの画像
            if (Texture_UserIconTall != null)
            {
                // The icon loads asynchronously, and the texture is assigned in the callback
                // whenever the asset arrives.
                RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync(TeamMemberData.userEquipJob.jobAvatarId, (x) => { Texture_UserIconTall.mainTexture = x; }, true);
            }

            // #2 表裏アイコンと Battle中のチームか OwnTeam 
            if (IsBattleNow)
            {
                if (Toggle_FrontBack != null)
                {
                    Toggle_FrontBack.booleanValue = IsFront;
                }

                // In a battle, own-team rows show a battle-join dot taken from the cached guild
                // battle user list. A member found there with joinFlg 1 turns it on; a member
                // missing from the list, or an empty list, turns it off. Rows of another team hide
                // both the online dot and the battle dot.
                if(IsOwnTeam)
                {
                    LogHelper.Log("hoge_log @@@@@ SetView - TeamMember.userId : " + TeamMemberData.userId);
                    if (masterDataManager.Instance.UserGuildbattleUserStatusList.userList.Count > 0)
                    {
                        uGuildbattleUserStatusData user = masterDataManager.Instance.UserGuildbattleUserStatusList.userList.Find(x => x.userId == TeamMemberData.userId);
                        LogHelper.Log("hoge_log @@@@@ SetView - user : " + (user != null));
                        bool _isBattle = false;
                        if(user != null)
                        {
                            _isBattle = (user.joinFlg == 1);
                        }
                        LogHelper.Log("hoge_log @@@@@ SetView - _isBattle : " + _isBattle);
                        if (Toggle_BattleJoinDot != null)
                        {
                            Toggle_BattleJoinDot.booleanValue = _isBattle;
                        }
                    }
                    else
                    {
                        if (Toggle_BattleJoinDot != null)
                        {
                            Toggle_BattleJoinDot.booleanValue = false;
                        }
                    }
                }
                else // 自分のチームでない場合はオン表示をOffする
                {
                    if (Toggle_OnlineDot != null)
                    {
                        Toggle_OnlineDot.gameObject.SetActive(false);
                    }

                    if (Toggle_BattleJoinDot != null)
                    {
                        Toggle_BattleJoinDot.gameObject.SetActive(false);
                    }
                }
            }
            else //フロントバック表示 は Off 戦闘参加中 OFF
            {
                // Outside a battle the front/back icon is hidden and the battle dot is turned off;
                // the online dot stays visible only on own-team rows.
                if (Toggle_FrontBack != null)
                {
                    Toggle_FrontBack.gameObject.SetActive(false);
                }

                if (Toggle_BattleJoinDot != null)
                {
                    Toggle_BattleJoinDot.booleanValue = false;
                }

                if (IsOwnTeam==false) // 自分では無いなら
                {
                    if (Toggle_OnlineDot != null) // オンラインドット
                    {
                        Toggle_OnlineDot.gameObject.SetActive(false);
                    }
                }
            }

            // 見えてれば Internet flag
            if (Toggle_OnlineDot != null && Toggle_OnlineDot.gameObject.activeSelf == true)
            {
                // The dot is on when the last login, read as local time, is less than five minutes
                // before now, or when the row is the player's own. For example, a login at 12:00
                // shows online at 12:04 and offline at 12:06. An empty login string skips the
                // parse and leaves the dot off for other players.
                bool _ret = false;
                if (TeamMemberData.userData.lastLoginTime != string.Empty)
                {
                    DateTime _lastLoginTime = DateTime.Parse(TeamMemberData.userData.lastLoginTime).AddMinutes(5);
                    if(_lastLoginTime > DateTime.Now)
                    {
                        _ret = true;
                    }
                }
                if (TeamMemberData.userData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
                {
                    _ret = true;
                }
                Toggle_OnlineDot.booleanValue = _ret;
            }
		
            // 名前
            if (Toggle_UserName != null)
            {
                Toggle_UserName.booleanValue = true;
            }
            if (Label_UserName != null)
            {
                // Names of seven or more characters are cut to their first six plus an ellipsis,
                // so "Alexander" becomes "Alexan…", while a six-character name is shown whole.
                if (TeamMemberData.userData.nickname.Length >= 7)
                {
                    string _name = TeamMemberData.userData.nickname.Substring(0, 6) + "…" ;
                    Label_UserName.text = _name;
                }
                else
                {
                    Label_UserName.text = TeamMemberData.userData.nickname;
                }
            }
		
            // 役割
            if (Toggle_Role != null)
            {
                // Role id 1 maps to toggle index 1, ids 2 and 3 share index 2, and zero, negative
                // or any other id gives index 0.
                if (TeamMemberData.teamRoleId > 0)
                {
                    if (TeamMemberData.teamRoleId == 1) // マスター
                    {
                        Toggle_Role.indexValue = 1;
                    }
                    else if (TeamMemberData.teamRoleId == 2 || TeamMemberData.teamRoleId == 3) // サブとメンバーは
                    {
                        Toggle_Role.indexValue = 2;
                    }
                    else // その他
                    {
                        Toggle_Role.indexValue = 0; // 表示しない
                    }
                }
                else
                {
                    Toggle_Role.indexValue = 0;
                }
            }

            // ソートヘッダーの表示
            if (Toggle_SortType != null)
            {
                // The header toggle index follows SortType directly, and only the label for that
                // sort is filled in.
                Toggle_SortType.indexValue = SortType;

                switch (SortType)
                {
                    case 0: //累計戦闘力順
                        if (Label_PowerNUm != null)
                        {
                            // Formatted with thousands separators, so 1234567 becomes 1,234,567.
                            Label_PowerNUm.text = TeamMemberData.totalStatus.ToString("#,0");
                        }
                        break;
                    case 1: //加入日順
                        string _JoinDateText = string.Empty;
                        if (!string.IsNullOrEmpty(TeamMemberData.createTime))
                        {
                            var _temp = DateTime.Parse(TeamMemberData.createTime);
                            // Shown as year/month/day without zero padding, for example 2021/3/5;
                            // a null or empty creation time leaves the label blank.
                            _JoinDateText = string.Format("{0}/{1}/{2}", _temp.Year, _temp.Month, _temp.Day);
                        }

                        if(Label_JoinDate != null)
                        {
                            Label_JoinDate.text = _JoinDateText;
                        }
                        break;
                    case 2: //ログイン順
                        string _LoginTime = "オンライン";

                        // Unlike the online dot, this branch compares against the server time from
                        // UserTime with the same 5-minute window; an empty last login reads as long ago.
                        DateTime _dtUser;
                        DateTime.TryParse(TeamMemberData.userData.lastLoginTime, out _dtUser);
                        var _dtLimit = _dtUser.AddMinutes(5);
                        DateTime _dtnet = DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);
                        // Within five minutes of server time the text stays as the online string;
                        // otherwise it becomes the elapsed-time text from GetBeforeString.
                        if (_dtLimit > _dtnet)
                        {
                            //ネット
                        }
                        else
                        {
                            _LoginTime = UISupporter.GetBeforeString(_dtUser, _dtnet);
                        }

                        // The player's own row always reads online, whatever its stored login
                        // time.
                        if (TeamMemberData.userData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
                        {
                            _LoginTime = "オンライン";
                        }

                        if(Label_LoginTime != null)
                        {
                            Label_LoginTime.text = _LoginTime;
                        }
                        break;
                }
            }
        }
        else
        {
            // 退会したユーザーの情報を表示する
            if (Toggle_FrontBack != null)
            {
                // For a departed member, the front/back, online, battle and sort header objects
                // are hidden, the name toggle is turned off and the role index is set to 0.
                Toggle_FrontBack.gameObject.SetActive(false);
            }
            if (Toggle_OnlineDot != null)
            {
                Toggle_OnlineDot.gameObject.SetActive(false);
            }
            if (Toggle_BattleJoinDot != null)
            {
                Toggle_BattleJoinDot.gameObject.SetActive(false);
            }
            if (Toggle_UserName != null)
            {
                Toggle_UserName.booleanValue = false;
            }
            if (Toggle_Role != null)
            {
                Toggle_Role.indexValue = 0;
            }
            if (Toggle_SortType != null)
            {
                Toggle_SortType.gameObject.SetActive(false);
            }
        }
    }
}

/*
 * Fills one row of a ranking list for guild, rare raid, PvP, metal and guild-battle rankings.
 * ApplyParam picks the base layout: a plain one for most types, or one of three extended layouts
 * for GVG_GUILD_TOTAL, GUILD_WEEK and GVG_GRANDPRIX_TOTAL. The extended layouts set list and rank
 * type toggles, rank change, avatar lists and guild details. ApplyParam then writes type-specific
 * header and point labels through SetLabel, decides whether the row names a guild or a user, and
 * selects the inner toggle state. OnClick_Button uses the id and the guild-or-user choice stored
 * by the last ApplyParam call to open a guild or a user profile dialog.
 */
using UnityEngine;
using System.Collections.Generic;

// 汎用ランキング(ギルド)
public class UIPartsCommonRankingGuild : MonoBehaviour {

	/// <summary>
	/// The explicit PVP = 7 equals its implicit position after the six earlier members, so the
	/// members after it continue at 8 to 11.
	/// </summary>
	public enum eApplyType
	{
		GUILD_TOTAL = 0,	//	ギルドランキング（総合）
        GUILD_WEEK,         //  ギルドランキング（今週）
        GUILD_ATTACK,       //	ギルドランキング 攻撃ポイントランキング
		GUILD_SUPPORT,		//	ギルドランキング サポートポイントランキング
		
		RARERAID_PERSONAL,	//	レアレイドランキング 個人ポイントランキング
		RARERAID_GUILD,		//	レアレイドランキング ギルドポイントランキング
		RARERAID_SUBJUGATION,  //  レアレイドランキング 討伐数

		PVP=7,
        METAL_PT,           //  メタル討伐ランキングポイント
        METAL_DAMAGE,       //  メタル討伐ランキングダメージ量

        GVG_GUILD_TOTAL,    //  ギルド対抗戦　ギルド順位（累計)
        GVG_GRANDPRIX_TOTAL  //  ギルド対抗戦　ギルド順位(期間)
    }
    // TOGGLE参照方法
    private enum TOGGLE_PARAM
    {
        /// <summary>
        /// Cast to int and assigned to toggleParam.indexValue, so member order is the toggle's
        /// state order. Several apply types share a state, for example GUILD_ATTACK and
        /// GUILD_SUPPORT both use GUILD_PERSONAL. The three extended apply types leave param at
        /// GUILD_TOTAL.
        /// </summary>
        GUILD_TOTAL = 0,
        GUILD_PERSONAL,
        RAID_DAMAGE,
        RAID_SUBJUGATION,
        PVP,
        METAL,
        GVG_GUILD_TOTAL,
        GVG_GRANDPRIX_TOTAL,
    }
	public enum eProfileType
	{
		PERSONAL,			//	プロフィール共通
		GUILD,				//	ギルドプロフィール
	}

	//	ベース
	[SerializeField]
	private UICompositeToggle			Toggle_Base;

    [SerializeField]
    private UICompositeToggle           toggleSelf;
    
	//	上位ランカー表示用
	[SerializeField]
	private UICompositeToggle			Toggle_RankOrder;

	[SerializeField]
	private UITexture					Texture_Avatar;

	[SerializeField]
	private UILabel						Label_RankOrder;

	[SerializeField]
	private	UILabel						Label_Name1;

	[SerializeField]
	private	UILabel						Label_Name2;

	[SerializeField]
	private	UILabel						Label_Name3;

	[SerializeField]
	private	UILabel						Label_Name4;

	[SerializeField]
	private List<UILabel>				listLabel_GuildName;

	[SerializeField]
	private	UILabel						Label_GuildName;

	[SerializeField]
	private UICompositeToggle		    toggleParam;

	[SerializeField]
	private List<UILabel>				labelMainPtHeaderList;
	[SerializeField]
	private List<UILabel>				labelMainPtList;

	[SerializeField]
	private List<UILabel>				labelSubPtHeaderList;
	[SerializeField]
	private List<UILabel>				labelSubPtList;

	//----------------------------------
	// GvG(GuildTotal)
	//----------------------------------
	[Header("GvG(GuildTotal)")]

	// リストタイプ(1~100位)
	[SerializeField]
	private List<UICompositeToggle>		listToggle_ListType;
	// ランクタイプ
	[SerializeField]
	private List<UICompositeToggle>		listToggle_RankType;
	// 自分フレーム
	[SerializeField]
	private List<UICompositeToggle>		Toggle_OwnFrameList;
	// 差分テーブル
	[SerializeField]
	private List<UITable>				Table_Defference;
	// ランク順位表示
	[SerializeField]
	private List<UILabel>				Label_RankNumList;
	// 順位増減
	[SerializeField]
	private List<GameObject>			Go_DefferenceList;
	// 以前の順位
	[SerializeField]
	private List<UILabel>				Label_DefRankNumList;
	// 順位増減
	[SerializeField]
	private List<UICompositeToggle>		Toggle_DefferenceList;
	// アバターアイコン
	[SerializeField]
	private List<UITexture>				listTexture_AvatarIcon;
	// 平均戦闘力
	[SerializeField]
	private List<UILabel>				listLabel_AveragePower;
	[SerializeField]
	private	UILabel						Label_AveragePower;
	// メンバー数
	[SerializeField]
	private List<UILabel>				listLabel_MemberNum;
	[SerializeField]
	private	UILabel						Label_MemberNum;
	// ギルドコメント
	[SerializeField]
	private List<UILabel>				listLabel_GuildComment;
	[SerializeField]
	private	UILabel						Label_GuildComment;


	private eProfileType		m_ProfileType;
	// プロフィール表示情報
	private int					m_UserOrGuildId;
	// プロフィール表示情報
	private bool				m_ShowProfile		=	false;

    /// <summary>
    /// Set during ApplyParam. It decides whether the rank name label gets the team name or the
    /// nickname, and which profile dialog OnClick_Button opens.
    /// </summary>
    private bool isShowGuild;

    //------------------------------------------------------
    private UILabel Label_Name(int _rank)
    {
        // Ranks 1 to 3 each have a dedicated label. Every other rank, including 0 or negative
        // values, writes to Label_Name4.
        if (_rank == 1)
        {
            return Label_Name1;
        }
        if (_rank == 2)
        {
            return Label_Name2;
        }
        if (_rank == 3)
        {
            return Label_Name3;
        }
        return Label_Name4;
    }


    // ラベル設定
    private void SetLabel(string mainPtHeader, string mainPt, string subPtHeader, string subPt )
	{

		// A null argument leaves that whole label group unchanged. For example, the rare raid and
		// metal damage types pass only the main point text.
		if (mainPtHeader != null)
		{
			foreach (UILabel label in this.labelMainPtHeaderList)
			{
				label.text = mainPtHeader;
			}
		}
		if (mainPt != null)
		{
			foreach (UILabel label in this.labelMainPtList)
			{
				label.text = mainPt;
			}
		}

		if (subPtHeader != null)
		{
			foreach (UILabel label in this.labelSubPtHeaderList)
			{
				label.text = subPtHeader;
			}
		}
		if (subPt != null)
		{
			foreach (UILabel label in this.labelSubPtList)
			{
				label.text = subPt;
			}
		}
	}

	///	データ反映
	public void ApplyParam( APIResponseCommonRankingGuildItem _item , int userOrGuildId, eApplyType applyType = eApplyType.GUILD_TOTAL, bool isSelf = false)
	{
		// Clearing the flag lets a reused row open a profile again for its new id.
		this.m_ShowProfile = false;
		this.m_UserOrGuildId = userOrGuildId;

        if(applyType != eApplyType.GVG_GUILD_TOTAL &&
           applyType != eApplyType.GUILD_WEEK &&
           applyType != eApplyType.GVG_GRANDPRIX_TOTAL)
        {
            this.Toggle_Base.indexValue = 0;

            this.toggleSelf.booleanValue = isSelf;

            // ランキング
            if (this.Toggle_RankOrder)
            {
                // Ranks 1 to 3 use their own toggle states. Any other rank uses state 0 and the
                // text label, for example rank 1234 shows "1,234位". For ranks 3 or lower the text
                // label is left untouched.
                this.Toggle_RankOrder.indexValue = (_item.ranking <= 3) ? _item.ranking : 0;
            }

            if (this.Texture_Avatar)
            {
                RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(_item.jobAvatarId, (Texture2D _texture) =>
                {
                    this.Texture_Avatar.mainTexture = (Texture)_texture;
                }
                );
            }
            if (this.Label_RankOrder)
            {
                if (_item.ranking > 3)
                {
                    this.Label_RankOrder.text = string.Format("{0:#,0}位", _item.ranking);
                }
            }
        }
        else
        {
            bool hideDefference = false;

            int baseToggleIndex = 0;
            switch(applyType)
            {
                // Base states are 1, 2 and 3 for the three extended types. GUILD_WEEK uses the
                // guild flag for hiding rank change, and the grand prix uses its own flag.
                case eApplyType.GVG_GUILD_TOTAL: {baseToggleIndex = 1; hideDefference = masterDataManager.Instance.GuildRankingHideDefference == 1; } break;
                case eApplyType.GUILD_WEEK: { baseToggleIndex = 2; hideDefference = masterDataManager.Instance.GuildRankingHideDefference == 1; } break;
                case eApplyType.GVG_GRANDPRIX_TOTAL: {baseToggleIndex = 3; hideDefference = masterDataManager.Instance.GrandPrixRankingHideDefference == 1; } break;
            }
            this.Toggle_Base.indexValue = baseToggleIndex;

            // リスト/ランクタイプ
            foreach(var toggle in this.listToggle_ListType)
            {
                if (toggle != null)
                {
                    // True for ranks up to 100. Above 100 the rank type toggles below are not
                    // updated.
                    toggle.booleanValue = _item.ranking <= 100;
                }
            }
            if (_item.ranking <= 100)
            {
                int index = 0;
                // Rank 1 maps to state 0, rank 2 to 1 and rank 3 to 2; ranks 4 to 100 all share
                // state 3.
                if (_item.ranking <= 3)
                {
                    index = _item.ranking - 1;
                }
                else
                {
                    index = 3;
                }
                foreach(var toggle in this.listToggle_RankType)
                {
                    if (toggle != null)
                    {
                        toggle.indexValue = index;
                    }
                }
            }

            // ランキング順位
            foreach(var label in this.Label_RankNumList)
            {
                label.text = string.Format("{0:#,0}", _item.ranking);
            }
  
            // 順位増減
            if(hideDefference)
            {
                foreach (var obj in this.Go_DefferenceList)
                {
                    obj.SetActive(false);
                }
            }
            else
            {
                // Rank change trace: lastRank 0 and defferenceRank 0 give 3, and a nonzero
                // lastRank with defferenceRank 0 gives 1. Ranking 5 against lastRank 8 gives 0,
                // and ranking 8 against lastRank 5 gives 2. An equal rank with a nonzero
                // difference stays 0.
                int temp = _item.defferenceRank;
                int before = _item.lastRank;

                int defType = 0;
                if (before == 0 && temp == 0)
                {
                    defType = 3;
                }
                else if (before != 0 && temp == 0)
                {
                    defType = 1;
                }
                else if (_item.ranking < before)
                {
                    defType = 0;
                }
                else if (_item.ranking > before)
                {
                    defType = 2;
                }
                foreach (var toggle in this.Toggle_DefferenceList)
                {
                    toggle.indexValue = defType;
                }

                foreach (var label in this.Label_DefRankNumList)
                {
                    // The previous rank is printed even when it is 0.
                    label.text = string.Format("{0:#,0}", before);
                }
            }

            // ソート
            foreach (var table in this.Table_Defference)
            {
                // Repositioning after the toggles and texts change keeps the rank-change widgets
                // laid out for their new visibility and widths.
                table.Reposition();
            }

            // アバターアイコン
            RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(_item.jobAvatarId, (Texture2D _texture) =>
            {
                // The callback writes the same loaded texture into every non-null icon in the
                // list.
                foreach (var texture in this.listTexture_AvatarIcon)
                {
                    if (texture != null)
                    {
                        texture.mainTexture = (Texture)_texture;
                    }
                }
            }
            );

            //  自分
            foreach (var toggle in this.Toggle_OwnFrameList)
            {
                toggle.booleanValue = isSelf;
            }
        }

        // The switch below sets this again for every apply type it handles, and the name label and
        // click handler read it afterwards.
        this.isShowGuild = false;

        // 特殊系
        var param = UIPartsCommonRankingGuild.TOGGLE_PARAM.GUILD_TOTAL;
		switch(applyType )
		{
			case eApplyType.GUILD_TOTAL:	//	ギルドランキング（総合）
                this.isShowGuild = true;
                param = TOGGLE_PARAM.GUILD_TOTAL;
				// The sub text is built as wins, losses and draws, for example "12勝 3敗 1分".
				this.SetLabel(null, string.Format("{0:#,0}", _item.pt), "総合戦績", _item.winCount + "勝 " + _item.loseCount  + "敗 " + _item.drawCount  + "分");
				break;
            case eApplyType.GUILD_ATTACK:       //  ギルドランキング 攻撃ポイントランキング
                this.isShowGuild = false;
                param = TOGGLE_PARAM.GUILD_PERSONAL;
				// Attack and support rows show the player's guild name as the sub value and name
				// the user, not the guild.
				this.SetLabel("アタックPt", string.Format("{0:#,0}", _item.pt), "ギルド", _item.teamName);
                break;
            case eApplyType.GUILD_SUPPORT:      //  ギルドランキング サポートポイントランキング
                this.isShowGuild = false;
                param = TOGGLE_PARAM.GUILD_PERSONAL;
                this.SetLabel("サポートPt", string.Format("{0:#,0}", _item.pt), "ギルド", _item.teamName);
                break;
            case eApplyType.RARERAID_PERSONAL: //  レアレイドランキング 個人ポイントランキング
            case eApplyType.RARERAID_GUILD:    //  レアレイドランキング ギルドポイントランキング
                {
                    this.isShowGuild = false;
                    if (applyType == eApplyType.RARERAID_GUILD)
                    {
                        this.isShowGuild = true;
                    }
                    param = TOGGLE_PARAM.RAID_DAMAGE;

                    // The name label depends on rank, so two rows with ranks 4 and 5 both write
                    // into Label_Name4 of their own component.
                    var label_Name = this.Label_Name(_item.ranking);

                    if(label_Name != null)
                    {
                        if (applyType == eApplyType.RARERAID_GUILD)
                        {
                            label_Name.text = _item.teamName;
                        }
                        else
                        {
                            label_Name.text = _item.nickname;
                        }
                    }
                    this.SetLabel( null, string.Format("{0:#,0}", _item.pt), null, null);
                    break;
                }
            case eApplyType.RARERAID_SUBJUGATION:  //  レアレイドランキング 討伐数
                this.isShowGuild = false;
                param = TOGGLE_PARAM.RAID_SUBJUGATION;
                this.SetLabel("討伐Pt", string.Format("{0:#,0}", _item.pt), "討伐数", string.Format("{0:#,0}", _item.winCount));
                break;
            case eApplyType.PVP:
                this.isShowGuild = false;
                param = TOGGLE_PARAM.PVP;
                this.SetLabel("闘技Pt", string.Format("{0:#,0}", _item.pt), "期間戦績", _item.winNum + "勝 " + _item.loseNum +"敗"); 
				break;

            case eApplyType.METAL_PT:           //  メタル討伐Ptランキング
                this.isShowGuild = false;
				param = TOGGLE_PARAM.METAL;
                this.SetLabel("獲得メタルPt", string.Format("{0:#,0}", _item.point), "最高連勝数", _item.maxWin +"勝 " );
				break;
            case eApplyType.METAL_DAMAGE:
                this.isShowGuild = false;
                param = TOGGLE_PARAM.RAID_DAMAGE;
                this.SetLabel(null, string.Format("{0:#,0}", _item.pt), null, null);
                break;
            case eApplyType.GUILD_WEEK:
            case eApplyType.GVG_GUILD_TOTAL:    //  ギルド対抗戦
            case eApplyType.GVG_GRANDPRIX_TOTAL:    //  ギルド対抗戦
                {
                    this.isShowGuild = true;
                    // The grand prix shows its record under the period header; the weekly and
                    // cumulative types share the overall header.
                    if (applyType != eApplyType.GVG_GRANDPRIX_TOTAL)
                    {
                        this.SetLabel(null, string.Format("{0:#,0}", _item.pt), "総合戦績", _item.winCount + "勝 " + _item.loseCount + "敗 " + _item.drawCount + "分");
                    }
                    else
                    {
                        this.SetLabel(null, string.Format("{0:#,0}", _item.pt), "期間戦績", _item.winCount + "勝 " + _item.loseCount + "敗 " + _item.drawCount + "分");
                    }

                    foreach(var label in this.listLabel_GuildName)
                    {
                        if(label != null)
                        {
                            // An empty team name leaves the guild name labels with whatever text
                            // they already had.
                            if(!string.IsNullOrEmpty(_item.teamName))
                            {
                                label.text = _item.teamName;
                            }
                        }
                    }

                    foreach (var label in this.listLabel_AveragePower)
                    {
                        if (label != null)
                        {
                            label.text = string.Format("{0:#,0}", _item.averagePower);
                        }
                    }
                    foreach (var label in this.listLabel_MemberNum)
                    {
                        if (label != null)
                        {
                            label.text = string.Format("{0}/{1}", _item.memberCount, _item.memberMax);
                        }
                    }
                    foreach (var label in this.listLabel_GuildComment)
                    {
                        if (label != null)
                        {
                            label.text = InputMessageController.CorrectStringForDisplay(_item.teamComment);
                        }
                    }

                    // 再レイアウト
                    UILayoutOrder.AdjustLayout(gameObject);
                }
                break;
        }

        _item.DumpLog();

        // The final name goes to the rank's label: the team name for guild rows, the nickname
        // otherwise. An empty value leaves the label as it was, and this overwrites the rare raid
        // assignment above with the same value.
        if(this.isShowGuild)
        {
            if (!string.IsNullOrEmpty(_item.teamName))
            {
                Label_Name(_item.ranking).text = _item.teamName;
            }
        }
        else
        {
            // 上位ランカーのユーザ名とギルド名
            if (!string.IsNullOrEmpty(_item.nickname))
            {
                Label_Name(_item.ranking).text = _item.nickname;
            }
        }
        //  親トグル
        this.toggleParam.indexValue = (int)param;
    }


	/// <summary>
	/// Ids of 0 or less do nothing. m_ShowProfile blocks a second dialog until the dialog's close
	/// callback clears it.
	/// </summary>
	public	void	OnClick_Button()
	{
        if (this.m_UserOrGuildId <= 0)
        {
            return;
        }

        if (this.m_ShowProfile == false )
		{
			this.m_ShowProfile		=	true;
            if (this.isShowGuild)
            {
                // The guild work state is written before the dialog is requested, and the dialog's
                // TeamId is set from the same id after it is created.
                masterDataManager.guildWork.IsVisitLeave = true;
                masterDataManager.guildWork.GuildData.teamId = m_UserOrGuildId;
                UIDialogGuildProfile _dialog = RsGUIManager.ReqDialog<UIDialogGuildProfile>("Guild/UIDialogGuildProfile", true, (int obj) => {
                    this.m_ShowProfile		=	false;
                }, null);
                _dialog.TeamId = m_UserOrGuildId;
            }
            else
            {
                // The target user id is stored before the request, so the common profile dialog
                // opens for this row's user.
                masterDataManager.profileWork.TargetUserId = m_UserOrGuildId;
                RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile", true, (int obj) => {
                    this.m_ShowProfile		=	false;
                }, null, false);
            }
        }
    }
}

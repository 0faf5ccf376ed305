/*
 * Fills a guild ranking header with an avatar icon, rank, name, score, grade toggle, league and
 * type text. The item overload takes the grade from the current user's team data and falls back to
 * 1 when the team info or its team data is missing. It then hands everything to the full overload.
 * ApplyParamMetal is a separate variant that shows a nickname and a win count instead. Each widget
 * is written only when its serialized reference is set, and the full overload keeps the last rank
 * in the public rank field.
 */
using UnityEngine;

//=====================================================================
// ランキング・ギルドヘッダーパーツ共通
//=====================================================================
public class UIPartsCommonRankingGuildHeader : MonoBehaviour
{
    [SerializeField] private UITexture Texture_Avatar;
    [SerializeField] private UILabel Label_RankOrder;
    [SerializeField] private UILabel Label_Value;
    [SerializeField] private UILabel Label_Name;
    [SerializeField] private UICompositeToggle Toggle_GRank;
    [SerializeField] private UILabel Label_League;
    [SerializeField] private UILabel Label_Wins;
    [SerializeField] private UILabel Label_Type;
    [SerializeField] private UICompositeToggle Toggle_NearAroundMineBtn;

    public int rank = 0;

    // 情報適用
    public void ApplyParam(APIResponseCommonRankingGuildItem _item, bool isEntry)
    {
        // チーム情報取得
        LogHelper.Log("dev_log >>>>> UIPartsCommonRankingGuildHeader ApplyParam 1");

        // The grade comes from the local user's team, not from the item, so every row built here
        // shows the viewer's own grade.
        var teamInfo = masterDataManager.Instance.UserTeamInfo;
        if (teamInfo)
        {
            var teamData = teamInfo.teamData;
            if (teamData)
            {
                ApplyParam(_item.teamName, _item.nickname, _item.jobAvatarId, _item.ranking, _item.pt, isEntry, teamData.teamRank);
                return;
            }
        }
        ApplyParam(_item.teamName, _item.nickname, _item.jobAvatarId, _item.ranking, _item.pt, isEntry, 1);
    }

    public void ApplyParamMetal(string nickName, int jobAvatarId, int rank, int value, int wins)
    {
        // アイコンテクスチャも取らなきゃ
        if (Texture_Avatar != null)
        {
            // The icon is assigned in a callback, so it may appear after the labels below have
            // already been set.
            RsAssetManager.Instance.LoadAvatarIconAsync(jobAvatarId,
                x =>
                {
                    Texture_Avatar.mainTexture = x;
                });
        }

        if (Label_Name != null)
        {
            // An empty nickname leaves whatever name the label showed before.
            if (!string.IsNullOrEmpty(nickName))
            {
                Label_Name.text = nickName;
            }
        }

        if (Label_RankOrder != null)
        {
            // ランクがマイナスか０なら圏外に
            string rankText = "圏外";
            // A rank of 0 or below keeps the out-of-range text; rank 1234 becomes "1,234位" inside
            // a color tag.
            if (rank > 0)
            {
                rankText = string.Format("[ffff00]{0:#,0}[-]位", rank);
            }
            Label_RankOrder.text = rankText;
        }

        if (Label_Value != null)
        {
            // Unlike the full overload, the value has no thousands separators and zero shows as
            // "0".
            Label_Value.text = value.ToString();
        }

        if (Label_Wins != null)
        {
            Label_Wins.text = string.Format("[ffff00]{0:#,0}[-]勝", wins);
        }
    }

    /// <summary>
    /// When rank is 0 or below and rankOrderOutRangeStr is non-empty, that string replaces the
    /// default out-of-range text.
    /// </summary>
    public void ApplyParam(string teamName, string nickName, int jobAvatarId, int rank, int value, bool isEntry, int grank = 1, string leagueName = "", string typeName = "", string rankOrderOutRangeStr = "")
    {
        // アイコンテクスチャも取らなきゃ
        LogHelper.Log("dev_log >>>>> UIPartsCommonRankingGuildHeader ApplyParam 2");

        if (Texture_Avatar != null)
        {
            RsAssetManager.Instance.LoadAvatarIconAsync(jobAvatarId,
                x =>
                {
                    Texture_Avatar.mainTexture = x;
                });
        }

        if (Label_RankOrder != null)
        {
            // ランクがマイナスか０なら圏外に
            string rankText = "圏外";
            if (rank > 0)
            {
                rankText = string.Format("[ffff00]{0:#,0}[-]位", rank);
            }
            else if (rankOrderOutRangeStr != null && rankOrderOutRangeStr != string.Empty)
            {
                rankText = rankOrderOutRangeStr;
            }

            Label_RankOrder.text = rankText;
        }

        if (Label_Name != null)
        {
            // The team name wins over the nickname; if both are empty, the previous text stays.
            if (!string.IsNullOrEmpty(teamName))
            {
                Label_Name.text = teamName;
            }
            else if (!string.IsNullOrEmpty(nickName)) // 念のためTop からの情報で！ 
            {
                Label_Name.text = nickName;
            }
        }

        if (Label_Value != null)
        {
            // 諸々ナシは－で
            if (value == 0)
            {
                // Zero shows a dash, while other values get separators, e.g. 25000 becomes
                // "25,000".
                Label_Value.text = "－";
            }
            else
            {
                Label_Value.text = string.Format("{0:#,0}", value);
            }
        }

        if (Toggle_GRank != null && grank > 0)
        {
            // The toggle index is zero-based, so grade 1 selects index 0; a grade of 0 or below
            // leaves the toggle unchanged.
            Toggle_GRank.indexValue = grank - 1;
        }

        if (Label_League != null)
	    {
            // An empty league keeps the old text, whereas the type label below is always
            // overwritten, so the default empty string clears it.
            if (!string.IsNullOrEmpty(leagueName))
            {
                Label_League.text = leagueName;
            }
	    }

        if (Label_Type != null)
	    {
		    Label_Type.text = typeName;
	    }

        // The raw rank is stored even when no rank label exists, including 0 or negative values.
        this.rank = rank;
    }

    // 周辺ぼたん切り替え
    public void SetAroundMine(bool _is)
    {
        if (Toggle_NearAroundMineBtn != null)
        {
            // Sets the on/off state of the button for the rows around the player's own position.
            Toggle_NearAroundMineBtn.booleanValue = _is;
        }
    }
}

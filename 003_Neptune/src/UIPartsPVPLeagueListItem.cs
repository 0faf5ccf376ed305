/*
 * Builds one row of the league list for a given rank. SetData hides every layout variant, then
 * activates exactly one: gold, silver or bronze for the three configured special ranks, red for
 * the player's current rank, and black for all others. It binds the label fields to that variant's
 * components and fills in the league name, icon, capacity and required points. The promotion
 * sprite and the current-rank mark are driven separately: the mark stays hidden until
 * CurrentMarkActive fades it in, and clicks are forwarded to parentDialog, which must be assigned.
 */
using UnityEngine;

public class UIPartsPVPLeagueListItem : MonoBehaviour
{
	[HideInInspector]
	public UIDialogPVPLeagueList parentDialog;

	[SerializeField]
	private UIWidget Mark;

	[SerializeField]
	private UISprite Promotion;

	[SerializeField]
	private UIPartsPVPLeagueListItemComponent List_Red_User;

	[SerializeField]
	private UIViewColosseumLeagueSummary View_League_Red;

	[SerializeField]
	private UIPartsPVPLeagueListItemComponent List_Black_Minarai;

	[SerializeField]
	private UIViewColosseumLeagueSummary View_League_Black;

	[SerializeField]
	private UIPartsPVPLeagueListItemComponent List_Gold_Entaku;

	[SerializeField]
	private UIViewColosseumLeagueSummary View_League_Gold;

	[SerializeField]
	private UIPartsPVPLeagueListItemComponent List_Silver_Shinsho;

	[SerializeField]
	private UIViewColosseumLeagueSummary View_League_Silver;

	[SerializeField]
	private UIPartsPVPLeagueListItemComponent List_Bronze_Kentei;

	[SerializeField]
	private UIViewColosseumLeagueSummary View_League_Bronze;

	[SerializeField]
	private UITexture Texture_LeagueIcon;

	/// <summary>
	/// These four fields are not serialized; each SetData call rebinds them to the active variant's
	/// components, so they are valid only after SetData.
	/// </summary>
	private UILabel Label_FixedNumber;

	private UILabel Label_LeagueName;

	private GameObject Obj_LeagueNameEntaku;

	private UILabel Label_PointNumber;

	[SerializeField]
	private UIDragScrollView dragScrollView;

	public int Rank { get; set; }

	public void SetData(int _rank, int _index, int currentRank, bool _isRookie, UIScrollView scroll)
	{
		// Both _rank and currentRank must exist in master data, because their RankGroup values are
		// read with no null check.
		bool isCurrentRank = _rank == currentRank;
		BattleTowerRankData battleTowerRankData = masterDataManager.Instance.GetBattleTowerRankData(_rank);
		BattleTowerRankData battleTowerRankData2 = masterDataManager.Instance.GetBattleTowerRankData(currentRank);
		int rankGroup = battleTowerRankData.RankGroup;
		int rankGroup2 = battleTowerRankData2.RankGroup;
		Promotion.gameObject.SetActive(false);
		// Promotion shows only for a lower-numbered rank inside the player's own group; for
		// example, rank 3 against current rank 5 in the same group shows it, while rank 5 against
		// current rank 3 does not.
		if (rankGroup == rankGroup2 && _rank < currentRank)
		{
			Promotion.gameObject.SetActive(true);
		}
		// All five variants are hidden first so that a reused row never shows two at once.
		List_Red_User.gameObject.SetActive(false);
		List_Black_Minarai.gameObject.SetActive(false);
		List_Gold_Entaku.gameObject.SetActive(false);
		List_Silver_Shinsho.gameObject.SetActive(false);
		List_Bronze_Kentei.gameObject.SetActive(false);
		dragScrollView.scrollView = scroll;
		Rank = _rank;
		BattleTowerRankData battleTowerRankData3 = masterDataManager.Instance.GetBattleTowerRankData(_rank);
		int simpleNumberInt = UISupporter.GetSimpleNumberInt("BATTLE_TOWER_MAX_RANK");
		int simpleNumberInt2 = UISupporter.GetSimpleNumberInt("BATTLE_TOWER_SILVER_RANK");
		int simpleNumberInt3 = UISupporter.GetSimpleNumberInt("BATTLE_TOWER_COPPER_RANK");
		// The special ranks are checked before the current rank, so if currentRank equals the max
		// rank, the gold variant appears instead of the red one.
		if (Rank == simpleNumberInt)
		{
			List_Gold_Entaku.gameObject.SetActive(true);
			Label_PointNumber = List_Gold_Entaku.Label_PointNumber;
			Label_FixedNumber = List_Gold_Entaku.Label_FixedNumber;
			Obj_LeagueNameEntaku = List_Gold_Entaku.Obj_LeagueNameEntaku;
			if ((bool)View_League_Gold)
			{
				View_League_Gold.Rank = _rank;
			}
		}
		else if (Rank == simpleNumberInt2)
		{
			List_Silver_Shinsho.gameObject.SetActive(true);
			Label_LeagueName = List_Silver_Shinsho.Label_LeagueName;
			Label_PointNumber = List_Silver_Shinsho.Label_PointNumber;
			Label_FixedNumber = List_Silver_Shinsho.Label_FixedNumber;
			Obj_LeagueNameEntaku = List_Silver_Shinsho.Obj_LeagueNameEntaku;
			if ((bool)View_League_Silver)
			{
				View_League_Silver.Rank = _rank;
			}
		}
		else if (Rank == simpleNumberInt3)
		{
			List_Bronze_Kentei.gameObject.SetActive(true);
			Label_LeagueName = List_Bronze_Kentei.Label_LeagueName;
			Label_PointNumber = List_Bronze_Kentei.Label_PointNumber;
			Label_FixedNumber = List_Bronze_Kentei.Label_FixedNumber;
			Obj_LeagueNameEntaku = List_Bronze_Kentei.Obj_LeagueNameEntaku;
			if ((bool)View_League_Bronze)
			{
				View_League_Bronze.Rank = _rank;
			}
		}
		else if (isCurrentRank)
		{
			List_Red_User.gameObject.SetActive(true);
			if ((bool)List_Red_User.Toggle_Rookie)
			{
				List_Red_User.Toggle_Rookie.booleanValue = _isRookie;
			}
			// Rookies get the variant's separate rookie name label, which becomes the label the
			// name is written into below.
			Label_LeagueName = (_isRookie ? List_Red_User.Label_LeagueNameRookie : List_Red_User.Label_LeagueName);
			Label_PointNumber = List_Red_User.Label_PointNumber;
			Label_FixedNumber = List_Red_User.Label_FixedNumber;
			Obj_LeagueNameEntaku = List_Red_User.Obj_LeagueNameEntaku;
			if ((bool)View_League_Red)
			{
				View_League_Red.Rank = _rank;
			}
		}
		else
		{
			List_Black_Minarai.gameObject.SetActive(true);
			if ((bool)List_Black_Minarai.Toggle_Rookie)
			{
				List_Black_Minarai.Toggle_Rookie.booleanValue = _isRookie;
			}
			Label_LeagueName = (_isRookie ? List_Black_Minarai.Label_LeagueNameRookie : List_Black_Minarai.Label_LeagueName);
			Label_PointNumber = List_Black_Minarai.Label_PointNumber;
			Label_FixedNumber = List_Black_Minarai.Label_FixedNumber;
			Obj_LeagueNameEntaku = List_Black_Minarai.Obj_LeagueNameEntaku;
			if ((bool)View_League_Black)
			{
				View_League_Black.Rank = _rank;
			}
		}
		// The max rank shows the variant's name object instead of writing into Label_LeagueName;
		// every other rank hides that object and writes the rank name into the label.
		if (Rank == UISupporter.GetSimpleNumberInt("BATTLE_TOWER_MAX_RANK"))
		{
			if (Obj_LeagueNameEntaku != null)
			{
				Obj_LeagueNameEntaku.SetActive(true);
			}
		}
		else
		{
			if (Obj_LeagueNameEntaku != null)
			{
				Obj_LeagueNameEntaku.SetActive(false);
			}
			// Label_LeagueName is dereferenced here without a check, so every non-max variant must
			// have its name label assigned.
			Label_LeagueName.gameObject.SetActive(true);
			Label_LeagueName.text = battleTowerRankData3.RankName;
		}
		if ((bool)Texture_LeagueIcon)
		{
			RsSingleton<RsAssetManager>.Instance.LoadLeagueRankIconAsync(_rank, delegate(Texture2D x)
			{
				Texture_LeagueIcon.mainTexture = x;
			});
		}
		if ((bool)Label_FixedNumber)
		{
			// A positive capacity is formatted with thousands separators, so 12000 becomes "12,000
			// 人"; zero or a negative value shows a fixed text instead of a count.
			if (battleTowerRankData3.FixedNumber > 0)
			{
				Label_FixedNumber.text = $"{battleTowerRankData3.FixedNumber:#,0} 人";
			}
			else
			{
				Label_FixedNumber.text = "無制限";
			}
		}
		// Ranks are 1-based and the point list is 0-based: rank 3 reads entry 2. A rank outside
		// the list leaves the points label unchanged.
		int rank = _rank - 1;
		var masterRankingRankPointMappingList = masterDataManager.Instance.MasterRankingRankPointMappingList;
		if (0 <= rank && rank < masterRankingRankPointMappingList.Count)
		{
			Label_PointNumber.text = string.Format("{0:#,0}Pt", masterRankingRankPointMappingList[_rank - 1].Point);
		}
		// The mark is hidden on every SetData, so a reused row drops any earlier highlight.
		Mark.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the mark and fades its alpha from 0 to 1 over 0.2 seconds; resetting alpha first
	/// restarts the fade even if the mark was already visible.
	/// </summary>
	public void CurrentMarkActive()
	{
		Mark.gameObject.SetActive(true);
		Mark.alpha = 0f;
		TweenAlpha.Begin(Mark.gameObject, 0.2f, 1f);
	}

	/// <summary>
	/// Delegates the click to the owning dialog, passing this row so the dialog can read its Rank.
	/// </summary>
	private void OnClick_Parts()
	{
		parentDialog.OnClick_Parts(this);
	}

	private void OnClick_RankDetail()
	{
		// Opens the rank detail dialog for this row's Rank, with false as the second argument.
		UIDialogPVPRankListDialog uIDialogPVPRankListDialog = RsGUIManager.ReqDialog<UIDialogPVPRankListDialog>("Colosseum/Pvp/UIDialogPVPRankListDialog");
		uIDialogPVPRankListDialog.SetData(Rank, false);
	}
}

/*
 * Displays one league rank's master data. Assigning Rank a new value stores it, then refills the
 * icons, names, member limit, bonus text and win/lose points from masterDataManager's rank record.
 * Nothing is drawn while the rank is -1 or has no master record. Assigning the value the view
 * already holds does nothing.
 */
using UnityEngine;
using Network;
using TMPro;

public class UIViewColosseumLeagueSummary : MonoBehaviour
{
	public int BattleTowerRankId{
		get{
			return _battleTowerRankId;	
		}
	}

	public int Rank {
		get
		{
			return _rank;
		}
		set
		{
		  // Because the value is compared first, a repeated value never triggers a reload. The
		  // first real rank only applies if it differs from _rank, which starts at the serialized
		  // -1.
		  if( _rank != value)
		  {
				_rank = value;
				ApplyParam();
		  }
		}
	}

	public string BattleTowwerRankName {
		get{
			return _battleTowerRankName;	
		}
	}
	
	[SerializeField] private UILabel labelBattleTowerRankId;
	[SerializeField] private UILabel labelRank;
	[SerializeField] private UILabel labelRankName;
	[SerializeField] private TextMeshPro TMPro_RankName;		// 表示用UILabelの代わり
	[SerializeField] private UILabel Label_MypageBtnRankName;
	[SerializeField] private UITexture textureIcon;
	[SerializeField] private UITexture textureOrgIcon;
	[SerializeField] private UILabel labelFixedNumber;
	[SerializeField] private UILabel labelStatusAverage;
	[SerializeField] private UILabel labelEffectDetail;
	[SerializeField] private GameObject Obj_LowOnly;
	[SerializeField] private GameObject Obj_HighOnly;
	[SerializeField] private UILabel label_winPoint;
	[SerializeField] private UILabel label_losePoint;
	[SerializeField] private int _battleTowerRankId = -1;
	[SerializeField] private int _rank = -1;
	
	private string _battleTowerRankName;
	private string _battleTowerEffectDetail;
	
	/// <summary>
	/// パラメータ適用.
	/// </summary>
	private void ApplyParam()
	{
		BattleTowerRankData rankdata = null;
		// -1 means no rank is set, so the lookup is skipped and the method returns just below.
		if( _rank != -1 ){
			rankdata	= masterDataManager.Instance.GetBattleTowerRankData( Rank );
		}
		if( rankdata == null ){
			return;	
		}
				                  
		if (textureIcon)
		{
			// Icons load asynchronously, and the callback assigns the texture whenever loading
			// finishes, which can be after this method has returned.
			RsSingleton<RsAssetManager>.Instance.LoadLeagueRankIconAsync( Rank, (x) =>
			{
				textureIcon.mainTexture = x;
			});
		}
				                  
		if (textureOrgIcon)
		{
			RsSingleton<RsAssetManager>.Instance.LoadLeagueRankOrgIconAsync( Rank, (x) =>
			{
				textureOrgIcon.mainTexture = x;
			});
		}
		
		if( labelBattleTowerRankId ){
			labelBattleTowerRankId.text = rankdata.BattleTowerRankId.ToString();
		}

		if (labelRank)
		{
			labelRank.text	= rankdata.Rank.ToString();
		}

		if (labelRankName)
		{
			labelRankName.text	= rankdata.RankName;
		}
		// ホームに出すのはチュートリアル中は出さない
		if( Label_MypageBtnRankName ){
			// While this sub-tutorial check returns true, the home-button label shows the fixed
			// text 未解放 instead of the rank name.
			if( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial( TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT ) == true ){
				Label_MypageBtnRankName.text	= "未解放";
			} else {
				Label_MypageBtnRankName.text	= rankdata.RankName;
			}
		}
		// TMP
		if (TMPro_RankName)
		{
			TMPro_RankName.text = rankdata.RankName;
		}

		if (labelFixedNumber)
		{
			// A FixedNumber of 0 or less shows the unlimited text. A FixedNumber of 30 shows 30
			// followed by the person counter.
			if (rankdata.FixedNumber > 0)
			{
				labelFixedNumber.text = string.Format("{0}人", rankdata.FixedNumber);
			}
			else
			{
				// 無制限
				labelFixedNumber.text = "無制限";
			}

		}
		
		if( labelStatusAverage ){
			// 平均ステータスは表示無し
			labelStatusAverage.text		= "---";
		}
		
		if( labelEffectDetail ){
			string detailText = string.Empty;
			// Each line shows +value only when the bonus is positive, with a % sign only for
			// GuildbattleStatusBonus, and -- otherwise. [00ffff] and [-] are NGUI colour tags, so
			// a bonus of 5 renders +5% in cyan.
			detailText += "レイド戦闘力 [00ffff]" + (rankdata.GuildbattleStatusBonus > 0 ? "+" + rankdata.GuildbattleStatusBonus + "%" : "--") + "[-]";
			detailText += "\n";
			detailText += "ギルバト所持勲章数 [00ffff]" + (rankdata.GuildbattleHpBonus > 0 ? "+" + rankdata.GuildbattleHpBonus : "--") + "[-]";
			detailText += "\n";
			detailText += "Gバトルエリ支給量 [00ffff]" + (rankdata.BattleBpBonus > 0 ? "+" + rankdata.BattleBpBonus : "--") + "[-]";
			labelEffectDetail.text	= detailText;
		}
		
		if(label_winPoint){
			label_winPoint.text = rankdata.WinPoint.ToString();	
		}
		
		if(label_losePoint){
			label_losePoint.text = rankdata.LosePoint.ToString();	
		}
	}
	
	private string BonusPointStr( int point ){
		if( point > 0 ){
			return string.Format("[00ffff]+{0:D}[-]", point );
		}else if( point < 0){
			return string.Format("[ff0000]{0:D}[-]", point );
		}else{
			return string.Format("[ffffff]{0}[-]", point );
		}	
	}
}

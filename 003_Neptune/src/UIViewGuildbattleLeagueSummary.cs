/*
 * Shows a guild battle league. The BattleLeagueData setter stores the data and sets the inherited
 * isChanged flag. CoApplyParam copies the league's name, upper rank, lower rank and id into public
 * fields. It then starts an async icon load by league id and writes the name and ranks to both the
 * UILabel and the TextMeshPro versions of each text. The coin and point labels, and their matching
 * public fields, are not written anywhere in this class.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class UIViewGuildbattleLeagueSummary : UIView
{
	[SerializeField]
	private UITexture			textureIcon;
	[SerializeField]
	private UILabel				labelLeagueName;
	[SerializeField]
	private TextMeshPro			tmLeagueName;
	[SerializeField]
	private UILabel				labelUpperRank;
	[SerializeField]
	private TextMeshPro			tmUpperRank;
	[SerializeField]
	private UILabel				labelLowerRank;
	[SerializeField]
	private TextMeshPro			tmLowerRank;

	// 参照を持てないのでパラメーターのみ
	[SerializeField]
	private UILabel				labelTotalCoin;		// 総獲得額
	[SerializeField]
	private UILabel				labelWinGetCoin;	// 勝利ギルドスコア / 勝利時ゼニー
	[SerializeField]
	private UILabel				labelLoseCoin;		// 敗北ギルドスコア / 敗北時ゼニー
	[SerializeField]
	private UILabel				labelTotalPoint;	// 現在のギルドポイント
	[SerializeField]
	private UILabel				labelWinPoint;		// 勝利時ギルドポイント
	[SerializeField]
	private UILabel				labelLosePoint;		// 敗北時ギルドポイント

	private GuildbattleLeagueData battleLeagueData;

	/// <summary>
	/// These public copies of the league values persist between runs and stay readable after
	/// CoApplyParam finishes.
	/// </summary>
	[System.NonSerialized]
	public string BattleLeagueName;
	[System.NonSerialized]
	public int LeagueUpperRank = 0;
	[System.NonSerialized]
	public int LeagueLowerRank = 0;
	[System.NonSerialized]
	public int LeagueTotalCoin = 0;
	[System.NonSerialized]
	public int LeagueWinCoin = 0;
	[System.NonSerialized]
	public int LeagueLoseCoin = 0;
	[System.NonSerialized]
	public int LeagueTotalPoint = 0;
	[System.NonSerialized]
	public int LeagueWinPoint = 0;
	[System.NonSerialized]
	public int LeagueLosePoint = 0;
	[System.NonSerialized]
	public int LeagueId = 0;

	void OnEnable() {}
	
	void OnDisable() {}
	
	private void viewUpdate()
	{
		isChanged = true;
	}
	
	public GuildbattleLeagueData BattleLeagueData
	{
		get{ return battleLeagueData; }
		set{ 
			battleLeagueData = value; 
			isChanged = true;
		}
	}

	protected override IEnumerator CoApplyParam()
	{	
		// When no league data is set, the public fields keep their earlier values, so the previous
		// league's name and ranks are shown again.
		if (BattleLeagueData) {
			BattleLeagueName = BattleLeagueData.LeagueName;
			LeagueUpperRank = BattleLeagueData.UpperRank;
			LeagueLowerRank = BattleLeagueData.LowerRank;
			LeagueId = BattleLeagueData.GuildbattleLeagueId;
		}

		if (textureIcon) {
			// The icon load runs even when LeagueId is still 0, and the texture is applied when
			// the callback arrives.
			RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(LeagueId, (Texture2D x)=>{
				textureIcon.mainTexture = x;
			});
		}
		
		if (labelLeagueName) {
			labelLeagueName.text = BattleLeagueName;
		}
		if (tmLeagueName) {
			tmLeagueName.text = BattleLeagueName;
		}
		
		// UPRANK
		if (labelUpperRank && LeagueUpperRank != 0) {
			labelUpperRank.text = LeagueUpperRank.ToString("N0");
		}
		if (tmUpperRank && LeagueUpperRank != 0) {
			tmUpperRank.text = LeagueUpperRank.ToString("N0");
		}
		
		// LOWRANK
		if (labelLowerRank && LeagueLowerRank != 0) {
			labelLowerRank.text = LeagueLowerRank.ToString("N0");
		}
		if (tmLowerRank && LeagueLowerRank != 0) {
			tmLowerRank.text = LeagueLowerRank.ToString("N0");
		}
		yield break;
	}
}

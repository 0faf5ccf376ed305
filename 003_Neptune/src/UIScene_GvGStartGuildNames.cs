/*
 * Copies both guilds' names, master names, league names, rank numbers and league images from
 * masterDataManager.TopGVGBattleParamData into the labels and textures; Start calls Initialize.
 */
using UnityEngine;

public class UIScene_GvGStartGuildNames : AnimatorBase
{
	[SerializeField]
	private UILabel Label_GuildNamePlayer;

	[SerializeField]
	private UILabel Label_MasterNamePlayer;

	[SerializeField]
	private UILabel Label_LeagueNamePlayer;

	[SerializeField]
	private UILabel Label_LeagueRankNumPlayer;

	[SerializeField]
	private UITexture ImageLeaguePlayer;

	[SerializeField]
	private UILabel Label_GuildNameEnemy;

	[SerializeField]
	private UILabel Label_MasterNameEnemy;

	[SerializeField]
	private UILabel Label_LeagueNameEnemy;

	[SerializeField]
	private UILabel Label_LeagueRankNumEnemy;

	[SerializeField]
	private UITexture ImageLeagueEnemy;

	private void Start()
	{
		Initialize();
	}

	/// <summary>
	/// TopGVGBattleParamData must be set before this runs. Calling it again rewrites all ten fields
	/// from the current data.
	/// </summary>
	public void Initialize()
	{
		Label_GuildNamePlayer.text = masterDataManager.TopGVGBattleParamData.PlayerGuildName;
		Label_MasterNamePlayer.text = masterDataManager.TopGVGBattleParamData.PlayerMasterName;
		Label_LeagueNamePlayer.text = masterDataManager.TopGVGBattleParamData.PlayerLeagueName;
		Label_LeagueRankNumPlayer.text = masterDataManager.TopGVGBattleParamData.PlayerLeagueRankNum;
		ImageLeaguePlayer.mainTexture = masterDataManager.TopGVGBattleParamData.PlayerImageLeague;
		Label_GuildNameEnemy.text = masterDataManager.TopGVGBattleParamData.EnemyGuildName;
		Label_MasterNameEnemy.text = masterDataManager.TopGVGBattleParamData.EnemyMasterName;
		Label_LeagueNameEnemy.text = masterDataManager.TopGVGBattleParamData.EnemyLeagueName;
		Label_LeagueRankNumEnemy.text = masterDataManager.TopGVGBattleParamData.EnemyLeagueRankNum;
		ImageLeagueEnemy.mainTexture = masterDataManager.TopGVGBattleParamData.EnemyImageLeague;
	}
}

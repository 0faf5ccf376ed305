/*
 * Fills the guild battle opening screen and reports which button the player pressed. Boot copies
 * both teams' ranks, names, avatars and summaries into the view, and starts the countdown to the
 * battle start time. During a grand prix it also swaps the decoration textures for the current
 * event. Boot stores the callback the two buttons report through, so it must run first; Close
 * passes false and ToGuild passes true.
 */
using UnityEngine;
using System;

/// <summary>
/// ギルドバトル開始時の演出
/// </summary>
public class UIAnimationGuildBattleOpenEffect : MonoBehaviour 
{
	[SerializeField]
	private GameObject Obj_ownRank;

	[SerializeField]
	private GameObject Obj_enemyRank;

	[SerializeField]
	private UILabel ownRankLabel;
	
	[SerializeField]
	private UILabel ownNameLabel;

	[SerializeField]
	private UILabel enemyRankLabel;
	
	[SerializeField]
	private UILabel enemyNameLabel;
	
	//自身
	[SerializeField]
	private NGUIForSpine spineOwnAvatar;
	
	//敵組合の代表者
	[SerializeField]
	private NGUIForSpine spineEnemyAvatar;
	
	//ギルバト開始時間
	[SerializeField]
	private UIPartsCountDownTimer startTimer;

	[SerializeField]
	private UIViewGuildCommonSummary mySummary;

	[SerializeField]
	private UIViewGuildCommonSummary vsSummary;

	[SerializeField]
	private UIViewGVGRewards gvgRewards;

	[SerializeField]
	private UICompositeToggle Toggle_IsGPX;

	[SerializeField]
	[Header("ギルバトイベント差替用")]
	private UITexture Texture_Shield;
	
	[SerializeField]
	private UITexture Texture_Dragon;
	
	[SerializeField]
	private UITexture Texture_DecoA;
	
	[SerializeField]
	private UITexture Texture_DecoB;
	
	[SerializeField]
	private UITexture Texture_Word;
	
	[SerializeField]
	private UITexture Texture_WordBattle;

	[SerializeField]
	private UITexture Texture_Description;

	private Action<bool> callback;
	
	public void Boot(Action<bool> callback, DateTime startTime, int ownRank, string ownName, 
	                 int enemyRank, string enemyName, int ownAvatarId, int enemyAvatarId,
	                 uTeamData myTeamData, uTeamData vsTeamData, bool isGpx)
	{
		// The summaries, rewards, GPX toggle and event textures are checked before use. The rank,
		// name, avatar and timer references are used without a check.
		if (mySummary)
			mySummary.TeamData = myTeamData;
		
		if (vsSummary)
			vsSummary.TeamData = vsTeamData;
		
		// A rank of 0 or below hides the rank badge; a rank of 3, for example, shows as "3位".
		if (ownRank > 0)
		{
			Obj_ownRank.SetActive(true);
			ownRankLabel.text = ownRank + "位";
		}
		else
		{
			Obj_ownRank.SetActive(false);
		}
		
		if (enemyRank > 0)
		{
			Obj_enemyRank.SetActive(true);
			enemyRankLabel.text = enemyRank + "位";
		}
		else
		{
			Obj_enemyRank.SetActive(false);
		}
		
		ownNameLabel.text = ownName;
		enemyNameLabel.text = enemyName;
		this.callback = callback;
		this.spineOwnAvatar.AvatarId = ownAvatarId;
		this.spineEnemyAvatar.AvatarId = enemyAvatarId;
		this.startTimer.SetEndTime(startTime);
		
		if (this.gvgRewards)
			this.gvgRewards.ApplyParam();

		if (this.Toggle_IsGPX)
			this.Toggle_IsGPX.booleanValue = isGpx;

		// Event artwork is swapped only in grand prix status; otherwise the textures keep their
		// current materials.
		if (masterDataManager.Instance.UserGuildbattleEntryInfo.GuildbattleStatus == uGuildbattleEntryInfo.GB_STATUS.GRANDPRIX)
		{
			// Falls back to event id 0 when no grand prix info is loaded.
			int currentEventId = 0;
			APIResponseGrandPrixBaseInfo info = masterDataManager.Instance.UserGrandPrixBaseInfo;
			if (info != null)
			{
				currentEventId = info.CurrentEventType;
			}
			if (this.Texture_Shield)
			{
				// Each load assigns its material when it completes, so the textures can change
				// after Boot returns. DecoA and DecoB load the same OpeningDeco asset.
				RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(GVGEventResources.OpeningShield(currentEventId), (x) => {
					this.Texture_Shield.material = x;
				});
			}
			if (this.Texture_Dragon)
			{
				RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(GVGEventResources.OpeningDragon(currentEventId), (x) => {
					this.Texture_Dragon.material = x;
				});
			}
			if (this.Texture_DecoA)
			{
				RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(GVGEventResources.OpeningDeco(currentEventId), (x) => {
					this.Texture_DecoA.material = x;
				});
			}
			if (this.Texture_DecoB)
			{
				RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(GVGEventResources.OpeningDeco(currentEventId), (x) => {
					this.Texture_DecoB.material = x;
				});
			}
			if (this.Texture_Word)
			{
				RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(GVGEventResources.OpeningWord(currentEventId), (x) => {
					this.Texture_Word.material = x;
				});
			}
			if (this.Texture_WordBattle)
			{
				RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(GVGEventResources.OpeningWordBattle(currentEventId), (x) => {
					this.Texture_WordBattle.material = x;
				});
			}
			if (this.Texture_Description)
			{
				RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(GVGEventResources.OpeningDescription(currentEventId), (x) => {
					this.Texture_Description.material = x;
				});
			}
		}
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	private void OnClick_Close()
	{
		// Nothing happens if Boot has not stored a callback yet.
		if(null != this.callback)
		{
			this.callback(false);
		}
	}

	private void OnClick_ToGuild()
	{
		if(null != this.callback)
		{
			this.callback(true);
		}
	}
}

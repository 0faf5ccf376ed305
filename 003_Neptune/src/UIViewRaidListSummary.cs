/*
 * Draws one entry in the raid list from the public UserRaidListData when a caller invokes
 * ApplyParam. Caller must assign the data first. ApplyParam picks the images by whether the raid
 * is the player's own and whether a CPU battle user is set. It then fills the name, level, HP,
 * participant, chain, avatar and marker widgets, and starts two countdowns: boss escape time and
 * chain limit time. Update lowers both countdowns by whole seconds of Time.time.
 * OnApplicationPause measures how long the app was paused in real time and hands that span to
 * Update through pauseTime, so the timers also cover time spent in the background.
 */
using UnityEngine;
using TMPro;

public class UIViewRaidListSummary : MonoBehaviour {
	[SerializeField]
	private UITexture 		Texture_Raid;
	[SerializeField]
	private UITexture 		Material_Raid;
	[SerializeField]
	private TextMeshPro 	TMP_RaidName;
	[SerializeField]
	private UILabel 		Label_RaidName;
	[SerializeField]
	private UILabel 		Label_RaidLv;
	[SerializeField]
	private UILabel			Label_EscapeTime;
	[SerializeField]
	private UIPartsGauge 	Bar_RaidHp;
	[SerializeField]
	private UILabel  		Label_RaidHp;
	[SerializeField]
	private UITexture  		Texture_UserIcon;
	[SerializeField]
	private UITexture  		Texture_UserIconTall;
	[SerializeField]
	private UILabel 		Label_UserName;
	[SerializeField]
	private UILabel 		Label_UserNameNoBold;
	[SerializeField]
	private UILabel 		Label_StartTime;
	[SerializeField]
	private UILabel 		Label_ParticipantNum;
	[SerializeField]
	private UILabel 		Label_ParticipantMaxNum;
	[SerializeField]
    private GameObject 		Object_ChainGroup;
	[SerializeField]
	private TextMeshPro		TMP_ChainNum;
	[SerializeField]
	private UILabel 		LabelChainNum;
	[SerializeField]
	private UILabel 		Label_HistoryChainNum;
	[SerializeField]
	private GameObject		Object_ChainLimitTime;
	[SerializeField]
	private UILabel  		Label_ChainLimitTime;
	[SerializeField]
	private UILabel  		Label_ChainLimitTimeGlow;
	[SerializeField]
    private GameObject 		Bg_Chain;
	[SerializeField]
	private UISprite		Sprite_New;
	[SerializeField]
	private UISprite		Sprite_SupportRequest;
	[SerializeField]
	private GameObject		Object_SparkFlg;

	/// <summary>
	/// m_isOwn is decided in ApplyParam and steers the image, name and avatar choices. The
	/// remaining ints are countdown state that ApplyParam resets and Update consumes.
	/// </summary>
	private bool			m_isOwn = false;
	private int 			startTime;
	private	int				escapeTime;
	/// <summary>
	/// pauseKeepTime is the real time when the app was paused, with 0 meaning none is recorded.
	/// pauseTime is minus the pause length and waits to be applied by Update.
	/// </summary>
	private int 			pauseKeepTime = 0;
	private int 			pauseTime = 0;
	private int 			chainLimitTime;

	public uUserRaidListData		UserRaidListData;
	/// <summary>
	/// Cleared at the start of ApplyParam and set again by the image or material load callback. It
	/// is set at once when neither widget exists.
	/// </summary>
	public bool						loadedTexture = false;

	// ------------------------------------------------------------
	public void ApplyParam(){
		// A row with no userData counts as the player's own. Because of this, every non-own branch
		// below can read userData without a null check.
		m_isOwn = UserRaidListData.userData == null || UserRaidListData.userData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId;
		loadedTexture = false;
		if (Texture_Raid) {
			if (m_isOwn) {
				RsSingleton<RsAssetManager>.Instance.LoadRaidListSelfAsync (UserRaidListData.raidbossId,
					( Texture2D x ) => {
						Texture_Raid.mainTexture = x;
						loadedTexture = true;
					});
			}
			else {
				// Other players' raids use the support image when raidbossCpuBattleUserId is 0,
				// and the other variant otherwise.
				if (UserRaidListData.raidbossCpuBattleUserId == 0) {
					RsSingleton<RsAssetManager>.Instance.LoadRaidListSupportAsync (UserRaidListData.raidbossId,
						( Texture2D x ) => {
							Texture_Raid.mainTexture = x;
							loadedTexture = true;
						});
				}
				else{
					RsSingleton<RsAssetManager>.Instance.LoadRaidListGuyAsync (UserRaidListData.raidbossId,
						( Texture2D x ) => {
							Texture_Raid.mainTexture = x;
							loadedTexture = true;
						});
				}
			}
		}
		else if(Material_Raid){
			if (m_isOwn) {
				RsSingleton<RsAssetManager>.Instance.LoadRaidListSelfMaterialAsync (UserRaidListData.raidbossId,
					( Material x ) => {
						Material_Raid.material = x;
						loadedTexture = true;
					});
			}
			else {
				// The material path has no variant for a nonzero raidbossCpuBattleUserId. In that
				// case nothing is requested and loadedTexture stays false.
				if (UserRaidListData.raidbossCpuBattleUserId == 0) {
					RsSingleton<RsAssetManager>.Instance.LoadRaidListSupportMaterialAsync (UserRaidListData.raidbossId,
						( Material x ) => {
							Material_Raid.material = x;
							loadedTexture = true;
						});
				}
			}
		}
		else {
			loadedTexture = true;
		}

		RaidbossData raidBossData = masterDataManager.Instance.GetRaidbossData (UserRaidListData.raidbossId);

		if (TMP_RaidName) {
			TMP_RaidName.text = raidBossData.RaidbossName;
		}

		if (Label_RaidName) {
			Label_RaidName.text = raidBossData.RaidbossName;
		}

		if (Label_RaidLv) {
			Label_RaidLv.text = UserRaidListData.raidbossLevel.ToString ();
		}

		// Clearing the pause values and capturing startTime makes Update measure elapsed time from
		// this call, not from an earlier assignment.
		pauseTime = 0;
		pauseKeepTime = 0;
		startTime = (int)Time.time;
		if (Label_EscapeTime) {
			escapeTime = UserRaidListData.limitSecond;
			// Same HH:MM:SS layout as in Update; for example limitSecond 7384 gives "02:03:04".
			Label_EscapeTime.text = string.Format("{0:D2}",escapeTime/3600) + ":" + string.Format("{0:D2}",(escapeTime/60)%60) + ":" + string.Format("{0:D2}",escapeTime%60);
		}

		if (Bar_RaidHp) {
			Bar_RaidHp.GaugeNum = UserRaidListData.raidbossHp;
			Bar_RaidHp.GaugeMax = UserRaidListData.raidbossMaxHp;
		}

		if (Label_RaidHp) {
			Label_RaidHp.text = string.Format("{0:#,0}",UserRaidListData.raidbossHp);
		}

		if (Label_UserName) {
			if (m_isOwn) {
				Label_UserName.text = masterDataManager.Instance.UserStatus.playerInfo.nickname;
			}
			else {
				Label_UserName.text = UserRaidListData.userData.nickname;
			}
		}

		if (Label_UserNameNoBold) {
			if (m_isOwn) {
				Label_UserNameNoBold.text = masterDataManager.Instance.UserStatus.playerInfo.nickname;
			} else {
				Label_UserNameNoBold.text = UserRaidListData.userData.nickname;
			}
		}

		if (Label_StartTime) {
			Label_StartTime.text = "2014/01/01";
		}

		if (Label_ParticipantNum) {
			Label_ParticipantNum.text = UserRaidListData.joinUserCount.ToString();
		}

		if (Label_ParticipantMaxNum) {
			Label_ParticipantMaxNum.text = "30";
		}

		// exchainblock is set when either chain block becomes visible, and it decides whether
		// Bg_Chain is shown.
		bool exchainblock = false;
		if (Object_ChainGroup != null) {
			if (UserRaidListData.chainCount > 0 && UserRaidListData.chainLimitSecond > 0) {
				Object_ChainGroup.SetActive (true);
				if(TMP_ChainNum){
					TMP_ChainNum.text = string.Format("<i>{0:#,0}</i>", UserRaidListData.chainCount);
				}
				if (LabelChainNum) {
					LabelChainNum.text = string.Format ("[b]{0:#,0}", UserRaidListData.chainCount);
				}
				exchainblock = true;
			}
			else {
				Object_ChainGroup.SetActive (false);
			}
		}
		else {
			// Without a chain group to hide, the chain numbers are written even when chainCount is
			// 0.
			if (TMP_ChainNum) {
				TMP_ChainNum.text = string.Format ("<i>{0:#,0}</i>", UserRaidListData.chainCount);
			}
			if (LabelChainNum) {
				LabelChainNum.text = string.Format ("[b]{0:#,0}", UserRaidListData.chainCount);
			}
		}

		if (Label_HistoryChainNum != null) {
			Label_HistoryChainNum.text = string.Format ("{0:#,0}", UserRaidListData.chainCount);
		}

		if (Object_ChainLimitTime != null) {
			if (UserRaidListData.chainCount > 0 && UserRaidListData.chainLimitSecond > 0) {
				Object_ChainLimitTime.SetActive(true);
				chainLimitTime = UserRaidListData.chainLimitSecond;
				// Chain time uses MM:SS; 125 seconds gives "02:05". Label_ChainLimitTime is
				// written without a null check, so it must be wired whenever Object_ChainLimitTime
				// is.
				Label_ChainLimitTime.text = string.Format ("{0:D2}", chainLimitTime / 60) + ":" + string.Format ("{0:D2}", chainLimitTime % 60);
				if (Label_ChainLimitTimeGlow) {
					Label_ChainLimitTimeGlow.text = string.Format ("{0:D2}", chainLimitTime / 60) + ":" + string.Format ("{0:D2}", chainLimitTime % 60);
				}
				exchainblock = true;
			}
			else
			{
				Object_ChainLimitTime.SetActive(false);
			}
		}

		if (Bg_Chain != null) {
			Bg_Chain.SetActive (exchainblock);
		}

		if (Texture_UserIcon) {
			if (m_isOwn) {
				RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync (masterDataManager.Instance.UserStatus.playerInfo.jobData.jobAvatarId,
					( Texture2D x ) => {
						Texture_UserIcon.mainTexture = x;
					});
			} else {
				// The avatar id falls back to 0 when the other user or their job data is missing.
				int targetAvatarId = 0;
				if (UserRaidListData.userData != null && UserRaidListData.userData.jobData != null) {
					targetAvatarId = UserRaidListData.userData.jobData.jobAvatarId;
				}
				RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync (targetAvatarId,
					( Texture2D x ) => {
						Texture_UserIcon.mainTexture = x;
					});

			}
		}

		if (Texture_UserIconTall) {
			if (m_isOwn) {
				RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync (masterDataManager.Instance.UserStatus.playerInfo.jobData.jobAvatarId,
					( Texture2D x ) => {
						Texture_UserIconTall.mainTexture = x;
					}, true);
			} else {
				// Only jobData is checked here; userData is already non-null because m_isOwn
				// covers the null case.
				RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync (UserRaidListData.userData.jobData != null ? UserRaidListData.userData.jobData.jobAvatarId : 0,
					( Texture2D x ) => {
						Texture_UserIconTall.mainTexture = x;
					}, true);
			}
		}
		if (Sprite_New) {
			// Once the player has attacked, the new marker is hidden and the support-request
			// marker appears only for someone else's raid with helpFlg set. Before the player
			// attacks, only the new marker shows.
			if (UserRaidListData.userAttackFlg) {
				Sprite_New.gameObject.SetActive(false);
				if(Sprite_SupportRequest){
					Sprite_SupportRequest.gameObject.SetActive(UserRaidListData.userId != masterDataManager.Instance.UserStatus.playerInfo.userId && UserRaidListData.helpFlg);
				}
			}
			else{
				Sprite_New.gameObject.SetActive(true);
				if(Sprite_SupportRequest){
					Sprite_SupportRequest.gameObject.SetActive(false);
				}
			}
		}
		else{
			// With no new-marker sprite, the support-request marker follows the same rule as in
			// the attacked case.
			if(Sprite_SupportRequest){
				Sprite_SupportRequest.gameObject.SetActive(UserRaidListData.userId != masterDataManager.Instance.UserStatus.playerInfo.userId && UserRaidListData.helpFlg);
			}
		}

		if (Object_SparkFlg) {
			if (UserRaidListData.sparkFlg) {
				Object_SparkFlg.SetActive (true);
			} else {
				Object_SparkFlg.SetActive (false);
			}
		}
	}

	void Update(){
		// Runs once at least one whole second of Time.time has passed, or when a pause span is
		// waiting in pauseTime.
		if(startTime < (int)Time.time || pauseTime < 0){
			// Both timers lose the elapsed whole seconds plus the paused span; for example
			// startTime 100, Time.time 101.4 and pauseTime -30 take off 31.
			escapeTime += startTime - (int)Time.time + pauseTime;
			chainLimitTime += startTime - (int)Time.time + pauseTime;
			pauseTime = 0;
			startTime = (int)Time.time;
			// Both timers are clamped at zero, so the labels stop at 00:00:00 and 00:00.
			escapeTime = escapeTime < 0 ? 0 : escapeTime;
			chainLimitTime = chainLimitTime < 0 ? 0 : chainLimitTime;
			if(Label_EscapeTime != null){
				Label_EscapeTime.text = string.Format("{0:D2}",escapeTime/3600) + ":" + string.Format("{0:D2}",(escapeTime/60)%60) + ":" + string.Format("{0:D2}",escapeTime%60);
			}
			// The activeSelf check ensures only a visible chain block is refreshed. Once the chain
			// time reaches 0 the block and its glow label are hidden, and later frames skip them.
			if(Object_ChainLimitTime != null && Object_ChainLimitTime.activeSelf){
				if(chainLimitTime > 0){
					Label_ChainLimitTime.text = string.Format("{0:D2}",chainLimitTime/60) + ":" + string.Format("{0:D2}",chainLimitTime%60);
					if(Label_ChainLimitTimeGlow){
						Label_ChainLimitTimeGlow.text = string.Format("{0:D2}",chainLimitTime/60) + ":" + string.Format("{0:D2}",chainLimitTime%60);
					}
				}
				else{
					Object_ChainLimitTime.SetActive(false);
					if(Label_ChainLimitTimeGlow){
						Label_ChainLimitTimeGlow.gameObject.SetActive(false);
					}
				}
			}
		}
	}

	void OnApplicationPause(bool pause){
		if(pause){
			// Stores the pause moment in whole seconds of real time, which unlike Time.time is not
			// scaled.
			pauseKeepTime = (int)Time.realtimeSinceStartup;
		}
		else{
			// For example, pausing at 200 and resuming at 260 sets pauseTime to -60. A pause
			// recorded while the stored value is still 0 is not counted.
			if(pauseKeepTime > 0 && pauseKeepTime < (int)Time.realtimeSinceStartup){
				pauseTime = pauseKeepTime - (int)Time.realtimeSinceStartup;
				pauseKeepTime = 0;
			}
		}
	}

}

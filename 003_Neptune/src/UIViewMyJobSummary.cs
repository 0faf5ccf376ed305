/*
 * Fills one job/avatar summary panel from master data and the player's job records. Every
 * inspector widget is optional: each one that is assigned gets filled, and each null one is
 * skipped. Setting JobId, AvatarId or UserJobData, or calling SetJobAndAvatarId or Reset, runs
 * ApplyParam. ApplyParam works out the missing id from the other one, starts async texture loads
 * through the asset manager, and writes the rank, level, gauge, master bonuses, avatar type
 * bonuses, stars and job-list toggles. Two static texture dictionaries are shared by all
 * instances. PrecacheJobTexture and ApplyParam fill them when isCache is set, and ClearTextures
 * drops them. SetAdditionalExpForSummary overlays a simulated experience gain on the display that
 * ApplyParam already wrote, and keeps the resulting level row for later queries.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using TMPro;

public class UIViewMyJobSummary : MonoBehaviour
{

            #region variable
     	/// <summary>
     	/// A value of 0 or less means the job is not known yet. ApplyParam then derives it from the
     	/// avatar's JobId and writes it back here.
     	/// </summary>
     	[SerializeField] int m_JobId = 0;
	/// <summary>
	/// A value of 0 or less makes ApplyParam pick the job's default avatar and store that avatar's
	/// id here. Later texture and spine loads then use a real id.
	/// </summary>
	[SerializeField] int m_AvatarId = 0;

	[Header("ジョブ・アバター画像")]
	[SerializeField] UITexture textureAvatarIcon;
	[SerializeField] GameObject textureAvatarIconHatena;
	[SerializeField] UITexture textureAvatarIconTall;
	[SerializeField] UITexture textureAvatar;
	[SerializeField] UITexture textureAvatarDefaultMan;
	[SerializeField] UITexture textureAvatarDefaultWoman;
	[SerializeField] UITexture textureAvatarDefaultGenderUnknown;
	[SerializeField] UITexture textureJobImage;
	[SerializeField] UITexture textureJobListImage;

	[SerializeField]
	public NGUIForSpine spineSkeletonAvatar;

	[Header("ジョブ基本情報")]
	[SerializeField]
	public UILabel labelJobName;
	[SerializeField] TextMeshPro textMeshJobName;
	[SerializeField] UILabel labelJobDescription;
	[SerializeField] GameObject Go_JobDescriptionLock;
	[SerializeField]
	public UILabel labelAvatarName;
	[SerializeField] UILabel labelAvatarComment;
	[SerializeField] UILabel labelRank;
	[SerializeField] TextMeshPro textMeshRank;

	[Header("ジョブレベル")]
	[SerializeField] UILabel labelLevel;
	[SerializeField] UILabel labelLevelMax;
	[SerializeField] UILabel labelLevelAndMax;

	[SerializeField] UILabel labelLevelAndMaxItalic;
	[SerializeField] UIProgressBar labelGauge;
	[SerializeField] UICompositeToggle toggleGaugeLvMax;
	[SerializeField] UILabel labelGaugeLabel;
	[SerializeField] UILabel labelGaugeLabelForList;
	[SerializeField] GameObject objGaugeLabelLvMax;
	[SerializeField] UILabel labelJExp;
	[SerializeField] UITable tableLevelGroup;

	[Header("タイプ・属性")]
	[SerializeField]
	UICompactToggle toggleAttackType;
	[SerializeField] UICompositeToggle cToggleAttackType;

	[SerializeField] UIPartsJobTypeBonus toggleJobTypeBonus;
	[SerializeField] UILabel labelTypeBonusText;

	/// <summary>
	/// These compact arrays receive only the non-zero avatar bonuses, in loop order: slot k gets
	/// the k-th non-zero bonus. Each slot is checked against the array's Length, so the inspector
	/// size sets how many bonuses can show.
	/// </summary>
	[SerializeField] public UILabel[] labelJobAvatarBonusTypeArray = new UILabel[ 4 ];
	[SerializeField] public UILabel[] labelJobAvatarBonusKindArray = new UILabel[ 4 ];
	[SerializeField] public UILabel[] labelJobAvatarBonusNumArray = new UILabel[ 4 ];
	[SerializeField] public UILabel[] labelJobAvatarBonusNumNotPercentArray = new UILabel[ 4 ];
	[SerializeField] public UILabel[] labelJobAvatarBonusKindAndNumArray = new UILabel[ 4 ];
	[SerializeField] public UISprite[] spriteJobAvatarBonusBGArray = new UISprite[ 4 ];
	[SerializeField] public UIButtonTween[] buttonJobAvatarBonus = new UIButtonTween[ 4 ];

	[Header("ジョブアバターボーナス")]
	[SerializeField] UIToggleGroup toggleGroupAvatarBonusBitMask;

	[SerializeField] UIPartsJobAvatarBonus partsJobAvatarBonus;

	[SerializeField] public UILabel labelJobAvatarBonusFighterAttack;
	[SerializeField] public UILabel labelJobAvatarBonusFighterDefense;
	[SerializeField] public UILabel labelJobAvatarBonusMagicAttack;
	[SerializeField] public UILabel labelJobAvatarBonusMagicDefense;
	[SerializeField] public UILabel labelJobAvatarBonusSpeedAttack;
	[SerializeField] public UILabel labelJobAvatarBonusSpeedDefense;
	[SerializeField] public UILabel labelJobAvatarBonusMachineAttack;
	[SerializeField] public UILabel labelJobAvatarBonusMachineDefense;
	[SerializeField] public UILabel labelJobAvatarBonusTotalAttack;
	[SerializeField] public UILabel labelJobAvatarBonusTotalDefense;
	/// <summary>
	/// These arrays get one slot per (kind, type) pair in loop order, zero bonuses included. Pairs
	/// past the array's Length are skipped.
	/// </summary>
	[SerializeField] public UILabel[] labelJobAvatarBonusTypeArrayAll = new UILabel[ 8 ];
	[SerializeField] public UILabel[] labelJobAvatarBonusNotPercentTypeArrayAll = new UILabel[ 8 ];


	[Header("アイコン")]
    [SerializeField] GameObject objIsJobMasterIcon;
	[SerializeField] GameObject objIsJobExtraIcon;

	/// <summary>
	/// A static cache shared by all instances. It holds job images loaded with the flag false,
	/// which ApplyParam uses when there is no live user job record. It is keyed by job id.
	/// </summary>
	private static Dictionary<int, Texture> m_jobOffTextureCache = null;

	/// <summary>
	/// Turns on the use of the static caches in ApplyParam. ClearTextures does nothing unless this
	/// is true.
	/// </summary>
	public bool isCache = false;
	[Header("マスターボーナス")]
	[SerializeField] public UILabel labelMasterPhysicalAttack;
	[SerializeField] public UILabel labelMasterPhysicalDefense;
	[SerializeField] public UILabel labelMasterMagicAttack;
	[SerializeField] public UILabel labelMasterMagicDefense;

	[SerializeField] public UILabel labelMasterExtraPhysicalAttack;
	[SerializeField] public UILabel labelMasterExtraPhysicalDefense;
	[SerializeField] public UILabel labelMasterExtraMagicAttack;
	[SerializeField] public UILabel labelMasterExtraMagicDefense;

	[SerializeField] public UILabel labelMasterAndExtraPhysicalAttack;
	[SerializeField] public UILabel labelMasterAndExtraPhysicalDefense;
	[SerializeField] public UILabel labelMasterAndExtraMagicAttack;
	[SerializeField] public UILabel labelMasterAndExtraMagicDefense;

	[Header("その他")]
	[SerializeField] TextMeshPro		questionLabel;

	// アバタータイプの表示
	[SerializeField]
	UICompositeToggle cToggleAvatarType;

	// 特技
	[SerializeField]
	UIGrid gridAbilityList;

	// JobLv表現(2～6)
	[SerializeField]
	UILabel labelJobLvStep;

	// マスター・エクストラ表示
	[SerializeField]
	bool IsDispMasterIcon = false; 

	// 星
	[SerializeField] UICompositeToggle cToggleStarMainView;	// ★3あるかどうか
	/// <summary>
	/// When cToggleStar_2 is active it takes priority in ApplyParam and uses a two-star count.
	/// Otherwise cToggleStar uses the three-star count.
	/// </summary>
	[SerializeField] UICompositeToggle cToggleStar;
	[SerializeField] UICompositeToggle cToggleStar_2;
	[SerializeField] UICompositeToggle cToggleStarBg;

	// NEWマーク
	[SerializeField] UICompositeToggle cToggleNewMark;

	// 所持数
	[SerializeField] UILabel labelAvatarOwnNum;

	[Header("ジョブリスト用")]
	// 解禁済み
	[SerializeField] UICompositeToggle Toggle_JobListName;
	// ジョブパネル背景
	[SerializeField] UICompositeToggle Toggle_JobListPanel;
	// ジョブステータス(まだ開放条件を満たしてません。マスターしてません。エクストラしてません。)
	[SerializeField] UICompositeToggle Toggle_JobListStatus;
	// アバタータイプ
	[SerializeField] UICompositeToggle Toggle_AvatarType;
	// タイプボーナス　攻撃/防御
	[SerializeField] UIPartsJobTypeBonus Toggle_JobTypeBonus;


	[Header("ジョブ詳細用")]
	// マスターアイテム再生
	[SerializeField] UICompositeToggle Toggle_JobMaster;
	// エクストラアイテム再生
	[SerializeField] UICompositeToggle Toggle_JobExtra;

	/// <summary>
	/// simulateJobExp stays 0 until SetAdditionalExpForSummary stores the player's exp plus the
	/// simulated gain. GetRestExp reads it.
	/// </summary>
	bool	m_AllNazoFlag = false;
	int		simulateJobExp = 0;

        #endregion	// variable

/// <summary>
/// The setter does nothing when the value is unchanged. ApplyParam fetches its own user job record,
/// so the record cached here is for callers of UserJobData.
/// </summary>
public		int JobId {		// ジョブID
		get {	// getter
				return m_JobId;
		}
		set {	// setter
				if( m_JobId != value ){
						m_JobId = value;

						_userJobData = masterDataManager.Instance.GetUserJobData( m_JobId );

					ApplyParam();
				}
		}
}

/// <summary>
/// The setter runs ApplyParam only on a change. Setting 0 lets ApplyParam substitute the job's
/// default avatar.
/// </summary>
public		int AvatarId {	// アバターID
		get {	// getter
				return m_AvatarId;
		}
		set {	// setter
				if( m_AvatarId != value ){
						m_AvatarId = value;
					ApplyParam();
				}
		}
}

uJobListData	_userJobData	=	null;
		/// <summary>
		/// Unlike the id setters, this setter runs ApplyParam on every assignment, even when the
		/// value is the same.
		/// </summary>
		public	uJobListData	UserJobData
		{
				set
				{
						_userJobData	=	value;
						ApplyParam();
				}
				get
				{
						return	_userJobData;
				}
		}

// アバターを隠す。衣装確認コンテンツで使う。
public		bool	IsAvatarHidden {
		get {
				return m_isAvatarHidden;
		}
		// Hiding tints the avatar black at full alpha and shows the question label. Showing
		// restores a white tint, so the texture's own colours show. ApplyParam only swaps
		// mainTexture and never the colour, so the hidden state survives a re-apply.
		set {
				if( value == true ){
					if (questionLabel) questionLabel.gameObject.SetActive(true);
					if (textureAvatar) textureAvatar.color = new Color(0.0f,0.0f,0.0f,1.0f);
				}else{
					if (questionLabel) questionLabel.gameObject.SetActive(false);
					if (textureAvatar) textureAvatar.color = new Color(1.0f,1.0f,1.0f,1.0f);
				}
				m_isAvatarHidden = value;
		}
}

bool	m_isAvatarHidden = false;

SkeletonAnimation	m_SkeletonAnimationAvatar = null;

public		JobExperienceData	ResultJobData {
		get {
				return m_ResultJobData;
		}
}

/// <summary>
/// ApplyParamAllNazo runs for either value, so setting false does not bring back the real text.
/// Reset or SetJobAndAvatarId is needed for that.
/// </summary>
public		bool	AllNazoFlag {
		get {
				return m_AllNazoFlag;
		}
		set {
				m_AllNazoFlag = value;
				ApplyParamAllNazo();
		}
}

	/// <summary>
	/// Detaches this instance's avatar-default and job textures, then clears and nulls both static
	/// caches. This affects every instance. The next ApplyParam with isCache set creates empty
	/// caches again.
	/// </summary>
	public void ClearTextures()
	{
		if( isCache == false ) return;
		if( textureAvatarIcon != null ){
			textureAvatarIcon.mainTexture = null;
		}

		if( textureAvatarDefaultGenderUnknown != null ){
			textureAvatarDefaultGenderUnknown.mainTexture = null;
		}

		if( textureAvatarDefaultMan != null ){
			textureAvatarDefaultMan.mainTexture = null;
		}

		if( textureAvatarDefaultWoman != null ){
			textureAvatarDefaultWoman.mainTexture = null;
		}

		if( textureJobImage != null ){
			textureJobImage.mainTexture = null;
		}

		if( textureJobListImage != null ){
			textureJobListImage.mainTexture = null;
		}		

		if( m_jobTextureCache != null ) {
			m_jobTextureCache.Clear();
			m_jobTextureCache = null;
		}
		if( m_jobOffTextureCache != null ) {
			m_jobOffTextureCache.Clear();
			m_jobOffTextureCache = null;
		}
	}

	/// <summary>
	/// A static cache of job images loaded with the flag true. ApplyParam uses it when the user
	/// record is live, and always for the list image.
	/// </summary>
	private static Dictionary<int, Texture> m_jobTextureCache = null;

	/// <summary>
	/// Creates both caches if needed. It queues a load only when the id is not cached yet, and the
	/// key is added only when the load finishes, so calls made while a load is pending queue
	/// another one. The callback stores the result only if the cache still exists, so a
	/// ClearTextures in between discards it.
	/// </summary>
	public static void PrecacheJobTexture( int JobId ) {
		if( m_jobTextureCache == null ) {
			m_jobTextureCache = new Dictionary<int, Texture>();
		}
		if( m_jobOffTextureCache == null ) {
			m_jobOffTextureCache = new Dictionary<int, Texture>();
		}
		if( m_jobTextureCache.ContainsKey( JobId ) == false ) {
			RsSingleton<RsAssetManager>.Instance.LoadJobImageAsync( JobId, true, (x) => {
				if( m_jobTextureCache != null ) {
					m_jobTextureCache[ JobId ] = x;
				}
			});
		}
	}

	/// <summary>
	/// Re-runs ApplyParam with the current ids. Unity also calls a MonoBehaviour method named Reset
	/// in the editor when the component is added or reset.
	/// </summary>
	public void Reset()
	{
		ApplyParam();
	}

	/// <summary>
	/// The main refresh. It resolves ids, looks up master and user data, and writes every assigned
	/// widget. SpineLoadCallback goes only to the spine avatar, which calls it once its load is
	/// done.
	/// </summary>
	protected virtual	void	ApplyParam( System.Action SpineLoadCallback = null )
	{
			// The caches are created lazily here so the cache lookups below never index a null
			// dictionary while isCache is true.
			if( isCache )
			{
				if (m_jobTextureCache == null)
				{
					m_jobTextureCache = new Dictionary<int, Texture>();
				}
				if (m_jobOffTextureCache == null)
				{
					m_jobOffTextureCache = new Dictionary<int, Texture>();
				}
			}
			JobData					jobData		=	null;
			JobAvatarData		avatarData	=	null;
			// This is read fresh instead of from _userJobData. A null record is treated everywhere
			// below as "no user record", with level 1 and exp 0 shown.
			uJobListData		ujobData		=	masterDataManager.Instance.GetUserJobData( m_JobId );
			LogHelper.Log( "dev_log @@@@@ m_JobId : " + m_JobId );
			LogHelper.Log( "dev_log @@@@@ m_AvatarId : " + m_AvatarId );

			// ジョブIDとアバターIDわかっている
			if( m_JobId > 0  &&  m_AvatarId > 0 )
			{
					// Both ids are known, so each is looked up directly and neither is rewritten.
					jobData		=	masterDataManager.Instance.GetJobData( m_JobId );
					avatarData	=	masterDataManager.Instance.GetJobAvatarData( m_AvatarId );
			}
			else
			// ジョブIDわかっている。アバターIDわかっていない。
			if( m_JobId > 0  &&  m_AvatarId <= 0 )
			{
					// Only the job is known. The job's default avatar is used, and its id is
					// stored so the avatar loads below use it.
					jobData		=	masterDataManager.Instance.GetJobData( m_JobId );
					avatarData	=	masterDataManager.Instance.GetJobAvatarDefaultData( m_JobId );
					m_AvatarId = avatarData.JobAvatarId;
			}
			else
			// アバターIDわかっている。ジョブIDわかっていない。
			if( m_AvatarId > 0  &&  m_JobId <= 0 )
			{
					// Only the avatar is known. The job comes from the avatar's JobId and is
					// stored back. If both ids are 0 or less, jobData and avatarData stay null.
					avatarData	=	masterDataManager.Instance.GetJobAvatarData( m_AvatarId );
					jobData		=	masterDataManager.Instance.GetJobData( avatarData.JobId ) as JobData;
					m_JobId = jobData.JobId;
			}
			bool	bOpenAvatar	=	true;
			// bOpenAvatar becomes false when the user avatar lookup for this id returns null. It
			// controls the textureAvatarIconHatena overlay.
			JobAvatarData avatarDataCheck = masterDataManager.Instance.GetUserJobAvatarDataFromMaster( m_AvatarId );
			if( avatarDataCheck == null )
			{
					bOpenAvatar	=	false;
			}

			// Missing data is only logged. The method then continues with the same references.
			if( jobData == null ){
				LogHelper.LogError( "not found job data. JobId = " + m_JobId + " / AvatarId = " + m_AvatarId );
			}
			if( avatarData == null ){
				LogHelper.LogError( "not found avatar data. JobId = " + m_JobId + " / AvatarId = " + m_AvatarId );
			}

			if( spineSkeletonAvatar != null ) {
				spineSkeletonAvatar.SetAvatarId( m_AvatarId, SpineLoadCallback );
			}

			// The icon texture is set in the callback when the async load completes, not before
			// this method returns.
			if( textureAvatarIcon ) {
				RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync( m_AvatarId, (x) => {
					textureAvatarIcon.mainTexture = x;
				});
			}

			// The overlay shows exactly when the user avatar lookup failed.
			if( textureAvatarIconHatena != null )
			{
					textureAvatarIconHatena.SetActive( !bOpenAvatar );
			}

			if( textureAvatarIconTall ) {
				RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync( m_AvatarId, ( x )=>{
					textureAvatarIconTall.mainTexture = x;
				}, true);
			}

			if( textureAvatar ) {
				RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync( m_AvatarId, (x) => {
					textureAvatar.mainTexture = x;
				});
			}

			// Default-avatar pictures. Master data is asked for the job's default man and default
			// woman avatars.
			if( textureAvatarDefaultMan != null || textureAvatarDefaultWoman != null || textureAvatarDefaultGenderUnknown != null )
			{
					JobAvatarData avatarDefaultMan = masterDataManager.Instance.GetJobAvatarDefaultData( m_JobId, JobAvatarData.eSex.MAN );
					JobAvatarData avatarDefaultWoman = masterDataManager.Instance.GetJobAvatarDefaultData( m_JobId, JobAvatarData.eSex.WOMAN );

					// 性別不明アバターがある
					if( textureAvatarDefaultGenderUnknown != null && ( avatarDefaultMan == null || avatarDefaultWoman == null ) )
					{
						// The gender-unknown widget is used when it exists and at least one gender
						// default is missing. It shows whichever default exists, man first, and
						// both gendered widgets are hidden. For example, with a man default and no
						// woman default, the unknown widget shows the man's image.
						if( avatarDefaultMan != null )
						{
								RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync( avatarDefaultMan.JobAvatarId, (x) => {
									textureAvatarDefaultGenderUnknown.mainTexture = x;
								});
						}
						else
						if( avatarDefaultWoman != null )
						{
								RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync( avatarDefaultWoman.JobAvatarId, (x) => {
									textureAvatarDefaultGenderUnknown.mainTexture = x;
								});
						}

						if( textureAvatarDefaultMan != null )
						{
								textureAvatarDefaultMan.gameObject.SetActive( false );
						}
						if( textureAvatarDefaultWoman != null )
						{
								textureAvatarDefaultWoman.gameObject.SetActive( false );
						}
					}
					else
					{
						// Otherwise each gendered widget is shown and loaded only if its default
						// exists, and the gender-unknown widget is hidden.
						if( textureAvatarDefaultGenderUnknown != null )
						{
								textureAvatarDefaultGenderUnknown.gameObject.SetActive( false );
						}

						if( textureAvatarDefaultMan != null )
						{
								if( avatarDefaultMan != null )
								{
										RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync( avatarDefaultMan.JobAvatarId, (x) => {
											textureAvatarDefaultMan.mainTexture = x;
										});
										textureAvatarDefaultMan.gameObject.SetActive( true );
								}else{
										textureAvatarDefaultMan.gameObject.SetActive( false );
								}
						}

						if( textureAvatarDefaultWoman != null )
						{
								if( avatarDefaultWoman != null )
								{
										RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync( avatarDefaultWoman.JobAvatarId, (x) => {
											textureAvatarDefaultWoman.mainTexture = x;
										});
										textureAvatarDefaultWoman.gameObject.SetActive( true );
								}else{
										textureAvatarDefaultWoman.gameObject.SetActive( false );
								}
						}

						// When both gendered pictures end up active, the main avatar image is
						// hidden so the pair takes its place.
						if( textureAvatarDefaultMan != null && textureAvatarDefaultWoman != null ){
							if( textureAvatarDefaultMan.gameObject.activeSelf && textureAvatarDefaultWoman.gameObject.activeSelf ){
								if( textureAvatar != null ) textureAvatar.gameObject.SetActive( false );
							}
						}
					}
			}// if( textureAvatarDefaultMan != null || textureAvatarDefaultWoman != null || textureAvatarDefaultGenderUnknown != null )


			// for Job Detail Window
			bool isBet = false;
			// isBet is true only when ujobData tests true as an APIObjectScriptableBase. It
			// selects the job image variant and the cache used for it.
			if( ujobData as APIObjectScriptableBase )
			{
				isBet = true;
				LogHelper.Log( "dev_log @@@@@ user_job_data.level : " + ujobData.level );
			}

			// テクスチャ
			if( textureJobImage != null )
			{
				// A live user record uses the flag-true cache, and anything else uses the off
				// cache. With isCache set, a hit assigns the texture at once and a miss loads it
				// and stores the result.
				Dictionary<int, Texture> usingCache = isBet ? m_jobTextureCache : m_jobOffTextureCache;
				if( isCache && usingCache.ContainsKey( jobData.JobId ) ) {
					textureJobImage.mainTexture = usingCache[ jobData.JobId ];
				} else 	{
					RsSingleton<RsAssetManager>.Instance.LoadJobImageAsync( jobData.JobId, isBet, (x) => {
						textureJobImage.mainTexture = x;
						if( isCache ) {
							usingCache[ jobData.JobId ] = x;
						}
					});
				}
			}

			if( textureJobListImage )
			{
				// The list image always uses the flag-true variant and cache, whatever the user
				// record.
				Dictionary<int, Texture> usingCache = m_jobTextureCache;
				if( isCache && usingCache.ContainsKey( jobData.JobId ) ) {
					textureJobListImage.mainTexture = usingCache[ jobData.JobId ];
				} else 	{
					RsSingleton<RsAssetManager>.Instance.LoadJobImageAsync( jobData.JobId, true, (x) => {
						textureJobListImage.mainTexture = x;
						if( isCache ) {
							usingCache[ jobData.JobId ] = x;
						}
					});
				}
			}

			if( labelRank ) {
				labelRank.text = RsEnumAliasExt.GetAlias( jobData.JobRank );
			}
			if( textMeshRank ) {
				textMeshRank.text =  RsEnumAliasExt.GetAlias( jobData.JobRank );
			}

			// Without a live user record the level shows as 1.
			if( labelLevel ) {
				if( ujobData as APIObjectScriptableBase )
				{
						labelLevel.text = ujobData.level.ToString();
				}else{
						labelLevel.text = "1";
				}
			}
			if( labelLevelMax ) {
				labelLevelMax.text = jobData.MaxLevel.ToString();
			}
			if( labelLevelAndMax )
			{
				if( ujobData as APIObjectScriptableBase )
				{
						// NGUI colour markup: for level 5 of max 10 the text is "[ffffff]5[-]/10",
						// shown as 5/10 with the 5 coloured and the rest in the label's colour.
						labelLevelAndMax.text = "[ffffff]" + ujobData.level + "[-]/" + jobData.MaxLevel;
				}else{
						labelLevelAndMax.text = "[ffffff]" + 1 + "[-]/" + jobData.MaxLevel;
				}
			}
			if( labelLevelAndMaxItalic )
			{
				if( ujobData as APIObjectScriptableBase )
				{
						// Same layout, with the "[i]" tag for italics and a different colour for
						// the current level.
						labelLevelAndMaxItalic.text = "[i][ffd800]" + ujobData.level + "[-]/" + jobData.MaxLevel;
				}else{
						labelLevelAndMaxItalic.text = "[i][ffd800]" + 1 + "[-]/" + jobData.MaxLevel;
				}
			}

			if( labelJobName ) {
				labelJobName.text = jobData.JobName;
			}
			if( textMeshJobName ) {
				textMeshJobName.text = jobData.JobName;
			}
			if( labelJobDescription != null )
			{
					labelJobDescription.text = jobData.JobDescription;
			}
			if( labelAvatarName ) {
				labelAvatarName.text = avatarData.JobAvatarTitle;
			}
			if( labelAvatarComment ) {
				labelAvatarComment.text = avatarData.JobAvatarText;
			}
			if( labelGauge ) {
				// GetNextExpBar returns the fraction of the current level's range already earned.
				// It returns 1.0 at max level or when no experience row is found.
				labelGauge.value = 0.0f;
				labelGauge.value = GetNextExpBar( m_JobId );
			}

			// True only when a user record exists and its level is at least MaxLevel.
			bool bLvMax = IsJobLvMax();
			if( objGaugeLabelLvMax ) {
				objGaugeLabelLvMax.SetActive( bLvMax );
			}

			if( bLvMax == true )
			{	// LvMax
				// At max, a dedicated max object, if present, replaces the plain gauge label.
				// Otherwise the label reads MAX and the list label gets its own max text. With the
				// object present, the list label is left untouched.
				if( objGaugeLabelLvMax ) {
					if( labelGaugeLabel ) {
						labelGaugeLabel.gameObject.SetActive( false );
					}
				}
				else {
					if (labelGaugeLabel) {
						labelGaugeLabel.gameObject.SetActive(true);
						labelGaugeLabel.text = "MAX";
					}
					if ( labelGaugeLabelForList ) {
						labelGaugeLabelForList.gameObject.SetActive(true);
						labelGaugeLabelForList.text = string.Format("[ffaa00]JLv MAX");
					}
				}
			}else{		// not LvMax
				// Below max, the remaining JExp is formatted with group separators, for example
				// 12345 becomes 12,345 under a comma culture.
				if( labelGaugeLabel ) {
					labelGaugeLabel.gameObject.SetActive( true );
					labelGaugeLabel.text = "あと" + string.Format("{0:#,0}", GetNextExp( m_JobId ) ) + "JExp";
				}
				if ( labelGaugeLabelForList ) {
					labelGaugeLabelForList.gameObject.SetActive( true );
					labelGaugeLabelForList.text = "必要JExp\n" + string.Format("{0:#,0}", GetNextExp( m_JobId ) );
				}
			}

			if( toggleGaugeLvMax != null ) {
				toggleGaugeLvMax.booleanValue = bLvMax;
			}

			if( labelJExp ) {
				int jExp = 0;
				if( ujobData as APIObjectScriptableBase ) {
						jExp = ujobData.exp;
				}
				// The "D" format prints the bare integer without separators. It is 0 without a
				// live user record.
				labelJExp.text = jExp.ToString( "D" );
			}

			if( toggleAttackType ) {
				// PHYSICAL switches the toggle on and MAGIC switches it off. Any other
				// NormalAttack value leaves the toggle as it was.
				switch( jobData.NormalAttack ) {
					case (int)JobData.ATTACK_TYPE.PHYSICAL:
						toggleAttackType.actived = true;
						break;
					case (int)JobData.ATTACK_TYPE.MAGIC:
						toggleAttackType.actived = false;
						break;
				}
			}

			if( cToggleAttackType ) {
				switch( jobData.NormalAttack ) {
					case (int)JobData.ATTACK_TYPE.PHYSICAL:
						cToggleAttackType.booleanValue = true;
						break;
					case (int)JobData.ATTACK_TYPE.MAGIC:
						cToggleAttackType.booleanValue = false;
						break;
				}
			}

			if( toggleJobTypeBonus != null ) {
				toggleJobTypeBonus.Apply( m_JobId, 0 );
			}

			// マスターアイコンをオンにするかどうか
			if( objIsJobMasterIcon != null && ujobData != null )
			{
					// The master icon lights at or above MasterLevel. With no user record this
					// block is skipped and the icon keeps its previous state.
					if( ujobData.level >= jobData.MasterLevel )
					{
							objIsJobMasterIcon.SetActive( true );
					}else
					{
							objIsJobMasterIcon.SetActive( false );
					}
			}


			// エクストラアイコンをオンにするかどうか
			if( objIsJobExtraIcon != null && ujobData != null )
			{
					// The extra icon needs the job to have levels beyond the master level and the
					// user to have reached MaxLevel.
					if( jobData.MaxLevel > jobData.MasterLevel && ujobData.level >= jobData.MaxLevel )
					{
							objIsJobExtraIcon.SetActive( true );
					}
					else
					{
							objIsJobExtraIcon.SetActive( false );
					}
			}

			// MasterBonus11–14 fill the master labels and 21–24 fill the extra labels. A positive
			// value turns the label cyan (0,1,1), and anything else turns it white.
			if( labelMasterPhysicalAttack ) {
				if( jobData.MasterBonus11 > 0 ){
					labelMasterPhysicalAttack.color = new Color(0,1.0f,1.0f);
				}else
				{
				labelMasterPhysicalAttack.color = Color.white;
				}
				labelMasterPhysicalAttack.text = JobAvatarData.CalcBonusRatingStr( jobData.MasterBonus11, true );
			}
			if( labelMasterMagicAttack ) {
				if( jobData.MasterBonus12 > 0 ){
					labelMasterMagicAttack.color = new Color(0,1.0f,1.0f);
				}else
				{
				labelMasterMagicAttack.color = Color.white;
				}
				labelMasterMagicAttack.text = JobAvatarData.CalcBonusRatingStr( jobData.MasterBonus12, true );
			}
			if( labelMasterPhysicalDefense ) {
				if( jobData.MasterBonus13 > 0 ){
					labelMasterPhysicalDefense.color = new Color(0,1.0f,1.0f);
				}else
				{
				labelMasterPhysicalDefense.color = Color.white;
				}
				labelMasterPhysicalDefense.text = JobAvatarData.CalcBonusRatingStr( jobData.MasterBonus13, true );
			}
			if( labelMasterMagicDefense ) {
				if( jobData.MasterBonus14 > 0 ){
					labelMasterMagicDefense.color = new Color(0,1.0f,1.0f);
				}else
				{
				labelMasterMagicDefense.color = Color.white;
				}
				labelMasterMagicDefense.text = JobAvatarData.CalcBonusRatingStr( jobData.MasterBonus14, true );
			}

			if( labelMasterExtraPhysicalAttack ) {
				if( jobData.MasterBonus21 > 0 ){
					labelMasterExtraPhysicalAttack.color = new Color(0,1.0f,1.0f);
				}else
				{
				labelMasterExtraPhysicalAttack.color = Color.white;
				}
				labelMasterExtraPhysicalAttack.text = JobAvatarData.CalcBonusRatingStr( jobData.MasterBonus21, true );
			}
			if( labelMasterExtraMagicAttack ) {
				if( jobData.MasterBonus22 > 0 ){
					labelMasterExtraMagicAttack.color = new Color(0,1.0f,1.0f);
				}else
				{
				labelMasterExtraMagicAttack.color = Color.white;
				}
				labelMasterExtraMagicAttack.text = JobAvatarData.CalcBonusRatingStr( jobData.MasterBonus22, true );
			}
			if( labelMasterExtraPhysicalDefense ) {
				if( jobData.MasterBonus23 > 0 ){
					labelMasterExtraPhysicalDefense.color = new Color(0,1.0f,1.0f);
				}else
				{
				labelMasterExtraPhysicalDefense.color = Color.white;
				}
				labelMasterExtraPhysicalDefense.text = JobAvatarData.CalcBonusRatingStr( jobData.MasterBonus23, true );
			}
			if( labelMasterExtraMagicDefense ) {
				if( jobData.MasterBonus24 > 0 ){
					labelMasterExtraMagicDefense.color = new Color(0,1.0f,1.0f);
				}else
				{
				labelMasterExtraMagicDefense.color = Color.white;
				}
				labelMasterExtraMagicDefense.text = JobAvatarData.CalcBonusRatingStr( jobData.MasterBonus24, true );
			}

			// The combined labels add the master and extra values of the same stat, for example
			// MasterBonus11 + MasterBonus21. Their colour is not set here.
			if( labelMasterAndExtraPhysicalAttack ) {
				labelMasterAndExtraPhysicalAttack.text = JobAvatarData.CalcBonusRatingStr( jobData.MasterBonus11 + jobData.MasterBonus21, true );
			}
			if( labelMasterAndExtraMagicAttack ) {
				labelMasterAndExtraMagicAttack.text = JobAvatarData.CalcBonusRatingStr( jobData.MasterBonus12 + jobData.MasterBonus22, true );
			}
			if( labelMasterAndExtraPhysicalDefense ) {
				labelMasterAndExtraPhysicalDefense.text = JobAvatarData.CalcBonusRatingStr( jobData.MasterBonus13 + jobData.MasterBonus23, true );
			}
			if( labelMasterAndExtraMagicDefense ) {
				labelMasterAndExtraMagicDefense.text = JobAvatarData.CalcBonusRatingStr( jobData.MasterBonus14 + jobData.MasterBonus24, true );
			}

			if( toggleGroupAvatarBonusBitMask != null )
			{
					// Bit i is set when GetAvatarBonusNum(i) is positive. That method returns the
					// i-th positive bonus, so the set bits are always the lowest ones. For
					// example, 3 positive bonuses with 4 toggles give 0b0111 = 7. The "& 31" keeps
					// the shift inside an int's 32 bits.
					int	bitMask = 0;

					for( int i = 0; i < toggleGroupAvatarBonusBitMask.toggles.Count; i++ )
					{
							double bonusNum = GetAvatarBonusNum( i );
						if( bonusNum > 0 ) {
							bitMask |= 1 << ( i & 31 );
						}
					}

					toggleGroupAvatarBonusBitMask.bitMaskValue = bitMask;
			}

			// 配列で渡されるボーナスラベル
			// キャラ限定アバター数を調べる
			List<JobAvatarData> allAvatarList = masterDataManager.Instance.GetUserAvatarDataAllFromJobId( jobData.JobId );
			// Counts the user's avatars for this job without CharaAvatarFlg. The count is passed
			// as the last argument of every AvatarTypeBonus call below. GetAvatarBonusNum and the
			// related methods count in the same way.
			int nosearchCharaAvatarCount = 0;

			if( allAvatarList != null && allAvatarList.Count > 0 )
			{
				foreach( JobAvatarData single_avatarData in allAvatarList )
				{
					if( single_avatarData.CharaAvatarFlg == false )
					{
						nosearchCharaAvatarCount++;
					}
				}
			}

			// The array labels are filled if any array reference is set.
			if( labelJobAvatarBonusTypeArray != null || labelJobAvatarBonusKindArray != null || labelJobAvatarBonusNumArray != null
				|| labelJobAvatarBonusNumNotPercentArray != null || labelJobAvatarBonusKindAndNumArray != null
				|| spriteJobAvatarBonusBGArray != null || labelJobAvatarBonusTypeArrayAll != null || labelJobAvatarBonusNotPercentTypeArrayAll != null )
			{
					int	orderLabelIndex	=	0;
					int	orderLabelIndexAll	=	0;

				// The loops cast indices straight to enum values, so they treat both enums as
				// running from 0 with no gaps, and they start at 1 to skip value 0, which
				// GetAvatarBonusDetail uses as NONE. The order is kind-major: every type for kind
				// 1, then every type for kind 2.
				int eCardKindLenghth = System.Enum.GetValues(typeof(CardData.eCardKind)).Length;
				int eCardTypeLength  = System.Enum.GetValues(typeof(CardData.eCardType)).Length;

					// ボーナス種類(攻撃、防御)でループ
				for( int i = 1; i < eCardKindLenghth; i++ )
				{
					// アバターボーナスのタイプでループ
					for( int j = 1; j < eCardTypeLength; j++ )
					{
						// The bonus for this (type, kind) pair is computed from the avatar data.
						double BonusNum = avatarData.AvatarTypeBonus( ( CardData.eCardType )j, ( CardData.eCardKind )i, 0, nosearchCharaAvatarCount );

						// orderLabelIndexAll advances for every pair, so the "All" arrays line up
						// with pair order whether the bonus is zero or not.
						if( orderLabelIndexAll < labelJobAvatarBonusTypeArrayAll.Length )
						{
							if( labelJobAvatarBonusTypeArrayAll[ orderLabelIndexAll ] != null )
							{
									labelJobAvatarBonusTypeArrayAll[ orderLabelIndexAll ].text = JobAvatarData.BonusRatingStr( BonusNum, true );
							}
						}
						if( orderLabelIndexAll < labelJobAvatarBonusNotPercentTypeArrayAll.Length )
						{
							if( labelJobAvatarBonusNotPercentTypeArrayAll[ orderLabelIndexAll ] != null )
							{
									labelJobAvatarBonusNotPercentTypeArrayAll[ orderLabelIndexAll ].text = JobAvatarData.BonusRatingStr( BonusNum, false );
							}
						}

						// The compact arrays take any non-zero bonus, negatives included, while
						// GetAvatarBonusNum counts only positive ones. For example, if the first
						// non-zero pair is (MAGIC, ATTACK), slot 0 of every compact array
						// describes that pair.
						if( BonusNum != 0 )
						{
							if( orderLabelIndex < labelJobAvatarBonusTypeArray.Length )
							{
								if( labelJobAvatarBonusTypeArray[ orderLabelIndex ] != null )
								{
										labelJobAvatarBonusTypeArray[ orderLabelIndex ].text = BonusTypeName( ( CardData.eCardType )j );
								}
							}

							if( orderLabelIndex < labelJobAvatarBonusKindArray.Length )
							{
								if( labelJobAvatarBonusKindArray[ orderLabelIndex ] != null )
								{
										bool nameShort = true;
										labelJobAvatarBonusKindArray[ orderLabelIndex ].text = BonusKindName( ( CardData.eCardKind )i, nameShort );
								}
							}

							if( orderLabelIndex < labelJobAvatarBonusNumArray.Length )
							{
								if( labelJobAvatarBonusNumArray[ orderLabelIndex ] != null )
								{
										labelJobAvatarBonusNumArray[ orderLabelIndex ].text = JobAvatarData.BonusRatingStr( BonusNum, true );
								}
							}
							if( orderLabelIndex < labelJobAvatarBonusNumNotPercentArray.Length )
							{
								if( labelJobAvatarBonusNumNotPercentArray[ orderLabelIndex ] != null )
								{
										labelJobAvatarBonusNumNotPercentArray[ orderLabelIndex ].text = JobAvatarData.BonusRatingStr( BonusNum, false );
								}
							}

							if( orderLabelIndex < labelJobAvatarBonusKindAndNumArray.Length )
							{
								if( labelJobAvatarBonusKindAndNumArray[ orderLabelIndex ] != null )
								{
										labelJobAvatarBonusKindAndNumArray[ orderLabelIndex ].text = BonusKindName( ( CardData.eCardKind )i, false ) + JobAvatarData.BonusRatingStr( BonusNum, true );
								}
							}

							if( orderLabelIndex < spriteJobAvatarBonusBGArray.Length )
							{
									if( spriteJobAvatarBonusBGArray[orderLabelIndex] != null )
									{
											spriteJobAvatarBonusBGArray[orderLabelIndex].spriteName = BonusSpriteName( ( CardData.eCardType )j, ( CardData.eCardKind )i );
									}
							}

							if( orderLabelIndex < buttonJobAvatarBonus.Length )
							{
									if( buttonJobAvatarBonus[orderLabelIndex] != null )
									{
										// Clearing first keeps repeated ApplyParam calls from
										// stacking handlers. EventDelegate calls
										// OnClick_JobAvatarBonus by name with type, kind, bonus
										// and job.
										buttonJobAvatarBonus[ orderLabelIndex ].CallbackOnClick.Clear();
										buttonJobAvatarBonus[ orderLabelIndex ].CallbackOnClick.Add( new EventDelegate( this, "OnClick_JobAvatarBonus", ( CardData.eCardType )j, ( CardData.eCardKind )i, BonusNum, jobData ) );
									}
							}

							orderLabelIndex++;
						}

						orderLabelIndexAll++;
					}// for j
				}// for i
		}// if( labelJobAvatarBonusKindArray != null ...
// Fight
			if( labelJobAvatarBonusFighterAttack != null ) {
				// These fixed per-type labels compute their bonus directly and do not depend on
				// the arrays above.
				double BonusNum = avatarData.AvatarTypeBonus( CardData.eCardType.FIGHTER, CardData.eCardKind.ATTACK, 0, nosearchCharaAvatarCount );
				labelJobAvatarBonusFighterAttack.text = JobAvatarData.BonusRatingStr( BonusNum, true );
			}
			if( labelJobAvatarBonusFighterDefense != null ) {
				double BonusNum = avatarData.AvatarTypeBonus( CardData.eCardType.FIGHTER, CardData.eCardKind.DEFENSE, 0, nosearchCharaAvatarCount );
				labelJobAvatarBonusFighterDefense.text = JobAvatarData.BonusRatingStr( BonusNum, true );
			}
// Magic
			if( labelJobAvatarBonusMagicAttack != null ) {
				double BonusNum = avatarData.AvatarTypeBonus( CardData.eCardType.MAGIC, CardData.eCardKind.ATTACK, 0, nosearchCharaAvatarCount );
				labelJobAvatarBonusMagicAttack.text = JobAvatarData.BonusRatingStr( BonusNum, true );
			}
			if( labelJobAvatarBonusMagicDefense != null ) {
				double BonusNum = avatarData.AvatarTypeBonus( CardData.eCardType.MAGIC, CardData.eCardKind.DEFENSE, 0, nosearchCharaAvatarCount );
				labelJobAvatarBonusMagicDefense.text = JobAvatarData.BonusRatingStr( BonusNum, true );
			}
// Speed
			if( labelJobAvatarBonusSpeedAttack != null ) {
				double BonusNum = avatarData.AvatarTypeBonus( CardData.eCardType.SPEED, CardData.eCardKind.ATTACK, 0, nosearchCharaAvatarCount );
				labelJobAvatarBonusSpeedAttack.text = JobAvatarData.BonusRatingStr( BonusNum, true );
			}
			if( labelJobAvatarBonusSpeedDefense != null ) {
				double BonusNum = avatarData.AvatarTypeBonus( CardData.eCardType.SPEED, CardData.eCardKind.DEFENSE, 0, nosearchCharaAvatarCount );
				labelJobAvatarBonusSpeedDefense.text = JobAvatarData.BonusRatingStr( BonusNum, true );
			}
// Machine
			if( labelJobAvatarBonusMachineAttack != null ) {
				double BonusNum = avatarData.AvatarTypeBonus( CardData.eCardType.MACHINE, CardData.eCardKind.ATTACK, 0, nosearchCharaAvatarCount );
				labelJobAvatarBonusMachineAttack.text = JobAvatarData.BonusRatingStr( BonusNum, true );
			}
			if( labelJobAvatarBonusMachineDefense != null ) {
				double BonusNum = avatarData.AvatarTypeBonus( CardData.eCardType.MACHINE, CardData.eCardKind.DEFENSE, 0, nosearchCharaAvatarCount );
				labelJobAvatarBonusMachineDefense.text = JobAvatarData.BonusRatingStr( BonusNum, true );
			}
			// 合計
			if( labelJobAvatarBonusTotalAttack != null )
			{
					// The total is the sum of the four types' attack bonuses. The defense total
					// below adds the same four for DEFENSE.
					double BonusNumTotal = avatarData.AvatarTypeBonus( CardData.eCardType.FIGHTER, CardData.eCardKind.ATTACK, 0, nosearchCharaAvatarCount );
							BonusNumTotal += avatarData.AvatarTypeBonus( CardData.eCardType.MAGIC, CardData.eCardKind.ATTACK, 0, nosearchCharaAvatarCount );
							BonusNumTotal += avatarData.AvatarTypeBonus( CardData.eCardType.SPEED, CardData.eCardKind.ATTACK, 0, nosearchCharaAvatarCount );
							BonusNumTotal += avatarData.AvatarTypeBonus( CardData.eCardType.MACHINE, CardData.eCardKind.ATTACK, 0, nosearchCharaAvatarCount );
					labelJobAvatarBonusTotalAttack.text = JobAvatarData.BonusRatingStr( BonusNumTotal, true );
			}
			if( labelJobAvatarBonusTotalDefense != null )
			{
					double BonusNumTotal = avatarData.AvatarTypeBonus( CardData.eCardType.FIGHTER, CardData.eCardKind.DEFENSE, 0, nosearchCharaAvatarCount );
							BonusNumTotal += avatarData.AvatarTypeBonus( CardData.eCardType.MAGIC, CardData.eCardKind.DEFENSE, 0, nosearchCharaAvatarCount );
							BonusNumTotal += avatarData.AvatarTypeBonus( CardData.eCardType.SPEED, CardData.eCardKind.DEFENSE, 0, nosearchCharaAvatarCount );
							BonusNumTotal += avatarData.AvatarTypeBonus( CardData.eCardType.MACHINE, CardData.eCardKind.DEFENSE, 0, nosearchCharaAvatarCount );
					labelJobAvatarBonusTotalDefense.text = JobAvatarData.BonusRatingStr( BonusNumTotal, true );
			}

			if( partsJobAvatarBonus != null )
			{
							partsJobAvatarBonus.Initialize( m_JobId, m_AvatarId );
			}

			// JobAvatarType counts from 1 and the toggle index from 0, so type 3 maps to index 2.
			// A type of 0 or less hides the widget.
			if( cToggleAvatarType && avatarData != null ) {
				if( avatarData.JobAvatarType > 0 ) {
					cToggleAvatarType.indexValue = avatarData.JobAvatarType - 1;
				} else {
					cToggleAvatarType.gameObject.SetActive( false );
				}
			}

			string TypeBonus = string.Empty;
			string TotaiStr = string.Empty;
			// TotaiStr stays empty, so the label shows only the type sentence.
			TypeBonus = BonusTypeName( ( CardData.eCardType )avatarData.JobAvatarType ) + "タイプの武具を装備すると戦闘力アップ";

			if( labelTypeBonusText != null )
			{
					labelTypeBonusText.text = TypeBonus + TotaiStr;
			}

			// ３つ星があるかどうか
			bool haveMaxLevelStar = false;
			// `as` binds tighter than `==`, so this is a presence test on jobData as
			// response_BASE. It requires an extra tier above the master level. For example,
			// MasterLevel 6 and MaxLevel 7 give true.
			if( jobData as response_BASE == true && jobData.MaxLevel > jobData.MasterLevel )
			{
				haveMaxLevelStar = true;
			}
					

			if( cToggleStarMainView )
			{
					cToggleStarMainView.SetBooleanValue( haveMaxLevelStar );
			}

			if( cToggleStarBg )
			{
					// The background shows 3 slots when the job has an extra tier and 2 otherwise,
					// and 0 when jobData is null.
					if( haveMaxLevelStar == true )
					{
						cToggleStarBg.countValue = 3;
					}else
					{
						cToggleStarBg.countValue = 2;
					}
					if( jobData == null )
					{
							cToggleStarBg.countValue = 0;
					}
			}

			// jobData
			bool	isUnderMasterStar	=	true;

			// start.一覧JobRelationに繋がるやつ
			List<JobRelationData> _nowJobRelateionList = masterDataManager.Instance.GetJobRelationOpenList( m_JobId );
			// リストをくるくる
			foreach( JobRelationData single_relationData in _nowJobRelateionList )
			{
				// isUnderMasterStar stays true only if every job named by a relation's MasterJobId
				// has a user record at or above its own MasterLevel. An empty relation list leaves
				// it true.
				JobData single_jobData	=	masterDataManager.Instance.GetJobData( single_relationData.MasterJobId );
				uJobListData	single_user_jobData	=	masterDataManager.Instance.GetUserJobData( single_jobData.JobId );
				if( single_user_jobData != null )
				{
					if( single_user_jobData.level >= single_jobData.MasterLevel )
					{
						// ok
					}else{
						isUnderMasterStar	=	false;
					}
				}else{
					isUnderMasterStar	=	false;
				}
			}
			// end.一覧JobRelationに繋がるやつ

			int starNum = 3;
			// activeSelf checks only the object's own flag, not its parents. In this two-star
			// scheme, a level below MasterLevel gives 1 and anything else gives 2. Unmet related
			// jobs or no live record give 0.
			if( cToggleStar_2 != null && cToggleStar_2.gameObject.activeSelf == true ) {
				starNum = 2;
				if( ujobData as APIObjectScriptableBase ) {
					if( ujobData.level < jobData.MasterLevel ) {
						starNum--;
					}
					if( isUnderMasterStar == true ){
						cToggleStar_2.countValue = starNum;
					}else{
						cToggleStar_2.countValue = 0;
					}
				}else{
					cToggleStar_2.countValue = 0;
				}
			}else 	if( cToggleStar ) {
				// Start from 3. Subtract 1 when there is no extra tier or the level is below
				// MaxLevel, and 1 more when it is below MasterLevel. For example, master 6 and max
				// 7: level 7 → 3, level 6 → 2, level 4 → 1. A job without an extra tier at master
				// level → 2.
				if( ujobData as APIObjectScriptableBase ) {
					// コンテンツに使った場合等、上下がいないものもある
					if( haveMaxLevelStar == false ) {
						starNum--;
					}else
					if( ujobData.level < jobData.MaxLevel ) {
						starNum--;
					}
					if( ujobData.level < jobData.MasterLevel ) {
						starNum--;
					}
					if( isUnderMasterStar == true ){
						cToggleStar.countValue = starNum;
					}else{
						cToggleStar.countValue = 0;
					}
				}else{
					cToggleStar.countValue = 0;
				}
			}

			// NEWマーク
			if( cToggleNewMark != null )
			{
				// Updated only with a live user record. Otherwise the mark keeps its previous
				// value.
				if( ujobData as APIObjectScriptableBase )
				{
					cToggleNewMark.booleanValue = ujobData.IsNewMark();
				}
			}

			if( labelAvatarOwnNum ) {
				int avatarCount = 0;
				// The owned count is the number of ids in the user's avatar list for this job, or
				// 0 when the list is missing.
				uJobAvatarListData jobAvatarList = masterDataManager.Instance.GetUserJobAvatarListData( m_JobId );
				if( jobAvatarList != null && jobAvatarList.jobAvatarIdList != null ){
					avatarCount = jobAvatarList.jobAvatarIdList.Count;
				}
				labelAvatarOwnNum.text = avatarCount.ToString();
			}

			// 特技
			if( gridAbilityList ) {
				// Destroy is deferred to the end of the frame, so old icons are first moved out of
				// the grid. Reposition below then lays out only the new ones.
				foreach( Transform child in gridAbilityList.GetChildList() ) {
					child.parent = this.gameObject.transform;
					Destroy( child.gameObject );
				}
				List<AbilityData> abilityList = masterDataManager.Instance.GetAbilitySortUseLvList( m_JobId );
				foreach( AbilityData data in abilityList ) {
					// One icon per ability, in the order GetAbilitySortUseLvList returns.
					UIPartsStatusAbilityIcon item = RsGUIManager.CreateUI<UIPartsStatusAbilityIcon>( "UIPartsStatusAbilityIcon", gridAbilityList.gameObject, true );
					item.IsJobLv = true;
					item.SetAbilityData( data, true, -1, true );
				}
				// A master bonus icon is appended, plus an extra bonus icon only when the job has
				// an extra tier.
				if( IsDispMasterIcon == true )
				{
					UIPartsStatusAbilityIcon item = RsGUIManager.CreateUI<UIPartsStatusAbilityIcon>( "UIPartsStatusAbilityIcon", gridAbilityList.gameObject, true );
					item.SetMasterBonus( m_JobId );
					if( haveMaxLevelStar == true )
					{
							UIPartsStatusAbilityIcon item2 = RsGUIManager.CreateUI<UIPartsStatusAbilityIcon>( "UIPartsStatusAbilityIcon", gridAbilityList.gameObject, true );
							item2.SetExtraBonus( m_JobId );
					}
				}
				gridAbilityList.Reposition();
			}

			///////////////////////////
			if( labelJobLvStep != null )
			{
					// The step list runs to JLv.7 only for jobs with an extra tier.
					if( haveMaxLevelStar == false )
					{
							labelJobLvStep.text = "JLv.2  JLv.3  JLv.4  JLv.5  JLv.6";
					}else
					{
							labelJobLvStep.text = "JLv.2  JLv.3  JLv.4  JLv.5  JLv.6  JLv.7";
					}
			}

				//////////////////
				// ジョブリスト
				if( Toggle_JobListPanel != null )
				{
					// The panel index starts at 0, gains 1 at MasterLevel, and gains 1 more at
					// MaxLevel when there is an extra tier. For example, master 6 and max 7: level
					// 7 → 2 and level 6 → 1. A job without an extra tier at master level → 1.
					int index = 0;
					if( ujobData != null )
					{
						if( haveMaxLevelStar == true )
						{
							if( ujobData.level >= jobData.MaxLevel )
							{
								index += 1;
							}
						}
						if( ujobData.level >= jobData.MasterLevel )
						{
							index += 1;
						}
						
					}

					Toggle_JobListPanel.indexValue = index;
				}
				if( Toggle_JobListStatus != null )
				{
					// Index 2 means no user record. Index 0 means exactly MaxLevel, which is
					// checked before the related-job test. Index 1 means related jobs are not all
					// mastered. Any other case stays -1 and hides the widget.
					int index = -1;
					if( ujobData == null )
					{
							index = 2;
					}else {
							LogHelper.Log( "dev_log @@@@@ user_job_data.level : " + ujobData.level );
							LogHelper.Log( "dev_log @@@@@ jobData.MaxLevel : " + jobData.MaxLevel );

							if( ujobData.level == jobData.MaxLevel )
							{
									index = 0;
							}else if( isUnderMasterStar == false )
							{
									index = 1;
							}
					}
					if( index == -1 )
					{
							Toggle_JobListStatus.gameObject.SetActive( false );
					}else
					{
							Toggle_JobListStatus.gameObject.SetActive( true );
							Toggle_JobListStatus.indexValue = index;
					}
				}

				if( Toggle_JobListName != null )
				{
						// An owned job shows the related-job result, and an unowned job shows
						// false. The job name is written again here because the list layout uses
						// labelJobName.
						if( ujobData != null )
						{
								Toggle_JobListName.booleanValue = isUnderMasterStar;
						}else{
								Toggle_JobListName.booleanValue = false;
						}

						if( labelJobName != null )
						{
								labelJobName.text = jobData.JobName;
						}
				}

				if( Toggle_AvatarType != null && avatarData != null && avatarData.JobAvatarType > 0 )
				{
						if( ujobData != null )
						{
								Toggle_AvatarType.indexValue = avatarData.JobAvatarType - 1;
						}else{
								// Without a user record the index moves up by 4 into the second
								// set of variants. For example, type 2 gives index 5 instead of 1.
								Toggle_AvatarType.indexValue = avatarData.JobAvatarType - 1 + 4;
						}
				}
				// On only when a user record exists and its level has reached MasterLevel.
				if( Toggle_JobMaster != null )
				{
						if( ujobData != null )
						{
								if( ujobData.level < jobData.MasterLevel )
								{
										Toggle_JobMaster.booleanValue = false;
								}else
								{
										Toggle_JobMaster.booleanValue = true;
								}
						}else
						{
								Toggle_JobMaster.booleanValue = false;
						}
				}
				if( Toggle_JobExtra != null )
				{
					// Hidden for jobs without an extra tier. Otherwise on only when a user record
					// has reached MaxLevel.
					if( haveMaxLevelStar == false )
					{
							Toggle_JobExtra.gameObject.SetActive( false );
					}else{
						if( ujobData != null )
						{
								if( ujobData.level >= jobData.MaxLevel )
								{
										Toggle_JobExtra.booleanValue = true;
								}else
								{
										Toggle_JobExtra.booleanValue = false;
								}
						}
						else
						{
								Toggle_JobExtra.booleanValue = false;
						}
					}
				}

	}






	// シミュレートで増やした時の表示用

	// シミュレートした結果を取る
	// 上限到達していたらMAXにする
	// バーを100％にする
	JobExperienceData	m_ResultJobData	=	null;

	/// <summary>
	/// Overlays a simulated gain of "additional" JExp on the level and gauge widgets that
	/// ApplyParam already filled. It also stores the simulated total for GetRestExp. If no
	/// experience row matches, nothing on screen changes.
	/// </summary>
	public	void	SetAdditionalExpForSummary( int additional )
	{
		// シミュレートで増やした時の表示用
		JobData				jobData	=	masterDataManager.Instance.GetJobData( m_JobId );
		uJobListData ujobData = masterDataManager.Instance.GetUserJobData( m_JobId );

		// exp を取る
		int jExp = 0;
		if( ujobData as APIObjectScriptableBase )
		{
			jExp = ujobData.exp;
		}

		// 比較する
		simulateJobExp	=	jExp + additional;

		// SetAdditionalExp repeats the same sum and looks up the level row for it into
		// m_ResultJobData.
		SetAdditionalExp( m_JobId, additional );
			   if( m_ResultJobData != null )
			{
					// A simulated level at or past MaxLevel pins the gauge to 1.0 and shows MAX. A
					// lower level recomputes the gauge and remaining JExp including the gain.
					if( m_ResultJobData.Level >= jobData.MaxLevel )
					{
							// 上限到達
							if( labelLevel )
							{
									labelLevel.text = m_ResultJobData.Level.ToString();
							}
							if( labelLevelAndMax )
							{
									labelLevelAndMax.text = "[ffd800]" + m_ResultJobData.Level.ToString() + "[-]/" + jobData.MaxLevel;
							}
							if( labelGauge )
							{
									labelGauge.value = 1.0f;
							}
							if( labelGaugeLabel )
							{
									// With a dedicated max object present, the MAX text is set but
									// the label is hidden behind that object.
									labelGaugeLabel.text = "[ff9900]MAX";
									if( objGaugeLabelLvMax )
									{
											labelGaugeLabel.gameObject.SetActive( false );
									}
							}
							if( objGaugeLabelLvMax )
							{
									objGaugeLabelLvMax.SetActive( true );
							}
							if( toggleGaugeLvMax != null )
							{
									toggleGaugeLvMax.booleanValue = true;
							}
					}
					else
					{
							// 上限到達してない
							if( labelLevel )
							{
									labelLevel.text = m_ResultJobData.Level.ToString();
							}
							if( labelLevelAndMax )
							{
									labelLevelAndMax.text = "[ffd800]" + m_ResultJobData.Level.ToString() + "[-]/" + jobData.MaxLevel;
							}
							if( labelGauge )
							{
									labelGauge.value = GetNextExpBar( m_JobId, additional );
							}
							if( labelGaugeLabel )
							{
									labelGaugeLabel.text = "あと" + string.Format("{0:#,0}", GetNextExp( m_JobId, additional ) ) + "JExp";
									if( objGaugeLabelLvMax )
									{
											labelGaugeLabel.gameObject.SetActive( true );
									}
							}
							if( objGaugeLabelLvMax )
							{
									objGaugeLabelLvMax.SetActive( false );
							}
							if( toggleGaugeLvMax != null )
							{
									toggleGaugeLvMax.booleanValue = false;
							}
					}	
					// Label visibility may have changed, so the table lays out its rows again.
					if( tableLevelGroup )
					{
						tableLevelGroup.Reposition();
					}
			}
	}

	/// <summary>
	/// Needs a prior SetAdditionalExp or SetAdditionalExpForSummary to fill m_ResultJobData. It
	/// compares with equality, while SetAdditionalExpForSummary uses &gt;=.
	/// </summary>
	public	bool	GetSimulateLevelMaxForSummary()
	{
			JobData				jobData = masterDataManager.Instance.GetJobData( m_JobId );

			bool bRet = false;
			if( m_ResultJobData.Level == jobData.MaxLevel )
			{
					bRet = true;
			}

			return bRet;
	}


	/// <summary>
	/// Accepts any job id, not just m_JobId. The player's exp counts as 0 without a live user
	/// record.
	/// </summary>
	public	void	SetAdditionalExp( int JobId, int additional )
	{
			JobData jobData = masterDataManager.Instance.GetJobData( JobId );
			uJobListData ujobData = masterDataManager.Instance.GetUserJobData( JobId );

			int jExp = 0;
			if( ujobData as APIObjectScriptableBase )
			{
				jExp = ujobData.exp;
			}

			// 比較する
			int simulateJobExp	=	jExp + additional;

			// Maps the accumulated total to the experience row of that level for the job's
			// ExperienceType.
			m_ResultJobData = masterDataManager.Instance.GetJobExperienceByAccumExp( jobData.ExperienceType, simulateJobExp );
	}

	/// <summary>
	/// Returns the JExp still needed to leave the current level after adding "additional". It
	/// returns 0 at MaxLevel or when no row is found.
	/// </summary>
	public int GetNextExp( int JobId, int additional = 0 )
	{
			JobData jobData = masterDataManager.Instance.GetJobData( JobId );
			uJobListData ujobData = masterDataManager.Instance.GetUserJobData( JobId );

			JobExperienceData JobExp = null;

			int jExp = 0;
			int nextExp = 0;

			if( ujobData as APIObjectScriptableBase )
			{
					jExp = ujobData.exp;
			}

			JobExp = masterDataManager.Instance.GetJobExperienceByAccumExp( jobData.ExperienceType, jExp+additional );

			if( JobExp != null && JobExp.Level < jobData.MaxLevel )
			{
				int tmpEx = jExp + additional;
				// ExperienceNum is used as the level's starting total and ExperienceRange as its
				// span. For example, a row at 1000 with range 500 and a total of 1200 gives 500 -
				// (1200 - 1000) = 300.
				nextExp = JobExp.ExperienceRange - ( tmpEx - JobExp.ExperienceNum );
			}

			return nextExp;
	}

	/// <summary>
	/// Returns the progress through the current level, from the same row lookup as GetNextExp. It
	/// defaults to 1.0, a full bar.
	/// </summary>
	public float GetNextExpBar( int JobId, int additional = 0 )
	{
			JobData jobData = masterDataManager.Instance.GetJobData( JobId );
			uJobListData ujobData = masterDataManager.Instance.GetUserJobData( JobId );

			JobExperienceData JobExp = null;

			int jExp = 0;
			float bar = 1.0f;

			if( ujobData as APIObjectScriptableBase )
			{
					jExp = ujobData.exp;
			}

			JobExp = masterDataManager.Instance.GetJobExperienceByAccumExp( jobData.ExperienceType, jExp+additional );

			if( JobExp != null && JobExp.Level < jobData.MaxLevel )
			{
					int tmpEx = jExp + additional;
					// Using the same row, 1000 with range 500, and a total of 1200, the bar is
					// (1200 - 1000) / 500 = 0.4.
					bar = ( float )( tmpEx - JobExp.ExperienceNum ) / ( float )JobExp.ExperienceRange;
			}

			return bar;
	}	


	/// <summary>
	/// Start this instance.
	/// </summary>
	protected virtual void Start()
	{
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	protected virtual void Update()
	{
	}

	/// <summary>
	/// Sets both ids before a single ApplyParam. Setting them through the properties one at a time
	/// would apply with a stale partner id first, and ApplyParam might then derive and overwrite
	/// the other id.
	/// </summary>
	public void SetJobAndAvatarId( int JobId, int AvatarId, System.Action SpineLoadCallback=null )
	{
		m_JobId = JobId;
		m_AvatarId = AvatarId;
		LogHelper.Log( "dev_log @@@@@ SetJobAndAvatarId - m_JobId : " + m_JobId );
		LogHelper.Log( "dev_log @@@@@ SetJobAndAvatarId - m_AvatarId : " + m_AvatarId );
		ApplyParam( SpineLoadCallback );
	}

	/// <summary>
	/// The short form gives one-character names for ATTACK and DEFENSE and an empty string for any
	/// other kind. The long form uses the enum alias.
	/// </summary>
	private string BonusKindName( CardData.eCardKind Kind, bool IsShort=true )
	{
		string kindName = string.Empty;
		if( IsShort == true ) {
			switch( Kind ) {
				case CardData.eCardKind.ATTACK:		kindName = "攻";	break;
				case CardData.eCardKind.DEFENSE:	kindName = "防";	break;
			}
		}else {
				kindName = RsEnumAliasExt.GetAlias( Kind );
		}
		return kindName;
	}

	private string BonusTypeName( CardData.eCardType Type )
	{
		return RsEnumAliasExt.GetAlias( Type );
	}

	/// <summary>
	/// Returns the Index-th positive bonus in the same kind-major, type-minor order as ApplyParam.
	/// For example, with positives (MAGIC, ATTACK) = 5 and (FIGHTER, DEFENSE) = 3, Index 1 gives 3
	/// and Index 2 gives 0. It also returns 0 when the avatar is not found.
	/// </summary>
	public double GetAvatarBonusNum( int Index )
	{
		int abonusIndex	=	Index;
		JobAvatarData	avatarData = masterDataManager.Instance.GetJobAvatarData( m_AvatarId );
		if( avatarData != null )
		{
				// アバター個数を調べる
				List<JobAvatarData> jobAvatarList = masterDataManager.Instance.GetUserAvatarDataAllFromJobId( m_JobId );
				// The count skips avatars with CharaAvatarFlg, as in ApplyParam, so the bonus
				// values match the displayed ones.
				int avatarCount = 0;
				if( jobAvatarList != null && jobAvatarList.Count > 0 )
				{
					foreach( JobAvatarData single_avatarData in jobAvatarList )
					{
						// キャラ限定アバターは個数に入れない
						if( single_avatarData.CharaAvatarFlg == false )
						{
							avatarCount++;
						}
					}
				}

				// ボーナス種類(攻撃、防御)でループ
				int eCardKindLenghth = System.Enum.GetValues(typeof(CardData.eCardKind)).Length;
				int eCardTypeLength  = System.Enum.GetValues(typeof(CardData.eCardType)).Length;

				for( int i = 1; i < eCardKindLenghth; i++ )
				{
					// アバターボーナスのタイプでループ
					for( int j = 1; j < eCardTypeLength; j++ )
					{
						// The bonus is computed with the same arguments as ApplyParam uses, so the
						// Index-th positive value matches the displayed order.
						double BonusNum = avatarData.AvatarTypeBonus( ( CardData.eCardType )j, ( CardData.eCardKind )i, 0, avatarCount );
						if( BonusNum > 0 )
						{
							// Each positive bonus before the wanted one uses up one step of the
							// index.
							if( abonusIndex > 0 )
							{
									abonusIndex--;
							}else{
									return BonusNum;
							}
						}
					}// for j
				}// for i
		}
		return 0;
	}

	/// <summary>
	/// Walks the same order as GetAvatarBonusNum but reports the type, kind and value. When nothing
	/// matches, it returns false with NONE, NONE and 0.
	/// </summary>
	public bool GetAvatarBonusDetail( int Index, out CardData.eCardType refType, out CardData.eCardKind refKind, out double refNum )
	{
		int abonusIndex	=	Index;
		refType = CardData.eCardType.NONE;
		refKind = CardData.eCardKind.NONE;
		refNum = 0.0f;
		JobAvatarData	avatarData = masterDataManager.Instance.GetJobAvatarData( m_AvatarId );
		if( avatarData != null )
		{
				// アバター個数を調べる
				List<JobAvatarData> jobAvatarList = masterDataManager.Instance.GetUserAvatarDataAllFromJobId( m_JobId );
				int avatarCount = 0;
				if( jobAvatarList != null && jobAvatarList.Count > 0 )
				{
					foreach( JobAvatarData single_avatarData in jobAvatarList )
					{
						// キャラ限定アバターは個数に入れない
						if( single_avatarData.CharaAvatarFlg == false )
						{
							avatarCount++;
						}
					}
				}

				// ボーナス種類(攻撃、防御)でループ
				int eCardKindLenghth = System.Enum.GetValues(typeof(CardData.eCardKind)).Length;
				int eCardTypeLength  = System.Enum.GetValues(typeof(CardData.eCardType)).Length;

				for( int i = 1; i < eCardKindLenghth; i++ )
				{
					// アバターボーナスのタイプでループ
					for( int j = 1; j < eCardTypeLength; j++ )
					{
						double BonusNum = avatarData.AvatarTypeBonus( ( CardData.eCardType )j, ( CardData.eCardKind )i, 0, avatarCount );

						if( BonusNum > 0 )
						{
							if( abonusIndex > 0 )
							{
									abonusIndex--;
							}else{
									refType = ( CardData.eCardType )j;
									refKind = ( CardData.eCardKind )i;
									refNum = BonusNum;
									return true;
							}
						}
					}// for j
				}// for i
		}
		return false;
	}

	/// <summary>
	/// Counts the positive bonuses. The result equals the number of indices for which
	/// GetAvatarBonusDetail returns true.
	/// </summary>
	public int GetActiveAvatarBonusCount()
	{
			int retcount = 0;

		JobAvatarData	avatarData = masterDataManager.Instance.GetJobAvatarData( m_AvatarId );
		if( avatarData != null )
		{
				// アバター個数を調べる
				List<JobAvatarData> jobAvatarList = masterDataManager.Instance.GetUserAvatarDataAllFromJobId( m_JobId );
				int avatarCount = 0;
				if( jobAvatarList != null && jobAvatarList.Count > 0 )
				{
					foreach( JobAvatarData single_avatarData in jobAvatarList )
					{
						// キャラ限定アバターは個数に入れない
						if( single_avatarData.CharaAvatarFlg == false )
						{
							avatarCount++;
						}
					}
				}

				// ボーナス種類(攻撃、防御)でループ
				int eCardKindLenghth = System.Enum.GetValues(typeof(CardData.eCardKind)).Length;
				int eCardTypeLength  = System.Enum.GetValues(typeof(CardData.eCardType)).Length;

				for( int i = 1; i < eCardKindLenghth; i++ )
				{
					// アバターボーナスのタイプでループ
					for( int j = 1; j < eCardTypeLength; j++ )
					{
						double BonusNum = avatarData.AvatarTypeBonus( ( CardData.eCardType )j, ( CardData.eCardKind )i, 0, avatarCount );
						if( BonusNum > 0 )
						{
								retcount++;
						}
					}// for j
				}// for i
		}
		return retcount;
	}

	/// <summary>
	/// The name depends on Kind alone: ATTACK gives the Red variant and DEFENSE the Blue one. Any
	/// other kind gives an empty string.
	/// </summary>
	public string BonusSpriteName( CardData.eCardType Type, CardData.eCardKind Kind ) {
		string spriteName = string.Empty;

		// アイコンとかぶらない色にしたりする。
			string redblueStr = string.Empty;
		switch( Kind ) {
				case CardData.eCardKind.ATTACK:		redblueStr = "Red";		break;
				case CardData.eCardKind.DEFENSE:	redblueStr = "Blue";	break;			
		}

		if( redblueStr != string.Empty ) {
			spriteName = "CommonUI01_Window_" + redblueStr + "GoldLine";
		}
		return spriteName;
	}

	/// <summary>
	/// True only when a user record exists and its level is at least MaxLevel. It reads fresh data
	/// instead of the cached record.
	/// </summary>
	public bool IsJobLvMax(){

		JobData jobData = masterDataManager.Instance.GetJobData( m_JobId );
		uJobListData ujobData = masterDataManager.Instance.GetUserJobData( m_JobId );

		if( ujobData != null ) {
			if( ujobData.level >= jobData.MaxLevel ){
				return true;
			}
		}

		return false;
	}
	/// <summary>
	/// Masks the text and gauge with question marks and clears the bonus bitmask. Textures, stars
	/// and list toggles keep what ApplyParam last set.
	/// </summary>
	protected virtual	void	ApplyParamAllNazo()
	{
		if( labelRank ) {
				labelRank.text = "?";
		}
		if( textMeshRank ) {
				textMeshRank.text =  "?";
		}
		if( labelLevel ) {
				labelLevel.text = "?";
		}
		if( labelLevelMax ) {
				labelLevelMax.text = "?";
		}
		if( labelLevelAndMax ) {
				labelLevelAndMax.text = "[ffd800]" + "?" + "[-]/" + "?";
		}
		if( labelJobName ) {
				labelJobName.text = "????";
		}
		if( textMeshJobName ) {
				textMeshJobName.text = "????";
		}
		if( labelAvatarName ) {
				labelAvatarName.text = "????";
		}
		if( labelAvatarComment ) {
				labelAvatarComment.text = "????";
		}
		if( labelGauge ) {
				labelGauge.value = 0.0f;
		}
		if( labelGaugeLabel ) {
				labelGaugeLabel.text = "あと " + "[ff9900]???";
		}

		if( labelJExp ) {
				labelJExp.text = "???";
		}
		if( labelMasterPhysicalAttack ) {
				labelMasterPhysicalAttack.text = "×"+"?.?%";
		}
		if( labelMasterMagicAttack ) {
				labelMasterMagicAttack.text = "×"+"?.?%";
		}
		if( labelMasterPhysicalDefense ) {
				labelMasterPhysicalDefense.text = "×"+"?.?%";
		}
		if( labelMasterMagicDefense ) {
				labelMasterMagicDefense.text = "×"+"?.?%";
		}

		if( labelMasterExtraPhysicalAttack ) {
				labelMasterExtraPhysicalAttack.text = "×"+"?.?%";
		}
		if( labelMasterExtraMagicAttack ) {
				labelMasterExtraMagicAttack.text = "×"+"?.?%";
		}
		if( labelMasterExtraPhysicalDefense ) {
				labelMasterExtraPhysicalDefense.text =  "×"+"?.?%";
		}
		if( labelMasterExtraMagicDefense ) {
				labelMasterExtraMagicDefense.text = "×"+"?.?%";
		}

		if( labelMasterAndExtraPhysicalAttack ) {
				labelMasterAndExtraPhysicalAttack.text = "×"+"?.?%";
		}
		if( labelMasterAndExtraMagicAttack ) {
				labelMasterAndExtraMagicAttack.text = "×"+"?.?%";
		}
		if( labelMasterAndExtraPhysicalDefense ) {
				labelMasterAndExtraPhysicalDefense.text = "×"+"?.?%";
		}
		if( labelMasterAndExtraMagicDefense ) {
				labelMasterAndExtraMagicDefense.text = "×"+"?.?%";
		}

		// A zero mask leaves every avatar bonus toggle off.
		if( toggleGroupAvatarBonusBitMask != null )
		{
			int	bitMask = 0;
			toggleGroupAvatarBonusBitMask.bitMaskValue = bitMask;
		}
	}

	/// <summary>
	/// Returns the JExp that remains from the simulated total up to the start of the MaxLevel row.
	/// For example, a max row at 10000 and a simulated 8500 give 1500. The result goes negative
	/// past that row. Before SetAdditionalExpForSummary it measures from 0.
	/// </summary>
	public	int	GetRestExp()
	{
			JobData				jobData		=	masterDataManager.Instance.GetJobData( m_JobId );
			uJobListData		ujobData	=	masterDataManager.Instance.GetUserJobData( m_JobId );

			int rest = 0;

			rest	=	simulateJobExp;

			// Looks up the experience row of the job's MaxLevel for its ExperienceType.
			JobExperienceData JobExp = masterDataManager.Instance.GetJobExperience( jobData.ExperienceType, jobData.MaxLevel );

			return JobExp.ExperienceNum - rest;
	}

	//アバターのボーナス１個をクリック
	private void OnClick_JobAvatarBonus( CardData.eCardType Type, CardData.eCardKind Kind, float BonusNum, JobData jobData )
	{
		// Reached through the EventDelegate added in ApplyParam. It opens the status bonus dialog
		// and hands it the clicked bonus's type, kind, value and job.
		UIDialogMyStatusBonus dialog = RsGUIManager.ReqDialog<UIDialogMyStatusBonus>( "Status/UIDialogMyStatusBonus", true );
		dialog.CardType		=	Type;
		dialog.CatdKind		=	Kind;
		dialog.BonusNum		=	BonusNum;
		dialog.jobData		=	jobData;
	}
}

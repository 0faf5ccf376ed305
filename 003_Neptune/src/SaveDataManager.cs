/*
 * Holds one in-memory LocalSaveData record of local settings, progress flags and cached lists, and
 * exposes typed getters and setters over its fields. Load either creates a fresh record when no
 * file exists or starts co_Load, which tries to read the encrypted file up to three times and
 * falls back to a fresh record if every try fails. Save starts the LocalSave coroutine, which
 * waits while m_isSave is set and then hands a SaveLocal job to ThreadManager, and that job writes
 * the record under a lock on this manager. Setters only change memory, so a change reaches disk
 * only when Save runs later; some getters store defaults and start a save on first read. m_IsError
 * is shared by the load callback and the save job to report a failed read or write.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SaveDataManager : RsSingleton<SaveDataManager>
{
	/// <summary>
	/// Copy of the four sound fields in the record; the default value (isInit false, all volumes 0)
	/// is what callers get while nothing is loaded.
	/// </summary>
	public struct SoundConfig
	{
		public bool isInit;
		public float seVolume;
		public float bgmVolume;
		public float masterVolume;
	}

	/// <summary>
	/// Friend-apply setting copied to and from the record; isInit tells whether the first-read
	/// default has been stored yet.
	/// </summary>
	public struct RaidFriendApplyConfig
	{
		public bool isInit;
		public bool isRaidFriendApply;
	}

	/// <summary>
	/// Per-feature skip switches; GetSkipConfig sets all of them to false and sets isInit the first
	/// time it reads a record where isInit is false.
	/// </summary>
	public struct SkipConfig
	{
		public bool isInit;
		public bool isRaid;
		public bool isColosseum;
		public bool isGuild;
		public bool isDecompo;
		public bool isEvolution;
		public bool isLimitBreak;
	}

	/// <summary>
	/// Three toggles mirrored from the record; there is no isInit flag, so a record that has never
	/// been set reads as all three off.
	/// </summary>
	public struct AllSettingConfig
	{
		public bool isPush;
		public bool isAnimationSkip;
		public bool isSsrLock;
	}
	
	/// <summary>
	/// Battle tower reward held in the record as separate primitive fields; the category is stored
	/// as an int and cast back to the enum when read.
	/// </summary>
	public struct BattleTowerPointRewardCntx
	{
		public int point;
		public masterDataManager.eAssetCategory assetCategoryId;
		public int assetValue;
		public int assetNum;
		public string displayDate;
	}

	/// <summary>
	/// Background job run by ThreadManager that writes the current record to disk; LocalSave polls
	/// its IsEnd flag to learn when the write has finished.
	/// </summary>
	public class SaveLocal : ThreadManager.Job
	{
		SaveDataManager m_data;
		string m_path;

		/// <summary>
		/// The manager is both the source of the record and the object locked while writing, and
		/// path is the folder returned by GetFilePath.
		/// </summary>
		public SaveLocal( SaveDataManager data, string path )
		{
			Name = "LocalSave";
			m_data = data;
			m_path = path;
		}

		public override void Work()
		{
			// Save jobs lock on the manager, so two jobs never write the file at the same time.
			lock( m_data ){
				const Neptune.Common.NpHashMode HASH_MODE = Neptune.Common.NpHashMode.Sha1;
				System.Type type = typeof( LocalSaveData );
				LocalSaveData save_data;
				// If nothing is loaded yet (a load may still be running), nothing is written and the
				// file on disk is left as it is.
				if( m_data.m_LocalSaveData != null )
				{
					save_data = m_data.m_LocalSaveData;
				}
				else
				{
					return;
				}

				// Cleared before the write so that, for this save, only the error callback below
				// can set it.
				m_data.m_IsError = false;
				LogHelper.Log( "ローカルデータのセーブ : " + m_path + "/" + type.Name );
				Neptune.Common.NpAes aes = new Neptune.Common.NpAes();
				// The file name (the record's type name), the AES object and the SHA-1 hash mode
				// match what Load, isFile and co_Load use, so they must be changed together or the
				// file will not be found or read back.
				Neptune.Data.NpLocalStorage.Save( save_data, m_path, type.Name, Neptune.Common.NpPackType.Map, aes, HASH_MODE, (string x)=>{
					m_data.m_IsError = true;
					LogHelper.Log( "SaveError : " + x );
				});

				if( m_data.m_IsError == false )
				{
					m_data.m_LocalSaveData = save_data;
				}
			}
		}
	}

	/// <summary>
	/// Version stamped into every newly created record, made after a missing file or a failed
	/// load.
	/// </summary>
	public const int DATA_VERSION = 1000;

	/// <summary>
	/// Error flag set by LoadError and by the save job's callback; co_Load checks and clears it
	/// after each read attempt, and SaveLocal clears it before writing.
	/// </summary>
	bool m_IsError;
	/// <summary>
	/// Attempt counter for co_Load, reset to 0 at each load; it ends at 3 when all three reads
	/// fail.
	/// </summary>
	int m_loadRetryCount;


	/// <summary>
	/// True from the moment LocalSave queues a job until that job ends; co_Load and later LocalSave
	/// calls wait while it is set.
	/// </summary>
	bool m_isSave;

	/// <summary>
	/// Null before Load runs and while co_Load is still reading. The tutorial, version, story, flag
	/// and gacha accessors read it without a null check, so they need a loaded record.
	/// </summary>
	LocalSaveData m_LocalSaveData;
	public AllSettingConfig allSettingConfig;

	public LocalSaveData localSaveData
	{
		get { return m_LocalSaveData; }
	}

	/// <summary>
	/// ローカルデータを保存できるフォルダのパスを取得
	/// </summary>
	/// <returns></returns>
	public string GetFilePath()
	{
		// Same folder that Delete removes; Load, co_Load and every save job use it as the storage
		// root.
		return UnityEngine.Application.persistentDataPath + "/SaveData";
	}

	/// <summary>
	/// ローカルデータを保存する
	/// </summary>
	/// <returns></returns>
	//** @deprecated 直接コルーチンを呼び出しているが、保存完了待ちが出来ないため他スクリプトから保存できない(保存してない、またはしないまま他スクリプト処理に引き継いでしまいます！)
	public IEnumerator LocalSave()
	{
		// 保存中なら待たせる
		while( m_isSave )
		{
			// Yields one frame at a time until the earlier save has finished; the flag is set
			// right after this loop with no yield in between, so only one job from this coroutine
			// runs at a time.
			yield return null;
		}
		// 保存中フラグを立てる
		m_isSave = true;
		// バックグラウンドで保存
		SaveLocal job = new SaveLocal( this, GetFilePath() );
		// The job runs off the main thread; this coroutine only checks its IsEnd flag once per
		// frame.
		RsSingleton<ThreadManager>.Instance.RequestWork( job );
		while( job.IsEnd == false )
		{
			yield return null;
		}

		// 保存中フラグを降ろす
		m_isSave = false;
	}

	/// <summary>
	/// 保存します
	/// </summary>
	/// <returns></returns>
	public void Save()
	{
		// Returns at once and the write completes some frames later, so code that must wait for
		// the file has to poll IsSaveing.
		RsUtil.StartCoroutineSafe( this, LocalSave() );
	}

	/// <summary>
	/// セーブ中か
	/// </summary>
	public bool IsSaveing
	{
		get { return m_isSave; }
	}

	/// <summary>
	/// ロードエラー時の処理
	/// </summary>
	/// <param name="ErrorMessage"></param>
	void SaveError( string ErrorMessage )
	{
		m_IsError = true;
		LogHelper.Log( "SaveError : " + ErrorMessage );
	}

	/// <summary>
	/// ローカルデータを読み込む
	/// </summary>
	public void Load()
	{
		// ローカルデータ取得段階ではNullに戻す
		m_LocalSaveData = null;
		// Clearing first makes IsLoaded false until this load completes, either right below or
		// later in co_Load.
		string SAVE_FOLDER = GetFilePath();
		const Neptune.Common.NpHashMode HASH_MODE = Neptune.Common.NpHashMode.Sha1;
		System.Type type = typeof( LocalSaveData );

		// ファイルの存在確認
		if( Neptune.Data.NpLocalStorage.isFile( SAVE_FOLDER , type.Name, HASH_MODE ) )
		{
			LogHelper.Log( "ローカルデータのロード : " + SAVE_FOLDER + "/" + type.Name );
			// The read runs in a coroutine so it can wait out a save in progress, which means Load
			// returns before the record exists.
			RsUtil.StartCoroutineSafe( this, co_Load() );
		}
		else
		{
			LogHelper.Log( "ローカルデータを作成 (未セーブ状態)" );
			// No file yet, so the record exists only in memory until Save writes it.
			m_LocalSaveData = new LocalSaveData();
			m_LocalSaveData.version = DATA_VERSION;
		}
	}

	/// <summary>
	/// ロード済みか
	/// </summary>
	public bool IsLoaded
	{
		// Becomes true at once when no file exists, and otherwise only after co_Load stores a
		// record.
		get { return m_LocalSaveData != null; }
	}

	IEnumerator co_Load()
	{
		const Neptune.Common.NpHashMode HASH_MODE = Neptune.Common.NpHashMode.Sha1;
		System.Type type = typeof( LocalSaveData );

		m_loadRetryCount = 0;
		Neptune.Common.NpAes aes = new Neptune.Common.NpAes();

		// 保存中なら待たせる
		while( m_isSave )
		{
			yield return null;
		}
		string SAVE_FOLDER = GetFilePath();

		// Up to three reads, one per frame. For example fail, fail, succeed stores the third
		// result and stops, while three failures leave the counter at 3 and fall through to the
		// fallback below.
		for( m_loadRetryCount=0; m_loadRetryCount<3; ++m_loadRetryCount )
		{
			// LoadError sets m_IsError when the storage layer reports a problem, and the returned
			// value is used only when no error was flagged.
			LocalSaveData save_data = Neptune.Data.NpLocalStorage.Load<LocalSaveData>( SAVE_FOLDER , type.Name, aes , HASH_MODE , LoadError );

			if( m_IsError == false)
			{
				m_LocalSaveData = save_data;
				yield break;
			}
			else
			{
				// Reset so the next attempt starts with a clear flag.
				m_IsError = false;
			}
			yield return null;
		}

		// Load cleared the record before starting this coroutine, so it is still null here and a
		// fresh record with DATA_VERSION is created; it reaches disk only when Save is next
		// called.
		if( m_LocalSaveData == null )
		{
			// ロードに失敗する前にローカルデータに争ってしまっていたら問題がある
			LogHelper.Log( "ローカルデータを作成 (ロード失敗　未セーブ状態)" );
			m_LocalSaveData = new LocalSaveData();
			m_LocalSaveData.version = DATA_VERSION;
		}
	}

	/// <summary>
	/// ロードエラー時の処理
	/// </summary>
	/// <param name="ErrorMessage"></param>
	void LoadError( string ErrorMessage )
	{
		// Error callback passed to NpLocalStorage.Load; co_Load reads the flag right after each
		// call.
		m_IsError = true;
		LogHelper.Log( "LoadError : " + ErrorMessage );
	}

	/// <summary>
	/// ローカルデータのクリア
	/// </summary>
	public void Delete()
	{
		// Same folder as GetFilePath. The recursive delete removes the saved file but leaves
		// m_LocalSaveData in memory, so a later Save writes the file again.
		string SAVE_FOLDER = UnityEngine.Application.persistentDataPath + "/SaveData";
		if( System.IO.Directory.Exists( SAVE_FOLDER ) )
		{
			System.IO.Directory.Delete( SAVE_FOLDER, true );
		}
	}

	///////////////////////////////////////////
	
	/// <summary>
	/// チュートリアル進捗.
	/// </summary>
	public int GetTutorialProgress(){
		// Like the other tutorial accessors, this reads the record without a null check and needs
		// Load to have produced a record.
		return m_LocalSaveData.tutorialProgress;
	}

	/// <summary>
	/// チュートリアル進捗設定.
	/// </summary>
	public void SetTutorialProgress(int Progress){
		m_LocalSaveData.tutorialProgress = Progress;
	}

	/// <summary>
	/// チュートリアル終了設定.
	/// </summary>
	public void SetTutorialEnd(){
		m_LocalSaveData.tutorialEnd = true;
	}

	/// <summary>
	/// チュートリアル終了取得.
	/// </summary>
	public bool GetTutorialEnd(){
		return m_LocalSaveData.tutorialEnd;
	}

	/// <summary>
	/// フラグの設定
	/// </summary>
	public void SetBitFlagArray(int[] Array , int Id , bool Flag){

		LogHelper.Log("save_log !!!!! SetBitFlagArray | Id : " + Id + " | Flag : " + Flag);

		// Splits Id into a word index and a bit in that word: Id 70 gives no 2 and bit 6, so bit 6
		// of Array[2] is changed.
		int no = (int)(Id/32);
		int bit = Id%32;

		LogHelper.Log("save_log !!!!! SetBitFlagArray | no : " + no + " | bit : " + bit);

		// An Id past the end of the array is logged and ignored. A 4-element array holds Ids 0 to
		// 127, and Id 128 gives no 4, which is rejected.
		if(Array != null && Array.Length <= no)
		{
			LogHelper.Log("ビットの許容値を超えています");
			return;
		}

		LogHelper.Log("save_log !!!!! before : " + Array[no]);

		if(Flag){
			// Sets the one bit; masking with 31 keeps the shift in 0 to 31.
			Array[no] |= 1 << (bit & 31);
		}else{
			// Clears only that bit and leaves the other 31 flags in the word as they were.
			Array[no] &= ~(1 << (bit & 31));
		}

		LogHelper.Log("save_log !!!!! after : " + Array[no]);

	}

	/// <summary>
	/// フラグの取得
	/// </summary>
	public bool GetBitFlagArray(int[] Array , int Id){

		LogHelper.Log("save_log !!!!! GetBitFlagArray | Id : " + Id);

		// Uses the same word and bit split as SetBitFlagArray, which is what lets a stored flag
		// read back.
		int no = (int)(Id/32);
		int bit = Id%32;

		LogHelper.Log("save_log !!!!! GetBitFlagArray | no : " + no + " | bit : " + bit);

		// An out-of-range Id reads as false instead of throwing.
		if(Array != null && Array.Length <= no)
		{
			LogHelper.LogError("ビットの許容値を超えています : " + Array +"/ "+ bit);
			return false;
		}

		LogHelper.Log("save_log !!!!! check : " + (Array[no] & (1<<bit)));

		// Any non-zero masked value means the flag is set; testing != 0 also covers bit 31, where
		// the masked value is negative.
		return (Array[no] & (1<<bit)) != 0;

	}

	// サウンド設定

	/// <summary>
	/// 全体設定の取得
	/// </summary>
	/// <returns></returns>
	public SoundConfig GetSoundConfig()
	{
		// This default (isInit false, volumes 0) is returned while no record is loaded.
		SoundConfig config = new SoundConfig();

		if(m_LocalSaveData == null){
			return config;
		}

		config.isInit = m_LocalSaveData.soundconfig_isInit;
		config.seVolume = m_LocalSaveData.soundconfig_seVolume;
		config.bgmVolume = m_LocalSaveData.soundconfig_bgmVolume;
		config.masterVolume = m_LocalSaveData.soundconfig_masterVolume;

		return config;

	}

	/// <summary>
	/// サウンドコンフィグの設定
	/// </summary>
	/// <returns></returns>
	public void SetSoundConfig(SoundConfig config)
	{

		if(m_LocalSaveData == null){
			return;
		}

		m_LocalSaveData.soundconfig_isInit = config.isInit;
		m_LocalSaveData.soundconfig_seVolume = config.seVolume;
		m_LocalSaveData.soundconfig_bgmVolume = config.bgmVolume;
		m_LocalSaveData.soundconfig_masterVolume = config.masterVolume;

	}

	/// <summary>
	/// フレンド申請許可の取得
	/// </summary>
	/// <returns></returns>
	public RaidFriendApplyConfig GetRaidFriendApplyConfig()
	{
		RaidFriendApplyConfig config = new RaidFriendApplyConfig();

		if(null == m_LocalSaveData)
		{
			return config;
		}

		config.isInit = m_LocalSaveData.raidFriendApplyConfig_isInit;
		config.isRaidFriendApply = m_LocalSaveData.raidFriendApplyConfig_isRaidFriendApply;

		// On the first read the default (apply allowed) is stored and a save is started, so later
		// reads return the stored value; the save finishes in the background.
		if(config.isInit == false)
		{
			config.isInit = true;
			config.isRaidFriendApply = true;
			RsSingleton<SaveDataManager>.Instance.SetRaidFriendApplyConfig(config);
			RsSingleton<SaveDataManager>.Instance.Save();
		}

		return config;

	}

	/// <summary>
	/// フレンド申請許可の設定
	/// </summary>
	/// <returns></returns>
	public void SetRaidFriendApplyConfig(RaidFriendApplyConfig config)
	{
		// Ignored while nothing is loaded, so a value set before loading is not kept.
		if(null == m_LocalSaveData)
		{
			return;
		}

		m_LocalSaveData.raidFriendApplyConfig_isInit = config.isInit;
		m_LocalSaveData.raidFriendApplyConfig_isRaidFriendApply = config.isRaidFriendApply;
	}
	
	/// <summary>
	/// スキップ設定の取得
	/// </summary>
	/// <returns></returns>
	public SkipConfig GetSkipConfig()
	{
		SkipConfig config = new SkipConfig();

		if(m_LocalSaveData == null){
			return config;
		}

		config.isInit = m_LocalSaveData.skipConfig_isInit;
		config.isRaid = m_LocalSaveData.skipConfig_isRaid;
		config.isColosseum = m_LocalSaveData.skipConfig_isColosseum;
		config.isGuild = m_LocalSaveData.skipConfig_isGuild;
		config.isDecompo = m_LocalSaveData.skipConfig_isDecompo;
		config.isEvolution = m_LocalSaveData.skipConfig_isEvolution;
		config.isLimitBreak = m_LocalSaveData.skipConfig_isLimitBreak;

		if(config.isInit == false)
		{
			config.isInit = true;
			// The first-time default turns every skip off before it is stored and saved.
			config.isRaid = config.isColosseum = config.isGuild = config.isDecompo = config.isEvolution = config.isLimitBreak = false;
			RsSingleton<SaveDataManager>.Instance.SetSkipConfig(config);
			RsSingleton<SaveDataManager>.Instance.Save();
		}

		return config;

	}

	/// <summary>
	/// スキップ設定の設定
	/// </summary>
	/// <returns></returns>
	public void SetSkipConfig(SkipConfig config)
	{
		if(m_LocalSaveData == null){
			return;
		}

		m_LocalSaveData.skipConfig_isInit = config.isInit;
		m_LocalSaveData.skipConfig_isRaid = config.isRaid;
		m_LocalSaveData.skipConfig_isColosseum = config.isColosseum;
		m_LocalSaveData.skipConfig_isGuild = config.isGuild;
		m_LocalSaveData.skipConfig_isDecompo = config.isDecompo;
		m_LocalSaveData.skipConfig_isEvolution = config.isEvolution;
		m_LocalSaveData.skipConfig_isLimitBreak = config.isLimitBreak;
	}



	//オールセッティングの保存とロード

	/// <summary>
	/// オールセッティングの取得
	/// </summary>
	/// <returns></returns>
	public AllSettingConfig GetAllSettingConfig()
	{
		AllSettingConfig config = new AllSettingConfig();

		// No first-read default here; an unset record reads as all toggles off.
		if(m_LocalSaveData == null){
			return config;
		}

		config.isPush = m_LocalSaveData.allSettingConfig_isPush;
		config.isAnimationSkip = m_LocalSaveData.allSettingConfig_isAnimationSkip;
		config.isSsrLock = m_LocalSaveData.allSettingConfig_isSsrLock;

		return config;

	}

	/// <summary>
	/// オールセッティングの設定
	/// </summary>
	/// <returns></returns>
	public void SetAllSettingConfig(AllSettingConfig config)
	{
		if(m_LocalSaveData == null){
			return;
		}

		m_LocalSaveData.allSettingConfig_isPush = config.isPush;
		m_LocalSaveData.allSettingConfig_isAnimationSkip = config.isAnimationSkip;
		m_LocalSaveData.allSettingConfig_isSsrLock = config.isSsrLock;

	}


	//バージョンの保存と比較

	public bool IsNewQuestWorld(int questWorldVersion)
	{
		// True only when the given version is strictly greater than the stored one; an equal or
		// lower version gives false.
		return questWorldVersion > m_LocalSaveData.questWorldVersion;
	}

	public bool SetQuestWorldVersion(int questWorldVersion)
	{
		// Reports whether the stored value differed before it is overwritten; the new value stays
		// in memory until Save.
		bool isChanged = m_LocalSaveData.questWorldVersion != questWorldVersion;
		m_LocalSaveData.questWorldVersion = questWorldVersion;
		return isChanged;
	}

	public bool IsNewQuestJob(int questJobVersion)
	{
		// Same strict greater-than test as IsNewQuestWorld, against the stored job version.
		return questJobVersion > m_LocalSaveData.questJobVersion;
	}

	public bool SetQuestJobVersion(int questJobVersion)
	{
		// Returns whether the value changed and then overwrites it, as SetQuestWorldVersion does.
		bool isChanged = m_LocalSaveData.questJobVersion != questJobVersion;
		m_LocalSaveData.questJobVersion = questJobVersion;
		return isChanged;
	}

	public bool IsNewQuestMaterial(int questMaterialVersion)
	{
		return questMaterialVersion > m_LocalSaveData.questMaterialVersion;
	}

	public bool SetQuestMaterialVersion(int questMaterialVersion)
	{
		bool isChanged = m_LocalSaveData.questMaterialVersion != questMaterialVersion;
		m_LocalSaveData.questMaterialVersion = questMaterialVersion;
		return isChanged;
	}

	public bool IsNewStory(int storyVersion)
	{
		return storyVersion > m_LocalSaveData.storyVersion;
	}

	public bool SetStoryVersion(int storyVersion)
	{
		bool isChanged = m_LocalSaveData.storyVersion != storyVersion;
		m_LocalSaveData.storyVersion = storyVersion;
		return isChanged;
	}


	//Sort設定の保存とロード

	/// <summary>
	/// Sort設定の取得
	/// </summary>
	/// <returns></returns>
	public JobSortSettingData GetJobSortSetting()
	{
		// With no record loaded this returns a new JobSortSettingData with that type's own
		// defaults.
		JobSortSettingData config = new JobSortSettingData();

		if(m_LocalSaveData == null)
			return config;

		config.IsSave = m_LocalSaveData.JobSortSetting_IsSave;

		//☆Sort
		config.IsStarInit = m_LocalSaveData.JobSortSetting_IsStarInit;
		config.starNone = m_LocalSaveData.JobSortSetting_starNone;
		config.starOne = m_LocalSaveData.JobSortSetting_starOne;
		config.starTwo = m_LocalSaveData.JobSortSetting_starTwo;
		config.starThree = m_LocalSaveData.JobSortSetting_starThree;

		//タイプSort
		config.IsTypeInit = m_LocalSaveData.JobSortSetting_IsTypeInit;
		config.typeFighter = m_LocalSaveData.JobSortSetting_typeFighter;
		config.typeMachine = m_LocalSaveData.JobSortSetting_typeMachine;
		config.typeSpeed = m_LocalSaveData.JobSortSetting_typeSpeed;
		config.typeMagic = m_LocalSaveData.JobSortSetting_typeMagic;

		//Sort順
		config.IsSortInit = m_LocalSaveData.JobSortSetting_IsSortInit;
		// The sort type is held as an int in the record and cast back here, matching the int cast
		// in SetJobSortSetting.
		config.sortType = (JobSortType)m_LocalSaveData.JobSortSetting_sortType;

		return config;
	}

	/// <summary>
	/// Sort設定の保存
	/// </summary>
	/// <returns></returns>
	public void SetJobSortSetting(JobSortSettingData config)
	{
		if(m_LocalSaveData == null)
			return;

		m_LocalSaveData.JobSortSetting_IsSave = config.IsSave;

		//☆Sort
		m_LocalSaveData.JobSortSetting_IsStarInit = config.IsStarInit;
		m_LocalSaveData.JobSortSetting_starNone = config.starNone;
		m_LocalSaveData.JobSortSetting_starOne = config.starOne;
		m_LocalSaveData.JobSortSetting_starTwo = config.starTwo;
		m_LocalSaveData.JobSortSetting_starThree = config.starThree;

		//タイプSort
		m_LocalSaveData.JobSortSetting_IsTypeInit = config.IsTypeInit;
		m_LocalSaveData.JobSortSetting_typeFighter = config.typeFighter;
		m_LocalSaveData.JobSortSetting_typeMachine = config.typeMachine;
		m_LocalSaveData.JobSortSetting_typeSpeed = config.typeSpeed;
		m_LocalSaveData.JobSortSetting_typeMagic = config.typeMagic;

		//Sort順
		m_LocalSaveData.JobSortSetting_IsSortInit = config.IsSortInit;
		m_LocalSaveData.JobSortSetting_sortType = (int)config.sortType;
	}


	//ストーリー読了設定の保存とロード

	/// <summary>
	/// ストーリー読了フラグ保存
	///
	/// @param	_allRead : 全て読了しているか.
	/// </summary>
	/// <param name="_allRead"></param>
	public bool GetStoryAllRead()
	{
		// Needs a loaded record; there is no null check.
		return m_LocalSaveData.storyAllRead;
	}
	public void SetStoryAllRead( bool _allRead )
	{
		m_LocalSaveData.storyAllRead = _allRead;
	}

	/// <summary>
	/// 物語メニューデフォルトページID保存
	///
	/// @param	_id : ページID.
	/// </summary>
	/// <param name="_id"></param>
	public int GetLatestStoryId()
	{
		return m_LocalSaveData.latestStoryId;
	}

	public void SetLatestStoryId( int _id )
	{
		m_LocalSaveData.latestStoryId = _id;
	}


	//最新イベントデフォルトミッションID保存
	public int GetLatestMissionId()
	{
		return m_LocalSaveData.latestMissionId;
	}

	/// <summary>
	/// いち早く(TOP画面表示前)レイドマップアセットまでロードしたかどうか.
	/// </summary>
	public bool NullCheckAlreadyAssetLoaded()
	{
		// False when no record is loaded, so a false result does not tell a missing record apart
		// from an existing array.
		return m_LocalSaveData != null && m_LocalSaveData.alreadyAssetLoaded == null;
	}
	public bool GetAlreadyAssetLoaded(int _index)
	{
		// False when no record is loaded; otherwise _index must lie inside the array.
		return m_LocalSaveData != null && m_LocalSaveData.alreadyAssetLoaded[_index];
	}
	public void SetAlreadyAssetLoaded(int _index, bool state)
	{
		if (m_LocalSaveData != null)
		{
			// Does nothing when no record is loaded.
			m_LocalSaveData.alreadyAssetLoaded[_index] = state;
		}
	}

	public void SetLatestMissionId(int _id)
	{
		m_LocalSaveData.latestMissionId = _id;
	}

	//---------------------------------------------

	/// <summary>
	/// [@バナー ニューフラグ保存]
	/// 
	/// @param	_bannerId		: バナーID.
	/// @param	_flag				: バナー ニューフラグ.
	/// </summary>
	public void SetNewEventBannerFlag( int _bannerId, bool _flag )
	{
		// The banner id is used as a bit index, so it must be below 32 times the list's length to
		// be stored.
		SetBitFlagArray( m_LocalSaveData.IsNewEventBannerList, _bannerId, _flag );
	}

	/// <summary>
	/// [@バナー ニューフラグ取得]
	/// 
	/// @param	_bannerId		: バナーID.
	/// @param	_flag				: バナー ニューフラグ.
	/// </summary>
	public bool GetNewEventBannerFlag( int _bannerId )
	{
		return GetBitFlagArray( m_LocalSaveData.IsNewEventBannerList, _bannerId );
	}

	/// <summary>
	/// [@バナー 報酬フラグ保存]
	/// 
	/// @param	_bannerId		: バナーID.
	/// @param	_flag				: バナー 報酬フラグ.
	/// </summary>
	public void SetRewardEventBannerFlag( int _bannerId, bool _flag )
	{
		SetBitFlagArray( m_LocalSaveData.IsRewardEventBannerList, _bannerId, _flag );
	}

	/// <summary>
	/// [@バナー 報酬フラグ取得]
	/// 
	/// @param	_bannerId		: バナーID.
	/// @param	_flag				: バナー 報酬フラグ.
	/// </summary>
	public bool GetRewardEventBannerFlag( int _bannerId )
	{
		return GetBitFlagArray( m_LocalSaveData.IsRewardEventBannerList, _bannerId );
	}

	/// <summary>
	/// [@ムービー ニューフラグ保存]
	/// 
	/// @param	_localMovieId		: ムービーID.
	/// @param	_flag						: ムービー ニューフラグ.
	/// </summary>
	public void SetNewEventMovieFlag( int _localMovieId, int _type, bool _flag )
	{
		// _type selects the list: 1 is the Op1st list, 2 the Op2nd list and 3 the Ed list; any
		// other value changes nothing.
		if( _type == 1 )
		{
			SetBitFlagArray( m_LocalSaveData.IsNewEventMovieOp1stList, _localMovieId, _flag );
		}
		else if( _type == 2 )
		{
			SetBitFlagArray( m_LocalSaveData.IsNewEventMovieOp2ndList, _localMovieId, _flag );
		}
		else if( _type == 3 )
		{
			SetBitFlagArray( m_LocalSaveData.IsNewEventMovieEdList, _localMovieId, _flag );
		}
	}

	/// <summary>
	/// [@ムービー ニューフラグ取得]
	/// 
	/// @param	_localMovieId		: ムービーID.
	/// @param	_flag						: ムービー ニューフラグ.
	/// </summary>
	public bool GetNewEventMovieFlag( int _localMovieId, int _type )
	{
		if( _type == 1 )
		{
			return GetBitFlagArray( m_LocalSaveData.IsNewEventMovieOp1stList, _localMovieId );
		}
		else if( _type == 2 )
		{
			return GetBitFlagArray( m_LocalSaveData.IsNewEventMovieOp2ndList, _localMovieId );
		}
		else if( _type == 3 )
		{
			return GetBitFlagArray( m_LocalSaveData.IsNewEventMovieEdList, _localMovieId );
		}

		// An unknown type reads as false.
		return false;
	}

	/// <summary>
	/// [@イベントTOP WebView表示フラグ保存]
	/// 
	/// @param	_bannerId						: バナーID.
	/// @param	_flag								: イベントTOP WebView表示フラグ.
	/// </summary>
	public void SetDispEventTopWebViewFlag( int _bannerId, bool _flag )
	{
		SetBitFlagArray( m_LocalSaveData.IsDispEventTopWebViewList, _bannerId, _flag );
	}

	/// <summary>
	/// [@イベントTOP WebView表示フラグ取得]
	/// 
	/// @param	_bannerId						: バナーID.
	/// @return										: イベントTOP WebView表示フラグ.
	/// </summary>
	public bool GetDispEventTopWebViewFlag( int _bannerId )
	{
		return GetBitFlagArray( m_LocalSaveData.IsDispEventTopWebViewList, _bannerId );
	}

	//一度キャラクター変換した魔素報酬リストを保存をするところから

	/// <summary>
	/// 魔素報酬取得済みリストの取得.
	/// </summary>
	public List<int> MineGetRewardList
	{
		get
		{
			if(m_LocalSaveData == null)
				return null;

			List<int> returnList = new List<int>();

			// A 0 entry ends the list and entries after it are ignored, so {5, 9, 0, 7} gives [5,
			// 9].
			List<int> tmpList = m_LocalSaveData.mineGetRewardArray.ToList();

			foreach (int tmp in tmpList)
			{
				if (tmp == 0)
					break;
				
				returnList.Add(tmp);
			}

			return returnList;
		}
	}


	/// <summary>
	/// 魔素報酬取得済みリストのClear.
	/// </summary>
	public void MineGetRewardListClear()
	{
		if(m_LocalSaveData == null)
			return;

		// Setting every slot to 0 empties the list as the getter sees it.
		for (int i = 0; i < m_LocalSaveData.mineGetRewardArray.Length; i++)
		{
			m_LocalSaveData.mineGetRewardArray[i] = 0 ;
		}
	}

	/// <summary>
	/// 魔素報酬取得済みリストの追加.
	/// </summary>
	public void MineGetRewardListAdd(int rewardId)
	{
		if(m_LocalSaveData == null)
			return;


		// Stores the id in the first slot holding 0. When every slot is full the id is dropped
		// without notice, and adding 0 leaves the list unchanged since 0 marks an empty slot.
		for (int i = 0; i < m_LocalSaveData.mineGetRewardArray.Length; i++)
		{
			if (m_LocalSaveData.mineGetRewardArray[i] == 0)
			{
				Debug.LogWarning("@@@ Add : " + i + ", rewardId = " + rewardId);
				m_LocalSaveData.mineGetRewardArray[i] = rewardId;
				break;
			}
		}
	}


	/// <summary>
	/// ギルドマッチングの表彰ID取得済みリストの取得.
	/// </summary>
	public List<int> ShowGuildTrophyIdList
	{
		get
		{
			if(m_LocalSaveData == null)
				return null;

			List<int> returnList = new List<int>();

			// As with MineGetRewardList, the first 0 ends the list.
			List<int> tmpList = m_LocalSaveData.showGuildTrophyIdArray.ToList();

			foreach (int tmp in tmpList)
			{
				if (tmp == 0)
					break;
				
				returnList.Add(tmp);
			}

			return returnList;
		}
	}

	/// <summary>
	/// ギルドマッチングの表彰ID取得済みリストの追加.
	/// </summary>
	public void ShowGuildTrophyIdListAdd(int rewardId)
	{
		if(m_LocalSaveData == null)
			return;

		// Uses the first slot holding 0; when none is left the id is not stored.
		for (int i = 0; i < m_LocalSaveData.showGuildTrophyIdArray.Length; i++)
		{
			if (m_LocalSaveData.showGuildTrophyIdArray[i] == 0)
			{
				m_LocalSaveData.showGuildTrophyIdArray[i] = rewardId;
				break;
			}
		}
	}

	/// <summary>
	/// ガチャのバナー一覧を更新する。
	/// </summary>
	/// <param name="key">キー(bannerImageId)</param>
	/// <param name="value">バージョン</param>
	public void GachaBannerListAdd( int key, int value )
	{
		// 事前にあるかどうかの情報だけを取得する
		short index_tmp = SearchGachaBannerList( key, true );
		// -1 means the key is absent and no empty slot is left, so the banner is not recorded.
		if ( index_tmp < 0 )
		{
			return;
		}

		// ガチャバナーの表示用リストを更新する。
		m_LocalSaveData.gachaBannerKey[index_tmp] = (short)key;
		m_LocalSaveData.gachaBannerVer[index_tmp] = (short)value;
	}

	/// <summary>
	/// ガチャのバナー一覧から特定のキーが含まれているかどうかを確認する。
	/// </summary>
	/// <param name="key">キー(bannerImageId)</param>
	/// <param name="searchEmpty">false：キーを検索(ない時は-1)、true：もし無かったら空き番号を検索する(無くて空き番号もない時は-1)</param>
	/// <returns>含まれていない場合は-1</returns>
	public short SearchGachaBannerList( int key, bool searchEmpty=false )
	{
		int empty = -1;
		for ( int i=0; i<m_LocalSaveData.gachaBannerKey.Length; i++ )
		{
			short check_key = m_LocalSaveData.gachaBannerKey[i];
			// キーが見つかった
			if ( check_key == key )
			{
				// A matching key wins over any empty slot, even one seen earlier: keys {0, 12}
				// searched for 12 with searchEmpty give 1, not 0.
				return (short)i;
			}
			// 新規探索時、空き情報の探索
			if ( searchEmpty && check_key == 0 && empty<0 )
			{
				// Only the first empty slot is kept: keys {7, 0, 0} searched for 9 with
				// searchEmpty give 1.
				empty = i;
			}
		}

		// キーが見つからなかった。もし存在しない時に空き番号を探索していた場合はそれを利用する。
		return (short)empty;
	}

	//---------------------------------------------

	public void UpdateWorldAreaNumArray(uWorldQuestList worldList, bool isNoSave = false)
	{
		// Rebuilds from scratch: every slot is set to 0, then each world's area count is written
		// at index worldId - 1.
		if (localSaveData == null)
			return;

		for (int i = 0; i < localSaveData.worldAreaNumArray.Length; i++)
		{
			localSaveData.worldAreaNumArray[i] = 0;
		}
		
		foreach(uWorldListData world in worldList.worldList)
		{
			int areaNum = world.areaList.Count;
			// World ids start at 1. With a 10-slot array, world 10 uses index 9 and world 11 is
			// skipped with a warning.
			if (world.worldId - 1 >= localSaveData.worldAreaNumArray.Length)
			{
				Debug.LogWarning("@@@ illigal worldId = " + world.worldId + ", because over num = " + localSaveData.worldAreaNumArray.Length);
				continue;
			}

			localSaveData.worldAreaNumArray[world.worldId - 1] = areaNum;
		}

		// When isNoSave is true the new counts stay in memory only.
		if (isNoSave == false)
		{
			Save();
		}
	}

	public void InitWorldAreaNumArray(uWorldQuestList worldList, bool isNoSave = false)
	{
		if (localSaveData == null)
			return;

		// Any non-zero slot means counts were already recorded, so the stored baseline is kept and
		// only an all-zero array gets filled.
		for (int i = 0; i < localSaveData.worldAreaNumArray.Length; i++)
		{
			if (localSaveData.worldAreaNumArray[i] != 0)
				return;
		}

		UpdateWorldAreaNumArray(worldList, isNoSave);
	}

	public int GetAddWorldArea(uWorldQuestList worldList)
	{
		if (localSaveData == null)
			return 0;

		foreach(uWorldListData world in worldList.worldList)
		{
			int areaNum = world.areaList.Count;
			if (world.worldId - 1 >= localSaveData.worldAreaNumArray.Length)
			{
				Debug.LogWarning("@@@ illigal worldId = " + world.worldId + ", because over num = " + localSaveData.worldAreaNumArray.Length);
				continue;
			}

			int oldAreaNum = localSaveData.worldAreaNumArray[world.worldId - 1];
			// A world counts as grown only if its stored count is above 0 and below the current
			// one: stored 3 with current 5 returns that worldId, while stored 0 is treated as
			// unknown. The first such world in list order is returned, or 0 if there is none.
			if (oldAreaNum > 0 && oldAreaNum < areaNum)
			{
				return world.worldId;
			}
		}

		return 0;
	}

	public void DumpWorldAreaNum()
	{
		Debug.LogWarning("@@@@@ DumpWorldAreaNum start");
		// Logs only worlds with a positive count, numbered from 1.
		for (int i = 0; i < localSaveData.worldAreaNumArray.Length; i++)
		{
			if (localSaveData.worldAreaNumArray[i] <= 0)
				continue;

			Debug.LogWarning("world = " + (i + 1) + ", areaNum = " + localSaveData.worldAreaNumArray[i]);
		}
		Debug.LogWarning("@@@@@ DumpWorldAreaNum end");
	}

	/// <summary>
	/// Stores the values in memory only; Save must follow for them to reach disk.
	/// </summary>
	public void SaveBattleTowerPointReward(int point, int assetCategoryId, int assetValue, int assetNum, string displayDate)
	{
		if(localSaveData == null)
			return;

		localSaveData.battleTowerPointReward_Point = point;
		localSaveData.battleTowerPointReward_AssetCategoryId = assetCategoryId;
		localSaveData.battleTowerPointReward_AssetValue = assetValue;
		localSaveData.battleTowerPointReward_AssetNum = assetNum;
		localSaveData.battleTowerPointReward_DisplayDate = displayDate;
	}

	public BattleTowerPointRewardCntx GetBattleTowerPointReward()
	{
		BattleTowerPointRewardCntx result = new BattleTowerPointRewardCntx();
		
		if(localSaveData == null)
			return result;

		result.point = localSaveData.battleTowerPointReward_Point;
		result.assetCategoryId = (masterDataManager.eAssetCategory)localSaveData.battleTowerPointReward_AssetCategoryId;
		result.assetValue = localSaveData.battleTowerPointReward_AssetValue;
		result.assetNum = localSaveData.battleTowerPointReward_AssetNum;
		result.displayDate = localSaveData.battleTowerPointReward_DisplayDate;
		
		return result;
	}

	public void ClearBattleTowerPointReward()
	{
		if(localSaveData == null)
			return;

		localSaveData.battleTowerPointReward_Point = 0;
		localSaveData.battleTowerPointReward_AssetCategoryId = 0;
		localSaveData.battleTowerPointReward_AssetValue = 0;
		localSaveData.battleTowerPointReward_AssetNum = 0;
		// Resets every field to a value that IsExistBattleTowerPointReward treats as absent.
		localSaveData.battleTowerPointReward_DisplayDate = string.Empty;
	}

	public bool IsExistBattleTowerPointReward()
	{
		if(localSaveData == null)
			return false;

		// A reward counts only when every field is set: any zero or negative number, or an empty
		// date string, makes it absent.
		if(localSaveData.battleTowerPointReward_Point <= 0)
			return false;
		if(localSaveData.battleTowerPointReward_AssetCategoryId <= 0)
			return false;
		if(localSaveData.battleTowerPointReward_AssetValue <= 0)
			return false;
		if(localSaveData.battleTowerPointReward_AssetNum <= 0)
			return false;
		if(localSaveData.battleTowerPointReward_DisplayDate == string.Empty)
			return false;

		return true;
	}

	public void SetAlreadyPlayOpeningFlag( int _bannerId, bool _flag )
	{
		// Follows the same bit-array rules as the banner flags, so an id past the array's range is
		// ignored.
		SetBitFlagArray( m_LocalSaveData.IsAlreadyPlayOpeningList, _bannerId, _flag );
	}

	public bool GetAlreadyPlayOpeningFlag( int _bannerId )
	{
		return GetBitFlagArray( m_LocalSaveData.IsAlreadyPlayOpeningList, _bannerId );
	}
}

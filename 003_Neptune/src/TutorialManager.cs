/*
 * Runs the game's first-run tutorial as a step machine on a singleton component, and also holds
 * helpers for later one-off sub-tutorials, story scenes and automatic deck setup. StartTutorial
 * picks a starting step from saved or server progress, then Update acts on m_step once per frame.
 * Each *_START step reports a monitor id, waits in co_DownloadWait for that step's asset bundles,
 * plays a timeline scene and moves to its *_ENDWAIT step. It then idles until a scene-end callback
 * calls NextSceneEvent, which saves the next step and advances. In parallel, DownloadStep walks
 * downloadStep ahead of m_step and fetches each step's asset label in turn, so a download dialog
 * appears only when the player catches up. FINAL_START hands off to co_EndTutorial, which closes
 * the tutorial on the server, rebuilds local save data, deletes tutorial bundles and reloads
 * master data.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using JsonFx.Json;

/// <summary>
/// チュートリアル全体の進行管理
/// </summary>
public class TutorialManager : RsSingleton<TutorialManager>
{
	/// <summary>
	/// In-memory bit set indexed by SUB_TUTORIAL_FLAG ordinals, touched only by GetSubTutorialFlag
	/// and SetSubTutorialFlag. Being private, nothing outside this class reads or saves it.
	/// </summary>
	private int m_SubTutorialFlag = 0x0;
	/// <summary>
	/// In-memory bit set indexed by the raw Progress integer given to the colosseum flag methods.
	/// ClrSubTutorialColosseumFlag zeroes every bit at once.
	/// </summary>
	private int m_SubTutorialColosseumFlag = 0x0;

	[SerializeField]
	public MOVIE_SCENE DebugScene = MOVIE_SCENE.NONE;

#region UNITY_EDIT_MODE

	/// <summary>
	/// Stores the transform passed to StartTutorial.
	/// </summary>
	private Transform m_BasePoint;

#endregion UNITY_EDIT_MODE;

#region EXTEND

	/// <summary>
	/// Current position of the step machine. Update, _NextSceneEvent, AccessTutorialGacha's
	/// callback and the two *AfterNext methods change it; outside code can only read it.
	/// </summary>
	public UpdateStep CurrentStep
	{
		get{ return this.m_step;}
	}

	public bool IsTutorial
	{
		get { return this.m_IsTutorial; }
	}

	/// <summary>
	/// When false, StartTutorialCoroutine ignores the locally saved progress. _NextSceneEvent then
	/// advances without sending APIRequestTutorialSave or writing SaveDataManager.
	/// </summary>
	public bool IsSaveProgress
	{
		get { return this.m_IsSaveProgress; }
		set{ this.m_IsSaveProgress = value;}
	}


	/// <summary>
	/// Invoked at most once by the prologue step or SceneLoadEndCallbackMovie after their save
	/// completes, and set to null straight after, so a later scene cannot fire it again.
	/// </summary>
	public Action LogoMovieFinishCallback
	{
		get { return this.m_logoFinishCallback; }
		set { this.m_logoFinishCallback = value; }
	}

	/// <summary>
	/// Casts the server's tutorialStatus.statusId straight into UpdateStep, so a statusId of 23
	/// reserves QUEST_START. The reservation is used only in the fresh-start branch of
	/// StartTutorialCoroutine. That branch runs when m_step is still TUTORIAL_STARTWAIT after the
	/// saved-progress read, so a non-zero locally saved step takes precedence.
	/// </summary>
	public void ResetStepForAPI()
	{
		this.reservedStep = (UpdateStep)masterDataManager.Instance.UserLogin.tutorialStatus.statusId;
	}

	/// <summary>
	/// Serialized so the step is visible in the inspector; Start resets it to TUTORIAL_STARTWAIT
	/// regardless of the stored value.
	/// </summary>
	[SerializeField]
	private UpdateStep m_step = UpdateStep.TUTORIAL_STARTWAIT;
	[SerializeField]
	private bool m_IsTutorial = false;
	[SerializeField]
	private bool m_IsSaveProgress = true;

	/// <summary>
	/// END acts as the "nothing reserved" sentinel. StartTutorialCoroutine puts END back after
	/// applying a reservation, so a reserved step applies to one start only.
	/// </summary>
	private UpdateStep reservedStep = UpdateStep.END;
	
	private Action m_logoFinishCallback = null;

	/// <summary>
	/// Set by _NextSceneEvent before its save request and cleared in the success callback. While it
	/// is true, Update returns right after DownloadStep, so no step case runs and m_step cannot
	/// change under a pending save.
	/// </summary>
	private bool m_NowSaving = false;

	/// <summary> メインチュートリアルを経由したか </summary>
	private int m_MainTutorialFlag = 0x0;

	/// <summary>
	/// Each ordinal, 0 through 16, is a bit position in m_MainTutorialFlag, so every member fits
	/// the 32-bit int. StartTutorial clears the whole set at the start of each run.
	/// </summary>
	public enum MAIN_TUTORIAL_FLAG
	{
		EQUIP_END,
		QUEST_FIRST_PLAY,
		QUEST_TREASURE_BOX,
		QUEST_GET_MANA,
		QUEST_MANA_LECTURE,
		QUEST_RANKUP,
		QUEST_RANKUP_LECTURE,
		RAID_FIRST_ATTACK,
		RAID_FIRST_RESULT,
		RAID_SECOND_ATTACK,
		RAID_SECOND_RESULT,
		RAID_REQUEST,
		RAID_REQUEST_CALL,
		RAID_THIRD_ATTACK,
		RAID_FRIEND_OK,
		GUILD_SEARCH,
		GUILD_END,
	}

	/// <summary>
	/// Ordinals 0 through 12 are bit positions in m_SubTutorialFlag. They are unrelated to
	/// SUB_TUTORIAL_ID, so the two members named COLOSSEUM_COMPLETE_DECK_EDIT refer to different
	/// bits in different stores.
	/// </summary>
	public enum SUB_TUTORIAL_FLAG
	{
		__COLOSSEUM_COMPLETE_DECK_EDIT,
		SMITH_ENHANCE_FIRST,	///< 錬成初回
		SMITH_ENHANCE_SECOND,	///< 錬成２回め
		SMITH_LIMIT_BREAK_FIRST,	///< 限界突破
		SMITH_DECOMPO_FIRST,	///< 分解
		SMITH_DECOMPO_SECOND,	///< 分解
		SMITH_DECOMPO_THIRD,	///< 分解
		EVOLUTION_FOUNTAIN_FIRST,
		EVOLUTION_FOUNTAIN_SECOND,
		EVOLUTION_FOUNTAIN_THIRD,
		EVOLUTION_FOUNTAIN_FOURTH,
		EVOLUTION_FOUNTAIN_FIFTH,
		COLOSSEUM_COMPLETE_INTRO,
	}

	/// <summary>
	/// CheckBootSubTutorial, SetBootSubTutorial and AccessSubTutorialEnd split each value into a
	/// bit-status id (value / 32 + 1) and a bit (1 &lt;&lt; value % 32), so these numbers address
	/// stored bits. The explicit values 17, 24, 32, 52 and 101 pin the members after them and leave
	/// 16, 23, 31, 51 and 100 without a member. Renumbering any member moves its tutorial to a
	/// different bit.
	/// </summary>
	public enum SUB_TUTORIAL_ID
	{
		CASTLE_TOP = 0,	// ホーム画面（城画面）
		RAID_SUBJUGATION_TOP,	// レイド討伐画面
		COIN_PARK,	// コインパーク画面
		BLACK_MARKET,	// 黒市画面
		SMITH_TOP,	// 鍛冶場時画面
		SMITH_ENHANCE,	// 錬成
		SMITH_LIMIT_BREAK,	// 限界突破
		SMITH_DECOMPO,	// 分解
		SMITH_BM_RELEASE,	// クリスタル錬成＆ブラックマーケット開放時
		STATUS_TOP,	// ステータス画面）
		STATUS_JOB,	// ジョブ
		STATUS_AVATAR,	// アバター
		STATUS_COST,	// 給料
		STATUS_DECK,	// デッキ
		COLOSSEUM_TOP,	// コロシアム（闘技場）画面
		COLOSSEUM_LEAGUE,	// リーグ区分説明
		COLOSSEUM_NORMAL_LEAGUE = 17,	// 一般リーグ
		GUILD_TOP,	// 共通ラボラトリ画面
		GUILD_MEMBER_RECRUIT,	// 団員募集画面
		GVG_COMMON_FIRST,	// GvG共通処理＋拠点攻略の前半演出
		GVG_FRONT_FIRST,	// 一番最前線の拠点攻略後の後半演出
       	GVG_BACK_FIRST,	// 最前線より後の拠点攻略後の後半演出
		AFTER_QUEST_MAIN = 24,  // クエスト終了後（メイン勧誘、レイド勧誘（リスト内にまだいない場合時））
		AFTER_SAKURA_FIRST_EVENT,	// 桜１イベント終了後（コロシアム勧誘）
        _unused3,
		QUEST_BOSS_FIRST, // 初クエストボス終了後（ストーリー中盤解放SE）
		QUEST_AREA_FIRST_CLEAR, // 初単エリアクリア時（重要）
		CHARA_EQUIP_FIRST_GET, // 初キャラ装備の入手（ストーリー中盤解放SE）
		EVOLUTION_FOUNTAIN, // 進化の泉（ストーリー中盤解放SE）
		/// <summary>
		/// Value 32 is the first member in the second bit-status group: 32 / 32 + 1 = 2, and 1
		/// &lt;&lt; (32 % 32) = 1.
		/// </summary>
		COLOSSEUM_FIRST_LEAGUE = 32,	// コロシアム入会後（闘いの低位が上がる直前）
		COLOSSEUM_ADVICE_1, // リーグ３分割時
		COLOSSEUM_ADVICE_2, // 初セットボックス終了後
		COLOSSEUM_ADVICE_3, // 連勝時
		COLOSSEUM_ADVICE_4, // 装備クエスト終了時
		COLOSSEUM_ADVICE_5, // ３敗以上したら
		COLOSSEUM_FIRST_LOSE, // ６連敗直前の低位ダウン勧誘
		SMITH_ENHANCE_SUB1, // 錬成初回終了後
		SMITH_ENHANCE_SUB2, // 錬成２回終了後
		SMITH_ENHANCE_SUB3, // 錬成３回終了後
		SMITH_LIMIT_BREAK_SUB1, // 限界突破終了後
		SMITH_LIMIT_BREAK_SUB2, // 特訓終了後
		SMITH_LIMIT_BREAK_SUB3, // 特訓値育成終了後
		SMITH_DECOMPO_END1, // 分解初回終了後
		SMITH_DECOMPO_END2, // 分解リスト終了後
		EVOLUTION_FOUNTAIN0, // 進化の泉初回終了後
		EVOLUTION_FOUNTAIN1, // 進化１終了後
		EVOLUTION_FOUNTAIN2, // 進化２終了後
		EVOLUTION_FOUNTAIN3, // 進化３終了後

		SMITH_ENHANCE_END1 = 52, // 錬成１終了後
		SMITH_ENHANCE_END2, // 錬成２終了後
		SMITH_LIMIT_BREAK_END1, // 限界突破終了後
		SMITH_LIMIT_BREAK_END2, // 特訓終了後
		GACHA_RARE,	// レアガチャ初回終了（クリスタル錬成時）
		GACHA_RAID, // レイド召喚初回終了（BM初回終了後）
		GACHA_RECIPE, // レシピガチャ初回終了（BM終了後）
		EVOLUTION_FOUNTAIN4, // 進化４終了後
	    STATUS_JOBCHANGE,	// ジョブ転職（スキル強化）
		STATUS_MATERIAL,	// 素材強化
		AFTER_COLOSSEUM, // コロシアム終了後
		AFTER_QUEST_LIST, // クエスト一覧終了後
		AFTER_STORY_RELEASE, // シナリオ開放終了後(クエスト終了後、投稿終了後)
		SOCIAL_RECO,	/// おすすめ(ソーシャル画面・初回おすすめ表示時まで完了)
		SOCIAL_FRIEND,	/// フレンド一覧(ソーシャル画面・初回フレンド一覧読み込み時まで完了)
		SOCIAL_REQUEST,	/// フレンド申請一覧(ソーシャル画面・初回フレンド申請一覧読み込み時まで完了)
		SOCIAL_RESPONSE,	/// フレンド要請一覧(ソーシャル画面・初回フレンド要請一覧読み込み時まで完了)
		STATUS_JOBABILITY, /// ジョブアビリティ(初回所持時ステータス画面・ジョブアビリティ付与時とメニュー画面での操作説明とアイコンタップ説明)
		STATUS_LVBONUS,	/// LV送り(所持LV12以上キャラ操作・初回要素開放時)
		STATUS_ACTIONMATERIAL,/// 素材強化(ステータス画面・初回要素開放時)
		SOCIAL_SEARCH_FRIEND,	/// フレンド検索(ソーシャル画面・初回フレンド検索時)
		SOCIAL_SEARCH_ID,	/// IDフレンド検索(ソーシャル画面・IDがSNSから取得できないユーザーの場合）
		SOCIAL_SEARCH_NAME,	/// 名前で検索
		STATUS_MATERIALDECK,	/// 素材デッキ(ステータス画面・フレンド初回登録直後)
		SOCIAL_BOOKMARK,	/// 気になる(ソーシャル画面・初回気になるを開く時)
		STATUS_MATERIALEQUIP,	/// 素材装備(ステータス画面・初回要素開放時)
		STATUS_MATERIALEQUIPLIST,	/// 素材装備一覧(ステータス画面・初回要素開放時)
		SOCIAL_HISTORY,	/// 履歴(ソーシャル画面・初回履歴を開く時)
		SOCIAL_BLACK_LIST,	/// 申請リスト(ソーシャル画面・初回申請リスト表示時)
		STATUS_POWER,	/// ステータス戦闘力変化(ホーム画面から初回ステータス戦闘力が変更になったタイミングで)
		STATUS_AVATARSELECT,	/// アバター変更(ジョブアバター変更要素解放時)
		STATUS_AVATARSELECTCRYSTAL,	/// クリスタル実行
		GUILD_INFO_TOP,/// 企業情報
		GUILD_INFO_SEARCH_GUILD,	/// 名称、メンバー、結成祭、活動日数が見れる
		GUILD_INFO_SEARCH_MEMBER,	/// アイコンをタップすれば詳細にいける
		_UNUSED_1,
		STATUS_EQUIP,	/// 装備ステータス、装備画面（合成の話はしない）
		STATUS_EQUIP_DECKSIMPLE,	/// 装備によって強化されるカテゴリを表示させ簡易ステータスを見れるように説明
		STATUS_EQUIP_DECK,//      装備編集
		STATUS_EQUIP_SELECTCARD,	/// カードを編集状態にしたら外してくださいとか。カードの説明
		STATUS_EQUIP_CHANGECARD,	/// カードは3種類あるから変更してね（保存情報から遷移した時に自分でも編集状態にしないように）
		STATUS_EQUIP_AUTO,	/// クラス別で強くなりやすいカード情報はどれってやるから自動おすすめで編成してみてください。設定は何でも良い、全部おすすめ
		RAID_PATIPATI,	/// ギルドの企画
		STATUS_EQUIP_CORRECTION,  // ステータス補正の説明
		AFTER_TOP_LOCK_ICON, // 解放時の各機能への誘導
		AP_RECOVERY_FIRST, // 初回勇気回復
		BP_RECOVERY_FIRST, // 初回スタミナ回復
		JOB_GET, // 新ジョブ入手
		STATUS_JOB_SPECIAL = 101, // ジョブ選択時、LVが0以上(特性が消える前に)
		HOME_LOGIN_BONUS, // エンゲージ報酬受け取りの0
		AFTER_QUEST_LIST_COST, // コストについて
		AFTER_QUEST_FIRST_GO_QUEST,
		TUTORIAL_GUILD, // ギルドバトル
		AFTER_DAMOCLES_GET, // 魔剣『ダモクレス』入手
		RAID_FIRST_SUBJUGATIONED, // 初レイド討伐終了後
		COLOSSEUM_COMPLETE_DECK_EDIT, // コンプリートステージプレイ中
		COLOSSEUM_SECOND_LOSE, // II敗目
		AFTER_GOTO_QUEST, // 職業アバター開放後(冒険スタートボタンを出すケースのみ演出)
		MAX,
	}
	
#endregion EXTEND;

#region Unity Event;
	
	/// <summary>
	/// Unity calls Start once before the first Update. Forcing TUTORIAL_STARTWAIT keeps Update idle
	/// until StartTutorialCoroutine chooses a step.
	/// </summary>
	private void Start()
	{
		this.m_step = UpdateStep.TUTORIAL_STARTWAIT;
	}
	
#endregion Unity Event;
 
#region Callbacks;
	
	public static bool GetIsTutorial()
	{
		return RsSingleton<TutorialManager>.Instance.IsTutorial;
	}
	
	public enum MOVIE_SCENE
	{
		NONE = 0,
		OP1,
		PROLOGUE,
		TUTORIAL_A,
		TUTORIAL_A_P1,
		TUTORIAL_B,
		TUTORIAL_B_P1,
		EQUIP,
		TUTORIAL_B2,
		QUEST,
		RAID,
		TUTORIAL_C,
		GUILD_BATTLE,
		OP3,
		TUTORIAL_CLEAR,
		FINAL,
	}

	/// <summary>
	/// チュートリアルの開始
	/// </summary>
	/// <param name="BasePoint">開始地点</param>
	public void StartTutorial(Transform BasePoint)
	{
		RsSingleton<TutorialManager>.Instance.m_IsTutorial = true;
		RsSingleton<TutorialManager>.Instance.m_BasePoint = BasePoint;

		// Clears every MAIN_TUTORIAL_FLAG bit so each run starts with none of them set.
		RsSingleton<TutorialManager>.Instance.m_MainTutorialFlag = 0x0;

		// The rest of startup runs as a coroutine because it has to wait for the talk master to
		// load.
		RsUtil.StartCoroutineSafe(this, StartTutorialCoroutine());
	}

	/// <summary>ぶっこぬき用データ</summary>
	private TalkMasterData talkMaster = null;

	/// <summary>
	/// チュートリアルの開始
	/// </summary>
	private IEnumerator StartTutorialCoroutine()
	{
		// EquipCard must be filled before any resume path calls AccessTutorialGacha, because
		// CacheCardData downloads an icon for every EquipCard id.
		SetupRookieSet();
		
		// ぶっこぬき用データ
		yield return RsAssetManager.LoadMasterAsync<TalkMasterData>("evt_talk_tutorial_001", x => talkMaster = x);

		// エラーハンドリングモードを変更
		APIAgent.InstanceError.ReturnType = APIAgentError.eErrorDialogReturnType.RetryOnly;

		// チュートリアル進行度の決定
		if( RsSingleton<TutorialManager>.Instance.m_IsSaveProgress == true)
		{
			// Progress is stored by _NextSceneEvent through SetTutorialProgress as the integer
			// value of the next step. It is cast back here, and a stored 0 sends control to the
			// fresh-start branch.
			RsSingleton<TutorialManager>.Instance.m_step =
                (UpdateStep)RsSingleton<SaveDataManager>.Instance.GetTutorialProgress();
			LogHelper.Log("セーブされている進行度 : " + RsSingleton<TutorialManager>.Instance.m_step);
		}
		// Any step other than TUTORIAL_STARTWAIT at this point means a resume from saved progress.
		if (RsSingleton<TutorialManager>.Instance.m_step != UpdateStep.TUTORIAL_STARTWAIT)
		{
            // Three resume points replay the tutorial gacha first. m_step is parked at
            // TUTORIAL_STARTWAIT so Update stays idle until AccessTutorialGacha has cached the
            // card images and set the passed step. Any other saved step matches no case, stays in
            // m_step, and Update resumes at it on the next frame.
            switch (RsSingleton<TutorialManager>.Instance.m_step)
            {
            case UpdateStep.TUTORIAL_LOAD_0_START:
			    RsSingleton<TutorialManager>.Instance.m_step = UpdateStep.TUTORIAL_STARTWAIT;
				RsSingleton<TutorialManager>.Instance.AccessTutorialGacha(UpdateStep.TUTORIAL_LOAD_0_START);
                break;
            // A resume at OP1_START goes back to TUTORIAL_LOAD_0_START. Update turns that into
            // OP1_START (1 + 2 = 3), so the opening scene plays again after the gacha.
            case UpdateStep.OP1_START:
				RsSingleton<TutorialManager>.Instance.m_step = UpdateStep.TUTORIAL_STARTWAIT;
				RsSingleton<TutorialManager>.Instance.AccessTutorialGacha(UpdateStep.TUTORIAL_LOAD_0_START);
                break;
            // A resume at TUTORIAL_A_START returns to that same step once the gacha finishes.
            case UpdateStep.TUTORIAL_A_START:
			    RsSingleton<TutorialManager>.Instance.m_step = UpdateStep.TUTORIAL_STARTWAIT;
				RsSingleton<TutorialManager>.Instance.AccessTutorialGacha(UpdateStep.TUTORIAL_A_START);
                break;
			}

			// The resume path ends here, so the fresh-start branch does not run and reservedStep
			// is left untouched.
			UIDialogLoadingConnect.HideDialog(true, false);
			yield break;
		}
		else
		{
			// A fresh start begins at TUTORIAL_LOAD_0_START unless ResetStepForAPI reserved a
			// different step.
			this.m_step = UpdateStep.TUTORIAL_LOAD_0_START;
			if (RsSingleton<TutorialManager>.Instance.reservedStep != UpdateStep.END)
			{
				RsSingleton<TutorialManager>.Instance.m_step = RsSingleton<TutorialManager>.Instance.reservedStep;
				// Resetting to END makes the reservation single-use.
				RsSingleton<TutorialManager>.Instance.reservedStep = UpdateStep.END;
			}
		}
	}

    /// <summary>
    /// チュートリアル終了時の処理
    /// </summary>
    /// <param name="SuccessCallback">終了後のFade完了Callback</param>
    public static void EndTutorial(Action SuccessCallback = null)
    {
        // Starts co_EndTutorial on the singleton, so a static caller needs no instance.
        RsUtil.StartCoroutineSafe(RsSingleton<TutorialManager>.Instance, RsSingleton<TutorialManager>.Instance.co_EndTutorial(SuccessCallback));
 	}

	/// <summary>
	/// Sends one batched request that ends the tutorial on the server and refreshes status,
	/// constants, quest list and login, with colosseum version bits added when there are any. It
	/// then rebuilds local versions and save data, deletes the tutorial bundles, reloads all
	/// masters, and restores normal error dialogs. SuccessCallback runs last, after the tutorial
	/// screen is removed.
	/// </summary>
	public IEnumerator co_EndTutorial(Action SuccessCallback = null)
    {
		this.talkMaster = null;
        List<APIRequestBase> requestList = new List<APIRequestBase>();

        // チュートリアル終了API
        requestList.Add(new APIRequestTutorialEnd());
        // ユーザーステータスAPI
        requestList.AddRange(APIAgent.Instance.GetUserStatusRequestList(null));
        // アプリ共通マスターAPI
        requestList.Add(APIAgent.Instance.GetUnityConstOftenUse());
        // チュートリアル後初回クエスト一覧
        requestList.Add(new APIRequestWorldQuestList());
        // ログインAPI
        APIRequestSystemLogin api_login = new APIRequestSystemLogin();
		api_login.osType = (int)APIAgent.Instance.OsType;
		api_login.osVersion = Neptune.Common.NpDeviceInfo.GetOSVersion();
		api_login.modelName = Neptune.Common.NpDeviceInfo.GetPlatform();
		api_login.appVersion = 7100800.ToString();
        requestList.Add(api_login);

        // コロシアム開放バージョンの記録
        int colosseumVersionBit = UIColosseum.GetLeagueVersionForBit();
        // Detect-add requests are appended only for a positive bit value; zero or a negative value
        // adds nothing to the batch.
        if( colosseumVersionBit > 0 )
        {
            List<APIRequestBase> versionRequestList = APIAgent.Instance.GetSystemDetectAddRequest(APIDetect.CATEGORY.COLOSSEUM_LEAGUE_VERSION, colosseumVersionBit);
            requestList.AddRange(versionRequestList);
        }

        int count = 0;
        bool finish;

        // At most three attempts. A success sets count to 9999, so after the count++ below the
        // loop test fails. A failure only uses up one attempt. Once the loop exits, the code below
        // runs whether or not any attempt succeeded.
        while (count < 3)
        {
            // finish is one local shared by both callbacks across attempts, so it must be reset
            // before each request.
            finish = false;
            APIAgent.Instance.Access<uTutorialComplete>(
                    requestList,
                    res =>
                    {
                        count = 9999;
                        finish = true;
                    },
                    error =>
                    {
                        // 失敗したのでリトライ
                        LogHelper.Log("----- チュートリアル終了 失敗したのでリトライ");
                        finish = true;
                    });

            // Polls one frame at a time until either callback has fired.
            while(!finish)
            {
                yield return null;
            }

            count++;
        }

		RsSingleton<SaveDataManager>.Instance.SetTutorialEnd();
		// TryParse leaves StoryVersion at 0 when unityValue is not an integer. The int.Parse calls
		// for RANK_MAX and MANA_MAX throw FormatException on such text, which stops the coroutine
		// at that point.
		int.TryParse(masterDataManager.Instance.DataBaseUnityConst.storyVersion.unityValue, out UISupporter.StoryVersion);
		UISupporter.QuestWorldVersion = masterDataManager.Instance.GetHomeLocalNoticeVersion(HomeLocalNoticeData.NOTICE_ID.WORLD);
		UISupporter.QuestJobVersion = masterDataManager.Instance.GetHomeLocalNoticeVersion(HomeLocalNoticeData.NOTICE_ID.JOB);
		UISupporter.QuestMaterialVersion = masterDataManager.Instance.GetHomeLocalNoticeVersion(HomeLocalNoticeData.NOTICE_ID.MATERIAL);
		UISupporter.RANK_MAX = int.Parse(masterDataManager.Instance.DataBaseUnityConst.rankMax.unityValue);
		UISupporter.MANA_MAX = int.Parse(masterDataManager.Instance.DataBaseUnityConst.maxMoney.unityValue);
		RsSingleton<SaveDataManager>.Instance.InitWorldAreaNumArray(masterDataManager.Instance.UserWorldQuestList, true);

		// dataManager初期化後に記録したいので、ここで登録しなおす
		RsSingleton<SaveDataManager>.Instance.localSaveData.prevPower = masterDataManager.Instance.UserStatus.playerInfo.userCardStatus.totalStatus;
        // recordPower takes the same totalStatus as prevPower, so both start equal after the
        // master data has been initialized.
        RsSingleton<SaveDataManager>.Instance.localSaveData.recordPower = masterDataManager.Instance.UserStatus.playerInfo.userCardStatus.totalStatus;
		RsSingleton<SaveDataManager>.Instance.SetStoryVersion(UISupporter.StoryVersion);
		RsSingleton<SaveDataManager>.Instance.SetQuestWorldVersion(UISupporter.QuestWorldVersion);
		RsSingleton<SaveDataManager>.Instance.SetQuestJobVersion(UISupporter.QuestJobVersion);
		RsSingleton<SaveDataManager>.Instance.SetQuestMaterialVersion(UISupporter.QuestMaterialVersion);
		// The saved array is overwritten in place, index by index, with each master notice's
		// version. It must be at least as long as MasterHomeLocalNoticeList, or the write throws
		// IndexOutOfRangeException.
		int[] tmp = RsSingleton<SaveDataManager>.Instance.localSaveData.homeNoticeIdArray;
		for( int i=0;i<masterDataManager.Instance.MasterHomeLocalNoticeList.Count;i++)
		{
			tmp[i] = masterDataManager.Instance.MasterHomeLocalNoticeList[i].NoticeVersion;
		}
		RsSingleton<SaveDataManager>.Instance.localSaveData.homeNoticeIdArray = tmp;
		// A single Save persists the tutorial end, the versions, the power values and the notice
		// ids together.
		RsSingleton<SaveDataManager>.Instance.Save();
        
		// チュートリアルで使用したアセットを削除
		ClearAsset();

		LogHelper.Log("----- チュートリアル終了");

        // Clearing m_NowSaving too means no pause left by an earlier save carries past the end of
        // the tutorial.
        this.m_IsTutorial = false;
        this.m_NowSaving = false;

		RsSingleton<AvatarUtil>.Instance.ClearCache();

        // マスター再読み込み
        UIDialogLoadingConnect.SetIgnoreShow(false);
        // SetIgnoreShow(false) comes first, or the loading dialog would stay suppressed. After the
        // reload, suppression is switched back on.
        UIDialogLoadingConnect.ShowDialog(true, 0f, 1f / 255f, false);
        yield return masterDataManager.Instance.LoadAllMaster();
	
        UIDialogLoadingConnect.HideDialog(true, false);
        UIDialogLoadingConnect.SetIgnoreShow(true);

		// Undoes the RetryOnly error mode set in StartTutorialCoroutine, and only after the master
		// reload has finished.
		APIAgent.InstanceError.ReturnType = APIAgentError.eErrorDialogReturnType.Default;

        // The tutorial screen is removed before SuccessCallback, so the callback (in FINAL_START,
        // the new-info request and then My Page) runs without it.
        RsGUIManager.RemoveScreen<UIScreenTutorial>(true, true);
        if (SuccessCallback != null)
			SuccessCallback();
	}

    /// <summary>
    /// ダウンロード待ち
    /// </summary>
    /// <param name="act">ダウンロードが終わった時に実行する処理</param>
    /// <returns></returns>
    private IEnumerator co_DownloadWait(Action act)
    {
        // The flag is raised before IsDownloadEnd because that call can run DownLoadEnd
        // synchronously when the step's assets are already present. Raising it afterwards would
        // then leave the loop waiting forever.
        downloadWait = true;
        this.IsDownloadEnd(this.m_step, DownLoadEnd);
        while (downloadWait)
        {
            yield return null;
        }
        // If the download was already complete, the loop is skipped and act runs in the same frame
        // as the call.
        act();
    }

    private void DownLoadEnd()
    {
        downloadWait = false;
    }



	/// <summary>
	/// DownloadStep runs before the m_NowSaving check, so background downloads keep advancing while
	/// a save is pending. Each *_START case does its work once and moves m_step on at once. The
	/// next frame therefore lands in an idle *_ENDWAIT case while the scene or request plays
	/// asynchronously.
	/// </summary>
	private void Update()
	{
		// ダウンロード状況の確認
		DownloadStep();

		if( this.m_NowSaving == true)
		{
			return;
		}
  
		switch ( this.m_step )
		{
		case UpdateStep.TUTORIAL_STARTWAIT:
			break;

		// Load steps do no work themselves. Adding 2 skips their ENDWAIT and lands on the next
		// START, so TUTORIAL_LOAD_0_START (1) becomes OP1_START (3); the other load steps go 11 to
		// 13, 21 to 23 and 27 to 29.
		case UpdateStep.TUTORIAL_LOAD_0_START:
			this.m_step += 2;
			break;

		case UpdateStep.TUTORIAL_LOAD_0_ENDWAIT:
			break;

		case UpdateStep.OP1_START:
			// STEP_ID.OP1 is 3, so SaveStepByAPI sends monitor id 100003.
			SaveStepByAPI(STEP_ID.OP1);
			RsUtil.StartCoroutineSafe(this, this.co_DownloadWait(delegate {
				masterDataManager.Instance.lastTimelineSkipId = 10001;
				// Scene 1 matches SceneID.OP_1. When it ends, ScenePlayEndCallbackMovie sees
				// OP1_ENDWAIT and saves progress 5, OP_PROLOGUE_START.
				this.PlayTakeOpeningScene(1, 0, AnimationOpening.CameraDisableType.DisableFont, AnimationOpening.OPSkipType.Always, AnimationOpening.FadeType.BlackFadeIn, AnimationOpening.FadeType.ImmediateBlackFadeOut, ScenePlayEndCallbackMovie, AnimationOpening.OPSkipDialogStringType.Movie, false);
			}));
            // The step advances before the download wait resolves, so this case runs only once
            // even if the wait spans many frames.
            this.m_step += 1;
			break;
		case UpdateStep.OP1_ENDWAIT:
			break;
		case UpdateStep.OP_PROLOGUE_START:
			// The increment must come before NextSceneEvent, because the save target is computed
			// from m_step: at OP_PROLOGUE_ENDWAIT (6) it saves 7, TUTORIAL_A_START. With
			// isSceneSkip false, the save does not move m_step, and this method leaves it at
			// OP_PROLOGUE_ENDWAIT.
			this.m_step += 1;

			// Lets the loading dialog show again while the save request runs.
			UIDialogLoadingConnect.SetIgnoreShow(false);
			TutorialManager.NextSceneEvent(
				true,
				delegate()
			    {
					// BGVの再生
					if (this.m_logoFinishCallback != null)
						this.m_logoFinishCallback();
					this.m_logoFinishCallback = null;
				},
				false
			);

			// エピローグの素材を解放
			RsAssetBundleController.Instance.UnloadTemporaryAll();

			break;

		case UpdateStep.OP_PROLOGUE_ENDWAIT:
			break;
		case UpdateStep.TUTORIAL_A_START:
			SaveStepByAPI(STEP_ID.TUTORIAL_A);
			RsUtil.StartCoroutineSafe(this, this.co_DownloadWait(delegate {
				// Scene 100 matches SceneID.Tutorial_A. ScenePlayEndCallback at TUTORIAL_A_ENDWAIT
				// saves 9, TUTORIAL_A_P1_START.
				this.PlayTakeOpeningScene(100, 0, AnimationOpening.CameraDisableType.DisableAll, AnimationOpening.OPSkipType.TimeLine, AnimationOpening.FadeType.ImmediateBlackFadeIn, AnimationOpening.FadeType.ImmediateWhiteFadeOut, ScenePlayEndCallback, AnimationOpening.OPSkipDialogStringType.Scene, true);
			}));
			this.m_step += 1;
			break;
		case UpdateStep.TUTORIAL_A_ENDWAIT:
			break;
            
		case UpdateStep.TUTORIAL_A_P1_START:
			SaveStepByAPI(STEP_ID.TUTORIAL_A_P1);
			RsUtil.StartCoroutineSafe(this, this.co_DownloadWait(delegate {
				// Starts scene 100 again at frame 925 only if no timeline is loaded or playing.
				// Otherwise nothing starts here, and m_step already sits at TUTORIAL_A_P1_ENDWAIT.
				if (AnimatorTimeline.aData == null || AnimatorTimeline.isPlaying == false)
				{
					SoundManager.BgmPlay("Sounds/omega_bgm_14", true, 1f, 3f);
					this.PlayTakeOpeningScene(100, 925, AnimationOpening.CameraDisableType.DisableAll, AnimationOpening.OPSkipType.TimeLine, AnimationOpening.FadeType.BlackFadeIn, AnimationOpening.FadeType.ImmediateWhiteFadeOut, ScenePlayEndCallback, AnimationOpening.OPSkipDialogStringType.Scene);
				}
			}));
			this.m_step += 1;
			break;
		case UpdateStep.TUTORIAL_A_P1_ENDWAIT:
			break;

		case UpdateStep.TUTORIAL_LOAD_1_START:
			this.m_step += 2;
			break;

		case UpdateStep.TUTORIAL_LOAD_1_ENDWAIT:
			break;

		// downloadStep starts at TUTORIAL_B_START, so this is the first step whose wait can show
		// the download dialog, unless the B label has already finished downloading.
		case UpdateStep.TUTORIAL_B_START:
			SaveStepByAPI(STEP_ID.TUTORIAL_B);
			RsUtil.StartCoroutineSafe(this, this.co_DownloadWait(delegate {
				this.PlayTakeOpeningScene(101, 0, AnimationOpening.CameraDisableType.DisableAll, AnimationOpening.OPSkipType.TimeLine, AnimationOpening.FadeType.WhiteFadeIn, AnimationOpening.FadeType.ImmediateBlackFadeOut, ScenePlayEndCallback, AnimationOpening.OPSkipDialogStringType.Scene);
			}));
			this.m_step += 1;
			break;
		case UpdateStep.TUTORIAL_B_ENDWAIT:
			break;
		case UpdateStep.TUTORIAL_B_P1_START:
			SaveStepByAPI(STEP_ID.TUTORIAL_B_P1);
			RsUtil.StartCoroutineSafe(this, this.co_DownloadWait(delegate {
				// Same guard as TUTORIAL_A_P1_START, here resuming scene 101 at frame 190. Its end
				// save goes from 16 straight to 19, as handled in _NextSceneEvent.
				if (AnimatorTimeline.aData == null || AnimatorTimeline.isPlaying == false)
				{
					SoundManager.BgmPlay("Sounds/omega_bgm_22", true, .7f, 3f);
					this.PlayTakeOpeningScene(101, 190, AnimationOpening.CameraDisableType.DisableAll, AnimationOpening.OPSkipType.TimeLine, AnimationOpening.FadeType.BlackFadeIn, AnimationOpening.FadeType.ImmediateBlackFadeOut, ScenePlayEndCallback, AnimationOpening.OPSkipDialogStringType.Scene);
				}
			}));
			this.m_step += 1;
			break;
		case UpdateStep.TUTORIAL_B_P1_ENDWAIT:
			break;

		// Jumps straight to TUTORIAL_B2_START with no save or monitor report. The saving path
		// never stores 17, so this runs only when m_step reaches 17 another way, such as the
		// non-saving path of _NextSceneEvent or a reserved step of 17.
		case UpdateStep.EQUIP_START:
			this.m_step = UpdateStep.TUTORIAL_B2_START;
			break;

		case UpdateStep.EQUIP_ENDWAIT:
			break;

		case UpdateStep.TUTORIAL_B2_START:
			SaveStepByAPI(STEP_ID.TUTORIAL_B2);
			RsUtil.StartCoroutineSafe(this, this.co_DownloadWait(delegate {
				// Scene 102 matches SceneID.Tutorial_B2.
				this.PlayTakeOpeningScene(102, 0, AnimationOpening.CameraDisableType.DisableAll, AnimationOpening.OPSkipType.TimeLine, AnimationOpening.FadeType.BlackFadeIn, AnimationOpening.FadeType.ImmediateBlackFadeOut, ScenePlayEndCallback, AnimationOpening.OPSkipDialogStringType.Scene);
			}));
			this.m_step += 1;
			break;
		case UpdateStep.TUTORIAL_B2_ENDWAIT:
			break;

		case UpdateStep.TUTORIAL_LOAD_2_START:
			this.m_step += 2;
			break;

		case UpdateStep.TUTORIAL_LOAD_2_ENDWAIT:
			break;
			
		case UpdateStep.QUEST_START:
			SaveStepByAPI(STEP_ID.QUEST_START);
			// Suppressing hide keeps the loading dialog up across both API calls. Every success or
			// error path below ends with SetForceHide.
			UIDialogLoadingConnect.SetIgnoreHide(true);
			RsUtil.StartCoroutineSafe(this, this.co_DownloadWait(delegate
			{
				APIAccessParameter param = new APIAccessParameter();
				param.m_nQuestWorldTypeList = new List<object>();
				param.m_nQuestWorldTypeList.Add(0);
				param.m_nQuestWorldTypeList.Add(1);
				
				List<APIRequestBase> request = new List<APIRequestBase>();
				request.Add(new APIRequestTutorialResetQuestData());
				request.Add(new APIRequestUserStatus());
				
				// The first batch resets the server-side quest data and refreshes user status.
				// Only on its success is the mission list for world 4 requested.
				APIAgent.Instance.Access<APIResponseBase>(request,
				                                          res => {
					masterDataManager.questWork.SelectWorldId = 4;
					
					APIAccessParameter param2 = new APIAccessParameter();
					param2.m_nQuestWorldId = masterDataManager.questWork.SelectWorldId;
					List<APIRequestBase> request2 = APIAgent.Instance.GetMissionInfoRequestList(param2);
					
					APIAgent.Instance.Access<uQuestAreaList>(request2,
					                                         res2 => {
						UIDialogLoadingConnect.SetForceHide();
						masterDataManager.questWork.SelectAreaId = 11;
						// Area 11 is looked up in the list just returned. The first stage and that
						// stage's first mission (index 0 for both) become the selected quest.
						uQuestAreaListData areadata = masterDataManager.Instance.QuestAreaList.areaList.Find(x=>x.areaId == masterDataManager.questWork.SelectAreaId);
						int count = 0;
						uQuestStageListData stage = areadata.stageList[count];
						uQuestMissionListData mission = null;
						mission = stage.missionList[count];
						
						// With no mission at index 0, no quest starts and m_step stays at
						// QUEST_ENDWAIT.
						if (mission != null)
						{
							masterDataManager.questWork.SelectStageId = stage.stageId;
							masterDataManager.questWork.SelectMissionId = mission.missionId;
							masterDataManager.questWork.SelectMissionProgress = 0;
							masterDataManager.questWork.PlayContinueCount = 1;
							masterDataManager.Instance.UserStatus.playerInfo.exp = 0;
							masterDataManager.questWork.SelectQuest2DBG = 1; 


							RsGUIManager.CameraFadeBlackIn(0f, null, false);
							RsSingleton<TutorialBattleManager>.Instance.QuestObject.SetActive(true);
							// Shows the quest object and starts the quest behind an immediate
							// black fade-in.
							RsSingleton<TutorialBattleManager>.Instance.StartQuest(TutorialBattleManager.QUEST_TYPE.TUTORIAL);
						}
					},
						(e) => {
						UIDialogLoadingConnect.SetForceHide();
					});
				},
				(e) => {
					UIDialogLoadingConnect.SetForceHide();
				});
			}));
			this.m_step += 1;
			break;
		case UpdateStep.QUEST_ENDWAIT:
			break;



		case UpdateStep.RAID_START:

			SaveStepByAPI(STEP_ID.RAID_START);
			UIDialogLoadingConnect.SetIgnoreHide(true);
			RsUtil.StartCoroutineSafe(this, this.co_DownloadWait(delegate {
				// ユニークアバター表示のためにここでHIDDEN
				isHideGUI = true;
				
				List<APIRequestBase> request = new List<APIRequestBase>();
				// The first batch requests the tutorial raid boss and the job list. Its response
				// supplies TutorialRaidBossAppear.userRaidbossId, which the second batch uses to
				// fetch the boss details.
				request.Add(new APIRequestTutorialRaidAppear());
				
				request.Add(new APIRequestJobList());

				APIAgent.Instance.Access<uTutorialRaidBossAppear>(request,
				                                                  delegate(uTutorialRaidBossAppear res)
				                                                  {
					Action succsess_callback = delegate
					{
						UIDialogLoadingConnect.SetForceHide();

						RaidbossData raidboss = masterDataManager.Instance.GetRaidbossData(masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.raidbossId);
						masterDataManager.AnimationRaidBattleData.RaidBossId = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.raidbossId;
						// The level is the literal 1, so a boss named X is announced as "X Lv1"
						// followed by the fixed suffix.
						masterDataManager.AnimationRaidBattleData.BossNameAndLevel = raidboss.RaidbossName + " Lv" + 1 + "が現れた";
						masterDataManager.AnimationRaidBattleData.SetBossAppearBgColor(raidboss.RaidbossAttribute);
						masterDataManager.AnimationRaidBattleData.IsPatiPatiRaid = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.sparkFlg;

						// This static flag is set only after the boss details and status have both
						// loaded.
						TutorialRaidBattleManager.isRaidbossInfoAccessSuccess = true;
						
						LogHelper.Log("=======成功コール");
						
						// isIgnoreRaidStart is set by QuestTutorialAfterNext and never cleared in
						// this class. After that call, every later RAID_START in the session skips
						// RestartTutorial.
						if(!isIgnoreRaidStart){
						RsUtil.StartCoroutineSafe(this, this.RestartTutorial());
						}
					};
					
					Action error_callback = delegate
					{
						UIDialogLoadingConnect.SetForceHide();
					};
					
					List<APIRequestBase> request2 = new List<APIRequestBase>();
					
					APIRequestRaidbossInfo param = new APIRequestRaidbossInfo();
					param.userRaidbossId = masterDataManager.Instance.TutorialRaidBossAppear.userRaidbossId;
					LogHelper.Log("====== param.m_nRaidbossUserRaidbossId = " + param.userRaidbossId);
					request2.Add(param);
					// レイド画面で参照する
					request2.Add(new APIRequestUserStatus());
					
					
					APIAgent.Instance.Access<uRaidbossInfo>(request2,
					                                        delegate(uRaidbossInfo res2)
					                                        {
						succsess_callback();
					},
					                                        delegate(APIError e) {
						error_callback();
					});
				},
				                                                  delegate(APIError error) {});
			}));
			this.m_step += 1;
			break;
		case UpdateStep.RAID_ENDWAIT:
			break;

		case UpdateStep.TUTORIAL_LOAD_3_START:
			// TUTORIAL_LOAD_3_START (27) becomes TUTORIAL_C_START (29).
			this.m_step += 2;
			break;

		case UpdateStep.TUTORIAL_LOAD_3_ENDWAIT:
			break;

		case UpdateStep.TUTORIAL_C_START:
			SaveStepByAPI(STEP_ID.TUTORIAL_C_START);
			RsUtil.StartCoroutineSafe(this, this.co_DownloadWait(delegate {
				// Caps the frame rate at 30 from this step on, and clears the hide flag set in
				// RAID_START before scene 103 (SceneID.Tutorial_C) plays.
				Application.targetFrameRate = 30;
				if (isHideGUI)
				{
					isHideGUI = false;
				}
				this.PlayTakeOpeningScene(103, 0, AnimationOpening.CameraDisableType.DisableAll, AnimationOpening.OPSkipType.TimeLine, AnimationOpening.FadeType.BlackFadeIn, AnimationOpening.FadeType.ImmediateBlackFadeOut, ScenePlayEndCallback, AnimationOpening.OPSkipDialogStringType.Scene);
			}));
			this.m_step += 1;
			break;

		case UpdateStep.TUTORIAL_C_ENDWAIT:
			break;
			
		case UpdateStep.GUILD_BATTLE_START:
			SaveStepByAPI(STEP_ID.GUILD_BATTLE_START);
			RsUtil.StartCoroutineSafe(this, this.co_DownloadWait(delegate {
			int battleMovieId=0;
			// TUTORIAL_GUILD is 105, so the check reads bit-status group 4 (105 / 32 + 1) and bit
			// 512 (1 << 9). A false result starts scene 110 at frame 540 with BGM; a true result
			// starts at frame 0 and leaves the BGM unchanged.
			if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(SUB_TUTORIAL_ID.TUTORIAL_GUILD) == false)
			{
				battleMovieId = 540;
				SoundManager.BgmPlay("Sounds/omega_bgm_27", true, 1f, 3f);
            }
			// ScenePlayEndCallbackReset resets the behind-screen alpha before the usual end
			// handling.
			this.PlayTakeOpeningScene(110, battleMovieId, AnimationOpening.CameraDisableType.DisableAll, AnimationOpening.OPSkipType.TimeLine, AnimationOpening.FadeType.BlackFadeIn, AnimationOpening.FadeType.ImmediateBlackFadeOut, ScenePlayEndCallbackReset, AnimationOpening.OPSkipDialogStringType.Scene);
			}));
			this.m_step += 1;
			break;
		case UpdateStep.GUILD_BATTLE_ENDWAIT:
			break;

		case UpdateStep.OP3_START:
			SaveStepByAPI(STEP_ID.OP3_START);
			// エピローグの素材を解放
			RsSingleton<RsAssetManager>.Instance.UnloadTemporaryAll();
			RsUtil.StartCoroutineSafe(this, this.co_DownloadWait(delegate {
				// At OP3_ENDWAIT, ScenePlayEndCallbackMovie saves 35, TUTORIAL_CLEAR_START.
				this.PlayTakeOpeningScene(3, 0, AnimationOpening.CameraDisableType.DisableAll, AnimationOpening.OPSkipType.Always, AnimationOpening.FadeType.BlackFadeIn, AnimationOpening.FadeType.ImmediateBlackFadeOut, ScenePlayEndCallbackMovie, AnimationOpening.OPSkipDialogStringType.Movie);
			}));
			this.m_step += 1;
			break;

		case UpdateStep.OP3_ENDWAIT:
			break;
			
		case UpdateStep.TUTORIAL_CLEAR_START:
			SaveStepByAPI(STEP_ID.TUTORIAL_CLEAR_START);
			RsUtil.StartCoroutineSafe(this, this.co_DownloadWait(delegate {
				// ScenePlayEndForScreenTutorialClear opens the clear screen and does not call
				// NextSceneEvent, so this method leaves m_step at TUTORIAL_CLEAR_ENDWAIT.
				this.PlayTakeOpeningScene(5, 0, AnimationOpening.CameraDisableType.DisableAll, AnimationOpening.OPSkipType.Always, AnimationOpening.FadeType.BlackFadeIn, AnimationOpening.FadeType.ImmediateBlackFadeOut, ScenePlayEndForScreenTutorialClear, AnimationOpening.OPSkipDialogStringType.Movie);
			}));
			this.m_step += 1;
			break;

		case UpdateStep.TUTORIAL_CLEAR_ENDWAIT:
			break;
			
		case UpdateStep.FINAL_START:
			bool isAPIFinish = false;
			APIAgent.Instance.ShowLoadingDialog = false;
			// The closure is not run here. It is handed to EndTutorial's callback, so it starts
			// only after the server end call and the master reload have finished.
			Action<Action> api = delegate(Action callback)
			{
				List<APIRequestBase> request = new List<APIRequestBase>();

				// 日替わりデータの取得
				var requestNewInfo = new APIRequestUserNewInfo();
				// A true check on AFTER_SAKURA_FIRST_EVENT (value 25: group 1, bit 1 << 25)
				// requests displayPlaceBit 8; otherwise it requests 1.
				if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT) == true)
				{
					requestNewInfo.displayPlaceBit = 8;
				}
				else
				{
					requestNewInfo.displayPlaceBit = 1;
				}
				request.Add(requestNewInfo);

				APIRequestSystemUserMonitor api_mon = new APIRequestSystemUserMonitor();
				api_mon.monitorId = 100024;
				request.Add(api_mon);

				request.Add(new APIRequestUserStatus());

				APIAgent.Instance.Access<uNewInfo>(request
					,
					res =>
					{
						// On success the loading dialog is forced off and callback runs, which
						// opens My Page. The error path only hides the dialog, so My Page is not
						// opened from here.
						UIDialogLoadingConnect.SetForceHide();

						isAPIFinish = true;
						if (callback != null)
							callback();
					}
					,
					e =>
					{
						UIDialogLoadingConnect.SetForceHide();
						isAPIFinish = true;
					}
					, true
				);
			};

			// チュートリアル用動画が不正表示されるケースがあるため、ここで削除して回避する
			UIDialogLoadingConnect.SetIgnoreHide(true);
			var moviePlayer = GameObject.Find("Tutorial");
			// The cast uses Unity's Object truth test, which is false for null and for an already
			// destroyed object, so Destroy is called only on a live object.
			if ((bool)moviePlayer)
				UnityEngine.Object.Destroy(moviePlayer);
			EndTutorial(() =>
			{
				api(()=> UISupporter.ReqScreenMyPage());
			});
			// Moves to FINAL_ENDWAIT at once; the rest of the ending runs in co_EndTutorial.
			this.m_step += 1;
			break;

		case UpdateStep.FINAL_ENDWAIT:
			break;

		case UpdateStep.END:
			break;


		}
	}

	private IEnumerator RestartTutorial ()
	{
		// Polls StartRaidAppear once per frame until it returns true, then starts the first raid
		// presentation.
		TutorialRaidBattleManager.InitRaid (true, true);
		while (!(TutorialRaidBattleManager.StartRaidAppear ()))
			yield return null;
		RsSingleton<TutorialRaidBattleManager>.Instance.RaidPeear1st ();
	}
	public void RaidTutorialAfterNext()
	{
		// Update turns TUTORIAL_LOAD_3_START into TUTORIAL_C_START on the next frame. The jump
		// itself saves no tutorial progress.
		this.m_step=  UpdateStep.TUTORIAL_LOAD_3_START;
	}
	public void QuestTutorialAfterNext()
	{
		// Jumps to RAID_START and sets isIgnoreRaidStart, so that step loads the raid data but
		// skips RestartTutorial.
		this.m_step=  UpdateStep.RAID_START;
		isIgnoreRaidStart = true;
	}

	/// <summary>
	/// Set in RAID_START and cleared in TUTORIAL_C_START.
	/// </summary>
	private bool isHideGUI = false;
	/// <summary>
	/// Shared by co_DownloadWait, which raises and polls it, and DownLoadEnd, which lowers it.
	/// </summary>
	bool downloadWait = false;
	bool isIgnoreRaidStart = false;

#endregion;

    public static void NextSceneEvent( bool SaveProgress = true, Action EndCallback = null, bool isSceneSkip = true)
    {
        // Static entry so scene callbacks can advance the singleton without holding an instance.
        RsSingleton<TutorialManager>.Instance._NextSceneEvent(SaveProgress, EndCallback, isSceneSkip);
    }

	/// <summary>
	/// With saving enabled on both levels, the next step is stored on the server and locally before
	/// m_step moves. For example, at TUTORIAL_A_ENDWAIT (8) it saves 9 and, if isSceneSkip, sets
	/// m_step to 9. Without saving, m_step just increments. EndCallback runs only after the step
	/// has been handled.
	/// </summary>
	public void _NextSceneEvent(bool SaveProgress = true, Action EndCallback = null, bool isSceneSkip = true)
	{
		if (SaveProgress == true && this.m_IsSaveProgress == true)
		{
			var next_progress = (int)this.m_step + 1;

			// TUTORIAL_B_P1_ENDWAIT (16) saves 19, TUTORIAL_B2_START, skipping EQUIP_START (17)
			// and EQUIP_ENDWAIT (18).
			if ( this.m_step == UpdateStep.TUTORIAL_B_P1_ENDWAIT)
			{
				next_progress = 19;
			}

			this.m_NowSaving = true;

			APIRequestTutorialSave api_request = new APIRequestTutorialSave();
			api_request.statusId = next_progress;

			// On success, m_step moves only when isSceneSkip is true; the local save, the pause
			// release and EndCallback happen either way. The error handler only logs, so
			// m_NowSaving stays set and EndCallback is not called.
			APIAgent.Instance.Access<APIResponseTutorialSave>(api_request,
				(res) =>
				{
					LogHelper.Log("----- チュートリアル セーブ成功 : " + (UpdateStep)next_progress);
					if (isSceneSkip == true)
					{
						this.m_step = (UpdateStep)(next_progress);
					}
					RsSingleton<SaveDataManager>.Instance.SetTutorialProgress(next_progress);
					RsSingleton<SaveDataManager>.Instance.Save();
					this.m_NowSaving = false;

					UIDialogLoadingConnect.HideDialog(true, false);

					if (EndCallback != null)
						EndCallback();
				},
				(error) =>
				{
					LogHelper.Log("----- チュートリアル セーブ失敗 : " + (UpdateStep)next_progress);
				});
		}
		else
		{
			if (isSceneSkip == true)
			{
				// This path has no 16-to-19 jump: from TUTORIAL_B_P1_ENDWAIT it goes to
				// EQUIP_START (17), which Update then turns into TUTORIAL_B2_START.
				this.m_step += 1;
			}
			UIDialogLoadingConnect.HideDialog(true, false);

			if (EndCallback != null)
				EndCallback();
		}
	}

    /// <summary>
    /// ヘッダーフッター以外のGUIを非表示
    /// UIDialogは表示されているものをHideにする
    /// </summary>
    public static void HideGUI()
    {
        // Removes every dialog and hides the current screen and the face layer.
        RsGUIManager.RemoveDialogAll();
        RsGUIManager.HideScreen();
        RsGUIManager.HideFace();
    }

	/// <summary>
	/// TalkマスターのGroup IDを取得する
	/// </summary>
	public static string GetTalkGroupId()
	{
		return RsSingleton<TalkManager>.Instance.GetTalkGroupId();
    }

	private void CameraFadeWhiteOut(float time, Action FadeEndCallback = null)
	{
		RsGUIManager.CameraFadeWhiteOut(time, FadeEndCallback, false);
	}

	private void CameraFadeWhiteIn(float time, Action FadeEndCallback = null)
	{
		RsGUIManager.CameraFadeWhiteIn(time, FadeEndCallback, false);
	}

	public void CameraFadeBlackOut(float time, Action FadeEndCallback = null)
	{
		RsGUIManager.CameraFadeBlackOut(time, FadeEndCallback, false);
	}

	public void CameraFadeBlackIn(float time, Action FadeEndCallback = null)
	{
		RsGUIManager.CameraFadeBlackIn(time, FadeEndCallback, false);
	}

	/// <summary>
	/// 上位ジョブの名前を取得する
	/// </summary>
	public string UpperJobName(int JobId)
	{
		string jobName = string.Empty;
		int upperJobId = 0;

		// Only job ids 1 to 4 have an upper job, mapped to 5 to 8. For example, JobId 3 returns
		// the name of job 7, and any other id returns an empty string without a master lookup.
		switch (JobId)
		{
		case 1:
			upperJobId = 5;
			break;
		case 2:
			upperJobId = 6;
			break;
		case 3:
			upperJobId = 7;
			break;
		case 4:
			upperJobId = 8;
			break;
		}

		if (upperJobId != 0)
		{
			JobData job = masterDataManager.Instance.GetJobData(upperJobId);
			jobName = job.JobName;
		}

		return jobName;
	}

	public static void SetupRookieSet()
	{
		#region 役割

		// One card id per listed job, ten in all. They are copied into EquipCard slots 0 to 9, so
		// EquipCard needs at least ten slots, and CacheCardData later fetches an icon for each.
		int[] tutorial_card = new int[10] {
			589, // ファイター  ルーキージャケット（サポート）
			649, // マジシャン  シルクグローブ（サポート）
			673, // タンク  まめのやどかりシャツ（サポート）
			709, // スカウト パチッたるーれっと（サポート）
			853, // プリースト  フリルドエプロン（サポート）
			2269, // レンジャー  コレクトクラウン（サポート）
			1093, // メカニック  メカニック基盤（サポート）
			1165, // シノビ  シノビリボン（サポート）
			1237, // サモナー  サモナーレッグカバー（サポート）
			1273, // ラグナロク  クリスタルベル（サポート）
		};
		for (int i = 0; i < 10; i++)
		{
			masterDataManager.AnimationOpeningData.EquipCard[i] = tutorial_card[i];
		}
		#endregion;
	}

	private void AccessTutorialGacha(TutorialManager.UpdateStep NextStep)
	{
		List<APIRequestBase> request = new List<APIRequestBase>();

		APIRequestTutorialGacha gacha = new APIRequestTutorialGacha();
		gacha.mode = 1;
		request.Add(gacha);
		request.Add(new APIRequestCardList());
		request.Add(new APIRequestCardDeckList());

		// One batch runs the tutorial gacha and refreshes the card and deck lists. The error
		// handler is empty, so on failure m_step stays at TUTORIAL_STARTWAIT.
		APIAgent.Instance.Access<uTutorialGacha>(
			request
			,
			res =>
			{
				List<int> tmp_list = masterDataManager.Instance.UserTutorialGacha.cardList;

				// Random.Range with ints excludes the upper bound, so the index is 0 to Count - 1;
				// with three cards it is 0, 1 or 2. The list must not be empty.
				int card_id = tmp_list[UnityEngine.Random.Range(0, tmp_list.Count)];

				masterDataManager.AnimationOpeningData.SetCardData(tmp_list, card_id);
				// The picked card is saved locally right away, before any image caching.
				RsSingleton<SaveDataManager>.Instance.localSaveData.firstTutorialGachaGetCardId = card_id;
				RsSingleton<SaveDataManager>.Instance.Save();

				// 指定カード画像のキャッシュ
				RsUtil.StartCoroutineSafe(this, CacheCardData(() => {
					UIDialogLoadingConnect.HideDialog(true, false);

					// The resume step is set only after every image and icon is cached, so Update
					// cannot start a scene that needs them earlier.
					RsSingleton<TutorialManager>.Instance.m_step = NextStep;
				}));
			}
			,
			error =>
			{

			});

	}

	// オリジナルガチャの結果から遷移の際に、カードキャッシュは実行する
	private IEnumerator CacheCardData(Action Callback)
	{
		int load_num = 0;
		int cache_card_num = 0;

		foreach(int card_id in masterDataManager.AnimationOpeningData.InCard)
		{
			RsSingleton<RsAssetManager>.Instance.DownLoadCardImage(card_id, delegate(bool x) {
				load_num++;
			});
		}

		cache_card_num += masterDataManager.AnimationOpeningData.InCard.Length;

		RsSingleton<RsAssetManager>.Instance.DownLoadCardImage(masterDataManager.AnimationOpeningData.OutCard, delegate(bool x) {
				load_num++;
			});

		cache_card_num += 1;

		while (load_num < cache_card_num)
		{
			yield return null;
		}

		load_num = 0;
		cache_card_num = 0;

		foreach(int card_id in masterDataManager.AnimationOpeningData.EquipCard)
		{
			RsSingleton<RsAssetManager>.Instance.DownLoadCardIcon(card_id, delegate(bool x) {
				load_num++;
			});
		}

		cache_card_num += masterDataManager.AnimationOpeningData.EquipCard.Length;

		while (load_num < cache_card_num)
		{
			yield return null;
		}

		if (Callback != null)
			Callback();
	}

	/// <summary>
	/// Standard end of a tutorial scene: allow the loading dialog again, leave the opening stage,
	/// close the talk, then save and advance. Temporary bundles are unloaded while the save request
	/// is still in flight.
	/// </summary>
	private void ScenePlayEndCallback()
	{
		UIDialogLoadingConnect.SetIgnoreShow(false);
		this.ExitStageOpening();

		CloseSceneTalk();

		TutorialManager.NextSceneEvent();

		LogHelper.Log("<color=red>Unused Asset Unloading...</color>");
		RsAssetBundleController.Instance.UnloadTemporaryAll();
	}

	private void ScenePlayEndCallbackReset()
	{
		// Resets the behind-screen alpha, then runs the standard end handling.
		RsGUIManager.ResetBehindCurrentAlpha();

		ScenePlayEndCallback();
	}

	private void SceneLoadEndCallbackMovie()
	{
		UIDialogLoadingConnect.SetIgnoreShow(false);
		this.ExitStageOpening();

		CloseSceneTalk();

		// Saves progress with isSceneSkip false, so m_step does not move. The logo callback fires
		// once after the save and is then cleared.
		TutorialManager.NextSceneEvent(true,
			delegate()
			{
				// BGVの再生
				if (this.m_logoFinishCallback != null)
					this.m_logoFinishCallback();
				this.m_logoFinishCallback = null;
			},
			false
		);

		// エピローグの素材を解放
		RsAssetBundleController.Instance.UnloadTemporaryAll();
	}
    /// <summary>
    /// OPにて使われる
    /// </summary>
    private void ScenePlayEndCallbackMovie()
	{
		UIDialogLoadingConnect.SetIgnoreShow(false);
		this.ExitStageOpening();

		CloseSceneTalk();

		// The three opening ENDWAIT steps advance directly. Any other step first fades in over 0.3
		// seconds and shows a movie notice dialog, and it advances only when that dialog closes.
		switch (m_step)
		{
			case UpdateStep.OP1_ENDWAIT:
			case UpdateStep.OP_PROLOGUE_ENDWAIT:
			case UpdateStep.OP3_ENDWAIT:
				OnNextSceneEventSimple();
				break;
			default:
				RsGUIManager.CameraFadeBlackIn(0.3f, delegate
				{
					var dialog = RsGUIManager.ReqDialog<UIDialogNotice>("UIDialogNotice");
					dialog.Boot(UIDialogNotice.TYPE.MOVIE, 0, OnNextSceneEventSimple);
				});
				break;
		}
		
		LogHelper.Log("<color=red>Unused Asset Unloading...</color>");
		RsAssetBundleController.Instance.UnloadTemporaryAll();
	}

	private void OnNextSceneEventSimple()
	{
		TutorialManager.NextSceneEvent();
	}

	private void ScenePlayEndCallbackB()
	{
		this.ExitStageOpening();

		CloseSceneTalk();

		// Forcing OP_PROLOGUE_ENDWAIT means the save below always stores 7 and moves to
		// TUTORIAL_A_START, whatever step was current.
		this.m_step = UpdateStep.OP_PROLOGUE_ENDWAIT;
		TutorialManager.NextSceneEvent();

	}


	private void OnNextSceneEvent ()
	{
		SaveStepByAPI(28);
		NextSceneEvent ();
	}

	private void ScenePlayEndForScreenTutorialClear()
	{
		this.ExitStageOpening();

		CloseSceneTalk();

		// Unlike the other end callbacks, this one does not touch m_step. After the fade-in it
		// opens the tutorial clear screen and unloads temporary assets.
		RsGUIManager.CameraFadeBlackIn(0.3f, delegate
		{
			RsGUIManager.ReqScreen<UIScreenTutorialClear>("UIScreenTutorialClear");
			RsSingleton<RsAssetManager>.Instance.UnloadTemporaryAll();
		}
		);
	}


#region Scene Control

	/// <summary>
	/// シーンを遷移する
	/// </summary>
	private void InitializeStageOpening()
	{
		AnimatorManager.InitializeStage(
				AnimatorManager.TAKE_NAME.OPENING
				,0);
	}

	private void ExitStageOpening()
	{
		AnimatorManager.ExitStage( AnimatorManager.TAKE_NAME.OPENING );
	}


	/// <summary>
	/// The shared scene launcher for every step and story scene. It writes all playback settings
	/// into AnimationOpeningData before initializing the opening stage and executing the take, and
	/// callback is what the take runs when it ends.
	/// </summary>
	public void PlayTakeOpeningScene (
        int                               sceneId,
		int                               startFrame,
		AnimationOpening.CameraDisableType cameraDisable,
		AnimationOpening.OPSkipType 	  skipType,
        AnimationOpening.FadeType         playStartFadeType,
        AnimationOpening.FadeType         PlayEndFadeType,
		Action                            callback,
        AnimationOpening.OPSkipDialogStringType skipDialogType = AnimationOpening.OPSkipDialogStringType.Movie,
        bool                              closeScreen = true)
	{
        // The loading dialog is hidden and then blocked from reappearing during playback. The
        // scene end callbacks lift the block with SetIgnoreShow(false).
        UIDialogLoadingConnect.HideDialog(true, false);

		UIDialogLoadingConnect.SetIgnoreShow(true);

		if (closeScreen) {
			RsGUIManager.RemoveScreen ();
		}
            
		masterDataManager.AnimationOpeningData.IsGuardFrameSkipOpen = true;

		masterDataManager.AnimationOpeningData.SceneId = sceneId;
		masterDataManager.AnimationOpeningData.CameraDisable = cameraDisable;
        masterDataManager.AnimationOpeningData.SkipType = skipType;
        masterDataManager.AnimationOpeningData.PlayStartFadeType = playStartFadeType;
        masterDataManager.AnimationOpeningData.PlayEndFadeType = PlayEndFadeType;
        masterDataManager.AnimationOpeningData.StartFrame = startFrame;
		masterDataManager.AnimationOpeningData.SkipDialogStringType = skipDialogType;
		this.InitializeStageOpening();
		
		AnimatorManager.ExecuteTake( AnimatorManager.TAKE_NAME.OPENING, callback );
	}
#endregion Scene Control
	
	public static void PlaySceneTalk(Transform BasePoint, string TalkId, Action<int> callback, TalkCommand.POSITION Position = TalkCommand.POSITION.BOTTOM, TalkManager.REMAIN_TYPE RemainType = TalkManager.REMAIN_TYPE.RESET, float delayTime = 0f)
	{
		// Always uses the talk event data "evt_talk_tutorial_001", the same talk master
		// StartTutorialCoroutine loads, anchored at BasePoint.
		RsSingleton<TalkManager>.Instance.SetEventData(BasePoint, "evt_talk_tutorial_001");
		RsSingleton<TalkManager>.Instance.SetForceInputIcon(true);
		RsSingleton<TalkManager>.Instance.StartTalk(TalkId, callback, Position, RemainType, true /*isClick*/, false /*isReturnMainTalk*/, delayTime, false);
	}

	public static void CloseSceneTalk()
	{
		// Comparing as UnityEngine.Object uses Unity's equality, which also treats a destroyed
		// TalkManager as null.
		if ((UnityEngine.Object)RsSingleton<TalkManager>.Instance != (UnityEngine.Object)null)
			RsSingleton<TalkManager>.Instance.ResetCloseTalk();
	}

	#region STEP_ID
	/// <summary>
	/// SaveStepByAPI adds 100000 to these values to form monitor ids, so QUEST_START (12) is
	/// reported as 100012.
	/// </summary>
	public enum STEP_ID
	{
		FIRST_TOP = 1,
		KIYAKU,
		OP1,
		OP_PROLOGUE,
		TUTORIAL_A,
		TUTORIAL_A_GACHA_START,
		TUTORIAL_A_GACHA_RESULT,
		TUTORIAL_A_P1,
		TUTORIAL_B,
		TUTORIAL_B_P1,
		TUTORIAL_B2,
		QUEST_START,
		QUEST_ITEM,
		QUEST_RANKUP,
		RAID_START,
		RAID_GUY,
		TUTORIAL_C_START,
		TUTORIAL_C_JOBTREE,
		GUILD_BATTLE_START,
		GUILD_BATTLE_CHANNEL,
		GUILD_BATTLE_BUILD_GUILD,
		OP3_START,
		TUTORIAL_CLEAR_START,
		FINAL_START,
		// No monitor id list names the steps below; they take the numbers after FINAL_START.
		RAID_FIRST_ATTACK,
		RAID_REQUEST,
		DUEL,
		GUILD_BATTLE,
		GUILD_BATTLE_TALK1,
		GUILD_BATTLE_TALK2,
		GUILD_BATTLE_MOVIE,
	}

	/// <summary>
	/// The values match the literal scene ids passed to PlayTakeOpeningScene, such as 100 for
	/// TUTORIAL_A_START and 110 for GUILD_BATTLE_START.
	/// </summary>
	private enum SceneID
	{
		OP_1 = 1,
		OP_2 = 2,
		OP_3 = 3,
		OP_4 = 4,
		OP_TutorialClear = 5,
		OP_PROLOGUE = 6,
		OP_1_B = 7,
		Tutorial_A = 100,
		Tutorial_B = 101,
		Tutorial_B2 = 102,
		Tutorial_C = 103,
		AfterTutorial_Colosseum = 104,
		SubTutorial_Sakura = 105,
		ArmGet_Excalibur = 106,
		ArmGet_Damocles = 107,
		ArmGet_Damocles_Talk = 108,
		AfterTutorial_BlackMarket = 109,
		Tutorial_GuildBattle = 110,
	}

	/// <summary>
	/// Steps come in START and ENDWAIT pairs. Load steps are skipped by adding 2, and the integer
	/// value is what gets saved as progress and sent as statusId. Reordering members therefore
	/// changes what stored progress means.
	/// </summary>
	public enum UpdateStep
	{
		TUTORIAL_STARTWAIT = 0,
		TUTORIAL_LOAD_0_START,
		TUTORIAL_LOAD_0_ENDWAIT,
		OP1_START,
		OP1_ENDWAIT,
		OP_PROLOGUE_START,
		OP_PROLOGUE_ENDWAIT,
		TUTORIAL_A_START,
		TUTORIAL_A_ENDWAIT,
		TUTORIAL_A_P1_START,
		TUTORIAL_A_P1_ENDWAIT,
		TUTORIAL_LOAD_1_START,
		TUTORIAL_LOAD_1_ENDWAIT,
		TUTORIAL_B_START,
		TUTORIAL_B_ENDWAIT,
		TUTORIAL_B_P1_START,
		TUTORIAL_B_P1_ENDWAIT,
		EQUIP_START,
		EQUIP_ENDWAIT,
		TUTORIAL_B2_START,
		TUTORIAL_B2_ENDWAIT,
		TUTORIAL_LOAD_2_START,
		TUTORIAL_LOAD_2_ENDWAIT,
		QUEST_START,
		QUEST_ENDWAIT,
		RAID_START,
		RAID_ENDWAIT,
		TUTORIAL_LOAD_3_START,
		TUTORIAL_LOAD_3_ENDWAIT,
		TUTORIAL_C_START,
		TUTORIAL_C_ENDWAIT,
		GUILD_BATTLE_START,
		GUILD_BATTLE_ENDWAIT,
		OP3_START,
		OP3_ENDWAIT,
		TUTORIAL_CLEAR_START,
		TUTORIAL_CLEAR_ENDWAIT,
		FINAL_START,
		FINAL_ENDWAIT,
		END,
		// No step list shows where the shop step lies; it follows END, so every saved progress
		// counts as before it.
		SHOP_START,
	}

	public static void SaveStepByAPI(int id)
	{
	}

	public static Coroutine SaveStepByAPI(STEP_ID id)
	{
		// The monitor id is the STEP_ID value plus 100000; TUTORIAL_A (5) becomes 100005.
		APIRequestSystemUserMonitor monitor = new APIRequestSystemUserMonitor();
		monitor.monitorId = (int)id + 100000;
		// Both callbacks are empty. The Update callers ignore the returned Coroutine, so the
		// report runs alongside the step without blocking it.
		monitor.isAlwaysSuccess = true;

		return APIAgent.Instance.AccessHiddenTutorial<uUserMonitor>(monitor,
			res => {
			},
			error => {
			});
	}
	#endregion

	#region 素材後、冒険と敵の遭遇率を試験的に元に戻す

	/// <summary>
	/// 素材後、冒険と敵の遭遇率を試験的に元に戻す
	/// </summary>
	public static Coroutine ErrandRodoriCountStopMovieEnd()
	{
		List<APIRequestBase> request;
		request = new List<APIRequestBase>();
		
		APIRequestWorldMoviePlaySave worldMovie = new APIRequestWorldMoviePlaySave();
		worldMovie.worldMovieId = 10111;
		request.Add(worldMovie);
		
		APIRequestSystemUserMonitor monitor = new APIRequestSystemUserMonitor();
		// The monitor id is looked up by the name "questDoorPt"; with no such entry, Find returns
		// null and the MonitorId access throws NullReferenceException.
		monitor.monitorId = masterDataManager.Instance.MasterMonitorList.Find(x=>x.Name == "questDoorPt").MonitorId;
		request.Add(monitor);
		
		request.Add(new APIRequestUserStatus());
		
		request.Add(new APIRequestItemList());
		request.Add(new APIRequestCardList());
		request.Add(new APIRequestCardGetNum());
		request.Add(new APIRequestDoorQuestReward());
		
		request.Add(new APIRequestSystemGetTime());
		
		// Both callbacks are empty. A caller can still yield on the returned Coroutine to wait for
		// the batch.
		return APIAgent.Instance.Access<APIResponseBase>(request,
		                                          res => {
		},
		                                          e => {
		});
	}
	#endregion

	#region チュートリアル設定追加開放

	#region 演出

	/// <summary>
	/// コロシアム終了後の演出
	/// </summary>
	public void PlayTakeOpeningScene_AfterColosseum(bool isSkip = false)
	{
		// Fades to black, shows the loading dialog and opens the tutorial screen with its tutorial
		// disabled. My Page is removed before scene 104 plays.
		RsGUIManager.CameraFadeBlackOut(0.5f, delegate
		{
			UIDialogLoadingConnect.ShowDialog(true, 0f, 1f / 255f, false);
			RsGUIManager.ReqScreen<UIScreenTutorial>("UIScreenTutorial", true, false, false, screen =>
			{
				screen.isEnableTutorial = false;
				RsGUIManager.RemoveScreen<UIScreenMyPage>(true, false);
				// isSkip picks OPSkipType value 1, otherwise 2. Both fade types are Non because
				// the fade-out has already happened.
				this.PlayTakeOpeningScene(104, 0, AnimationOpening.CameraDisableType.DisableAll, (AnimationOpening.OPSkipType)(isSkip ? 1 : 2), AnimationOpening.FadeType.Non, AnimationOpening.FadeType.Non, ScenePlayEndCallback_AfterColosseum, AnimationOpening.OPSkipDialogStringType.Movie, true);
			});
		}, false);
	}

	private void ScenePlayEndCallback_AfterColosseum()
	{
		UIDialogLoadingConnect.SetIgnoreShow(false);
		this.ExitStageOpening();

		CloseSceneTalk();

		// Notice dialog for scene 104; closing it runs the completion chain below.
		var dialog = RsGUIManager.ReqDialog<UIDialogNotice>("UIDialogNotice");
		dialog.Boot(UIDialogNotice.TYPE.MOVIE, 104, OnCallback_NoticeAfterColosseum);
	}

	private void OnCallback_NoticeAfterColosseum()
	{
		UIDialogLoadingConnect.SetIgnoreHide(true);
		// The sub-tutorial is marked complete first, then monitor 101026 is reported. Only after
		// both is the tutorial screen removed and My Page opened.
		RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(SUB_TUTORIAL_ID.AFTER_COLOSSEUM, delegate
		{
			UISupporter.AccessMonitor(101026, delegate
			{
				UIDialogLoadingConnect.SetIgnoreHide(false);
				RsGUIManager.RemoveScreen<UIScreenTutorial>(false, true);
				UISupporter.ReqScreenMyPage(null);
			});
		}, false);
	}

	/// <summary>
	/// 桜イベントの演出
	/// </summary>
	public void PlayTakeOpeningScene_Sakura(bool NoWait = false, bool isSkip = false)
	{
		// NoWait gives a zero-length fade-out instead of half a second.
		float fadeTime = NoWait ? 0f : 0.5f;
		RsGUIManager.CameraFadeBlackOut(fadeTime, delegate
		{
			UIDialogLoadingConnect.ShowDialog(true, 0f, 1f / 255f, false);
			RsUtil.StartCoroutineSafe(this, _PlayTakeOpeningScene_Sakura(isSkip));
		}, false);
	}

	/// <summary>
	/// Runs the Sakura story as a series of stages. Each stage resets isDone, starts one
	/// asynchronous action that sets it, and polls once per frame. This keeps the screen, scene,
	/// fade-out, fade-in, notice dialog and Sakura dialog strictly in that order.
	/// </summary>
	private IEnumerator _PlayTakeOpeningScene_Sakura(bool isSkip)
	{
		yield return null;

		bool isDone = false;
		RsGUIManager.ReqScreen<UIScreenTutorial>("UIScreenTutorial", true, false, false, screen =>
		{
			isDone = true;
			screen.isEnableTutorial = false;
		});
		while (!isDone)
		{
			yield return null;
		}

		isDone = false;
		// The end callback only flips isDone. Leaving the stage and closing the talk happen in the
		// next stage, under a fade-out.
		this.PlayTakeOpeningScene(105, 0, AnimationOpening.CameraDisableType.DisableAll, (AnimationOpening.OPSkipType)(isSkip ? 1 : 2), AnimationOpening.FadeType.ImmediateBlackFadeIn, AnimationOpening.FadeType.ImmediateBlackFadeIn, () => isDone = true, AnimationOpening.OPSkipDialogStringType.Movie, true);
		while (!isDone)
		{
			yield return null;
		}

		isDone = false;
		// Lifts the loading-dialog block that PlayTakeOpeningScene set.
		UIDialogLoadingConnect.SetIgnoreShow(false);
		RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.NORMAL, delegate
		{
			this.ExitStageOpening();
			CloseSceneTalk();
			isDone = true;
		}, false);
		while (!isDone)
		{
			yield return null;
		}

		isDone = false;
		// Starts unloading unused assets before the fade-in begins.
		RsSingleton<RsGUIManager>.Instance.StartUnusedAssetUnloadBeforeFadeIn();
		RsGUIManager.CameraFadeBlackIn(RsGUIManager.FADE_SPEED.NORMAL, () => isDone = true, false);
		while (!isDone)
		{
			yield return null;
		}

		isDone = false;
		var dialog = RsGUIManager.ReqDialog<UIDialogNotice>("UIDialogNotice");
		dialog.Boot(UIDialogNotice.TYPE.MOVIE, 105, () => isDone = true);
		while (!isDone)
		{
			yield return null;
		}

		isDone = false;
		RsGUIManager.ReqDialog<UIDialogSubTutorialSakura>("UIDialogSubTutorialSakura", true, x => isDone = true, null);
		while (!isDone)
		{
			yield return null;
		}

		// Reports monitor 101028, then shows a one-image help dialog. Closing the help dialog runs
		// ScenePlayEndCallback_Sakura.
		UISupporter.AccessMonitor(101028, delegate
		{
			var helpDialog = RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage");
			List<string> images = new List<string>();
			images.Add("Images/Help/ST_StoryOpen");
			helpDialog.Boot(ScenePlayEndCallback_Sakura, images, UIDialogHelpImage.TOUCH_TYPE.NORMAL);
		});
	}

	private void ScenePlayEndCallback_Sakura()
	{
		// Passing true adds the Sakura encounter request and monitor 400001 to the completion
		// batch.
		RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT, delegate
		{
			// UserMonitor is cleared before monitor 500002 is requested. Only that request's
			// success opens the colosseum.
			masterDataManager.Instance.UserMonitor = null;

			APIRequestSystemUserMonitor monitor = new APIRequestSystemUserMonitor();
			monitor.monitorId = 500002;
			APIAgent.Instance.AccessHiddenForever<uUserMonitor>(monitor,
				res =>
				{
					CompletedAccessSakuraEncount();
				},
				e => {});
		}, true);
	}

	private void CompletedAccessSakuraEncount()
	{
		// Removes the tutorial screen and opens the colosseum top with its logo animation enabled.
		RsGUIManager.RemoveScreen<UIScreenTutorial>(false, true);
		RsGUIManager.ReqScreen<UIScreenColosseumTop>("Colosseum/UIScreenColosseumTop", true, false, false, screen =>
		{
			screen.IsLogoAnim = true;
		});
	}

	/// <summary>
	/// 武器入手の演出
	/// </summary>
	public void PlayTakeOpeningScene_Excalibur(bool isSkip = false)
	{
		// Unlike the other story entries, there is no fade-out before the tutorial screen is
		// requested.
		UIDialogLoadingConnect.ShowDialog(true, 0f, 1f / 255f, false);
		RsGUIManager.ReqScreen<UIScreenTutorial>("UIScreenTutorial", true, false, false, screen =>
		{
			screen.isEnableTutorial = false;
			this.PlayTakeOpeningScene(106, 0, AnimationOpening.CameraDisableType.DisableAll, (AnimationOpening.OPSkipType)(isSkip ? 1 : 2), AnimationOpening.FadeType.Non, AnimationOpening.FadeType.ImmediateBlackFadeIn, ScenePlayEndCallback_Excalibur, AnimationOpening.OPSkipDialogStringType.Movie, true);
		});
	}

	private void ScenePlayEndCallback_Excalibur()
	{
		UIDialogLoadingConnect.SetIgnoreShow(false);
		this.ExitStageOpening();

		CloseSceneTalk();

		// Skips the notice dialog that other scenes show here; OnCallback_NoticeExcalibur shows it
		// later in its chain.
		OnCallback_NoticeExcalibur();
	}

	private void OnCallback_NoticeExcalibur()
	{
		// The steps run in the reverse of their declaration order: the detect-add request, then
		// the reward screen, then a short fade-in, then the notice dialog, then the colosseum top.
		// Each closure is declared before the one that calls it, so it can be captured.
		EventWork.TALK_EVENT event_id = EventWork.TALK_EVENT.EXCALIBUR;
		int card_id = 4297;

		Action actGoTop = delegate
		{
			masterDataManager.Instance.SetTalkEventStatus(4, 0);
			RsGUIManager.ReqScreen<UIScreenColosseumTop>("Colosseum/UIScreenColosseumTop", true, false, false, null);
		};

		Action actNotice = delegate
		{
			var dialog = RsGUIManager.ReqDialog<UIDialogNotice>("UIDialogNotice");
			dialog.Boot(UIDialogNotice.TYPE.MOVIE, 106, delegate
			{
				RsGUIManager.RemoveScreen<UIScreenTutorial>(false, true);
				actGoTop();
			});
		};

		Action actScreen = delegate
		{
			RsGUIManager.ReqScreen<UIScreenRewardCharacterExcalibur>("UIScreenRewardCharacterExcalibur", true, false, false, screen =>
			{
				screen.Boot(masterDataManager.eAssetCategory.CARD, card_id, 1, string.Empty, (int)event_id, delegate
				{
					RsGUIManager.CameraFadeBlackIn(0.05f, delegate
					{
						actNotice();
					}, false);
				});
			});
		};

		List<APIRequestBase> request = new List<APIRequestBase>();
		request.Add(UIReview.GetRequestUnityConst(UIReview.DIALOG_TYPE.EXCALIBUR));

		// Records the watched-movie bit together with the review constant request. Only on success
		// does the reward screen open; the error handler is empty.
		APIAgent.Instance.AccessSystemDetectAdd(APIDetect.CATEGORY.COLOSSEUM, APIDetectBit.Colosseum.WATCHED_EXCALIBUR_MOVIE,
			res =>
			{
				actScreen();
			},
			e => {},
			request);
	}

	/// <summary>
	/// ブラックマーケット開放の演出
	/// </summary>
	public void PlayTakeOpeningScene_BlackMarket()
	{
		// Fades to black, then opens the tutorial screen and starts scene 109 with skip type
		// TimeLine and no fades.
		RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.NORMAL, delegate
		{
			RsGUIManager.ReqScreen<UIScreenTutorial>("UIScreenTutorial", true, false, false, screen =>
			{
				screen.isEnableTutorial = false;
				UIDialogLoadingConnect.ShowDialog(true, 0f, 1f / 255f, false);
				this.PlayTakeOpeningScene(109, 0, AnimationOpening.CameraDisableType.DisableAll, AnimationOpening.OPSkipType.TimeLine, AnimationOpening.FadeType.Non, AnimationOpening.FadeType.Non, ScenePlayEndCallback_BlackMarket, AnimationOpening.OPSkipDialogStringType.Movie, true);
			});
		}, false);
	}

	private void ScenePlayEndCallback_BlackMarket()
	{
		UIDialogLoadingConnect.SetIgnoreShow(false);
		this.ExitStageOpening();

		CloseSceneTalk();

		// The tutorial screen is removed and the black market top opened behind a fade-out, rather
		// than calling NextSceneEvent.
		RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.NORMAL, delegate
		{
			RsGUIManager.RemoveScreen<UIScreenTutorial>(false, true);
			RsGUIManager.ReqScreen("Town/UIScreenBlackMarketTop", true, false, false, null);
		}, false);
	}

	#endregion

	#region サブチュートリアル

	#region サブチュートリアル制御
	/// <summary>
	/// サブチュートリアルが起動見込みか
	/// </summary>
	public bool CheckBootSubTutorial(SUB_TUTORIAL_ID TutorialId)
	{
		// Three ids return false without reading any stored bit.
		if (TutorialId == SUB_TUTORIAL_ID.QUEST_BOSS_FIRST)
		{
			return false; // 初クエストボス後（ストーリー中盤解放SE）
		}
		if (TutorialId == SUB_TUTORIAL_ID.AP_RECOVERY_FIRST)
		{
			return false; // 初回勇気回復
		}
		if (TutorialId == SUB_TUTORIAL_ID.BP_RECOVERY_FIRST)
		{
			return false; // 初回ＢＰ回復
		}

		// TUTORIAL_GUILD (105) gives bidId 105 / 32 + 1 = 4 and bit 1 << 9 = 512. CASTLE_TOP (0)
		// gives bidId 1 and bit 1.
		int bidId = (int)TutorialId / 32 + 1;
		int bit = 1 << ((int)TutorialId % 32);
		bool _flag = masterDataManager.Instance.GetSubTutorialStatus (bidId, bit);
		return _flag;
	}

	/// <summary>
	/// サブチュートリアルの完了状態を設定
	/// </summary>
	public void SetBootSubTutorial(SUB_TUTORIAL_ID TutorialId, bool EndFlag = true)
	{
		// Same split as CheckBootSubTutorial, but with an unsigned bit. It changes only the
		// locally held status; AccessSubTutorialEnd is the method that also tells the server.
		int bidId = (int)TutorialId / 32 + 1;
		uint bit = 1u << ((int)TutorialId % 32);
		masterDataManager.Instance.SetSubTutorialStatus(bidId, bit, EndFlag);
	}

	public bool GetSubTutorialFlag(SUB_TUTORIAL_FLAG TutorialFlag)
	{
		// Bit test: SMITH_ENHANCE_SECOND (2) checks mask 4.
		return (m_SubTutorialFlag & (1 << (int)TutorialFlag)) != 0;
	}

	public void SetSubTutorialFlag(SUB_TUTORIAL_FLAG TutorialFlag, bool EndFlag = true)
	{
		if (EndFlag)
		{
			m_SubTutorialFlag |= 1 << (int)TutorialFlag;
		}
		else
		{
			m_SubTutorialFlag &= ~(1 << (int)TutorialFlag);
		}
	}

	/// <summary>
	/// ブラックマーケットが開放されているか
	/// </summary>
	public bool CheckBlackMarketRelease()
	{
		// SMITH_ENHANCE is 5, so this is true exactly when bit 32 of bit-status group 1 reads
		// false.
		return !CheckBootSubTutorial(SUB_TUTORIAL_ID.SMITH_ENHANCE);
	}

	public bool GetSubTutorialColosseumFlag(int Progress)
	{
		// C# masks an int shift count to its low five bits, so Progress 32 tests bit 0 and only 0
		// to 31 address distinct bits.
		return (m_SubTutorialColosseumFlag & (1 << Progress)) != 0;
	}

	public void SetSubTutorialColosseumFlag(int Progress, bool EndFlag = true)
	{
		if (EndFlag)
		{
			m_SubTutorialColosseumFlag |= 1 << Progress;
		}
		else
		{
			m_SubTutorialColosseumFlag &= ~(1 << Progress);
		}
	}

	public void ClrSubTutorialColosseumFlag()
	{
		m_SubTutorialColosseumFlag = 0;
	}

	/// <summary>
	/// サブチュートリアル終了処理
	/// </summary>
	public Coroutine AccessSubTutorialEnd(SUB_TUTORIAL_ID SubTutorialId, Action EndCallback, bool _isSakuraEncount = false)
	{
		// リクエストリストを取得
		List<APIRequestBase> request = new List<APIRequestBase>();

		// 終了Api
		APIRequestUserBitStatusEdit api_request = new APIRequestUserBitStatusEdit();
		// AFTER_COLOSSEUM (62) sends bitStatusId 62 / 32 + 1 = 2 and status 1u << 30.
		api_request.bitStatusId = (int)SubTutorialId / 32 + 1;
		api_request.status = 1u << ((int)SubTutorialId % 32);
		request.Add(api_request);

		if ( _isSakuraEncount )
		{
			// 遭遇開始
			{
				var api_request2 = new APIRequestTutorialSakuraEncountered();
				request.Add(api_request2);
			}
			// モニター
			{
				var api_mnt = new APIRequestSystemUserMonitor();
				api_mnt.monitorId = 400001;
				request.Add(api_mnt);
			}
		}

		// マスターデータ上の終了
		return APIAgent.Instance.AccessHiddenForever<APIResponseBase>(request,
			(res) =>
			{
				// The local bit is set only after the server accepts the batch. The error handler
				// is empty, so on failure neither the bit nor EndCallback changes anything.
				SetBootSubTutorial(SubTutorialId, true);

				if (EndCallback != null)
					EndCallback();
			},
			(e) => {});
	}

	/// <summary>
	/// コロシアム用サブチュートリアル
	/// </summary>
	public void SubTutorialTalkColosseum(string TalkKey, GameObject ParentObj, Action Callback, string IfRouteMacro="")
	{
		var userBattleTowerStatus = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
		var userRank = masterDataManager.Instance.GetBattleTowerRankData(userBattleTowerStatus.rank);
		int tmp_rank = userRank.Rank;

		// Only beginner-league ranks get a talk. For other ranks nothing is shown and Callback is
		// never invoked.
		if (userRank.IsBeginnerLeague)
		{
			RsSingleton<TalkManager>.Instance.ResetCloseTalk ();
			RsSingleton<TalkManager>.Instance.SetEventData (ParentObj.transform, "evt_talk_tutorial_001");
			SetSubTutorialColosseumMacro ();
			RsSingleton<TalkManager>.Instance.AddMacro("IF_COLOSSEUM_ROUTE", IfRouteMacro);

			var talkKey = "";
			var rank = 1;
			// LEAGUE_UP uses the previous rank, never below 1: rank 3 builds
			// "TALK_SUB_COLOSSEUM_2_LEAGUE_UP", and rank 1 stays at 1.
			if (TalkKey == "LEAGUE_UP")
				rank = (tmp_rank > 1) ? tmp_rank - 1 : 1;
			else
				rank = tmp_rank;
			
			talkKey = "TALK_SUB_COLOSSEUM_" + rank + "_" + TalkKey;
			
			RsSingleton<TalkManager>.Instance.StartTalk (talkKey, delegate {
				if (Callback != null)
				Callback ();
			}, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
		}
	}

	/// <summary>
	/// Counts the non-empty cards in the DECK_KIND 1 and 2 decks of REGULAR_1 (CountMaxNum), and
	/// how many of them have a CardTypeId equal to the colosseum avatar's type (CountNum). For
	/// example, 5 cards with 3 matches plus 4 cards with 1 match give 4 and 9. Both stay 0 when the
	/// avatar data is not found.
	/// </summary>
	private void GetCardDeckCompareJobType(out int CountNum, out int CountMaxNum)
	{
		// ユーザーのコロシアム用ジョブ
		uJobListData jobList = masterDataManager.Instance.UserJobColosseum;
		JobAvatarData work = masterDataManager.Instance.GetUserJobAvatarDataFromMaster(jobList.pvpAvatarId);

		CountNum = 0;
		CountMaxNum = 0;

		if (work != null)
		{
			uUserCardDeck deck;

			for( int deck_kind = 0; deck_kind < 2; deck_kind++)
			{
				var get_deck_kind = (uUserCardDeck.DECK_KIND)(deck_kind == 0 ? 1:2);
				deck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(uUserCardDeckSet.DECK_NUM.REGULAR_1, get_deck_kind);

				foreach (uUserCard userCard in deck.cards)
				{
					if (userCard != null && userCard.cardId != 0)
					{
						if ( (int)userCard.cardData.CardTypeId == work.JobAvatarType)
						{
							CountNum++;
						}
						CountMaxNum++;
					}
				}

			}
		}
	}

	private void SetSubTutorialColosseumMacro()
	{
		// ユーザーのコロシアム用ジョブ
		uJobListData jobList = masterDataManager.Instance.UserJobColosseum;
		JobAvatarData work = masterDataManager.Instance.GetUserJobAvatarDataFromMaster(jobList.pvpAvatarId);

		String avatarType = string.Empty;
		String avatarTypeAnti = string.Empty;
		String attackType = string.Empty;
		String attackTypeAnti = string.Empty;

		int countNum;
		int countMaxNum;
		GetCardDeckCompareJobType(out countNum, out countMaxNum);

		
		// These counts fill the EQUIP_ALL_NUM and EQUIP_NUM macros in the talk text.
		RsSingleton<TalkManager>.Instance.AddMacro("EQUIP_ALL_NUM", countMaxNum.ToString());
		RsSingleton<TalkManager>.Instance.AddMacro("EQUIP_NUM", countNum.ToString());

		// アバータータイプセット
		avatarType = ((JobAvatarData.eJobAvatarType)work.JobAvatarType).GetAlias();
		// Avatar types 1 to 4 map to the opposing aliases MAGIC, FIGHTER, MACHINE and SPEED; any
		// other type leaves AVATAR_TYPE_ANTI empty. Unlike GetCardDeckCompareJobType, this reads
		// work without a null check, so the avatar data must exist.
		if (work.JobAvatarType == 1)
		{
			avatarTypeAnti = JobAvatarData.eJobAvatarType.MAGIC.GetAlias();
		}
		else if (work.JobAvatarType == 2)
		{
			avatarTypeAnti = JobAvatarData.eJobAvatarType.FIGHTER.GetAlias();
		}
		else if (work.JobAvatarType == 3)
		{
			avatarTypeAnti = JobAvatarData.eJobAvatarType.MACHINE.GetAlias();
		}
		else if (work.JobAvatarType == 4)
		{
			avatarTypeAnti = JobAvatarData.eJobAvatarType.SPEED.GetAlias();
		}

		// アタックタイプセット
		if (work.JobAvatarType == 1)
		{
			// Only avatar type 1 counts as physical; every other type is treated as magic with
			// physical as the opposite.
			attackType = JobData.ATTACK_TYPE.PHYSICAL.GetAlias();
			attackTypeAnti = JobData.ATTACK_TYPE.MAGIC.GetAlias();
		}
		else
		{
			attackType = JobData.ATTACK_TYPE.MAGIC.GetAlias();
			attackTypeAnti = JobData.ATTACK_TYPE.PHYSICAL.GetAlias();
		}


		RsSingleton<TalkManager>.Instance.AddMacro("AVATAR_TYPE", avatarType);
		RsSingleton<TalkManager>.Instance.AddMacro("AVATAR_TYPE_ANTI", avatarTypeAnti);
		RsSingleton<TalkManager>.Instance.AddMacro("ATTACK_TYPE", attackType);
		RsSingleton<TalkManager>.Instance.AddMacro("ATTACK_TYPE_ANTI", attackTypeAnti);
	}

	#endregion //サブチュートリアル制御

	#region サブチュートリアルトーク

	/// <summary>
	/// サブチュートリアル トーク表示
	/// </summary>
	public void SubTutorialTalk(GameObject GameObj, SUB_TUTORIAL_ID Id, string TalkKey)
	{
		RsSingleton<TalkManager>.Instance.ResetCloseTalk();
		RsSingleton<TalkManager>.Instance.SetEventData(GameObj.transform, "evt_talk_tutorial_001");
		// Marks the sub-tutorial complete on the server only once the talk finishes.
		RsSingleton<TalkManager>.Instance.StartTalk(TalkKey, delegate { RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(Id, null); }, TalkCommand.POSITION.CENTER_BOTTOM);
	}
	#endregion //サブチュートリアルトーク

	#endregion //サブチュートリアル

    #endregion チュートリアル設定追加開放

	#region 装備関連

	/// <summary>
	/// Hold the decks built by the last AccessAutoEquipment call, so its nested request callbacks
	/// can read the card lists after the loop has ended.
	/// </summary>
	uUserCardDeck m_deckAtk = null;
	uUserCardDeck m_deckDef = null;

	/// <summary>
	/// おすすめ装備でデッキを編成して保存する
	/// </summary>
	public void AccessAutoEquipment(uUserCardDeckSet.DECK_NUM DeckNum, Action EndCallback, bool _isColosseum = false)
	{
		// Builds both auto decks locally, then saves them. The main job uses two batches: attack
		// edit and leader, then defense. The colosseum job uses a five-call chain. EndCallback
		// runs only if every request succeeds.
		masterDataManager.eAutoPriorityType priorityType = masterDataManager.eAutoPriorityType.TOTAL_VALUE;
		bool isMain = !_isColosseum;
		int jobId = isMain ? masterDataManager.Instance.UserJob.jobId : masterDataManager.Instance.UserJobColosseum.jobId;

		for (int deck_kind = 0; deck_kind < 2; deck_kind++)
		{
			var get_deck_kind = (uUserCardDeck.DECK_KIND)(deck_kind == 0 ? 1 : 2);
			// SetAutoDeck writes into the static userCardListAuto, which is read on the next line
			// before the other deck kind overwrites it.
			masterDataManager.SetAutoDeck(priorityType, get_deck_kind, jobId, 0);

			uUserCardDeck deck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(DeckNum, get_deck_kind);
			deck.setUserCardList(masterDataManager.userCardListAuto);
			masterDataManager.Instance.UserCardDeckInfo.CopyWork2Deck(DeckNum, get_deck_kind, deck);

			if (get_deck_kind == uUserCardDeck.DECK_KIND.ATTACK)
			{
				m_deckAtk = deck;
			}
			else if (get_deck_kind == uUserCardDeck.DECK_KIND.DEFENSE)
			{
				m_deckDef = deck;
			}
		}

		if (isMain)
		{
			List<APIRequestBase> request = new List<APIRequestBase>();

			APIRequestTutorialDeckEdit atkEdit = new APIRequestTutorialDeckEdit();
			atkEdit.deckList = m_deckAtk.userCardIdList;
			atkEdit.deckType = 1;
			atkEdit.deckNum = 1;
			request.Add(atkEdit);

			APIRequestCardLeader atkLeader = new APIRequestCardLeader();
			// The first card becomes the leader, so the auto deck must not be empty.
			atkLeader.userCardId = m_deckAtk.userCardIdList[0];
			request.Add(atkLeader);

			APIAgent.Instance.Access<APIResponseBase>(request,
				res =>
				{
					List<APIRequestBase> request2 = new List<APIRequestBase>();

					APIRequestTutorialDeckEdit defEdit = new APIRequestTutorialDeckEdit();
					defEdit.deckList = m_deckDef.userCardIdList;
					defEdit.deckType = 2;
					defEdit.deckNum = 1;
					request2.Add(defEdit);

					APIRequestCardLeader defLeader = new APIRequestCardLeader();
					defLeader.userCardId = m_deckDef.userCardIdList[0];
					request2.Add(defLeader);

					APIAgent.Instance.Access<APIResponseBase>(request2,
						res2 =>
						{
							if (EndCallback != null)
								EndCallback();
						},
						e2 => {});
				},
				e => {});
		}
		else
		{
			Action restoreIndicator = delegate
			{
				APIAgent.Instance.ShowLoadingDialog = true;
				APIAgent.Instance.ForceHideConnectingIndicator();
			};

			// The forced indicator and the disabled loading dialog last through the whole chain.
			// restoreIndicator undoes both at every exit, whether success or failure.
			APIAgent.Instance.ForceShowConnectingIndicator(0f, 0f);
			APIAgent.Instance.ShowLoadingDialog = false;

			// Provides the deck numbers that the PvP deck switches and edits below target.
			APIAccessParameter param = masterDataManager.Instance.UserCardDeckInfo.CreateAccessParameter(false, false);

			APIRequestUseDeckChangePvP atkChange = new APIRequestUseDeckChangePvP();
			atkChange.deckType = 1;
			atkChange.deckNum = param.m_nAttackDeckNum;

			// Switches the PvP attack deck, then the defense deck. Then it edits the attack deck
			// and changes the ability deck, edits the defense deck and lists the ability decks,
			// and finally refreshes status, cards and decks.
			APIAgent.Instance.Access<APIResponseBase>(atkChange,
				_res1 =>
				{
					APIRequestUseDeckChangePvP defChange = new APIRequestUseDeckChangePvP();
					defChange.deckType = 2;
					defChange.deckNum = param.m_nDefenseDeckNum;

					APIAgent.Instance.Access<APIResponseBase>(defChange,
						_res2 =>
						{
							List<APIRequestBase> request = new List<APIRequestBase>();

							APIRequestDeckEdit atkEdit = new APIRequestDeckEdit();
							atkEdit.deckList = m_deckAtk.userCardIdList;
							atkEdit.deckType = 1;
							atkEdit.deckNum = param.m_nAttackDeckNum;
							request.Add(atkEdit);

							APIRequestUseAbilityDeckChangePvP abilityChange = new APIRequestUseAbilityDeckChangePvP();
							abilityChange.deckType = 2;
							abilityChange.deckNum = 1;
							request.Add(abilityChange);

							APIAgent.Instance.Access<APIResponseBase>(request,
								res =>
								{
									List<APIRequestBase> request2 = new List<APIRequestBase>();

									APIRequestDeckEdit defEdit = new APIRequestDeckEdit();
									defEdit.deckList = m_deckDef.userCardIdList;
									defEdit.deckType = 2;
									defEdit.deckNum = param.m_nDefenseDeckNum;
									request2.Add(defEdit);
									request2.Add(new APIRequestAbilityDeckList());

									APIAgent.Instance.Access<APIResponseBase>(request2,
										res2 =>
										{
											List<APIRequestBase> request3 = new List<APIRequestBase>();
											request3.Add(new APIRequestUserStatus());
											request3.Add(new APIRequestCardList());
											request3.Add(new APIRequestCardDeckList());

											APIAgent.Instance.Access<uUserStatus>(request3,
												res3 =>
												{
													restoreIndicator();
													if (EndCallback != null)
														EndCallback();
												},
												e3 =>
												{
													restoreIndicator();
												});
										},
										e2 =>
										{
											restoreIndicator();
										});
								},
								e =>
								{
									restoreIndicator();
								});
						},
						_e2 =>
						{
							restoreIndicator();
						});
				},
				_e1 =>
				{
					restoreIndicator();
				});
		}
	}

	public bool GetMainTutorialFlag(MAIN_TUTORIAL_FLAG TutorialId)
	{
		// Bit test: RAID_FIRST_ATTACK (7) checks mask 128.
		return (m_MainTutorialFlag & (1 << (int)TutorialId)) != 0;
	}

	public void SetMainTutorialFlag(MAIN_TUTORIAL_FLAG TutorialId, bool EndFlag = true)
	{
		if (EndFlag)
		{
			m_MainTutorialFlag |= 1 << (int)TutorialId;
		}
		else
		{
			m_MainTutorialFlag &= ~(1 << (int)TutorialId);
		}
	}

	#endregion //装備関連

	#region DOWNLOAD
	
	
	/// <summary>
	/// The first step whose assets are not yet known to be present. It starts at TUTORIAL_B_START,
	/// so IsDownloadEnd lets earlier steps through at once.
	/// </summary>
	[SerializeField]
	private UpdateStep _downloadStep = UpdateStep.TUTORIAL_B_START;
	private UpdateStep downloadStep
	{
		get
		{
			return _downloadStep;
		}
		set
		{
			_downloadStep = value;
		}
	}

    /// <summary>
    /// Public gate: DownloadStep does nothing until this is set.
    /// </summary>
    [HideInInspector]
    public bool isDownLoadStart;
	/// <summary>
	/// Tasks of the download in progress; downloading stays true from AssetBundleDownload until
	/// EndDownload.
	/// </summary>
	private RsAssetBundleController.LoadTasks nowTasks;
	private bool downloading;

	/// <summary>
	/// Moves downloadStep through the steps one download at a time. Steps with a label start a
	/// download, END idles, and every other step is passed by a one-per-frame increment.
	/// </summary>
	private void DownloadStep()
	{
		// ダウンロード開始前
		if (isDownLoadStart == false)
			return;
   
		// ダウンロードが終わるまで、次のダウンロードを行わない
		if (downloading)
			return;

		switch (downloadStep)
		{
		case UpdateStep.TUTORIAL_B_START:
			AssetBundleDownload(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_B));
			break;
		case UpdateStep.TUTORIAL_B_P1_START:
			AssetBundleDownload(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_B_P1));
			break;
		case UpdateStep.TUTORIAL_B2_START:
			AssetBundleDownload(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_B2));
			break;
		case UpdateStep.QUEST_START:
			AssetBundleDownload(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_QUEST));
			break;
		case UpdateStep.RAID_START:
			AssetBundleDownload(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_RAID));
			break;
		case UpdateStep.TUTORIAL_C_START:
			AssetBundleDownload(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_C));
			break;
		case UpdateStep.GUILD_BATTLE_START:
			AssetBundleDownload(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_GUILD_BATTLE));
			break;
		case UpdateStep.OP3_START:
			AssetBundleDownload(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.OP3));
			break;
		case UpdateStep.TUTORIAL_CLEAR_START:
			AssetBundleDownload(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_CLEAR));
			break;
		case UpdateStep.FINAL_START:
			// An empty label makes AssetBundleDownload fetch the set of labels needed after the
			// tutorial.
			AssetBundleDownload(string.Empty);
			break;
		case UpdateStep.END:
			break;
		// Unlabelled steps are passed one per frame. When TUTORIAL_B_START's download ends,
		// downloadStep is 14; the next frame makes it 15, and the frame after that starts the
		// TUTORIAL_B_P1_START download.
		default:
			downloadStep++;
			break;
		}
	}

	private string[] downloadLabel;

    private void AssetBundleDownload(string label)
	{
		downloadLabel = null;

		string[] labels;

		if (label != string.Empty)
		{
			// Low-performance devices fetch the same label with "_LOW" appended; ClearAsset
			// deletes the matching variant.
			string labelLow = label + (PerformanceManager.isLowPerformance == true ? "_LOW" : string.Empty);
			
			labels = new string[] {
				labelLow,
			};
		}
		else
		{
			// チュートリアル後に使用されるのでチュートリアル時点でダウンロードしておく
			labels = new string[] {
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.MY_PAGE),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.CARD_IMAGE),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.SUTATUS),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.COLLOSEUM),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.WORLD_QUEST),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.WORLD_QUEST_1),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.RAID),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GUILD),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_AVATOR),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_RARE),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_RAID),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_10ALLSR),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.Atlas),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.SUBTUTORIAL),
			RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.Particle),			
		};
		}

		// Raised before DownloadLabel because completion may come back synchronously, and
		// EndDownload must be the one that lowers it.
		downloading = true;

		// ダウンロードが必要なアセットのみを行う
		nowTasks = RsSingleton<RsAssetManager>.Instance.DownloadLabel(labels, false/*enforcement*/, EndDownload, false);
		
		// ダウンロードタスクがない場合、次のステップへ
		if (nowTasks == null || nowTasks.MaxTasks <= 0)
		{
			// With nothing to fetch, the step completes at once and downloadStep advances.
			EndDownload(true);
		}
		else // ダウンロードタスクがある場合、ダウンロードエラーダイアログを出さずに失敗処理を行う
		{
			nowTasks.SetIgnoreErrorDialog();
		}
	}

	public void Hold(bool sw, Action callback = null)
	{
		// ダウンロード中かどうかでチュートリアルのダウンロード完了待ちかどうかを判別し、挙動を変更させる
		if (downloading)
			nowTasks.Hold(sw, callback);
		else if (sw && callback != null)
			callback();
	}

	private void EndDownload(bool ret = true)
	{
		LogHelper.Log("*****EndDownload");
		downloading = false;
		// Advances whatever ret is; the next DownloadStep call then moves on from the following
		// step.
		downloadStep += 1;
	}

	private void IsDownloadEnd (TutorialManager.UpdateStep step, Action CompleteCallback)
    {
        // まだダウンロードが終わっていないステップならダウンロードダイアログを表示する
		if (step >= downloadStep)
        {
	        long tmpSize = nowTasks != null ? nowTasks.GetSize() : 0;
            UIDialogAssetBundleDownload dialog;

			Action callback = delegate {
				if (CompleteCallback != null)
					CompleteCallback();
			};

			// The dialog runs CompleteCallback once the tasks it tracks have finished.
			dialog = UIDialogAssetBundleDownload.ShowDialog(true, 0f, callback);
			dialog.StartTasks(nowTasks, "ダウンロード中…");
		}
        else
        {
			if (CompleteCallback != null)
				CompleteCallback();
        }
	}

	/// <summary>
	/// いまダウンロード中のタスクをリセットする
	/// </summary>
	public void TaskReset()
	{
		if (nowTasks != null)
			nowTasks.Reset();
	}

	public void ClearAsset()
	{
		List<string> clearAsset = new List<string>();
		// Uses the same low-performance test as AssetBundleDownload, so it deletes the "_LOW"
		// variants on the devices that downloaded them.
		if (PerformanceManager.isLowPerformance == true )
		{
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.OP1_LOW));
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_A_LOW));
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_A_P1_LOW));
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_B_LOW));
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_B_P1_LOW));
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_B2_LOW));
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_QUEST_LOW));
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_C_LOW));
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.OP3_LOW));
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_CLEAR_LOW));
		}
		else
		{
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.OP1));
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_A));
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_A_P1));
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_B));
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_B_P1));
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_B2));
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_QUEST));
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_C));
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.OP3));
			clearAsset.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.TUTORIAL_CLEAR));
		}

		RsAssetBundleController.AbsAssetDelete(clearAsset);
	}

	#endregion //DOWNLOAD

}

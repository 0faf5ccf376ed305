/*
 * Plays scripted conversations from a per-event TalkMasterData asset through one UITalkMain
 * instance created under a base transform. Message text is printed a character at a time, and
 * bracketed markup is resolved inline: "[#KEY]" becomes a macro value, and "[NAME]" runs the rows
 * of command group NAME through CommandAction. Those rows set waits, input locks, jumps and
 * interrupts that steer UpdateMessage. UI taps and choices come back through InputNextStep and
 * InputSelectMessage, which finish the page, turn it, or move to the next message. Callers load
 * with SetEventData or LoadTalkMasterAsync before StartTalk; CloseTalk ends the talk and keeps or
 * destroys the UI according to REMAIN_TYPE.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class TalkManager : RsSingleton<TalkManager> {

	/// <summary>
	/// Chooses what CloseTalk does with the UI. RESET destroys it; the NO_COLLIDER kinds keep it
	/// with every collider off; the WAITTING kinds and INPUT_WAITTING keep it as it is. At page
	/// end, the two _EX kinds call NextEventData at once when no further message exists, which ends
	/// the talk without waiting for input.
	/// </summary>
	public enum REMAIN_TYPE
	{
		RESET,
		NO_COLLIDER,
		WAITTING,
		NO_COLLIDER_EX,
		WAITTING_EX,
		INPUT_WAITTING,
	}

	/// <summary>
	/// Sound queue used by VOICE_PLAY; CloseTalk stops this same queue so a voice does not keep
	/// playing after the talk.
	/// </summary>
	private const int VOICE_QUEUE_ID = 1;

	// Inspector
	[SerializeField]
	private UITalkMain	TalkMainPrefab;

	/// <summary>
	/// Both coroutines are kept in fields so CloseTalk can stop a load or a pending start that is
	/// still running.
	/// </summary>
	private IEnumerator	m_EventLoadCoroutine = null;
	private IEnumerator	m_TalkLoadCoroutine = null;

	/// <summary>
	/// Copied from the root's manual width and height at each _StartTalk; both stay 0 until the
	/// first talk starts.
	/// </summary>
	private int		m_ScreenWidth = 0;
	private int		m_ScreenHeight = 0;

	/// <summary>
	/// Together with m_TalkMasterData, acts as a cache key: asking for the same event id while data
	/// is present skips the reload.
	/// </summary>
	private string	m_EventId = null;
	private TalkMasterData m_TalkMasterData = null;

	/// <summary>
	/// Text of the current page that is still to be printed. Analyze and UpdateMessage consume it
	/// from the front, one command, macro or character at a time.
	/// </summary>
	private string	m_CurrentMessage;
	/// <summary>
	/// Pages of the current message that come after the current page, split on the ¥p marker by
	/// NextPageMessage; empty once the last page has been taken.
	/// </summary>
	private string	m_NextMessage;
	private string	m_MessageGroupId;
	/// <summary>
	/// Position of the current message within its group, starting at 1, as GetTalkMessageData
	/// counts positions rather than the messageId field.
	/// </summary>
	private int		m_MessageId;
	/// <summary>
	/// Index of the next row to run in m_CommandList. It lets Analyze resume a command group after
	/// a stopping row, and NextPageMessage resets it to 0.
	/// </summary>
	private int		m_CommandId;
	/// <summary>
	/// Jump target set by GRP_JUMP. JumpMessageGroup acts on it when the group is non-empty and the
	/// id is non-zero, then clears both.
	/// </summary>
	private string	m_JumpGroupId;
	private int		m_JumpMessageId;

	/// <summary>
	/// Characters printed on the current page; at 0 the first character is printed without waiting
	/// for m_PutTimer.
	/// </summary>
	private int		m_MessageCursor;
	/// <summary>
	/// Seconds per character; a value of 0 or less makes Update print the whole page at once
	/// through SkipMessage.
	/// </summary>
	private float	m_MessageSpeed;
	private float	m_PutTimer = 0.0f;
	/// <summary>
	/// True while a page is still printing; InputNextStep uses it to choose between finishing the
	/// page and turning it.
	/// </summary>
	private bool	m_IsRun = false;
	/// <summary>
	/// Set by MSG_DRAW; while true, Update prints nothing.
	/// </summary>
	private bool	m_IsPause = false;

	private Transform m_BasePointTalkMain = null;
	private UITalkMain	m_TalkMain = null;

	/// <summary>
	/// Type of the last command run. At page end a SELECT suppresses NoticeFinTalkWindow, then the
	/// value is reset to NONE.
	/// </summary>
	private TalkCommand.TYPE m_NextCommand = TalkCommand.TYPE.NONE;
	private bool	m_IsEnd = true;
	private TalkCommand.POSITION m_PositionType = TalkCommand.POSITION.CENTER_BOTTOM;

	/// <summary>
	/// Shown while StartTalk waits for the master data, and destroyed by _StartTalk.
	/// </summary>
	private UITalkGuardCollider m_TalkGuardCollider = null;
	/// <summary>
	/// Pause set by WAIT. It counts down in UpdateMessage but does not block input, and SkipMessage
	/// zeroes it.
	/// </summary>
	private float	m_WaitTimer = 0.0f;
	/// <summary>
	/// Set by WAIT_FORCE, WAIT_INPUT, NEXT_MESSAGE and UI return code 2. While above 0 it pauses
	/// printing and InputNextStep refuses input.
	/// </summary>
	private float	m_WaitTimerForce = 0.0f;
	/// <summary>
	/// While true, printing halts until InputNextStep, GotoNextStep, EndTimeline or SetInputWait
	/// clears it.
	/// </summary>
	private bool	m_WaitInput = false;

	private System.Action 	m_BeginCallback = null;
	/// <summary>
	/// Receives m_SelectIndex, the index of the last choice taken.
	/// </summary>
	private System.Action<int>	m_EndCallback = null;

	// skipボタン
	private GameObject	m_SkipButton = null;

	/// <summary>
	/// A single pending character part, attached to each new UITalkMain in _StartTalk.
	/// </summary>
	private UIPartsTalkCharaEx	m_CharaExSpine = null;
	private string	m_CharaExSpineControlId;

	/// <summary>
	/// Entries from AddMacro. They are looked up after m_DefaultMacroDict, so a key present in both
	/// resolves to the default value.
	/// </summary>
	private Dictionary<string, string>	m_MacroDict = null;

	/// <summary>
	/// Rebuilt in place by InitializeTalkData on each load; existing keys are overwritten, and keys
	/// that are not set again stay.
	/// </summary>
	private Dictionary<string, string>	m_DefaultMacroDict = null;

	private REMAIN_TYPE m_RemainType = REMAIN_TYPE.RESET;

	/// <summary>
	/// Macro key taken from the speaker title, used to drive lip sync while characters print; empty
	/// when the title had no matching macro.
	/// </summary>
	private string	m_TalkLipSyncControlId;

	/// <summary>
	/// Set by NEXT_EVENT and consumed by UpdateMessage, which moves to the next message id.
	/// </summary>
	private bool m_CommandNextEvent = false;
	/// <summary>
	/// Set by NEXT_MESSAGE and consumed by UpdateMessage, which turns the page once
	/// m_WaitTimerForce has run out.
	/// </summary>
	private bool m_CommandNextMessage = false;

	private int m_SelectIndex;

	/// <summary>
	/// While true, CloseTalk returns at once unless called with ForceClose.
	/// </summary>
	private bool m_IsTimeline = false;

	/// <summary>
	/// Set to true on every load. At page end, when no printable message follows, its negation is
	/// passed as SetIsRun's second argument.
	/// </summary>
	private bool m_ForceInputIcon = false;

	/// <summary>
	/// When true, CloseTalk hands the end callback to UITalkMain.TalkEndErase instead of calling it
	/// itself; SetEventData resets it to false.
	/// </summary>
	private bool m_TalkEndErase = false;

	/// <summary>
	/// Passed to SetTitleName for each message; an SP value combined with REMAIN_TYPE.RESET makes
	/// the end of the group fade out before closing.
	/// </summary>
	TalkCommand.WINDOW_TYPE m_TalkWindowType;

	// マスターデータ読み込み完了フラグ
	private bool m_IsLoadTalkMasterData = false;

	// トークの停止 (わかりやすい名前が思いつかない)
	private bool m_Interrupt = false;

	// 停止コマンドの最後まで解析したか
	private bool m_AnalyzeLastCommand = false;

	// メッセージ入力スキップ用
	private bool m_NextPageInputStop = false;

	// トーク配置用オフセット値
	private Vector3 m_ParentOffset = Vector3.zero;

	/// <summary>
	/// Rows of the command group being run, cached under m_LastCommandValue. The cache keeps the
	/// m_CommandId offset and any rows inserted by TalkSpSetting between Analyze calls. It is
	/// cleared when a stopping row was the last one, and by CloseTalk.
	/// </summary>
	private List<TalkCommandData> m_CommandList = null;
	private string m_LastCommandValue;
	
	/// <summary>
	/// Used both for the touch-widget fade at the end of an SP talk and as the duration of the
	/// BACKMASK effect that TalkSpSetting inserts.
	/// </summary>
	readonly static float SP_SETTING_FADE_TIME = 0.3f;

	/// <summary>
	/// Set when the group runs out of messages; NextEventData then returns at once until _StartTalk
	/// clears it.
	/// </summary>
	private bool m_IsExit = false;
	
	/// <summary>
	/// False when there is no UI, or when the UI has no touch parts.
	/// </summary>
	public bool IsExistTouch()
	{
		if (m_TalkMain == null)
		{
			return false;
		}
		
		return (m_TalkMain.TalkTouchList != null && m_TalkMain.TalkTouchList.Count > 0);
	}

	/// <summary>
	/// These accessors pass through to the current UITalkMain and give null while none exists.
	/// </summary>
	public List<UIPartsTalkTouch> TalkTouchList
	{
		get
		{
			if (m_TalkMain != null)
			{
				return m_TalkMain.TalkTouchList;
			}
			
			return null;
		}
	}

	public GameObject	TalkParentObject
	{
		get
		{
			if (m_TalkMain != null)
			{
				return m_TalkMain.TalkParentObject;
			}

			return null;
		}
	}

	public UIButtonTween MainGuard
	{
		get
		{
			if (m_TalkMain != null)
			{
				return m_TalkMain.ButtonMainGueadCollider;
			}

			return null;
		}
	}

	public UIPartsTalkWindow TalkWindow
	{
		get
		{
			return m_TalkMain != null ? m_TalkMain.TalkWindow : null;
		}
	}

	private void Awake()
	{
	}

	/// <summary>
	/// The static getters go through the singleton Instance and read values that _StartTalk fills
	/// in.
	/// </summary>
	public static int GetScreenHeight()
	{
		return Instance._GetScreenHeight();
	}
	
	public int _GetScreenHeight()
	{
		return m_ScreenHeight;
	}
	
	public static int GetScreenWidth()
	{
		return Instance._GetScreenWidth();
	}

	public int _GetScreenWidth()
	{
		return m_ScreenWidth;
	}

	public string GetTalkGroupId()
	{
		return m_MessageGroupId;
	}

	/// <summary>
	/// Creates the dictionary on first use; a repeated key overwrites the earlier value.
	/// </summary>
	public void AddMacro(string Key, string Value)
	{
		if (m_MacroDict == null)
		{
			m_MacroDict = new Dictionary<string, string>();
		}

		m_MacroDict[Key] = Value;
	}

	/// <summary>
	/// Returns the direct child named Name when there is one; otherwise creates it on the parent's
	/// layer at (PosX, PosY) with identity rotation and unit scale. A null parent gives null.
	/// </summary>
	public static Transform CreateBaseObject(GameObject ParentObj, string Name, float PosX = 0.0f, float PosY = 0.0f)
	{
		if (ParentObj == null)
		{
			return null;
		}

		GameObject	base_obj = null;

		// ベース部分
		Transform tmp_trans = ParentObj.transform.FindChild(Name);
		if (tmp_trans != null)
		{
			base_obj = tmp_trans.gameObject;
		}
		else
		{
			base_obj = new GameObject();
			base_obj.transform.parent = ParentObj.transform;
			base_obj.name = Name;
			base_obj.layer = ParentObj.layer;
			base_obj.transform.localPosition = new Vector3(PosX, PosY, 0.0f);
			base_obj.transform.localRotation = Quaternion.identity;
			base_obj.transform.localScale = Vector3.one;
		}

		return base_obj.transform;
	}

	/// <summary>
	/// With HitCheck false, MessageId is a 1-based position in list order. For a group whose rows
	/// have ids 10, 11 and 12, MessageId 2 returns the row with id 11, and 4 returns null, which
	/// callers treat as the end of the group. With HitCheck true, the messageId field is matched
	/// instead. Both modes need loaded master data.
	/// </summary>
	public TalkMessageData GetTalkMessageData(string GroupId, int MessageId = 1, bool HitCheck = false)
	{
		TalkMessageData	data = null;

		int	count = 1;

		if (HitCheck == false)
		{
			foreach(TalkMessageData tmp in GetTalkMessageDataList(GroupId))
			{
				if (MessageId == count)
				{
					data = tmp;
				}
				count++;
			}
		}
		else
		{
			data = m_TalkMasterData.messageList.Find(x => (x.groupId == GroupId && x.messageId == MessageId));
		}

		return data;
	}

	/// <summary>
	/// FindAll builds a new list on each call, so GetTalkMessageData's position lookups rescan the
	/// whole message list each time.
	/// </summary>
	public List<TalkMessageData> GetTalkMessageDataList(string GroupId)
	{
		return m_TalkMasterData.messageList.FindAll(x => x.groupId == GroupId);
	}

	public List<TalkMessageData> GetTalkMessageDataListAll()
	{
		return m_TalkMasterData.messageList;
	}

	public List<TalkCommandData> GetTalkCommandData(string GroupId)
	{
		return m_TalkMasterData.commandList.FindAll(x => x.groupId == GroupId);
	}

	/// <summary>
	/// Gives 0 while no UI exists.
	/// </summary>
	public int GetTalkPanelDepth()
	{
		return (m_TalkMain != null) ? m_TalkMain.GetComponent<UIPanel>().depth : 0;
	}

	public GameObject GetTalkMainObject()
	{
		return m_TalkMain != null ? m_TalkMain.gameObject : null;
	}

	public void SetParentOffset(float OffsetX, float OffsetY)
	{
		m_ParentOffset = new Vector3(OffsetX, OffsetY, 0.0f);
	}

	public void SetBeginCallback(System.Action Callback)
	{
		m_BeginCallback = Callback;
	}

	/// <summary>
	/// Coroutine form of the load. On a cache hit, the ready flag is set and the callback runs
	/// before the coroutine ends. Otherwise the flag stays false until LoadTalkMasterData's
	/// completion handler runs.
	/// </summary>
	public IEnumerator LoadTalkMasterAsync(string EventId, System.Action callback = null)
	{
		if (m_EventId == EventId && m_TalkMasterData != null)
		{
			LogHelper.Log(">>>>> Load Event : 既に読み込み済み / " + EventId);

			m_IsLoadTalkMasterData = true;
			if (callback != null)
			{
				callback();
			}
		}
		else
		{
			// Assets are read from "TalkData/" plus the event id.
			m_EventId = EventId;
			m_IsLoadTalkMasterData = false;
			m_EventLoadCoroutine = LoadTalkMasterData("TalkData/" + EventId, callback);
			
			yield return RsUtil.StartCoroutineSafe(this, m_EventLoadCoroutine);
		}
	}

	// マスターデータ読み込み
	public void SetEventData(Transform BasePoint, string EventId)
	{
		m_BasePointTalkMain = BasePoint;
		m_ParentOffset = Vector3.zero;

		if (m_EventId == EventId && m_TalkMasterData != null)
		{
			LogHelper.Log(">>>>> Load Event : 既に読み込み済み / " + EventId);

			m_IsLoadTalkMasterData = true;
		}
		else
		{
			m_EventId = EventId;
			m_IsLoadTalkMasterData = false;
			m_EventLoadCoroutine = LoadTalkMasterData("TalkData/" + EventId, null);
			RsUtil.StartCoroutineSafe(this, m_EventLoadCoroutine);
		}

		m_TalkEndErase = false;
		SetTalkWindowType(TalkCommand.WINDOW_TYPE.OFF_NAME);

		// セーブデータ内の開封データをクリア
		RsSingleton<TalkSaveDataManager>.Instance.SetEventId(m_EventId);
	}

	/// <summary>
	/// The completion handler stores whatever was loaded and marks loading done even when the
	/// result is null. In that case a waiting StartTalk proceeds, and _StartTalk's null branch
	/// closes the talk.
	/// </summary>
	IEnumerator LoadTalkMasterData(string path, System.Action callback = null)
	{
		yield return RsAssetManager.LoadMasterAsync<TalkMasterData>(path, x =>
		{
			m_TalkMasterData = x;
			m_IsLoadTalkMasterData = true;
			InitializeTalkData();
			
			RsUtil.Call(callback);
		});
	}

	/// <summary>
	/// Runs after each load. It sets the fixed name and colour entries, the tutorial user values
	/// when that info exists, and an item count. A key is skipped when its source is missing, so a
	/// value from an earlier load can remain.
	/// </summary>
	private void InitializeTalkData()
	{
		m_ForceInputIcon = true;
		if (m_TalkMasterData == null)
		{
			LogHelper.LogError(">>>>> Load Event : 読み込みに失敗 / " + m_EventId);
		}
		else
		{
			LogHelper.Log(">>>>> Load Event : " + m_EventId);

			if (m_DefaultMacroDict == null) m_DefaultMacroDict = new Dictionary<string, string>();
			// キャラクター名
			m_DefaultMacroDict["NOAH"] = "ノア";
			m_DefaultMacroDict["RODRI"] = "ロドリ";
			m_DefaultMacroDict["SAKURA"] = "サクラ";
			m_DefaultMacroDict["GUY"] = "ガイ";
			m_DefaultMacroDict["LAPIS"] = "ラピス";

			// カラー
			m_DefaultMacroDict["RED"] = "[FF0000]";
			m_DefaultMacroDict["ORANGE"] = "[FF7F00]";
			m_DefaultMacroDict["STRONG"] = "[FFFF00]";

			// チュートリアルユーザー情報
			if (masterDataManager.Instance.UserTutorialUseInfo != null)
			{
				// レアコイン
				m_DefaultMacroDict["RARE_COIN"] = masterDataManager.Instance.UserTutorialUseInfo.rareCoin.ToString();

				// 闘技場コイン
				m_DefaultMacroDict["BATTLE_COIN"] = masterDataManager.Instance.UserTutorialUseInfo.battleCoin.ToString();

				// ギルドコイン
				m_DefaultMacroDict["GUILD_COIN"] = masterDataManager.Instance.UserTutorialUseInfo.guildCoin.ToString();

				// 総合戦力
				m_DefaultMacroDict["TOTAL_STATUS"] = masterDataManager.Instance.UserTutorialUseInfo.totalStatus.ToString();

				// レイド戦カウント
				m_DefaultMacroDict["RAID_RESULT_CNT"] = masterDataManager.Instance.UserTutorialUseInfo.raidResultCnt.ToString();
				m_DefaultMacroDict["RARE_RAID_RESULT_CNT"] = masterDataManager.Instance.UserTutorialUseInfo.rareRaidResultCnt.ToString();
				
				// 闘技場リーグランク
				BattleTowerRankData rankData = masterDataManager.Instance.GetBattleTowerRankData(masterDataManager.Instance.UserTutorialUseInfo.btRank);
				if (rankData != null)
				{
					m_DefaultMacroDict["LEAGUE_RANK"] = rankData.RankName;
				}

				// ギルドネーム
				if (masterDataManager.Instance.UserTeamInfo != null && masterDataManager.Instance.UserTeamInfo.teamData != null)
				{
					m_DefaultMacroDict["GUILD_NAME"] = masterDataManager.Instance.UserTeamInfo.teamData.teamName;
				}
			}

			// プラチナメダルの所持数
			uUserItemListData userItem = masterDataManager.Instance.GetUserItem(69);
			if (userItem != null)
			{
				m_DefaultMacroDict["PLATINUM_MEDAL"] = userItem.itemLife.ToString();
			}
		}
	}

	public void SetSkipButton(GameObject Button)
	{
		m_SkipButton = Button;
	}

	public void SetTalkPosition(TalkCommand.POSITION PositionType)
	{
		m_PositionType = PositionType;
	}

	public void SetRemainType( REMAIN_TYPE RemainType )
	{
		m_RemainType = RemainType;
	}
	
	/// <summary>
	/// トーク終了フラグの取得
	/// </summary>
	/// <returns>true:終了済 / false:進行中</returns>
	public bool GetIsEnd()
	{
		return m_IsEnd;
	}

	/// <summary>
	/// タイムラインの再生中を取得
	/// </summary>
	/// <returns>true:再生中 / false:非再生中</returns>
	public bool GetIsTimeline()
	{
		return m_IsTimeline;
	}

	/// <summary>
	/// 入力待ちアイコンの強制表示
	/// </summary>
	/// <param name="ForceInput">The force input.</param>
	public void SetForceInputIcon(bool ForceInput)
	{
		m_ForceInputIcon = ForceInput;
	}

	public bool IsLoading()
	{
		return m_IsLoadTalkMasterData;
	}

	// トーク開始
	public void StartTalk(string GroupId, System.Action<int> EndCallback, TalkCommand.POSITION PositionType = TalkCommand.POSITION.CENTER_BOTTOM, REMAIN_TYPE RemainType = REMAIN_TYPE.RESET, bool AdjustMaxDepth = true, bool DisableCollider = false, float delayTime = 0f, bool NextInputStop = false)
	{
		// トークデータの読み込み待ち

		if (m_IsLoadTalkMasterData == true)
		{
			LogHelper.Log(">>>>> 読み込み済みなので即会話開始します");
			_StartTalk(GroupId, EndCallback, PositionType, RemainType, AdjustMaxDepth, DisableCollider, NextInputStop);
		}
		else if (m_TalkGuardCollider == null)	// ロード中としてコリジョンガードを設置
		{
			LogHelper.Log(">>>>> 読み込み待ちガードコリジョンの設置");

			// Raises the guard above the parent's panels by giving it depths from the parent
			// UIBase's maxDepth + 100, and locks the parent's max depth.
			m_TalkGuardCollider = RsGUIManager.CreateUI<UITalkGuardCollider>("Talk/UITalkGuardCollider", m_BasePointTalkMain.gameObject, true);

			// 親のUIBaseを検索して深度の正規化
			UIBase parentUIBase = m_BasePointTalkMain.GetComponentInParent<UIBase>();
			if (parentUIBase != null)
			{
				parentUIBase.isLockedMaxDepth = true;
				UIBase.NormalizePanelDepth(m_TalkGuardCollider.gameObject, parentUIBase.sortingOrder, parentUIBase.maxDepth + 100);
			}

			if (m_TalkGuardCollider != null) m_TalkGuardCollider.gameObject.SetActive(true);

			m_TalkLoadCoroutine = LoadWait(GroupId, EndCallback, PositionType, RemainType, AdjustMaxDepth, DisableCollider, delayTime, NextInputStop);
			RsUtil.StartCoroutineSafe(this, m_TalkLoadCoroutine);
		}
	}

	// トーク開始の為の読み込みの待機処理
	private IEnumerator LoadWait(string GroupId, System.Action<int> EndCallback, TalkCommand.POSITION PositionType = TalkCommand.POSITION.CENTER_BOTTOM, REMAIN_TYPE RemainType = REMAIN_TYPE.RESET, bool AdjustMaxDepth = true, bool DisableCollider = false, float delayTime = 0f, bool NextInputStop = false)
	{
		// Polls once per frame until a load completes, then waits delayTime seconds more before
		// starting.
		while (m_IsLoadTalkMasterData == false)
		{
			yield return null;
		}

		yield return new WaitForSeconds(delayTime);

		_StartTalk(GroupId, EndCallback, PositionType, RemainType, AdjustMaxDepth, DisableCollider, NextInputStop);
	}

	/// <summary>
	/// Resets the per-talk state, builds or reuses the UI, places it, then shows message 1 of
	/// GroupId. When no master data exists, it closes the talk and calls the end callback instead.
	/// </summary>
	private void _StartTalk(string GroupId, System.Action<int> EndCallback, TalkCommand.POSITION PositionType = TalkCommand.POSITION.CENTER_BOTTOM, REMAIN_TYPE RemainType = REMAIN_TYPE.RESET, bool AdjustMaxDepth = true, bool DisableCollider = false, bool NextInputStop = false)
	{
		// ロード中のコリジョンガードを破棄
		if (m_TalkGuardCollider != null)
		{
			LogHelper.Log(">>>>> 読み込み待ちガードコリジョンの破棄");
			Destroy(m_TalkGuardCollider.gameObject);
		}

		// 初期化
		m_MessageGroupId = GroupId;
		m_MessageId = 1;
		m_CommandId = 0;
		m_MessageCursor = 0;
		m_PutTimer = 0.0f;
		m_WaitTimer = 0.0f;
		m_WaitTimerForce = 0.0f;
		m_WaitInput = false;
		m_EndCallback = EndCallback;
		m_PositionType = PositionType;
		m_RemainType = RemainType;
		m_CommandNextEvent = false;
		m_CommandNextMessage = false;
		m_IsTimeline = false;
		// Starts true so GotoNextStep can turn a page before any command group has run.
		m_AnalyzeLastCommand = true;
		m_NextPageInputStop = false;
		m_IsExit = false;

		LogHelper.Log(">>>>> トーク開始 : " + m_MessageGroupId);

		if (m_BeginCallback != null)
		{
			m_BeginCallback();
		}

		if (m_TalkMasterData != null)
		{
			m_IsEnd = false;

			// The UI is built once and reused by later talks until _CloseTalkForDestroy destroys
			// it.
			if (m_TalkMain == null)
			{
				m_TalkMain = GameObject.Instantiate(TalkMainPrefab);
				m_TalkMain.transform.SetParent( m_BasePointTalkMain.transform, false);
			}

			// トーク配置用オフセット調整 (この処理は必ず m_TalkMain == null ブロック内の処理後に入れ、各フェーズのオフセット在り無しの設定にて調整すること)
			m_TalkMain.SetParentOffset( m_ParentOffset.x, m_ParentOffset.y ); // トーク専用オフセットの調整


			// The same +100 depth rule as the guard collider, so the talk draws above its parent
			// UI.
			if (AdjustMaxDepth == true)
			{
    			// 親のUIBaseを検索して深度の正規化
    			UIBase parentUIBase = m_BasePointTalkMain.GetComponentInParent<UIBase>();
    			if (parentUIBase != null)
    			{
    				parentUIBase.isLockedMaxDepth = true;
    				UIBase.NormalizePanelDepth(m_TalkMain.gameObject, parentUIBase.sortingOrder, parentUIBase.maxDepth + 100);
    			}
			}
		
			if (m_CharaExSpine != null)
			{
				m_TalkMain.AddTalkCharaEx(m_CharaExSpine, m_CharaExSpineControlId);
			}
			
			UIPanel tmpPanel = m_TalkMain.GetComponent<UIPanel>();
			m_ScreenWidth = tmpPanel.root.manualWidth;
			m_ScreenHeight = tmpPanel.root.manualHeight;
			
			// UITalkMain reports taps to InputNextStepNonCallback and choices to
			// InputSelectMessage.
			m_TalkMain.StartTalkMain(InputNextStepNonCallback, InputSelectMessage);
			m_TalkMain.SetTalkWindowPosition(m_PositionType, 0.0f);

			// スキップボタンが設定されていたらトークに張り付かせる
			if ( null != m_SkipButton )
			{
				// The clone keeps the template button's world position and is reparented under the
				// talk UI; the template stays untouched for later talks.
				GameObject skip_button = GameObject.Instantiate( m_SkipButton ) as GameObject;

				Vector3 button_position = m_SkipButton.transform.position;
				skip_button.transform.parent = m_TalkMain.transform;
				skip_button.transform.position = button_position;
				skip_button.transform.localScale = Vector3.one;
				skip_button.SetActive( true );

				// 通常のスキップボタンにはデフォルトで親のトーク呼び出しが張り付いている
				// ゲーム画面から呼び出されたトーク対策にここでトークスキップに呼び出し先を切り替える
				UIButtonTween button_script = skip_button.GetComponent<UIButtonTween>();
				button_script.CallbackOnClick.Add( new EventDelegate( m_TalkMain, "OnClick_Skip" ) );

				// 急造ではあるがボタンのデプスをトークウィンドウ以下のものにして埋める
				int depth = m_TalkMain.TalkWindowDepth();
				UIWidget[] widget_array = skip_button.GetComponentsInChildren<UIWidget>( true );
				for ( int i = 0; i < widget_array.Length; ++i )
				{
					widget_array[i].depth += ( depth + 1 );
				}
			}


			// 全てのコリジョンを無効化
			if ( DisableCollider == true )
			{
				DisableAllColisiton();
			}


			// メッセージ進行の入力待ちアイコンを描画
			m_TalkMain.SetDrawInputWaitIcon( !m_NextPageInputStop );


			// トーク開始
			NextEventData();

			// 開始時に入力を不可にするか
			if ( NextInputStop )
			{
				// Applied after the first page is set up, so that page is shown but cannot be
				// turned by a tap.
				SetNextPageInputStop( true );
			}
		}
		else
		{
			//登録したトークデータが読み込めなかったので、吐く
			m_IsRun = false;
			CloseTalk(true);
			LogHelper.LogError(">>>>> おそらくトークデータの中身が壊れています");
		}
	}

	// 深度を足す
	public void AddDepth(int depth)
	{
		if (m_TalkMain != null)
		{
			m_TalkMain.Panel.depth += depth;
		}
	}
	
	// ギルド情報特別対応
	public void SetDepthFromGuildInformation()
	{
		// depthの最大値は5000を超えません。
		if (m_TalkMain != null)
		{
			// Lowers the depth by 95, e.g. 5100 becomes 5005.
			m_TalkMain.Panel.depth = m_TalkMain.Panel.depth - 100 + 5;
		}
	}
	
	/// <summary>
	/// Saved by adjustDepth and restored by resetDepth; resetDepth without a prior adjustDepth sets
	/// the depth to 0.
	/// </summary>
	int beforeDepth = 0;
	
	// デプスを強制的に変更する
	public void adjustDepth()
	{
		if (m_TalkMain != null)
		{
			// depthの最大値は5000を超えません。
			beforeDepth = m_TalkMain.Panel.depth;
			m_TalkMain.Panel.depth = 1;
		}
	}
	
	// デプスを元に戻す
	public void resetDepth()
	{
		if (m_TalkMain != null)
		{
			// depthの最大値は5000を超えません。
			m_TalkMain.Panel.depth = beforeDepth;
			beforeDepth = 0;
		}
	}

	/// <summary>
	/// Ends the current talk. It clears the begin callback and the command cache, stops pending
	/// load coroutines, and stops lip sync and the voice queue. It then keeps or destroys the UI
	/// according to m_RemainType. While a timeline plays, nothing happens unless ForceClose is set.
	/// </summary>
	public void CloseTalk(bool EndCall = false, bool ForceClose = false)
	{
		LogHelper.Log(">>>>> CloseTalk");

		if (m_IsTimeline == true && ForceClose == false)
		{
			LogHelper.Log(">>>>> タイムラインの再生中だったので無視させます");
			return;
		}

		m_BeginCallback = null;
		m_IsEnd = true;
		m_LastCommandValue = string.Empty;
		m_CommandList = null;

		if (m_EventLoadCoroutine != null)
		{
			// Stopping the event load leaves m_IsLoadTalkMasterData false until a later load
			// completes.
			StopCoroutine(m_EventLoadCoroutine);
			m_EventLoadCoroutine = null;
		}

		if (m_TalkLoadCoroutine != null)
		{
			StopCoroutine(m_TalkLoadCoroutine);
			m_TalkLoadCoroutine = null;
		}

		if (m_TalkMain != null)
		{
			m_TalkMain.ExitTimeline();
			m_TalkMain.SetAllCharaExLipSync(false);
			SoundManager.SeQueueStop(VOICE_QUEUE_ID);		// タイトルコール停止

			// In erase mode, UITalkMain is given CallEndCalback, and the direct call at the end of
			// this method is skipped so the callback does not fire twice.
			m_TalkMain.TalkEndErase(m_TalkEndErase, CallEndCalback);

			switch (m_RemainType)
			{
                case REMAIN_TYPE.RESET:
                    _CloseTalkForDestroy();
                    break;

				case REMAIN_TYPE.NO_COLLIDER:
				case REMAIN_TYPE.NO_COLLIDER_EX:
					// 全てのコリジョンを無効化
					DisableAllColisiton();

					// ↓トーク終了後にイベントの親を離さない＆破棄させない
					break;

				case REMAIN_TYPE.WAITTING:
				case REMAIN_TYPE.WAITTING_EX:
				case REMAIN_TYPE.INPUT_WAITTING:
					// オブジェクトを残す処理に切り替えたので↓全て飛ばす
					break;

				default:
					_CloseTalkForDestroy();
					break;
			}
		}
		
		// The end callback fires only when EndCall is set and erase mode is off.
		if ( EndCall && !m_TalkEndErase )
		{
			LogHelper.Log(">>>>> CloseEvent And Callback, SelectIndex = " + m_SelectIndex);
			
			CallEndCalback();
		}
	}

	/// <summary>
	/// Forces RESET so the UI is destroyed whatever remain type the talk started with.
	/// </summary>
	public void ResetCloseTalk(bool EndCall = false, bool ForceClose = false )
	{
		m_RemainType = TalkManager.REMAIN_TYPE.RESET;
		CloseTalk(EndCall, ForceClose);
	}

	private void CallEndCalback()
	{
		if (m_EndCallback != null)
		{
			m_EndCallback(m_SelectIndex);
		}
	}


	/// <summary>
	/// Destroys the UI without the timeline check, the coroutine stops or the end callback.
	/// </summary>
	public void CloseTalkForce()
	{
		if ( m_TalkMain != null )
		{
			_CloseTalkForDestroy();
		}
	}


	/// <summary>
	/// DestroyImmediate removes the UI within this frame, so a StartTalk right after builds a fresh
	/// one. The skip button reference is dropped, so later talks get no skip button until
	/// SetSkipButton is called again.
	/// </summary>
	private void _CloseTalkForDestroy()
	{
		m_SkipButton = null;
		RsSingleton<TalkSaveDataManager>.Instance.Close();
		m_TalkMain.Reset();
		DestroyImmediate(m_TalkMain.gameObject);
		m_TalkMain = null;
	}

	/// <summary>
	/// A pending character part with DontDestroy set is released but not destroyed.
	/// </summary>
	public void DestroyTalk()
	{
		CloseTalk();

		if (m_CharaExSpine != null && m_CharaExSpine.DontDestroy == false)
		{
			Destroy(m_CharaExSpine.gameObject);
		}
		m_CharaExSpine = null;
		m_CharaExSpineControlId = string.Empty;
	}

	// 全てのコリジョンを無効化
	public void DisableAllColisiton()
	{
		if ( m_TalkMain != null )
		{
			LogHelper.Log( ">>>>> 全てのコリジョンの無効化" );

			// ガードコリジョンを無効化
			m_TalkMain.SetActiveMainGuardCollider( false );


			// BoxColliderをオフにする
			BoxCollider[] box_collider_array = m_TalkMain.GetComponentsInChildren<BoxCollider>(true);
			for ( int i = 0; i < box_collider_array.Length; ++i )
			{
				box_collider_array[i].enabled = false;
			}


			// タップ座標拾得のコリジョンを無効化
			// パートの生成より後にしか呼ばれないため不必要かもしれないが念のため
			m_TalkMain.SetActivePickUpCollider();
		}
	}

	// 次のイベントへ
	public void NextEventData(bool MessageIdIncrementt = false)
	{
		if ( m_IsExit )
		{
			return;
		}

		if (MessageIdIncrementt)
		{
			m_MessageId++;
		}

		TalkMessageData	data = GetTalkMessageData( m_MessageGroupId, m_MessageId );

		if (data != null)
		{
			LogHelper.Log(">>>>> NextEventData MessageId : " + m_MessageId);

			m_WaitInput = false;
			m_WaitTimer = 0.0f;
			m_WaitTimerForce = 0.0f;

			// A message text of exactly "0" stands for an empty message.
			if ( data.message == "0" )
			{
				m_NextMessage = string.Empty;
			}
			else
			{
				m_NextMessage = data.message;

			    // 文頭文末の整形
			    m_NextMessage = ReplaceNewLine(m_NextMessage);
			}

			NextPageMessage();

			// キャラクター名のセット
			string macroMessage = GetMacroString( data.title );
			
			string replaceMessage = ReplaceMacroString( data.title );

			m_TalkMain.SetTitleName( replaceMessage, data.charaId, m_TalkWindowType );

			// キャラ名にマクロが付いていたらリップシンク用として保存しておく
			if ( replaceMessage != data.title )
			{
				m_TalkLipSyncControlId = macroMessage;
			}
			else
			{
				m_TalkLipSyncControlId = string.Empty;
			}

			m_MessageSpeed = data.MessageSpeed;
			m_IsRun = true;
		}
		else
		{
			LogHelper.Log(">>>>> トークデータ 終端に到達 (以降のデータがない状態) MessageGroupId = " + m_MessageGroupId + ", MessageId = " + m_MessageId);
			m_IsRun = false;
			m_IsExit = true;

			// In SP window mode with RESET, TalkMainFadeIn closes the talk when its last tween
			// completes; otherwise the close happens now.
			if ( m_TalkWindowType == TalkCommand.WINDOW_TYPE.SP && m_RemainType == REMAIN_TYPE.RESET )
			{
				RsUtil.StartCoroutineSafe( this, TalkMainFadeIn() );
			}
			else
			{
				CloseTalk( true );
			}
		}
	}
	
	/// <summary>
	/// Runs three alpha tweens from 1 to 0 in sequence. Touch widgets fade over 0.3 s when any
	/// exist, other widgets over 0.5 s, then the panel over 0.5 s. The panel tween's completion
	/// calls TalkMainFadeComplete. iTween finds the update and complete handlers by name on this
	/// GameObject, so those method names must stay as written.
	/// </summary>
	IEnumerator TalkMainFadeIn()
	{
		float	fade_time = 0.0f;
		
		if( m_TalkMain.TalkTouchList.Count > 0 )
		{	// touch
			fade_time = SP_SETTING_FADE_TIME;
			iTween.ValueTo(
				gameObject,
				iTween.Hash(
				"from", 1.0f,
				"to", 0.0f,
				"time", fade_time,
				"onupdate", "TalkMainFadeUpdateWidgetTouch"
				)
			);

			yield return new WaitForSeconds(fade_time);
		}

		// ノンタッチ
		fade_time = 0.5f;
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
			"from", 1.0f,
			"to", 0.0f,
			"time", fade_time,
			"onupdate", "TalkMainFadeUpdateWidget"
			)
		);

		yield return new WaitForSeconds(fade_time);

		fade_time = 0.5f;
		
		// チャットのみにパネルアルファをかける
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
			"from", 1.0f,
			"to", 0.0f,
			"time", fade_time,
			"onupdate", "TalkMainFadeUpdatePanel",
			"oncomplete","TalkMainFadeComplete",
			"oncompletetarget",gameObject
			)
		);
	}

	private void TalkMainFadeUpdateWidgetTouch(float Alpha)
	{
		if (m_TalkMain != null)
		{
			foreach(UIPartsTalkTouch touch in m_TalkMain.TalkTouchList)
			{
				touch.SetWidgetAlpha( Alpha );
			}
		}
	}

	private void TalkMainFadeUpdateWidget(float Alpha)
	{
		if (m_TalkMain != null)
		{
			m_TalkMain.SetWidgetAlphaForExclusionBackMask( Alpha );
		}
	}
	
	private void TalkMainFadeUpdatePanel(float Alpha)
	{
		if (m_TalkMain != null)
		{
			// The panel alpha is held at 0.01 or more while the tween runs.
			m_TalkMain.Panel.alpha = Mathf.Max( 0.01f, Alpha );
		}
	}

	private void TalkMainFadeComplete()
	{
		CloseTalk(true);
	}

	/// <summary>
	/// Checks the message at m_MessageId + PlusMessageId, but at least position 1. With
	/// CheckEnableCommand, any existing message counts. Otherwise the message must hold printable
	/// text or a macro according to CheckNextMessage.
	/// </summary>
	private bool CheckNextEventData(bool CheckEnableCommand, int PlusMessageId = 1)
	{
		int MessageId = Mathf.Max(1, m_MessageId + PlusMessageId );

		TalkMessageData	data = GetTalkMessageData( m_MessageGroupId, MessageId );
		
		bool IsAlive = false;
		if (data != null)
		{
			if (CheckEnableCommand == true)
			{
				IsAlive = true;
			}
			else if (CheckNextMessage(data.message) == true)
			{
				IsAlive = true;
			}
		}

		return IsAlive;
	}
	
	// 待ち時間コマンドが続いたあとに次のメッセージがあるか？
	private bool CheckNextMessage(string AnalyzeText, int CompareStringNum = 0)
	{
		string	analyze_text = AnalyzeText;

		int String_num = 0;
		while( !string.IsNullOrEmpty( analyze_text ) )
        {
            if( string.Compare( analyze_text, 0, "[#", 0, "[#".Length ) == 0 )
            {	// マクロは見ない

            	return true;
            }
            else if ( string.Compare( analyze_text, 0, "[", 0, "[".Length ) == 0 )
            {	// コマンド
				// Drops characters up to and including the closing bracket; an unclosed command
				// consumes the rest of the text.
				for( ; !string.IsNullOrEmpty( analyze_text ); analyze_text = analyze_text.Substring( 1 ) )
				{
					if( string.Compare( analyze_text, 0, "]", 0, "]".Length ) == 0 )
					{
						analyze_text = analyze_text.Remove( 0, "]".Length );
						break;
					}
				}
            }
            else
            {
            	return true;
            }
			
			if (CompareStringNum > 0)
			{
				String_num++;
				if (String_num >= CompareStringNum)
				{
					break;
				}
			}
        }

		return false;
	}

	/// <summary>
	/// Matches the parameterless callback UITalkMain expects.
	/// </summary>
	private void InputNextStepNonCallback()
	{
		InputNextStep();
	}

	// 次の工程へ
	private void InputNextStep(System.Action Callback = null)
	{
		bool call_back = true;

		if (m_Interrupt == true)
		{

			call_back = false;
		}
		else if (m_WaitTimerForce > 0.0f)
		{	// 次に行けるのを遅延
			LogHelper.Log(">>>>>>>>> 入力不可タイマー : " + m_WaitTimerForce);
			call_back = false;
		}
		else if (m_WaitInput == true)
		{	// 入力待ちを解除
			LogHelper.Log(">>>>>>>>> 入力待ち解除");
			m_WaitInput = false;
			SoundManager.SePlay(SoundManager.SE_ID._ACCEPT);
		}
		else
		{
			if (m_IsRun == true)
			{	// 即座に文字をすべて表示
				SkipMessage();
			}
			else
			{
				if (m_NextPageInputStop == false)
				{		// 次のページ送りが止まっていなければ次のページへ
					GotoNextPage();
				}
			}
		}

		if (call_back == true && Callback != null)
		{
			Callback();
		}
	}

	// 次の工程へ (コール)
	public void GotoNextStep()
	{
		m_WaitInput = false;

		if (CheckNextMessage(m_CurrentMessage))
		{
			LogHelper.Log(">>>>> GotoNextStep : なにもしない");
			// 続きの処理がSKIPした時点で入っているのでここでは入れてはいけない
		}
		else if ( m_CommandId == 0 || (m_CommandId > 0 && m_AnalyzeLastCommand == true) )
		{
			LogHelper.Log(">>>>> GotoNextStep : 次のページ");
			GotoNextPage();
		}
	}

	/// <summary>
	/// Plays the page-turn sound, then shows the next ¥p page of the same message, or moves to the
	/// next message id when none is left.
	/// </summary>
	public void GotoNextPage()
	{
		LogHelper.Log("dev_log >>>>> GotoNextStep : 次のページ");
		SoundManager.SeStagingPlay("ui_send_win");

		if (string.IsNullOrEmpty(m_NextMessage) == false)
		{
			NextPageMessage();
			m_IsRun = true;
		}
		else
		{
			NextEventData(true);
		}
	}

	/// <summary>
	/// Handles a choice. The chosen message is read by position and recorded in the save data, and
	/// its text is run through Analyze without waits, so any GRP_JUMP in it sets the jump target.
	/// Analyze's returned text is discarded. The talk then jumps, or moves to the next message.
	/// </summary>
	private void InputSelectMessage(int Index, string GroupId, int MessageId)
	{
		if ( m_NextPageInputStop == true )
		{
			return;
		}

		TalkMessageData	data = GetTalkMessageData(GroupId, MessageId);
		if (data != null)
		{
			RsSingleton<TalkSaveDataManager>.Instance.OpenMessage(data);

			Analyze(data.message, true);

			m_SelectIndex = Index;
			if (string.IsNullOrEmpty(m_JumpGroupId) == false && m_JumpMessageId != 0)
			{
				JumpMessageGroup();
			}
			else
			{
				NextEventData(true);
			}
		}
	}
	
	// 次のページにデータを送る
	private void NextPageMessage()
	{
		int	index = m_NextMessage.IndexOf("¥p");

		if (index >= 0)
		{
			m_CurrentMessage = m_NextMessage.Substring(0, index);
			m_NextMessage = m_NextMessage.Remove(0, index + "¥p".Length);
		}
		else
		{
			m_CurrentMessage = m_NextMessage;
			m_NextMessage = string.Empty;
		}
		
		m_TalkMain.PutNewPage();
		m_MessageCursor = 0;
		m_CommandId = 0;
	}

	/// <summary>
	/// Prints only while a UI exists, a page is running and MSG_DRAW has not paused it.
	/// </summary>
	public void Update()
	{
		if (m_TalkMain != null)
		{
			if (m_IsRun == true && m_IsPause == false)
			{
				// メッセージスピードが0以下ならスキップ
				if (m_MessageSpeed <= 0.0f)
				{
					SkipMessage();
				}
				else
				{
					UpdateMessage();
				}
			}
		}
	}

	/// <summary>
	/// One step of the printer. It waits out timers, holds during an input wait, or turns the page
	/// for NEXT_MESSAGE. Otherwise it runs leading markup, then acts on what that set, prints one
	/// character, or handles page end. With NoWait, timers are ignored and a character prints every
	/// call.
	/// </summary>
	private void UpdateMessage(bool NoWait = false)
	{
		if (m_Interrupt == true)
		{
			return;
		}
		else if ((m_WaitTimer > 0.0f || m_WaitTimerForce > 0.0f) && NoWait == false)
		{	// WAIT
			// Both timers count down together, so the step waits for the longer of the two.
			m_WaitTimer = Mathf.Max(0.0f, m_WaitTimer - Time.deltaTime);
			m_WaitTimerForce = Mathf.Max(0.0f, m_WaitTimerForce - Time.deltaTime);
		}
		else if (m_WaitInput == true)
		{	// WAIT-INPUT
		}
		else if (m_CommandNextMessage == true)
		{
			m_CommandNextMessage = false;

			GotoNextPage();
		}
		else
		{
			// Returns the text after the markup that ran. When a command stopped, it returns the
			// text from that command's bracket, so the group is entered again later and resumes at
			// m_CommandId.
			m_CurrentMessage = Analyze(m_CurrentMessage, NoWait);

			if (m_CommandNextMessage == true)
			{
			}
			else if (m_CommandNextEvent == true)
			{
				m_CommandNextEvent = false;
				NextEventData(true);
			}
			else if (m_WaitTimer > 0.0f || m_WaitTimerForce > 0.0f || m_WaitInput == true || m_Interrupt == true )
			{
				if (m_WaitInput == true)
				{
					m_TalkMain.SetIsRun(false);
					LogHelper.Log(">>>>> 入力待ちが設定されました");
				}
				m_TalkMain.SetAllCharaExLipSync(false);
			}
			else if (string.IsNullOrEmpty(m_JumpGroupId) == false && m_JumpMessageId != 0)
			{
				JumpMessageGroup();
			}
			else if (string.IsNullOrEmpty(m_CurrentMessage) == false)
			{
				m_PutTimer += Time.deltaTime;

				// At most one character per call. At speed 0.05 and about 60 frames per second,
				// m_PutTimer reaches 0.05 on the third frame, so one character prints every third
				// frame.
				if (m_PutTimer >= m_MessageSpeed || m_MessageCursor <= 0 || NoWait == true)
				{
					m_MessageCursor++;
					m_TalkMain.PutStr(m_CurrentMessage.Substring(0, 1), NoWait);
					m_CurrentMessage = m_CurrentMessage.Substring(1);
					m_PutTimer = 0.0f;

					if (m_TalkLipSyncControlId != string.Empty)
					{
						// When the UI cannot drive lip sync for this id, the id is cleared so it
						// is not retried for each character.
						if (m_TalkMain.SetCharaExLipSync(m_TalkLipSyncControlId, true) == false)
						{
							m_TalkLipSyncControlId = string.Empty;
						}
					}
				}

				m_TalkMain.SetIsRun(m_IsRun);
			}
			else
			{
				m_IsRun = false;
				LogHelper.Log(">>>>> トークデータ 文字列 終端に到達 m_RemainType = " + m_RemainType + " nextEvent ? " +  CheckNextEventData(false));

				m_TalkMain.SetAllCharaExLipSync(false);

				// 選択以外では、次のアイコンを表示させない奇妙なコードがあるので
				if ( m_NextCommand != TalkCommand.TYPE.SELECT )
				{
					m_TalkMain.NoticeFinTalkWindow();
				}
				m_NextCommand = TalkCommand.TYPE.NONE;

				if (CheckNextEventData(false))
				{	// → の矢印は表示させない
					m_TalkMain.SetIsRun(m_IsRun, false);
				}
				else
				{	// → の矢印を表示させる
					m_TalkMain.SetIsRun(m_IsRun, !m_ForceInputIcon);
				}

				switch (m_RemainType)
				{
					case REMAIN_TYPE.RESET:
						break;

					case REMAIN_TYPE.NO_COLLIDER:
						break;
					
					case REMAIN_TYPE.WAITTING:
						break;

					case REMAIN_TYPE.INPUT_WAITTING:
						break;

					case REMAIN_TYPE.NO_COLLIDER_EX:
					case REMAIN_TYPE.WAITTING_EX:
						if (CheckNextEventData(true))
						{	// 次のメッセージがあるので何もしない
						}
						else
						{	// 次のアクションすぐに入る
							NextEventData(true);
						}
						break;
				}
			}
		} 
	}

	/// <summary>
	/// Prints the rest of the page at once, running commands as it goes, and stops early at an input
	/// wait or an interrupt, as Analyze does when it skips.
	/// </summary>
	public void SkipMessage()
	{
		// Zeroing the timers means a skipped WAIT or WAIT_FORCE does not hold up the next page.
		m_WaitTimer = 0.0f;
		m_WaitTimerForce = 0.0f;

		while (string.IsNullOrEmpty(m_CurrentMessage) == false)
		{
			UpdateMessage(true);

			if (m_WaitInput == true || m_Interrupt == true)
			{
				break;
			}
		}
	}

	// グループのジャンプ
	private void JumpMessageGroup()
	{
		m_MessageGroupId = m_JumpGroupId;
		m_MessageId = m_JumpMessageId;
		LogHelper.Log(">>>>> GROUP_JUMP = GroupId : " + m_MessageGroupId + " / MessageId : " + m_MessageId);

		NextEventData();

		if (m_IsRun == true && CheckNextMessage(m_CurrentMessage, 1) == true)
		{
			m_TalkMain.SetActiveTalkWindow(true);
		}

		m_JumpGroupId = null;
		m_JumpMessageId = 0;
	}

	// 文字色のセット
	private void SetMessageColor(string ColorText)
	{
		if (m_TalkMain != null)
		{
			m_TalkMain.SetMessageColor(ColorText);
		}
	}

	// 制御文字を含む文字列の処理
	private string Analyze(string AnalyzeText, bool NoWait)
	{
		string	analyze_text = AnalyzeText;

		while (string.IsNullOrEmpty(analyze_text) == false)
		{
			System.Text.StringBuilder before_text;
			bool	return_flag;
			string	command_value = string.Empty;
			
			// マクロチェック
			if (string.Compare(analyze_text, 0, "[#", 0, "[#".Length) == 0)
			{
				before_text = new System.Text.StringBuilder(analyze_text);	// 表示用に保存
				return_flag = GetCommandString("[#", "]", ref analyze_text, ref command_value);

				if (string.IsNullOrEmpty( command_value ) == false && return_flag == true)
				{	// マクロ文字列
					analyze_text = MacroAction(command_value) + analyze_text;
				}
				else
				{	// コマンドエラー
					LogHelper.Log(">>>>> マクロの解析に失敗しました : " + before_text);
				}
			}
			// コマンドチェック
			else if (string.Compare(analyze_text, 0, "[", 0, "[".Length) == 0)
			{
				before_text = new System.Text.StringBuilder(analyze_text);	// 表示用に保存
				return_flag = GetCommandString("[", "]", ref analyze_text, ref command_value);
				
				if (string.IsNullOrEmpty( command_value ) == false && return_flag == true)
				{	// コマンド文字列

					// The rows are fetched again only for a different group name, or after the
					// cache was cleared, so rows inserted at run time survive between calls.
					if (m_LastCommandValue != command_value || m_CommandList == null)
					{
						m_LastCommandValue = command_value;
						m_CommandList = GetTalkCommandData( command_value );
					}

					if (m_CommandList.Count > 0)
					{
						LogHelper.Log(">>>>> コマンドの開始 GroupId : " + command_value + " / CommandId : " + m_CommandId);

						// for文回すだけだと番地は持てるがoffsetを覚えていられない
						for (int command_id = 0; command_id < m_CommandList.Count; command_id++)
						{
							if (command_id != m_CommandId)
							{
								continue;
							}

							TalkCommandData command_data = m_CommandList[command_id];

							m_CommandId = command_id + 1;

							if (CommandAction(command_data) == true)
							{
								// While skipping, timed stops are ignored and running continues;
								// input waits and interrupts still stop it.
								if (NoWait == true && m_WaitInput == false && m_Interrupt == false)
								{
									LogHelper.Log(">>>>> 中断コマンドが発行されましたが、スキップを優先します : " + analyze_text);
									m_WaitTimer = 0.0f;
									m_WaitTimerForce = 0.0f;
									continue;
								}
							
								// コマンド途中で中断した時に最後まで解析したか
								LogHelper.Log(">>>>> コマンドの中断 : " + before_text + ", WaitTimer = " + m_WaitTimer + ", WaitTimerForce = " + m_WaitTimerForce);

								// When the stopping row was the last one, the cache is cleared so
								// the same bracket fetches its rows again and starts from row 0
								// when it is next parsed.
								if ( command_id + 1 >= m_CommandList.Count )
								{	// 現在のループで最後のコマンドまで辿っていたら (重複回避用)
									m_AnalyzeLastCommand = true;
									m_LastCommandValue = string.Empty;
									m_CommandList = null;
								}
								else
								{
									m_AnalyzeLastCommand = false;
								}
							
								return before_text.ToString();
							}
						}

						// 何らかの理由でキャンセルされていたら
						m_CommandId = 0;
						m_AnalyzeLastCommand = false;
					}
					else
					{	// カラー制御 // DBに専用の制御コードを作らないでやっているので、フォーマットのどこかに作った方がいい
						LogHelper.Log(">>>>> カラーの設定 : " + command_value);
						SetMessageColor(command_value);
					}
				}
				else
				{
					LogHelper.Log(">>>>> コマンドの解析に失敗しました : " + before_text);
				}
			}
			else
			{
				break;
			}
		}
		
		return analyze_text;
	}

	// コマンド文字列を取得する
	public bool GetCommandString(string StartKeyword, string EndKeyword, ref string AnalyzeText, ref string CommandValue)
	{
		bool result = false;

		AnalyzeText = AnalyzeText.Remove(0, StartKeyword.Length);

		while (string.IsNullOrEmpty(AnalyzeText) == false)
		{
			if (string.Compare(AnalyzeText, 0, EndKeyword, 0, EndKeyword.Length) == 0)
			{
				AnalyzeText = AnalyzeText.Remove(0, EndKeyword.Length);
				result = true;
				break;
			}

			CommandValue = CommandValue + AnalyzeText.Substring(0, 1);
			AnalyzeText = AnalyzeText.Substring(1);
		}

		if ( result == false )
		{
			LogHelper.Log(">>>>> コマンドを閉じ損ねている可能性があります");
		}

		return result;
	}

	// コマンド処理
	private bool CommandAction(TalkCommandData CommandData)
	{
		// 戻り値の説明
		// true : 入力待ち等の停止命令
		// false : 次々読みこめ命令

		bool break_command = false;

		if ( CommandData == null )
		{
			LogHelper.Log(">>>>> コマンドデータが見つかりません");
		}

		LogHelper.Log(">>>>> CommandAction : " + CommandData.commandType);

		m_NextCommand = CommandData.commandType;

		switch (CommandData.commandType)
		{
			case TalkCommand.TYPE.WAIT:
				m_WaitTimer = float.Parse(CommandData.arg1);
				break_command = true;
				break;

			case TalkCommand.TYPE.WAIT_FORCE:
				m_WaitTimerForce = float.Parse(CommandData.arg1);
				break_command = true;
				break;

			// Stops for input and also locks input for 0.5 s. When the window is hidden, taps on
			// the main guard collider are routed to InputNextStep, and that route is removed only
			// once a tap is accepted.
			case TalkCommand.TYPE.WAIT_INPUT:
				break_command = true;
				m_WaitTimerForce = 0.5f;
				m_WaitInput = true;

				if ( !m_TalkMain.GetActiveTalkWindow() )
				{
					// ウィンドウが隠れていたらウィンドウタップ判定を無視しない
					m_TalkMain.SetMainGuardColliderCallback( () =>
					{
						InputNextStep( () =>
						{
							m_TalkMain.SetMainGuardColliderCallback( null );
						} );
					} );
				}
				break;

			case TalkCommand.TYPE.MSG_SPEED:
				m_MessageSpeed = float.Parse(CommandData.arg1);
				break;

			case TalkCommand.TYPE.MSG_DRAW:
				m_IsPause = (Convert.ToInt32(CommandData.arg1) == 1) ? true : false;
				m_TalkMain.SetActiveTalkWindow(m_IsPause);
				break;

			case TalkCommand.TYPE.MSG_INPUT:
				m_TalkMain.SetActiveCollider(Convert.ToInt32(CommandData.arg1) == 1 ? true : false);
				break;

			// arg2 is parsed outside the try block. If arg1 parses but arg3 does not, the parsed
			// position is kept and the window type falls back to DEFAULT.
			case TalkCommand.TYPE.MSG_SETTING:
				TalkCommand.POSITION position_type = TalkCommand.POSITION.CENTER_BOTTOM;
				float offset_y = float.Parse(CommandData.arg2);
				TalkCommand.WINDOW_TYPE window_type = TalkCommand.WINDOW_TYPE.DEFAULT;
				try
				{
					position_type = (TalkCommand.POSITION)Enum.Parse(typeof(TalkCommand.POSITION), CommandData.arg1);
					window_type = (TalkCommand.WINDOW_TYPE)Enum.Parse(typeof(TalkCommand.WINDOW_TYPE), CommandData.arg3);
				}
				catch (Exception)
				{
					LogHelper.Log(">>>>> 配置タイプが見つかりません : " + CommandData.arg1);
				}
				SetTalkWindowType(window_type);
				m_TalkMain.SetTalkWindowPosition(position_type, offset_y);

				break;

			case TalkCommand.TYPE.MSG_SHAKE:
				float shake_time = float.Parse(CommandData.arg1);
				float shake_range_x = float.Parse(CommandData.arg2);
				float shake_range_y = float.Parse(CommandData.arg3);
				m_TalkMain.ShakeTalkWindow(shake_range_x, shake_range_y, shake_time);
				break;

			// The message id defaults to 1, and values of 0 or less are raised to 1; e.g. "0" or
			// an empty arg2 both jump to message 1.
			case TalkCommand.TYPE.GRP_JUMP:
				m_JumpGroupId = CommandData.arg1;
				if (string.IsNullOrEmpty(CommandData.arg2) == false)
				{
					m_JumpMessageId = Convert.ToInt32(CommandData.arg2);
					if (m_JumpMessageId <= 0)
					{
						m_JumpMessageId = 1;
					}
				}
				else
				{
					m_JumpMessageId = 1;
				}
				break;
								
			// Type 0 plays a staging sound and type 1 an avatar-kind sound; other types play
			// nothing, though all four arguments are still parsed.
			case TalkCommand.TYPE.SE_PLAY:
			{
				string filename 	= CommandData.arg1;
				int		type		= Convert.ToInt32(CommandData.arg2);
				float 	delay 		= float.Parse(CommandData.arg3);
				int		kind		= Convert.ToInt32(CommandData.arg4);

				switch(type)
				{
				case 0:
					SoundManager.SeStagingPlay(filename);
					break;
				case 1:
					SoundManager.SeAvatarKindPlay(kind, filename, delay);
					break;
				}
				break;
			}

			// Type 0 stops the voice queue before queueing the new voice, so voices never overlap;
			// type 1 does nothing.
			case TalkCommand.TYPE.VOICE_PLAY:
			{
				string filename 	= CommandData.arg1;
				int		type 		= Convert.ToInt32(CommandData.arg2);
				float 	delay 		= float.Parse(CommandData.arg3);
				int		kind		= Convert.ToInt32(CommandData.arg4);

				switch(type)
				{
				case 0:

					SoundManager.SeQueueStop(VOICE_QUEUE_ID);
					SoundManager.SeStagingQueuePlay(VOICE_QUEUE_ID, filename, delay);
					break;
				case 1:
					break;
				}
				break;
			}

			case TalkCommand.TYPE.BGM_PLAY:
				string music_id_text = CommandData.arg1;
				SoundManager.BGM_ID music_id = SoundManager.BGM_ID._NONE;
				
				// "0" or an empty id stops the music with a 1.5 s fade; an unknown name is logged
				// and crossfades to _NONE.
				if (music_id_text == "0" || music_id_text == string.Empty)
				{
					SoundManager.BgmStop(1.5f);
				}
				else
				{
					try
					{
						music_id = (SoundManager.BGM_ID)Enum.Parse(typeof(SoundManager.BGM_ID), music_id_text);
					}
					catch (Exception)
					{
						LogHelper.Log(">>>>> BGMが見つかりません : " + music_id_text);
					}

					SoundManager.BgmCrossFade(music_id, 1.0f, true);
				}
				break;

			case TalkCommand.TYPE.NEXT_EVENT:
				LogHelper.Log(">>>>> NEXT_EVENT");
				m_CommandNextEvent = true;
				break;

			// The page turns only after arg1 seconds, because UpdateMessage checks the timers
			// before this flag.
			case TalkCommand.TYPE.NEXT_MESSAGE:
				LogHelper.Log(">>>>> NEXT_MESSAGE");
				m_CommandNextMessage = true;
				m_WaitTimerForce = float.Parse(CommandData.arg1);
				break;

			// Inserts rows after this one, which the running Analyze loop executes next.
			case TalkCommand.TYPE.SP_SETTING:
				TalkSpSetting();
				break;

			// ここから下は綺麗に書けないのでUITalkMainにやらせる
			default:
				// The UI's return code picks the stop: 1 waits for input, 2 locks input for 0.5 s,
				// 3 interrupts until SetInterrupt(false); any other value continues.
				int ret_val = m_TalkMain.CommandAction(CommandData);
				if (ret_val == 1)
				{
					break_command = true;
					m_WaitInput = true;
					LogHelper.Log(">>>>> 入力待ちへ");
				}
				else if (ret_val == 2)
				{
					break_command = true;
					m_WaitTimerForce = 0.5f;
					LogHelper.Log(">>>>> 待ち時間 = " + m_WaitTimerForce);
				}
				else if (ret_val == 3)
				{
					break_command = true;
					m_Interrupt = true;
					LogHelper.Log(">>>>> 停止解除待ち");
				}
				break;
		}

		// コマンド途中で中断したかどうか
		return break_command;
	}

	// マクロ置き換え
	public string ReplaceMacroString(string AnalyzeText)
	{
		string ret_str = AnalyzeText;
		foreach (KeyValuePair<string, string> pair in m_DefaultMacroDict)
		{
			ret_str = ret_str.Replace("[#" + pair.Key + "]", pair.Value);
		}

		if (m_MacroDict != null)
		{
			foreach (KeyValuePair<string, string> pair in m_MacroDict)
			{
				ret_str = ret_str.Replace("[#" + pair.Key + "]", pair.Value);
			}
		}

		return ret_str;
	}

	// マクロ文字列を取得
	private string GetMacroString(string AnalyzeText)
	{
		string analyze_text = AnalyzeText;
		string command_value = string.Empty;
		string macro_string = string.Empty;

		// Gives the key only when the text starts with a closed "[#...]" whose content equals a
		// default key or the leading part of one; otherwise it gives an empty string.
		if (string.Compare(analyze_text, 0, "[#", 0, "[#".Length) == 0)
		{
			bool return_flag = GetCommandString("[#", "]", ref analyze_text, ref command_value);

			if (return_flag == true)
			{
				foreach (KeyValuePair<string, string> pair in m_DefaultMacroDict)
				{
					if (string.Compare(command_value, 0, pair.Key, 0, command_value.Length) == 0)
					{
						macro_string = command_value;
						break;
					}
				}
			}
		}

		return macro_string;
	}

	// マクロ時の処理
	private string MacroAction(string MacroMessage)
	{
		string result_string = string.Empty;

		// マスターデータ等の内容なので抜け出す際にコメントを入れる
		if (MacroMessage == "USER_NAME")
		{
			if (masterDataManager.Instance.UserStatus != null)
			{
				uUserStatusData player_info = masterDataManager.Instance.UserStatus.playerInfo;
				if (player_info != null)
				{
					result_string = player_info.nickname;
				}
			}
		}
		else if (MacroMessage == "USER_JOB")
		{
			if (masterDataManager.Instance.UserJob != null)
			{
				int job_id = masterDataManager.Instance.UserJob.jobId;
				JobData job_data = masterDataManager.Instance.GetJobData(job_id);
				if (job_data != null)
				{
					result_string = job_data.JobName;
				}
			}
		}
		else
		{
			if ((!Equals(m_DefaultMacroDict, null)) && (result_string == string.Empty))
			{
				foreach (KeyValuePair<string, string> pair in m_DefaultMacroDict)
				{
					if (MacroMessage == pair.Key)
					{
						result_string = pair.Value;
						break;
					}
				}
			}

			if ((!Equals(m_MacroDict, null)) && (result_string == string.Empty))
			{
				foreach (KeyValuePair<string, string> pair in m_MacroDict)
				{
					if (MacroMessage == pair.Key)
					{
						result_string = pair.Value;
						break;
					}
				}
			}

			if (result_string == string.Empty)
			{
				LogHelper.Log(">>>>> マクロが登録されていませんでした : [#" + MacroMessage + "]");
			}
		}

		return result_string;
	}

	/// <summary>
	/// トーク表示に立ち絵を登録します。
	/// </summary>
	public void AddTalkCharaEx(UIPartsTalkCharaEx CharaSpine, string ControlId)
	{
		// 別のを設定し直すなら既存のは破棄
		if (m_CharaExSpine != null &&
			m_CharaExSpine != CharaSpine &&
			m_CharaExSpine.DontDestroy == false)
		{
			// A different part replaces the pending one, and the old part is destroyed unless
			// DontDestroy is set; passing the same part again keeps it.
			Destroy(m_CharaExSpine.gameObject);
		}

		// 設置予定に加えるだけ 複数ある場合自動で配置ミスが起きる
		m_CharaExSpine = CharaSpine;
		m_CharaExSpineControlId = ControlId;
	}

	// 文頭文末の整形 (シーン、作成経路によって使う改行記号が違い過ぎる)
	public string ReplaceNewLine(string Message)
	{
		StringBuilder newMessage = new StringBuilder(Message);
		newMessage.Replace("\r\n", "\n");
		newMessage.Replace("\r", "\n");
		newMessage.Replace("¥n", "\n");
		newMessage.Replace("|", "\n");
		newMessage.Replace("\\p", "¥p");

		return newMessage.ToString();
	}

	// タイトルコール用入り口出口
	public void StartTimeline()
	{
		if (m_TalkMain != null)
		{
			m_TalkMain.SetActiveTalkParent(false);
		}

		m_WaitInput = true;
		m_IsTimeline = true;
	}

	public void EndTimeline()
	{
		if (m_TalkMain != null)
		{
			m_TalkMain.SetActiveTalkParent(true);
			m_TalkMain.EndTimeline();
		}

		m_WaitInput = false;
		m_IsTimeline = false;
	}

	public void SetInputWait( bool Wait )
	{
		m_WaitInput = Wait;
	}

	public bool GetInputWait()
	{
		return m_WaitInput;
	}
	
	public void SetTalkEndErase(bool Erase = true)
	{
		m_TalkEndErase = Erase;
	}

	public void SetTalkWindowType(TalkCommand.WINDOW_TYPE Type)
	{
	    m_TalkWindowType = Type;

		if (m_TalkMain != null)
		{
			m_TalkMain.SetTalkWindowType(Type);
		}
	}

	public void SetWindowActive(bool Active)
	{
		if (m_TalkMain != null)
		{
			m_TalkMain.SetActiveTalkWindow(Active);
		}
	}
	
	/// <summary>
	/// While set, UpdateMessage and InputNextStep do nothing; callers clear it to resume after a UI
	/// command returned 3.
	/// </summary>
	public void SetInterrupt(bool Wait)
	{
		m_Interrupt = Wait;
	}

	public bool GetInterrupt()
	{
		return m_Interrupt;
	}

	/// <summary>
	/// Stopping needs a UI. Without one, a stop request is logged and the flag is set back to
	/// false.
	/// </summary>
	public void SetNextPageInputStop(bool Stop)
	{
		m_NextPageInputStop = Stop;

		if (m_TalkMain != null)
		{
			m_TalkMain.SetDrawInputWaitIcon(!m_NextPageInputStop);
            m_TalkMain.SetIsRun(m_IsRun, false);
		}
		else
		{
			if (Stop)
			{
				LogHelper.LogWarning("SetNextPageInputStop TalkMain null! StopFlag[" + Stop + "] -> StopFlag Forced False.");
				m_NextPageInputStop = false;
			}
		}
	}

	public bool GetNextPageInputStop()
	{
		return m_NextPageInputStop;
	}
	
	// SP向けの設定を加えて登録
	public void TalkSpSetting(float WaitTimer = 1.0f)
	{
		TalkCommandData	command_data;

		int insert_index = m_CommandId;

		// すべてのコマンドから調整が必要なものは処理を取りやめるようにオススメされたのでbool
		bool add_guard = true;
		bool add_fade = true;

		SetTalkWindowType(TalkCommand.WINDOW_TYPE.SP);

		// [BACKMASK]が使われているか
		if (m_TalkMain.GetControlData<UIPartsTalkTexture>(m_TalkMain.TalkBGList, "BACKMASK") != null)
		{	// BACKMASKが読み込まれていたら
			add_guard = false;
			add_fade = false;
		}
		else if (m_TalkMain.TalkPickUpList.Count > 0 || m_TalkMain.TalkPickUpCircleList.Count > 0)
		{	// PICKUP?系が読み込まれていたら背景にしてはいけない
			add_fade = false;
		}
		else
		{
			// Scans the group's rows from the first one up to the first WAIT_INPUT; any pickup or
			// check load found there cancels the fade.
			foreach(TalkCommandData tmp in m_CommandList)
			{	// 未来の宣言も含めてこれからISされそうなのか調べる、入力待ちが来るまで調査
				if (tmp.commandType == TalkCommand.TYPE.PICKUP_LOAD ||
					tmp.commandType == TalkCommand.TYPE.PICKUP_CIRCLE_LOAD ||
					tmp.commandType == TalkCommand.TYPE.CHECK_LOAD )
				{	// PICKUP?系のコマンドがある場合はSP_SETTINGの背景にしてはいけない
					add_fade = false;
				}
				else if (tmp.commandType == TalkCommand.TYPE.WAIT_INPUT)
				{
					break;
				}
			}
		}

		if (add_guard == true)
		{	// [BACKMASK]が使われていなければ付加しておく
			// Loads a texture named BACKMASK and then applies an effect to it, so later rows can
			// refer to it by that name.
			command_data = new TalkCommandData();
			command_data.commandType = TalkCommand.TYPE.TEX_LOAD;
			command_data.arg1 = "BACKMASK";
			command_data.arg2 = "UIParts/BackGround/BackGround_Black";
			command_data.arg3 = "0";
			command_data.arg4 = "0";
			command_data.arg5 = "100";
			command_data.arg6 = "100";
			command_data.arg7 = "-50";
			command_data.arg8 = "1";
			m_CommandList.Insert(insert_index++, command_data);

			command_data = new TalkCommandData();
			command_data.commandType = TalkCommand.TYPE.TEX_EFFECT;
			command_data.arg1 = "BACKMASK";
			command_data.arg2 = "0";
			command_data.arg3 = "0";
			command_data.arg4 = "LINEAR";
			m_CommandList.Insert(insert_index++, command_data);
		}
		
		// 入力待ち不可時間
		float wait_time = Mathf.Max(0.1f, WaitTimer);
		command_data = new TalkCommandData();
		command_data.commandType = TalkCommand.TYPE.WAIT_FORCE;
		command_data.arg1 = wait_time.ToString();
		m_CommandList.Insert(insert_index++, command_data);
		
		// オートプレイ打ち止め
		StartCoroutine( GuardPrevFadeIn( wait_time ) );
		
		if (add_fade == true)
		{	// [BACKMASK]を置いていたら演出のため透明化させて直す
			// Adds a BACKMASK effect of SP_SETTING_FADE_TIME, followed by a further 0.6 s input
			// lock.
			command_data = new TalkCommandData();
			command_data.commandType = TalkCommand.TYPE.TEX_EFFECT;
			command_data.arg1 = "BACKMASK";
			command_data.arg2 = "80";
			command_data.arg3 = SP_SETTING_FADE_TIME.ToString();
			command_data.arg4 = "LINEAR";
			m_CommandList.Insert(insert_index++, command_data);

			command_data = new TalkCommandData();
			command_data.commandType = TalkCommand.TYPE.WAIT_FORCE;
			command_data.arg1 = "0.6";			// つけちゃわないと一瞬ロックしちゃうらしい
			m_CommandList.Insert(insert_index++, command_data);
		}
	}
	
	IEnumerator GuardPrevFadeIn(float timer)
	{
		UISupporter.Instance.StartAutoPlay();

		yield return new WaitForSeconds(timer);

		UISupporter.Instance.FinishAutoPlay();
	}

	// タッチボタンを追加
	private bool AddTouchButton(int InsertIndex = -1, float delay = 0.3f )
	{
		TalkCommandData	command_data;
		
		int insert_index = InsertIndex;
		
		bool ret_val = false;

		if ( m_TalkMain.TalkTouchList.Count <= 0 )
		{
			if ( InsertIndex >= 0 )
			{	// トーク最後のみ入力までタッチボタンを表示できないようにする
				command_data = new TalkCommandData();
				command_data.commandType = TalkCommand.TYPE.WAIT_FORCE;
				command_data.arg1 = delay.ToString();
				m_CommandList.Insert(insert_index++, command_data);
			}
		
			command_data = new TalkCommandData();
			command_data.commandType = TalkCommand.TYPE.TOUCH_LOAD_AUTO;
			command_data.arg1 = "TOUCH";
			command_data.arg2 = "238";
			command_data.arg3 = "-486";
			command_data.arg4 = "100";
			command_data.arg5 = "100";
			command_data.arg6 = "100";

			if ( InsertIndex >= 0 ) 
			{
				m_CommandList.Insert(insert_index++, command_data);
			}
			else
			{
				CommandAction(command_data);
			}
			
			ret_val = true;
		}
		
		return ret_val;
	}
	
	// 入力待ちを追加
	private void AddWaitInput(int InsertIndex)
	{
		TalkCommandData	command_data;
		
		int insert_index = InsertIndex;
		
		command_data = new TalkCommandData();
		command_data.commandType = TalkCommand.TYPE.WAIT_INPUT;
		m_CommandList.Insert(insert_index++, command_data);
	}

	public void AddTouchToTypeSp()
	{
		// Only in the SP window; the touch part is created at once, so the 3 s delay has no
		// effect.
		if ( m_TalkWindowType == TalkCommand.WINDOW_TYPE.SP )
		{
			AddTouchButton(-1, 3f);
		}
	}

	/// <summary>
	/// Needs a UIBase above the dialog, and applies the same maxDepth + 100 rule as the talk UI.
	/// </summary>
	public static void NormalizeDepth( UIDialog dialog )
	{
		// 親のUIBaseを検索して深度の正規化
		UIBase parentUIBase = dialog.GetComponentInParent<UIBase>();
		
		parentUIBase.isLockedMaxDepth = true;
		UIBase.NormalizePanelDepth(dialog.gameObject, parentUIBase.sortingOrder, parentUIBase.maxDepth + 100);
	}
}

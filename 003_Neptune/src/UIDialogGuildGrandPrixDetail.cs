/*
 * Shows the guild grand-prix detail dialog. Boot stores a schedule id and an event type. Init then
 * gets grand-prix info, fills seven day columns of results from its history list, marks today and
 * the upcoming columns, sets the league icon, the ranking flag and the event colors, and ends with
 * Refresh and CanvasIn. Refresh writes the two entry slot labels and fires the callbacks; it runs
 * again when the entry-change dialog closes. The schedule, ranking and entry buttons, when
 * allowed, fade this canvas out and open another dialog, whose close runs co_ReturnDetail to show
 * this one again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// ギルドバトル：詳細画面
/// </summary>
public class UIDialogGuildGrandPrixDetail : UIDialog {

	#region Define
	public enum ViewType
	{
		GVG,
		Selection
	}
	#endregion
	#region SerializeField
	//グランプリ
	[SerializeField]
	private UIViewGrandPrixInfo View_GrandPrixInfo;
	public ViewType CurrentView = ViewType.GVG;
	[SerializeField]
	private UICompositeToggle cToggleEntryButtons;
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UILabel Label_GuildBattleOpenDate;

	//GバトルA
	[SerializeField]
	private GameObject Go_GRank;
	[SerializeField]
	private UITexture Texture_GRankIcon;
	[SerializeField]
	protected UICompositeToggle toggleTeamGRank; // ギルドランク

	//GスコアP
	[SerializeField]
	private UILabel Label_GuildBattleScore;
	[SerializeField]
	private UILabel Label_GuildBattlePoint;

	//ランキング
	[SerializeField]
	private GameObject Go_Ranking;
	[SerializeField]
	private UILabel Label_GuildBattleRank;
	[SerializeField]
	private List<UILabel> Label_Week = new List<UILabel>();
	[SerializeField]
	private List<GameObject> Go_TodayMark = new List<GameObject>();

	[SerializeField]
	private List<UICompositeToggle> Toggle_Result_1st = new List<UICompositeToggle>();
	[SerializeField]
	private List<UICompositeToggle> Toggle_Result_2nd = new List<UICompositeToggle>();

	[SerializeField]
	private List<UILabel> Label_Point_1st = new List<UILabel>();
	[SerializeField]
	private List<UILabel> Label_Point_2nd = new List<UILabel>();

	//エントリー時間
	[SerializeField]
	private UILabel Label_Entry1st;
	[SerializeField]
	private UILabel Label_Entry2nd;
	#endregion

	#region イベント毎差し替え要素
	[Header("ギルバトイベント差替用")]
	[SerializeField] private UITexture Texture_Header;
	[SerializeField] private UITexture Texture_RewardBanner;
	[SerializeField] private UISprite Sprite_Obi1;
	[SerializeField] private UISprite Sprite_Obi2;
	[SerializeField] private UISprite Sprite_TextBg1;
	[SerializeField] private UISprite Sprite_TextBg2;
	[SerializeField] private UILabel Label_Text1;
	[SerializeField] private UILabel Label_Text2;
	#endregion

	/// <summary>
	/// Invoked by Refresh only when at least one entry slot is set, right after the entry toggle is
	/// switched on.
	/// </summary>
	public Action Callback;
	/// <summary>
	/// Invoked at the end of every Refresh, whatever the entry state.
	/// </summary>
	public Action ForcedCallback;

	//ランキングが開いてるか
	private bool m_isRankingOpen = false;
	/// <summary>
	/// Set while a ranking tap is handled and cleared when the closed-ranking message or the
	/// ranking dialog is dismissed, so taps in between are ignored.
	/// </summary>
	private bool m_isClick = false;

	private int ScheduleId;	// スケジュールID
	private int EventType;	// イベント種別

	/// <summary>
	/// Set by Init; the reward buttons read its eventId, so they rely on Init having succeeded.
	/// </summary>
	private APIResponseGrandPrixInfo _gpxInfo = null;

	/// <summary>
	/// Must run before Init, which reads ScheduleId to choose between cached info and an API
	/// request; the event type picks the themed assets and the event name.
	/// </summary>
	public void Boot( int _scheduleId, int _eventType )
	{
		ScheduleId = _scheduleId;
		EventType = _eventType;
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override IEnumerator Init()
	{
		m_isClick = false;

		// Schedule 0 reuses the user's cached grand-prix info; any other id requests that
		// schedule's info with team id 0.
		if( ScheduleId == 0 ) {
			_gpxInfo = masterDataManager.Instance.UserGrandPrixInfo;
		} else {
			APIRequestGrandPrixInfo grandPrixInfoReq = new APIRequestGrandPrixInfo();
			grandPrixInfoReq.teamId = 0;
			grandPrixInfoReq.scheduleId = ScheduleId;

			// The error callback does nothing, so a failed request leaves _gpxInfo null and the
			// check below fails the init.
			yield return APIAgent.Instance.Access<APIResponseGrandPrixInfo>(
				grandPrixInfoReq,
				(res) => { _gpxInfo = res; },
				(err) => { },
				null
			);
		}

		if( _gpxInfo == null )
		{
			InitFailed();
			yield break;
		}

		uGuildbattleEntryInfo _entryInfo = masterDataManager.Instance.UserGuildbattleEntryInfo;
		uGuildbattleData guildbattleData = _entryInfo.guildbattleData;
		List<uHistoryListData> historyList = null;
		if( _gpxInfo != null ) {
			historyList = _gpxInfo.historyList;
		}

		int _hope1st = 0;
		int _hope2nd = 0;
		DateTime _battleStart;
		DateTime _battleStart1st;
		DateTime _battleStart2nd;

		// Every slot time defaults to now, so a missing or unset slot gives a zero TimeSpan below.
		_battleStart = DateTime.Now;
		_battleStart1st = _battleStart;
		_battleStart2nd = _battleStart;

		//エントリー1st
		if( masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList != null ) {
			// A slot with hopeStartTime above zero is looked up in the battle time data, and that
			// entry's EndTime string becomes the slot time; slot 1 is index 0, slot 2 index 1.
			if( masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList.Count > 0 && masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[0].hopeStartTime > 0 ) {
				_hope1st = masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[0].hopeStartTime;
				GuildbattleTimeData _data1st = masterDataManager.Instance.GetGuildbattleTimeData( _hope1st );
				if( _data1st != null ) {
					_battleStart1st = DateTime.Parse( _data1st.EndTime );
				}
			}
			if( masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList.Count > 1 && masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[1].hopeStartTime > 0 ) {
				_hope2nd = masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[1].hopeStartTime;
				GuildbattleTimeData _data2nd = masterDataManager.Instance.GetGuildbattleTimeData( _hope2nd );
				if( _data2nd != null ) {
					_battleStart2nd = DateTime.Parse( _data2nd.EndTime );
				}
			}
		}
		
		// Positive while the slot time is still ahead: EndTime 21:00 at 20:30 gives 30 minutes,
		// and a slot with no entry gives 0.
		TimeSpan start1st = _battleStart1st - _battleStart;
		TimeSpan start2nd = _battleStart2nd - _battleStart;

		// League data comes from the team rank; when that rank has none, league 1 is used.
		GuildbattleLeagueData _leagueData = masterDataManager.Instance.GetGuildbattleLeagueData( masterDataManager.Instance.UserTeamInfo.teamData.teamRank );

		if( _leagueData == null ) {
			_leagueData = masterDataManager.Instance.GetGuildbattleLeagueData( 1 );
		}

		if( Texture_GRankIcon != null ) {
			yield return RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync( _leagueData.GuildbattleLeagueId, x=>Texture_GRankIcon.mainTexture=x );
		}

		if( toggleTeamGRank != null && _leagueData != null ) {
			// The toggle index is zero-based, so league id 1 selects index 0 and league id 3
			// selects index 2.
			toggleTeamGRank.indexValue = _leagueData.GuildbattleLeagueId - 1;
		}


		int _todayNum = 0;
		if( _gpxInfo != null ) {

			DateTime nowDT = DateTime.Now;
			DateTime _datetime = _gpxInfo.ExecStartTime;
			DateTime endDatetime = _gpxInfo.ExecEndTime; //終了時間
			int setCounter = 0;

			// Fills seven columns one day apart from ExecStartTime, so every per-day list needs at
			// least seven entries. Each column starts at index 4 with a dash, which the history
			// loop may overwrite.
			for( int i = 0 ; i < 7 ; ++i )
			{
				if( Label_Week[i] != null )
				{
					Label_Week[i].text = string.Format( "{0}/{1}",_datetime.Month,_datetime.Day );
				}

				if( Toggle_Result_1st[i] != null ) {
					Toggle_Result_1st[i].indexValue = 4;
				}

				if( Toggle_Result_2nd[i] != null ) {
					Toggle_Result_2nd[i].indexValue = 4;
				}

				if( Label_Point_1st[i] )
				{
					Label_Point_1st[i].text = "-";
				}
				if( Label_Point_2nd[i] )
				{
					Label_Point_2nd[i].text = "-";
				}

				//GMのはデータがない　経過表示なら使える
				if( Go_TodayMark[i] != null )
				{
					// A day runs from 05:00 to 05:00, matched by day of month: at 03:00 on the
					// 12th the column dated the 11th is marked and its index stored in _todayNum.
					if( nowDT.Day == _datetime.Day )
					{
						if( nowDT.Hour >= 5 )
						{
							_todayNum = i;
							Go_TodayMark[i].SetActive( true );
						}
						else {
							Go_TodayMark[i].SetActive( false );
						}
					}
					else if( nowDT.AddDays(-1).Day == _datetime.Day )
					{
						if( nowDT.Hour < 5 )
						{
							_todayNum = i;
							Go_TodayMark[i].SetActive( true );
						}
						else {
							Go_TodayMark[i].SetActive( false );
						}
					}
					else {
						Go_TodayMark[i].SetActive( false );
					}
				}
				_datetime = _datetime.AddDays(1);
			}
		}

		bool isOld = false;
		int nowDayNum = 0;

		// historyList is null if the API returned none, and then this loop is skipped. dayNum is
		// 1-based and picks the column.
		foreach( uHistoryListData data in historyList ?? new List<uHistoryListData>() )
		{
			nowDayNum = data.dayNum-1;

			// Herg月曜日（情報が無い）
			if( data == null || data.history == null || data.history.Count == 0 )
			{
				LogHelper.Log("dev_log !!!!! 4 : "+nowDayNum );
				if( Toggle_Result_1st[nowDayNum] != null )
				{
					Toggle_Result_1st[nowDayNum].indexValue = 4;
				}

				if( Toggle_Result_2nd[nowDayNum] != null )
				{
					Toggle_Result_2nd[nowDayNum].indexValue = 4;
				}

				if( Label_Point_1st[nowDayNum] )
				{
					Label_Point_1st[nowDayNum].text = "-";
				}
				if( Label_Point_2nd[nowDayNum] )
				{
					Label_Point_2nd[nowDayNum].text = "-";
				}
			}
			// ダブル戦
			else if( data.history.Count >= 2 )
			{
				LogHelper.Log("dev_log !!!!! double : "+nowDayNum );
				if( Toggle_Result_1st[nowDayNum] != null )
				{
					Toggle_Result_1st[nowDayNum].indexValue = ( data.history[0].guildbattleResult == 0 ) ? 4 : data.history[0].guildbattleResult;
				}

				if( Toggle_Result_2nd[nowDayNum] != null )
				{
					Toggle_Result_2nd[nowDayNum].indexValue = ( data.history[1].guildbattleResult == 0 ) ? 4 : data.history[1].guildbattleResult;
				}

				if( Label_Point_1st[nowDayNum] )
				{
					Label_Point_1st[nowDayNum].text = string.Format("[ffcc00]{0}[-]Pt", data.history[0].eventPoint );
				}
				if( Label_Point_2nd[nowDayNum] )
				{
					Label_Point_2nd[nowDayNum].text = string.Format("[ffcc00]{0}[-]Pt", data.history[1].eventPoint );
				}
				// Points at the column after this day; the last entry with battles in list order
				// wins, and isOld blocks the extra step further down.
				_todayNum = nowDayNum+1;
				isOld = true;
			}
			// シングル戦
			else if( data.history.Count == 1 )
			{
				LogHelper.Log("dev_log !!!!! single : "+nowDayNum );
				if( Toggle_Result_1st[nowDayNum] != null )
				{
					Toggle_Result_1st[nowDayNum].indexValue = ( data.history[0].guildbattleResult == 0 ) ? 4 : data.history[0].guildbattleResult;
				}

				if( Toggle_Result_2nd[nowDayNum] != null )
				{
					bool DataChk = true;

					//最新データの差し替え
					// ギルバトデータが有効か && ギルドバトルが開催中かどうか
					if( _entryInfo.guildbattleData != null &&
							!RsUtil.IsNullOrEmpty( _entryInfo.guildbattleData.guildbattleStart ) &&
							!RsUtil.IsNullOrEmpty( _entryInfo.guildbattleData.guildbattleEnd ) )
					{
						DateTime _now = _battleStart;
						DateTime _end = _now;

						_end = DateTime.Parse( _entryInfo.guildbattleData.guildbattleEnd );
						TimeSpan _endTime = _end - _now;

						//エントリー時間内ならOKとする
						if( _endTime.TotalMinutes >= 0 )
						{
							Toggle_Result_2nd[nowDayNum].indexValue = 0;
						}
						else
						{
							Toggle_Result_2nd[nowDayNum].indexValue = 4;
						}

						DataChk = false;
					}
					// Without that data the second slot's span decides the same way; with no
					// second slot the span is 0, which counts as still open.
					if( DataChk )
					{
						//エントリー時間内ならOKとする（1：戦、2：戦）
						if( start2nd.TotalMinutes >= 0 )
						{
							Toggle_Result_2nd[nowDayNum].indexValue = 0;
						}
						else
						{
							Toggle_Result_2nd[nowDayNum].indexValue = 4;
						}
					}
				}

				if( Label_Point_1st[nowDayNum] )
				{
					Label_Point_1st[nowDayNum].text = string.Format("[ffcc00]{0}[-]Pt", data.history[0].eventPoint );
				}

				if( Label_Point_2nd[nowDayNum] )
				{
					Label_Point_2nd[nowDayNum].text = "-";
				}
				_todayNum = nowDayNum+1;
				isOld = true;
			}
		}

		// Positive once the last matching time has passed.
		TimeSpan timeSpan = DateTime.Now - _entryInfo.LastMatchingTime;
		LogHelper.Log("dev_log !!!!! View timeSpan : "+timeSpan );

		//5時以降なら進み、AMの5時未満は過去分に進まない
		if( timeSpan.TotalMinutes > 0 || DateTime.Now.Hour < 5 )
		{
			if( !isOld )
			{
				_todayNum += 1;
			}
		}

		// Both rows of every column from nextNum to the week's end become index 0: battles up to
		// day 3 give nextNum 3, so columns 3 to 6 change.
		int nextNum = _todayNum; //次のフラグを立てる;
		if( nextNum < 7 ) //1週間分以上は超えない
		{
			int roopNum;

			for( roopNum = nextNum ; roopNum < 7 ; ++roopNum )
			{
				LogHelper.Log("dev_log !!!!! after : "+roopNum );
				if( Toggle_Result_1st[roopNum] != null )
				{
					Toggle_Result_1st[roopNum].indexValue = 0;
				}

				if( Toggle_Result_2nd[roopNum] != null )
				{
					Toggle_Result_2nd[roopNum].indexValue = 0;
				}
			}
		}

		//ランキングを開くかどうかを取得
		this.m_isRankingOpen = false;
		// Ranking is open only when the constant exists and its value parses as 1; a missing or
		// unparsable value keeps it closed.
		var dataUnityConst = masterDataManager.Instance.DataBaseUnityConst.rankingOpenGuild;
		if( dataUnityConst != null ) {
			int intValue = 0;
			if( int.TryParse( dataUnityConst.unityValue, out intValue ) ) {
				this.m_isRankingOpen = intValue == 1;
			}
		}

		// グランプリ
		if( View_GrandPrixInfo ) {
			View_GrandPrixInfo.ApplyParam( _gpxInfo );
		}

		// Every themed material and color comes from the event type passed to Boot; the two
		// materials load without being awaited, so they may appear after the dialog is shown.
		var eventType = this.EventType;

		if( Texture_Header ) {
			RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>( GVGEventResources.GvgDetailHeader( eventType ), x => Texture_Header.material = x );
		}

		if( Texture_RewardBanner ) {
			RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>( GVGEventResources.GvgDetailRewardBanner( eventType ), x => Texture_RewardBanner.material = x );
		}

		if( Sprite_Obi1 ) {
			Sprite_Obi1.color = GVGEventResources.GvgDetailPanelColor2( eventType );
		}
		if( Sprite_Obi2 ) {
			Sprite_Obi2.color = GVGEventResources.GvgDetailPanelColor2( eventType );
		}
		if( Sprite_TextBg1 ) {
			Sprite_TextBg1.color = GVGEventResources.GvgDetailPanelColor1( eventType );
		}
		if( Sprite_TextBg2 ) {
			Sprite_TextBg2.color = GVGEventResources.GvgDetailPanelColor1( eventType );
		}
		if( Label_Text1 ) {
			Label_Text1.color = GVGEventResources.GvgDetailTextColor1( eventType );
			Label_Text1.effectColor = GVGEventResources.GvgDetailOutlineColor1( eventType );
		}
		if( Label_Text2 ) {
			Label_Text2.color = GVGEventResources.GvgDetailTextColor1( eventType );
			Label_Text2.effectColor = GVGEventResources.GvgDetailOutlineColor1( eventType );
		}

		// Refresh runs once all columns are set, then the canvas appears without animation;
		// OnShown fades it in.
		Refresh();

		canvas.CanvasIn();
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe( this, canvas.FadeIn() );
	}

	/// <summary>
	/// 表示内容更新.
	/// </summary>
	private void Refresh()
	{
		// Reads the first two entry slots of UserTeamInfo; a hopeStartTime of 0 is shown as not
		// entered.
		int hope1st = masterDataManager.Instance.UserTeamInfo.battleHopeEntryList[0].hopeStartTime;
		int hope2nd = masterDataManager.Instance.UserTeamInfo.battleHopeEntryList[1].hopeStartTime;

		//エントリー
		if( Label_Entry1st != null )
		{
			if( hope1st == 0 ) {
				Label_Entry1st.text = "[c8c8c8]未エントリー[-]";
			} else {
				Label_Entry1st.text = "[ffcc00]"+masterDataManager.GetBattleStartTimeIntervalString(hope1st)+"[-]";
			}
		}
		if( Label_Entry2nd != null )
		{
			if( hope2nd == 0 ) {
				Label_Entry2nd.text = "[c8c8c8]未エントリー[-]";
			} else {
				Label_Entry2nd.text = "[ffcc00]"+masterDataManager.GetBattleStartTimeIntervalString(hope2nd)+"[-]";
			}
		}

		// The entry button group is on when either slot has an entry.
		if( cToggleEntryButtons != null )
		{
			if( hope1st == 0 && hope2nd == 0 ) {
				cToggleEntryButtons.booleanValue = false;
			} else {
				cToggleEntryButtons.booleanValue = true;
				
				// デフォルト値をコールバックで送る
				if( Callback != null ) Callback();
			}
		}

		// これこそ強制
		if( ForcedCallback != null ) ForcedCallback();
	}

	/// <summary>
	/// 報酬ボタンクリック
	/// </summary>
	void OnClick_GpxCupRankingReward()
	{
		// The web view page is chosen by the event id, and its title is the event name followed by
		// the cup and reward texts.
		int			eventId			= _gpxInfo.eventId;
		string		eventName		= GVGEventResources.EventName(EventType);
		string		_destination	= string.Format( "{0}カップ", eventName );
		string		url				= string.Format( "simpleView/Index?page=GuildGrandPrixRankingReward&eventId={0}&isWebViewLaunch=1", eventId );
		UIDialogWebView.ShowDialog( string.Format( "{0}報酬", _destination ), url, UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false );
	}

	/// <summary>
	/// 報酬ボタンクリック
	/// </summary>
	void OnClick_GpxCupWinPtReward()
	{
		// Same as the ranking reward, but opens the win-point reward page.
		int			eventId			= _gpxInfo.eventId;
		string		eventName		= GVGEventResources.EventName(EventType);
		string		_destination	= string.Format( "{0}カップ", eventName );
		string		url				= string.Format( "simpleView/Index?page=GuildGrandPrixWinPtReward&eventId={0}&isWebViewLaunch=1", eventId );
		UIDialogWebView.ShowDialog( string.Format( "{0}報酬", _destination ), url, UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false );
	}


	/// <summary>
	/// 遷移から戻ってきた場合の処理.
	/// </summary>
	private IEnumerator co_ReturnDetail()
	{
		// Shows the canvas, waits one frame, then fades it in; every dialog opened from here runs
		// this when it closes.
		canvas.CanvasIn();
		//コルーチン待ち
		yield return null;

		yield return RsUtil.StartCoroutineSafe( this, canvas.FadeIn() );
	}

	/// <summary>
	/// 今週のスケジュール.
	/// </summary>
	void OnClick_ThisWeekSchedule()
	{
		// While guild battle is unopened, a message is shown instead of the schedule.
		if( masterDataManager.Instance.UserGuildbattleEntryInfo.GuildbattleStatus == uGuildbattleEntryInfo.GB_STATUS.UNOPEN ) {
			UIDialogMsg.ShowDialog(string.Empty,"現在公開されていません",UIDialog.CommandType.OK,_=>
				{
				}
			);
		} else {
			RsUtil.StartCoroutineSafe( this, co_FadeToSchedule() );
		}
	}

	/// <summary>
	/// Fades out and hides this canvas before asking for the schedule dialog, whose close callback
	/// brings this dialog back.
	/// </summary>
	private IEnumerator co_FadeToSchedule()
	{
		yield return RsUtil.StartCoroutineSafe( this, canvas.FadeOut( false ) );

		canvas.CanvasOut();

		RsGUIManager.ReqDialog( "Guild/UIDialogGuildBattleSchedule", true, _=>{
			RsUtil.StartCoroutineSafe( this, co_ReturnDetail() );
		});
	}

	/// <summary>
	/// ギルド内ランキング.
	/// </summary>
	void OnClick_Ranking()
	{
		if( m_isClick == true ) {
			return;
		}

		m_isClick = true;

		if( m_isRankingOpen == false ) {
			//ランキングが非公開の場合はダメ
			SimpleMessageData dataMessage = masterDataManager.Instance.GetSimpleMessageForKey("GUILD_RANKING_CLOSE");

			UIDialogMsg.ShowDialog(string.Empty,dataMessage.Message,UIDialog.CommandType.OK,_=>{
				m_isClick = false;
			});
		} else {
			RsUtil.StartCoroutineSafe( this, co_FadeToRanking() );
		}
	}

	private IEnumerator co_FadeToRanking()
	{
		yield return RsUtil.StartCoroutineSafe( this, canvas.FadeOut( false ) );

		canvas.CanvasOut();

		// The tap guard is cleared only when the ranking dialog closes; the ranking type is set on
		// the returned dialog after the request.
		UIDialogCommonRanking dialog = RsGUIManager.ReqDialog<UIDialogCommonRanking>( "UIDialogCommonRanking", true, _=>{
			m_isClick = false;
			RsUtil.StartCoroutineSafe( this, co_ReturnDetail() );
		});

		dialog.RankingType = UIDialogCommonRanking.eRankingType.GvgGrandPrixTotal;
	}

	/// <summary>
	/// グバト変更.
	/// </summary>
	void OnClick_GuildBattleTimeChange()
	{
		// When IS_AU is set, a fixed message is shown and nothing else happens.
		if( masterDataManager.Instance.IS_AU ) {
			UIDialogMsg.ShowDialog(string.Empty,"現在ギルドバトルは開催されていません\n開催までお待ちください",UIDialog.CommandType.OK,_=>{
				//何もしない
			});
		} else {
			RsUtil.StartCoroutineSafe( this, co_FadeToEntry() );
		}
	}

	private IEnumerator co_FadeToEntry()
	{
		yield return RsUtil.StartCoroutineSafe( this, canvas.FadeOut( false ) );

		canvas.CanvasOut();

		string _msg = string.Empty;

		int _userId = masterDataManager.Instance.UserStatus.playerInfo.userId;

		uTeamInfo _userTeamInfo = masterDataManager.Instance.UserTeamInfo;

		_msg = string.Empty;

		// Only the guild master or sub-master gets the entry-change dialog, whose Callback reruns
		// Refresh for the new slots and then returns here; other members get a message and return
		// when it is dismissed.
		if( _userTeamInfo.IsUserGuildMaster(_userId) || _userTeamInfo.IsUserSubGuildMaster(_userId) ) {
			System.Action<int> callback = delegate( int i )
			{
				//何もすることがない
			};
			UIDialogGuildEntryChange _dialog = RsGUIManager.ReqDialog<UIDialogGuildEntryChange>( "Guild/UIDialogGuildEntryChange", true, callback );
			_dialog.IsGrandPrix = true;
			_dialog.Callback = delegate()
			{
				Refresh();
				RsUtil.StartCoroutineSafe( this, co_ReturnDetail() );
			};
		} else {
			SimpleMessageData _message = masterDataManager.Instance.GetSimpleMessageForKey( "GUILDBATTLE_ENTRY_NOT_MASTER" );

			UIDialogMsg.ShowDialog(string.Empty,_message.Message,UIDialog.CommandType.OK,_=>{
				RsUtil.StartCoroutineSafe( this, co_ReturnDetail() );
			});
		}
	}

}

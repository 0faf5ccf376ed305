/*
 * Shows a web page inside a dialog and turns JSON action messages sent by the page into game
 * navigation. A static ShowDialog builds the URL, requests the dialog and calls SetParts, which
 * activates one serialized layout whose web view and optional back/next toggles become the ones in
 * use. After the dialog is shown and its fade-in ends, ShowUrl opens the URL and hooks
 * OnActionEvent and OnLoadEnd onto that web view. Opened URLs are pushed onto m_history, which the
 * page's "back" action pops. The static flags are reset by each ShowDialog, and IsReqHome decides
 * whether closing the ranking dialog returns to the home page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using System.Collections;

public class UIDialogWebView : UIDialog
{
	/// <summary>
	/// Each value doubles as an index into PartsList, so the serialized list must keep this order;
	/// for example BGBLUEBTNCLOSE (3) selects PartsList[3].
	/// </summary>
	public enum ePartsType
	{
		AGREEMENT = 0,
		BGBLACKBTNCLOSE,
		BGBLUEBTNCLOSEPAGER,
		BGBLUEBTNCLOSE,
		CBT_AGREEMENT,		
		TODATCAMPAIGN,
	};

	public enum eHeaderType {
		REWARD = 0,
		EVENT,
		RANKING
	};
	[SerializeField]
	private List<UIWebViewParts> PartsList = new List<UIWebViewParts>();

	/// <summary>
	/// Already includes the server path when set by ShowDialog; opened by ShowUrl and reopened by
	/// OnFocusIn.
	/// </summary>
	public string url;
	public TMPro.TextMeshPro tmTitle;
	/// <summary>
	/// Writes tmTitle only; SetParts writes the active part's labelTitle instead.
	/// </summary>
	public string title {
		get { return tmTitle.text; }
		set { tmTitle.text = value; }
	}

	/// <summary>
	/// Replaced only when the newly chosen part has its own toggle, so a part without one keeps the
	/// previous part's toggle.
	/// </summary>
	UICompositeToggle buttonBack;
	UICompositeToggle buttonNext;

	[SerializeField]
	private UICanvasWidgetBase canvas;
	[SerializeField]
	private UILabel	labelForDebug;

	private UIWebView webView;

	/// <summary>
	/// The last raw action message and its parsed form are kept only for the debug label text.
	/// </summary>
	private string m_event = string.Empty;
	private Dictionary<string, object> m_json = null;
	/// <summary>
	/// Grows on every open, link or refocus; only the "back" action pops it.
	/// </summary>
	private Stack<string> m_history = new Stack<string>();

	/// <summary>
	/// Points at this same instance from ShowDialog until OnHidden clears it; the "partstype"
	/// action calls SetParts through it.
	/// </summary>
	private UIDialogWebView dialog;

	/// <summary>
	/// Reset to false by ShowDialog and set true when an action opens the raid movie screen or the
	/// ranking dialog.
	/// </summary>
	public static bool IsOnActionEvent;
	public static bool IsReqHome = false;

	protected override void OnStart()
	{
		base.OnStart();

		// IsEnableLabelForDebug returns false, so the label is cleared and hidden.
		if(IsEnableLabelForDebug())
		{
			labelForDebug.gameObject.SetActive(true);
		}
		else
		{
			labelForDebug.text = string.Empty;
			labelForDebug.gameObject.SetActive(false);
		}
	}

	//--------------------------------------------------------------------------------
	// [概  要] デバック用ラベルを有効にするか。
	// [戻り値] 有効ならtrue
	//--------------------------------------------------------------------------------
	private bool IsEnableLabelForDebug()
	{
		return false;
	}

	//--------------------------------------------------------------------------------
	// [概  要] デバック用ラベルの初期化処理
	// [戻り値] 無し
	//--------------------------------------------------------------------------------	
	private void SetupDebugLabel()
	{
		if(!IsEnableLabelForDebug())
		{
			return;
		}

		// Each value is read with "as string", so a non-string JSON value shows as empty text.
		string debugText = "webEvent : "+m_event;
		if(null != m_json)
		{
			if((m_json.ContainsKey("id") == true)
			&& (m_json.ContainsKey("currentTpl") == true))
			{
				debugText += "\n id : "+(m_json["id"] as string)+" - currentTpl : "+(m_json["currentTpl"] as string);
			}
			if(m_json.ContainsKey("np_action") == true)
			{
				debugText += "\n np_action : "+(m_json["np_action"] as string);
			}
			if(m_json.ContainsKey("np_url") == true)
			{
				debugText += "\n np_url : "+(m_json["np_url"] as string);
			}
			if(m_json.ContainsKey("param1") == true)
			{
				debugText += "\n param1 : "+(m_json["param1"] as string);
			}
			if(m_json.ContainsKey("parts") == true)
			{
				debugText += "\n parts : "+(m_json["parts"] as string);
			}
		}
		labelForDebug.text = debugText;
	}

	// Windowが開いてきたタイミングで発行されるコールバック
	protected override System.Collections.IEnumerator Init()
	{
		
		// Dialogが出現するアニメーション再生
		canvas.CanvasIn();

		yield break;
	}

	/// <summary>
	/// For example, _url "a.html" with _isNotServerPath false becomes APIAgent.ServerPath +
	/// "a.html". Parts and URL are set before the dialog shows; the page itself opens later in
	/// ShowUrl. Returns null when no dialog is created.
	/// </summary>
	public static UIDialogWebView ShowDialog(string _title, string _url, UIDialog.CommandType _type = UIDialog.CommandType.OK, Action<int> _act = null, ePartsType _partsType = ePartsType.BGBLUEBTNCLOSE,bool isReqHome = false, bool _isNotServerPath = false) {
		
		if( !_isNotServerPath )
		{
			_url = APIAgent.ServerPath + _url;
		}
		
		IsOnActionEvent = false;

		IsReqHome = isReqHome;

		UIDialogWebView dialog = RsGUIManager.ReqDialog<UIDialogWebView>("UIDialogWebView", false, _act) as UIDialogWebView;
		if( dialog ) {
			dialog.SetParts(_partsType, _title);
			dialog.url = _url;
			dialog.dialog = dialog;
		}
		
		return dialog;
	}


	public static UIDialogWebView ShowDialog(string key, Action<int> act = null, bool isReqHome = false, bool _isNotServerPath = false) 
	{

		// Returns null when the master list is missing or no entry has this key; ButtonType and
		// BgType are cast straight to enums, so they must be valid values.
		var webLinks = masterDataManager.Instance.MasterWebviewUrlList;
		if( webLinks == null )
		{
			return null;
		}

		WebviewUrlData webData = webLinks.Find(x => x.Key == key);
		if( webData == null)
		{
			return null;
		}
		
		return ShowDialog(webData.Header ,webData.Url, (UIDialog.CommandType)webData.ButtonType, act, (ePartsType)webData.BgType,isReqHome,_isNotServerPath);
	}

	private void SetParts(ePartsType _partsType, string _title)
	{
		// Every part is hidden first so only the chosen layout stays visible.
		for(int i = 0; i < PartsList.Count; i++)
		{
			PartsList[i].Parent.SetActive(false);
		}

		int index = (int)_partsType;
		PartsList[index].Parent.SetActive(true);
		if(null != PartsList[index].labelTitle)
		{
			PartsList[index].labelTitle.text = _title;
		}

		// From here on every web view call goes to the chosen part's view.
		webView = PartsList[index].webview;
		if(null != PartsList[index].buttonBack)
		{
			buttonBack = PartsList[index].buttonBack;
		}
		if(null != PartsList[index].buttonNext)
		{
			buttonNext = PartsList[index].buttonNext;
		}
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, co_FadeIn());
	}
	
	private IEnumerator co_FadeIn()
	{
		// The page opens only after the fade-in coroutine finishes.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));

		ShowUrl();
	}

	private void ShowUrl()
	{
		// An empty URL leaves the web view inactive and its callbacks unassigned.
		if(0 < url.Length)
		{
			m_history.Push(url);

			webView.SetActive(true);
			webView.Open(url);
			// Callbacks are set per web view, so each newly opened view needs them.
			webView.ActionEvent = OnActionEvent;
			webView.OnLoadEnd = OnLoadEnd;
		}
	}
	
	protected override void OnHidden()
	{
		base.OnHidden();
		webView.Close();
		this.dialog = null;
	}

	protected override void OnFocusIn()
	{
		// Reopens the starting URL, not the page last visited, and pushes it again onto m_history.
		if(webView.isInitialized)
		{
			m_history.Push(url);

			webView.Open(url);
			webView.SetActive(true);
		}
	}

	protected override void OnFocusOut()
	{
		// Hidden while another dialog has focus; OnFocusIn shows it again.
		webView.SetActive(false);
	}

	private void OnActionEvent(string webEvent)
	{
		LogHelper.Log("ONACTIONEVENT: "+webEvent);
		// Deserialize yields null for input that is not a JSON object, and the whole switch is
		// then skipped.
		Dictionary<string, object> json = MiniJSON.Json.Deserialize(webEvent) as Dictionary<string, object>;

		m_event = webEvent;
		m_json = json;


		if((null != json)
		&& (true == json.ContainsKey("np_action")))
		{
			// Unknown np_action values fall through with no effect.
			switch(json["np_action"] as string)
			{
			// 閉じるボタンを押したときのParam
			case "close":
			{
				OnClick_BackButton();
			}
			break;

			// 指定された画面へ遷移するParam
			case "reqscreen":
			{
				if(true == json.ContainsKey("param1"))
				{
					// 画面取得してのClose処理
					RsGUIManager.ReqScreen(json["param1"] as string, true);
				}
			}
			break;
			// URL指定にて画面遷移するParam
			case "link":
			{
				if(true == json.ContainsKey("np_url"))
				{
					// Every key except np_action and np_url is appended as "&key=value" in
					// dictionary order; for example {"np_url":"p?x=1","id":"5"} gives
					// "p?x=1&id=5". Load keeps the same view, unlike Open.
					string url = json["np_url"] as string;
					
					foreach(KeyValuePair<string, object> item in json)
					{
						if((item.Key == "np_action")
						|| (item.Key == "np_url"))
						{
							continue;
						}
						url = url+"&"+item.Key+"="+(item.Value as string);
					}

					m_history.Push(url);
					webView.Load(url);
				}
			}
			break;
			// 指定された背景の遷移Param
			case "partstype":
			{
				if((true == json.ContainsKey("parts"))
				&& (true == json.ContainsKey("np_url")))
				{
					// Strings "0" to "5" map to the enum; any other value falls back to AGREEMENT.
					ePartsType type = ePartsType.AGREEMENT;
					switch(json["parts"] as string)
					{
						case "0":
							type = ePartsType.AGREEMENT;
							break;
						case "1":
							type = ePartsType.BGBLACKBTNCLOSE;
							break;
						case "2":
							type = ePartsType.BGBLUEBTNCLOSEPAGER;
							break;
						case "3":
							type = ePartsType.BGBLUEBTNCLOSE;
							break;
						case "4":
							type = ePartsType.CBT_AGREEMENT;
							break;
						case "5":
							type = ePartsType.TODATCAMPAIGN;
							break;
						
					}
					string url = json["np_url"] as string;
					
					foreach(KeyValuePair<string, object> item in json)
					{
						if((item.Key == "np_action")
						|| (item.Key == "parts")
						|| (item.Key == "np_url"))
						{
							continue;
						}
						url = url+"&"+item.Key+"="+(item.Value as string);
					}
					
					// 画面遷移
					UIWebView oldWebView = webView;
					// SetParts may swap webView; the old view is closed only when it differs, then
					// the new one is opened and hooked since ShowUrl may never have set it up.
					dialog.SetParts(type, string.Empty);
					if(oldWebView != webView)
					{
						oldWebView.Close();
					}
					webView.SetActive(true);
					webView.Open(url);
					webView.ActionEvent = OnActionEvent;
					webView.OnLoadEnd = OnLoadEnd;
				}
			}
			break;
			case "rareraideventop"://レアレイドイベント用
				{
					if(true == json.ContainsKey("raidbossId"))
					{
						// The loop finds the key checked above; its value must be a numeric string
						// for int.Parse.
						int raidbossId = 1;
						foreach(KeyValuePair<string, object> item in json)
						{
							if( item.Key == "raidbossId" ) {
								raidbossId = int.Parse(item.Value as string);
							}
						}

						// The movie screen gets the boss id both through master data and through
						// Boot.
						masterDataManager.Instance.QuestRaidbossMovieInfo = new uQuestRaidbossMovieInfo();

						masterDataManager.Instance.QuestRaidbossMovieInfo.openingRaidbossId = raidbossId;
						IsOnActionEvent = true;

						Action<UIScreenSubdueMissionMovie> act = (screen) => {
							screen.Boot(raidbossId);
						};

						RsGUIManager.ReqScreen<UIScreenSubdueMissionMovie>("UIScreenSubdueMissionMovie", true, false, false, act);
					}
				}
				break;
			case "rareraidevented"://レアレイドイベントエンド用
				{
					if(true == json.ContainsKey("raidbossId"))
					{
						int raidbossId = 1;
						foreach(KeyValuePair<string, object> item in json)
						{
							if( item.Key == "raidbossId" ) {
								raidbossId = int.Parse(item.Value as string);
							}
						}
						
						// The ending movie is the entry whose OpId1st is the negated id; boss 7
						// matches -7. No match plays nothing.
						var eventLocalMovie = masterDataManager.Instance.MasterEventLocalMovieList.Find(x => x.OpId1st == -raidbossId);
						if(eventLocalMovie != null)
						{
							var edids = new List<int>();
							edids.Add(eventLocalMovie.EdId);
							RsSingleton<UISupporter>.Instance.PlayOp(edids, "UIScreenResetMyPage", null);
						}
					}
				}
				break;
			// 指定された外部URLへ遷移するParam
			case "externalurl":
			{
				if(true == json.ContainsKey("np_url"))
				{
					string url = json["np_url"] as string;

					foreach(KeyValuePair<string, object> item in json)
					{
						if((item.Key == "np_action")
						|| (item.Key == "np_url"))
						{
							continue;
						}
						url = url+"&"+item.Key+"="+(item.Value as string);
					}
					// Same query building as "link", but the URL opens outside the app.
					Application.OpenURL(url);
				}
			}
			break;
			case "reqdialog":
			{
				if(true == json.ContainsKey("param1"))
				{
					// This dialog closes before the named dialog is requested.
					OnClick_BackButton();
					RsGUIManager.ReqDialog(json["param1"] as string, true);
				}
			}
			break;
			// ランキングの紹介時
			case "reqranking":
			{
				Debug.LogWarning("@@@@@ reqranking");
				if (true == json.ContainsKey("eRankingType"))
				{
					OnClick_BackButton();
					
					int rankingType = 1;
					foreach(KeyValuePair<string, object> item in json)
					{
						if(item.Key == "eRankingType" )
						{
							rankingType = int.Parse(item.Value as string);
						}
					}
					Debug.LogWarning("@@@@@ eRankingType = "+rankingType);
					IsOnActionEvent = true;
					// On close, the ranking dialog returns to the home page only if IsReqHome was
					// set by ShowDialog.
					UIDialogCommonRanking ranking = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking", true, (int res)=>{
						if(IsReqHome) {
							UISupporter.ReqScreenMyPage(null);
						}
					});
					ranking.RankingType = (UIDialogCommonRanking.eRankingType)rankingType;
				}
			}
			break;
			
			// 地域ミッションの再生
			case "campaignjobmovie":
			{
				if(true == json.ContainsKey("loginBonusId"))
				{
					int loginBonusId = 1;
					foreach(KeyValuePair<string, object> item in json)
					{
						if(item.Key == "loginBonusId" )
						{
							loginBonusId = int.Parse(item.Value as string);
						}
					}
					// Hides this dialog, the current screen, the header and footer if active, the
					// TOP animator and each dialog in the chain, remembering what was active so
					// the callback restores exactly that.
					this.gameObject.SetActive(false);
					RsGUIManager.currentScreen2.gameObject.SetActive(false);
					
					bool isActiveFaceFooter = UIFaceFooter.Instance.gameObject.activeInHierarchy;
					bool isActiveFaceHeader = UIFaceHeader.Instance.gameObject.activeInHierarchy;
					
					if(isActiveFaceFooter)
					{
						UIFaceFooter.Instance.gameObject.SetActive(false);
					}
					if(isActiveFaceHeader)
					{
						UIFaceHeader.Instance.gameObject.SetActive(false);
					}
					
					//TAKEの再生中は、ダイアログを隠さないといけないTAKEの仕様はおかしい
					bool isExistTakeTop = AnimatorManager.HideAnimator (AnimatorManager.TAKE_NAME.TOP);
					
					// Dialogs stacked on the screen form a chain through nodeChild.
					var d = RsGUIManager.currentScreen2.nodeChild;
					while(d != null)
					{
						if(d is UIDialog)
						{
							d.gameObject.SetActive(false);
						}
						d = d.nodeChild;
					}
					
					var bundleName = RsSingleton<RsAssetManager>.Instance.GetLoginBonusCampaignAnimatorBundleName(loginBonusId);
					RsSingleton<UISupporter>.Instance.PlayAnimator(bundleName, () =>
					{
						
						this.gameObject.SetActive(true);
						RsGUIManager.currentScreen2.gameObject.SetActive(true);
						
						if(isActiveFaceFooter)
						{
							UIFaceFooter.Instance.gameObject.SetActive(true);
						}
						if(isActiveFaceHeader)
						{
							UIFaceHeader.Instance.gameObject.SetActive(true);
						}
						
						var dd = RsGUIManager.currentScreen2.nodeChild;
						while(dd != null)
						{
							if(dd is UIDialog)
							{
								dd.gameObject.SetActive(true);
							}
							dd = dd.nodeChild;
						}
						
						if(isExistTakeTop)
						{
							AnimatorManager.ShowAnimator (AnimatorManager.TAKE_NAME.TOP);
						}
						
						// ShowUrl opens the starting URL again and pushes it onto m_history.
						this.ShowUrl();
						
					});
				}
			}
			break;

			// WebView内の戻るボタン押下時のParam
			case "back":
			{
				// At least two entries are needed: the current page is popped and the previous one
				// is loaded; with one entry nothing happens.
				if(1 < m_history.Count)
				{
					m_history.Pop();
					webView.Load(m_history.Peek());
				}
			}
			break;
			case "questtop":
			{
				Debug.LogWarning("@@@@@ questtop");
				List<APIRequestBase> requestList = new List<APIRequestBase>();
				requestList.Add(new APIRequestWorldQuestList());
				requestList.Add(new APIRequestWorldQuestMovieList());

				// Both requests go in one access; on success the latest world is selected and the
				// quest list screen opens, and errors are ignored.
				APIAgent.Instance.Access<uWorldQuestList>(requestList,
				                                          (uWorldQuestList res) => {
					
					masterDataManager.questWork.SelectWorldId = UISupporter.GetLatestWorldId();
					
					Action<UIScreenWorldQuestList> act = delegate (UIScreenWorldQuestList _s) {
						_s.BootAreaList();
					};
					RsGUIManager.ReqScreen<UIScreenWorldQuestList>("Quest/UIScreenWorldQuestList", true, false, false, act);
				},
				(APIError e) => {
					return;
				}, false, false, false, false);
			}
			break;
			}
		}
	}

	private void OnLoadEnd()
	{
		LogHelper.Log("OnLoadEnd");
		
		CheckBackAndNext();
	}

	private void CheckBackAndNext()
	{
		LogHelper.Log("CheckBackAndNext:");
		// Toggle states follow the web view's own history, not m_history.
		if(false == webView.isInitialized)
		{
			LogHelper.Log("CheckBackAndNext:NoInitialized");
			return;
		}

		if(null != buttonBack)
		{
			if(true == webView.CanBack())
			{
				LogHelper.Log("CheckBackAndNext:Back True");
				buttonBack.booleanValue = true;
			}
			else
			{
				LogHelper.Log("CheckBackAndNext:Back false");
				buttonBack.booleanValue = false;
			}
		}
		if(null != buttonNext)
		{
			if(true == webView.CanNext())
			{
				LogHelper.Log("CheckBackAndNext:Next true");
				buttonNext.booleanValue = true;
			}
			else
			{
				LogHelper.Log("CheckBackAndNext:Next false");
				buttonNext.booleanValue = false;
			}
		}
	}

	private void OnClick_HistoryBackButton()
	{
		// Navigation waits until the web view is initialized.
		if(webView.isInitialized)
		{
			webView.BackPage();
		}
	}

	private void OnClick_HistoryNextButton()
	{
		if(webView.isInitialized)
		{
			webView.NextPage();
		}
	}
}

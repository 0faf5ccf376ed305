/*
 * Runs as a single persistent Unity component through which game screens send batched server API
 * requests and get typed responses. Callers use preset wrappers (Access, AccessHidden,
 * AccessHiddenForever, AccessFlavor) or screen-specific builders that assemble request lists. The
 * first request of a list becomes the main request and the rest ride along as post units. Access
 * and its wrappers end in _Access, which takes an entry from a fixed pool of eight APIAccess
 * objects and starts its SetAccess coroutine; entries handed out are marked waiting and queued,
 * and Update releases one queued entry per frame. A separate path waits for an asset bundle
 * manifest refresh, reloads changed master and atlas bundles, then resumes a held access through
 * ActionForRetry, while purchase retry results are queued for the next Update.
 */
using System;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Security;
using JsonFx.Json;
using ICSharpCode.SharpZipLib.Zip;


/// <summary>
/// Must sit on a GameObject tagged "APIAgent": Awake counts objects with that tag to keep one
/// instance, and expects APIAgentError and APIAgentAccessHistory components on the same object.
/// </summary>
public class APIAgent : MonoBehaviour
{
	[NonSerialized]
	public DateTime WWWEndTime;
	[NonSerialized]
	public DateTime WWWStartTime;
	[NonSerialized]
	public DateTime WWWEndCbTime;
	[NonSerialized]
	public int WWWErrorCount;

	public const string APP_ID_FOR_IOS = "YOUR_IOS_APP_ID";
	public const string APP_ID_FOR_ANDROID = "YOUR_ANDROID_APP_ID";
	/// <summary>
	/// Wait time passed as showConnectWaitTimer by both AccessHidden overloads; AccessHiddenForever
	/// passes 7200 instead.
	/// </summary>
	public const float ACCESS_HIDDEN_TIME = 3f;
	/// <summary>
	/// Size of the APIAccess pool built in Awake, and so the most accesses GetFreeAccess can hand
	/// out before it returns null.
	/// </summary>
	private const int MAX_REQUEST_BUFFER = 8;

	/// <summary>アセットバンドルビルドバージョン</summary>
	public const string ASSET_BUNDLE_BUILD_VERSION = "1.8.0";

	/// <summary>
	/// Branch name tested by ActivityPath.
	/// </summary>
	static private string api_root_branch = string.Empty;
	/// <summary>
	/// Set by the constructor from ConstantAddr.ApiRootUrl(); static, so every instance and the
	/// static ServerPath share the last value written.
	/// </summary>
	static private string api_root_url = string.Empty;
	public const int APP_VERSION = 7100800;

	/// <summary>
	/// Round-robin cursor into m_oaAccess; GetFreeAccess advances it before each probe, so it holds
	/// the index of the entry last handed out or last probed.
	/// </summary>
	private int indexRequestBuffer;
	private bool isWorking;

	/// <summary>
	/// Holds one public field per response type, named "_" plus the type name, which SetResponse
	/// and GetResponse reach by reflection.
	/// </summary>
	private APITemporary apiTemporary = new APITemporary();

	/// <summary>
	/// Cached by Instance on first lookup; Awake does not set it, so it stays null until some
	/// caller reads Instance.
	/// </summary>
	static private APIAgent instance;
	private APIAgentError m_APIAgentError;
	private APIAgentAccessHistory m_APIAgentAccessHistory;

	private float m_fTimePastInSec;	//!< 適当なメソッドの処理時間の計測用の変数 経過時間

	// 同時にアクセス可能な配列
	private APIAccess[] m_oaAccess;

	// オンラインに復帰後にアクセスする配列
	private List<APIAccessReserve> m_oListAccessReserve;

	// ストアから送信されてきた識別子
	private List<string> m_oListProductId;

	private string manifestName;
	private bool isFinishUpdateManifest;
	private UIDialogLoading connectingDialog;
	private APIAccessBase.SuccessCallback<uTeamInfoSimple> _myPageSuccessCB;

	[SerializeField]
	public bool isUseStorePurchae = true;

	[SerializeField]
	private bool isAccessLog;
	[SerializeField]
	private bool isAPIAccessLog;
	[SerializeField]
	private bool isDataLog;
	[SerializeField]
	private bool isSystemLog;
	[SerializeField]
	private bool isMasterLog;
	[SerializeField]
	private bool isJsonLog;
	[SerializeField]
	private bool isJsonGcOff;

	[SerializeField]
	private string forceUuidNoDecrypt = string.Empty;

	/// <summary>
	/// Fixes the ConstantAddr platform and build settings and only then reads ApiRootUrl, so the
	/// cached root URL is built from these settings. SetIsCbt in Awake runs after this point, so it
	/// does not enter the stored api_root_url string.
	/// </summary>
	public APIAgent()
	{
		ConstantAddr.SetPhoneType(ConstantAddr.PHONE_TYPE.ANDROID);
		ConstantAddr.SetBuildType(ConstantAddr.BUILD_TYPE.LIVE);
		ConstantAddr.SetIsDevPre(false);
		ConstantAddr.SetIsDevVerification(false);
		api_root_url = ConstantAddr.ApiRootUrl();
	}

	public static string ServerPath { get { return api_root_url; } }
	public string ActivityPath
	{ 
		get 
		{
			// An empty branch or "develop" sends activity calls to ConstantAddr.PurchaseApiUrl();
			// any other branch name gives api_root_url followed by "app/ActiveController".
			if(string.IsNullOrEmpty(api_root_branch) || "develop" == api_root_branch)
			{
				return ConstantAddr.PurchaseApiUrl();
			}
			return api_root_url + "app/ActiveController";
		}
	}

	public void ChangeBranchForApiRootUrl(string branch_name)
	{
		// Logs, as a warning, the URL GetUrlPath builds for the information event view path;
		// neither api_root_branch nor api_root_url is changed here.
		LogHelper.LogWarning(Instance.GetUrlPath("information/InformationEventView"));
	}

	public static APIAgent Instance
	{
		get
		{
			// Lazy lookup: the first read searches loaded objects with FindObjectOfType and caches
			// the hit; if none exists the result is null and the search repeats on the next read.
			if (instance == null) {
				instance = (APIAgent) FindObjectOfType(typeof(APIAgent));
			}
			return instance;
		}
	}
	public static APIAgentError InstanceError
	{
		get
		{
			// Dereferences Instance, so a live APIAgent is needed; the value is whatever Awake
			// found with GetComponent, null if that component is absent.
			return Instance.m_APIAgentError;
		}
	}
	public static APIAgentAccessHistory InstanceHistory
	{
		get
		{
			return Instance.m_APIAgentAccessHistory;
		}
	}

	private void OnApplicationPause(bool pause)
	{
		// The pool exists only after Awake has run on the surviving instance; a copy that destroys
		// itself never builds it, hence the null check. Each entry receives the same pause flag.
		if(m_oaAccess != null)
		{
			foreach(APIAccess access in m_oaAccess)
			{
				access.Pause(pause);
			}
		}
	}

	private System.Reflection.FieldInfo GetFieldFromAPITemporary<T>()
	{
		// Maps a type to the field name "_" plus its simple name; for T = uUserStatus the lookup
		// is "_uUserStatus". Type.GetField(string) only finds public fields, so a private field of
		// that name is not matched.
		Type classType = typeof(T);
		return apiTemporary.GetType().GetField("_" + classType.Name);
	}

	public void SetResponse<T>(T response) where T : APIResponseBase
	{
		// The field is chosen from the static type T, not response.GetType(), so passing a derived
		// object typed as its base stores it in the base type's field.
		System.Reflection.FieldInfo fieldInfo = GetFieldFromAPITemporary<T>();
		// With no matching field the response is dropped after an error log; nothing is stored.
		if (fieldInfo == null)
		{
			LogHelper.LogError("not found instance of " + response.GetType());
			return;
		}
		fieldInfo.SetValue(apiTemporary, response);
	}

	public T GetResponse<T>() where T : APIResponseBase
	{
		System.Reflection.FieldInfo fieldInfo = GetFieldFromAPITemporary<T>();
		// No null check here, so T must have a matching field on APITemporary. The as-cast yields
		// null both when nothing was stored and when the stored object is not a T.
		object resObj = fieldInfo.GetValue(apiTemporary);
		return resObj as T;
	}

	public float GetTimePast()
	{
		return m_fTimePastInSec;
	}

	/// <summary>
	/// Restarts the stopwatch that Update advances by Time.deltaTime; GetTimePast then returns
	/// seconds since this call, counted only on frames where this component's Update runs.
	/// </summary>
	public void ClearTimePast()
	{
		m_fTimePastInSec = 0.0f;
	}

	/// <summary>
	/// These properties return fixed values; the similarly named Inspector fields above do not
	/// affect them.
	/// </summary>
	public bool IsAccessLog { get { return false; } }
	public bool IsAPIAccessLog { get { return false; } }
	public bool IsDataLog { get { return false; } }
	public bool IsSystemLog { get { return false; } }
	public bool IsMasterLog { get { return false; } }
	public bool IsJsonLog { get { return false; } }
	public bool IsJsonGcOff { get { return false; } }
	public bool IsUseStorePurchae { get { return true; } }

	public enum eLocalizeType
	{
		JAPAN   = 0,
		ENGLISH  = 1,
		RUSSIAN  = 2,
		AUSTRALIA  = 3
	};
	[SerializeField]
	private eLocalizeType localizeType;
	public eLocalizeType LocalizeType { get { return localizeType; } }

	public enum OS_TYPE
	{
		NONE    = 0,
		IOS     = 1,
		ANDROID = 2,
		AUMARKET = 3
	};
	/// <summary>
	/// Fixed to ANDROID, so IsIOS is always false and IsANDROID always true.
	/// </summary>
	public OS_TYPE OsType
	{
		get { return (OS_TYPE.ANDROID); }
	}

	int _userId;			// UserID
	/// <summary>
	/// Incremented by _Access each time a pool entry is obtained, so it counts started accesses; a
	/// full pool and AccessFake leave it unchanged.
	/// </summary>
	int m_nApiSequenceId;	// APIアクセスカウンタ

	public int userId { get { return _userId; } }
	public void SetUserId(int id) { _userId = id; }

	public bool IsIOS	 	{ get { return (OsType == OS_TYPE.IOS);     } }
	public bool IsANDROID	{ get { return (OsType == OS_TYPE.ANDROID); } }
	public int SequenceId { get { return m_nApiSequenceId; } }

	/// <summary>
	/// Runs on every copy that loads. The CBT flag is pushed into ConstantAddr before the duplicate
	/// check, so even a copy about to be destroyed sets it.
	/// </summary>
	void Awake()
	{
		ConstantAddr.SetIsCbt(masterDataManager.Instance.IS_CBT);
		// インスタンスが複数個発生したら、自分を削除する
		GameObject[] apiAgents = GameObject.FindGameObjectsWithTag("APIAgent");
		// Destroy is deferred to the end of the frame, so the tag count still includes this
		// object; a later-loaded copy sees the persistent agent plus itself and removes itself,
		// leaving the first one in place.
		if(apiAgents.Length > 1)
		{
			Destroy(this.gameObject);
		}
		else// 一個だけである事が確認済みなら、自分を常駐させる
		{
			DontDestroyOnLoad(this.gameObject);

			m_oaAccess = new APIAccess[MAX_REQUEST_BUFFER];
			for(int i=0;i<m_oaAccess.Length; ++i)
			{
				m_oaAccess[i] = new APIAccess(i);
			}

			// Starts at 1, so the first GetFreeAccess advances to 2 and probes entries 2 to 7,
			// then 0 and 1.
			indexRequestBuffer = 1;

			m_oListAccessReserve = new List<APIAccessReserve>();

			m_oListProductId = new List<string>();

			m_APIAgentError = this.gameObject.GetComponent<APIAgentError>();
			if(m_APIAgentError == null)
			{
				LogHelper.LogError( "no exist APIAgentError script");
			}

			m_APIAgentAccessHistory = this.gameObject.GetComponent<APIAgentAccessHistory>();
			if(m_APIAgentAccessHistory == null)
			{
				// A missing history component is reported only when the loaded level is named
				// "main"; elsewhere its absence is silent and InstanceHistory returns null.
				if(Application.loadedLevelName == "main")
				LogHelper.LogError( "no exist APIAgentAccessHistory script");
			}
		}
	}

	/*
	 * 更新処理
	 */
	void Update () {
		// ストアからの支払い失敗チェックループ
		foreach(string productId in m_oListProductId)
		{
			// Product ids queued by purchaseRetrySuccess are drained here once per frame, each
			// passed to SendProductIdForPartyTrack.
			SendProductIdForPartyTrack( productId );
		}
		// Cleared after the loop rather than inside it, since removing from a List during foreach
		// throws InvalidOperationException.
		m_oListProductId.Clear();

		// Releases at most one queued pool entry per frame; with three accesses requested in one
		// frame, their IsWait flags clear over the next three Updates in request order.
		NextStartAccess();

		m_fTimePastInSec += Time.deltaTime;
	}

	/// <summary>
	/// アセットバンドルマニフェスト更新用アクセス
	/// </summary>
	/// <param name="_manifestName"></param>
	/// <param name="access"></param>
	/// <param name="request"></param>
	/// <param name="successCB"></param>
	/// <param name="errorCB"></param>
	/// <typeparam name="T"></typeparam>
	public void AccessForAssetBundleManifestData<T>(string _manifestName
	                                              , APIAccess access
	                                              , APIAccessRequestData request
	                                              , APIAccessBase.SuccessCallback<T> successCB
	                                              , APIAccessBase.ErrorCallback errorCB
	                                              )
		where T : APIResponseBase
	{
		// Both fields are single slots shared by every call, so a second call before the first
		// finishes overwrites the manifest name and shares the same completion flag.
		this.manifestName = _manifestName;
		this.isFinishUpdateManifest = false;
		
		// The coroutine polls the flag lowered just above; the update request below is what
		// eventually raises it through OnCompleteUpdateAssetBundleManifestVersion.
		RsUtil.StartCoroutineSafe(this, UpdateAssetBundleManifestVersionCoroutine<T>(access, request, successCB, errorCB));
		
		VersionDataMgr.UpdateAssetBundleManifestVersion(manifestName, OnCompleteUpdateAssetBundleManifestVersion);
	}
	
	private void OnCompleteUpdateAssetBundleManifestVersion(bool ret)
	{
		// Success raises the flag the coroutine waits on; failure reissues the request with the
		// stored manifest name and this same callback, so failures retry without limit and the
		// flag stays down until one succeeds.
		if (ret)
		{
			this.isFinishUpdateManifest = true;
		}
		else
		{
			// リトライ
			VersionDataMgr.UpdateAssetBundleManifestVersion(manifestName, OnCompleteUpdateAssetBundleManifestVersion);
		}
	}


	private System.Collections.IEnumerator UpdateAssetBundleManifestVersionCoroutine<T>(APIAccess access
	                                                                          , APIAccessRequestData request
	                                                                          , APIAccessBase.SuccessCallback<T> successCB
	                                                                          , APIAccessBase.ErrorCallback errorCB
	                                                                          )
		where T : APIResponseBase
	{
		// Polls once per frame with no timeout, so this waits as long as the manifest retries keep
		// failing.
		while (!isFinishUpdateManifest)
		{
			yield return null;
		}

		// Lowered again after being consumed, so the next manifest update starts from a cleared
		// flag.
		isFinishUpdateManifest = false;

		RsUtil.StartCoroutineSafe(this, UpdateAssetCoroutine<T>(access, request, successCB, errorCB));
	}
	
	private System.Collections.IEnumerator UpdateAssetCoroutine<T>(APIAccess access
	                                                               , APIAccessRequestData request
	                                                               , APIAccessBase.SuccessCallback<T> successCB
	                                                               , APIAccessBase.ErrorCallback errorCB
	                                                               ) 
		where T : APIResponseBase
	{

		// 更新マネージャで指定されたマスタやアトラスの更新
		yield return RsUtil.StartCoroutineSafe(this, UpdateMasterAndAtlasForAssetBundle());
		
		// After the master and atlas reloads finish, the held access is run again through
		// ActionForRetry with ERROR_TYPE.NONE, passing back the original request and both
		// callbacks.
		access.ActionForRetry(APIError.ERROR_TYPE.NONE, request, successCB, errorCB);
	}
	
	public IEnumerator UpdateMasterAndAtlasForAssetBundle()
	{
		// マスタやアトラス更新
		RsAssetBundleManifestInfoList infoListNew = RsSingleton<RsAssetManager>.Instance.GetAssetBundleManifestInfoList();

		Debug.LogWarning("KKK UpdateAssetCoroutine");

		if (infoListNew != null)
		{
			// マスタ更新
			{
				List<RsAssetBundleManifestInfo> listNew = infoListNew.GetInfoListFromLabel("Master");
				foreach (RsAssetBundleManifestInfo listElm in listNew)
				{
					// Only entries whose cached version differs from the manifest version reload;
					// each yield waits for one load, so masters load one at a time and all of them
					// before any atlas.
					if (listElm != null && listElm.CacheVersion != listElm.strVersion)
					{
						Debug.LogWarning("KKK UpdateAssetCoroutine Update Master !!!!! : " + listElm.mainAssetName);

						LogHelper.Log("*** version update : " + listElm.bundleName + ", ver " + listElm.CacheVersion + " != "  + listElm.strVersion);

						yield return masterDataManager.Instance.LoadMasterAsync(listElm.mainAssetName, true);
					}
				}
			}
			
			// アトラス更新
			{
				List<RsAssetBundleManifestInfo> listNew = infoListNew.GetInfoListFromLabel("Atlas");
				foreach (RsAssetBundleManifestInfo listElm in listNew)
				{
					// Same version test as the master pass, applied per atlas entry.
					if (listElm != null && listElm.CacheVersion != listElm.strVersion)
					{
						LogHelper.Log("*** atlas update : " + listElm.bundleName + ", ver " + listElm.CacheVersion + " != "  + listElm.strVersion);

						yield return RsSingleton<RsAssetManager>.Instance.LoadAtlas(listElm);
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// 支払い用に単一のアクセスだけ送信する簡易メソッド
	/// </summary>
	public Coroutine AccessFlavor<T>(APIRequestBase request, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB)
		where T : APIResponseBase
	{
		// Preset: no retry, no indicator, no error dialog, isNoBack and isNoTop set to 1, wait
		// time 0, monitor not ignored.
		return Access<T>(request, successCB, errorCB
		                 , postList:null
		                 , isRetry:false
		                 , isNoStash:false
		                 , isInvisibleIndicator:true
		                 , isInvisibleErrorDialog:true
		                 , isNoBack:1
		                 , isNoTop:1
		                 , showConnectWaitTimer:0f
		                 , isIgnoreMonitor:false);
	}

	/// <summary>
	/// 支払い用に複数のアクセスだけ送信する簡易メソッド
	/// </summary>
	public Coroutine AccessFlavor<T>(List<APIRequestBase> requestList, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB)
		where T : APIResponseBase
	{
		// Same presets as the single-request overload; the list Access splits the list into main
		// request and post units.
		return Access<T>(requestList, successCB, errorCB
		                 , isRetry:false
		                 , isNoStash:false
		                 , isInvisibleIndicator:true
		                 , isInvisibleErrorDialog:true
		                 , isNoBack:1
		                 , isNoTop:1
		                 , showConnectWaitTimer:0f
		                 , isIgnoreMonitor:false);
	}

	/// <summary>UIConnectIconを出さないアクセス:	エラーは通常通りにアクティベートされる</summary>
	public Coroutine AccessHidden<T>(APIRequestBase request, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB)
		where T : APIResponseBase
	{
		// Preset: retry on, indicator hidden, error dialog shown, isNoBack and isNoTop -1, wait
		// time ACCESS_HIDDEN_TIME.
		return Access<T>(request, successCB, errorCB
		                 , postList:null
		                 , isRetry:true
		                 , isNoStash:false
		                 , isInvisibleIndicator:true
		                 , isInvisibleErrorDialog:false
		                 , isNoBack:-1
		                 , isNoTop:-1
		                 , showConnectWaitTimer:ACCESS_HIDDEN_TIME
		                 , isIgnoreMonitor:false);
	}
	public Coroutine AccessHidden<T>(List<APIRequestBase> requestList, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB)
		where T : APIResponseBase
	{
		return Access<T>(requestList, successCB, errorCB
		                 , isRetry:true
		                 , isNoStash:false
		                 , isInvisibleIndicator:true
		                 , isInvisibleErrorDialog:false
		                 , isNoBack:-1
		                 , isNoTop:-1
		                 , showConnectWaitTimer:ACCESS_HIDDEN_TIME
		                 , isIgnoreMonitor:false);
	}

	/// <summary>UIConnectIconを出さないアクセス:	エラーは通常通りにアクティベートされる</summary>
	public Coroutine AccessHiddenForever<T>(APIRequestBase request, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB)
		where T : APIResponseBase
	{
		// Differs from AccessHidden only in a 7200 wait time and isIgnoreMonitor true, which is
		// handed on to APIAccess.SetAccess.
		return Access<T>(request, successCB, errorCB
		                 , postList:null
		                 , isRetry:true
		                 , isNoStash:false
		                 , isInvisibleIndicator:true
		                 , isInvisibleErrorDialog:false
		                 , isNoBack:-1
		                 , isNoTop:-1
		                 , showConnectWaitTimer:7200f
		                 , isIgnoreMonitor:true);
	}
	public Coroutine AccessHiddenForever<T>(List<APIRequestBase> requestList, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB)
		where T : APIResponseBase
	{
		return Access<T>(requestList, successCB, errorCB
		                 , isRetry:true
		                 , isNoStash:false
		                 , isInvisibleIndicator:true
		                 , isInvisibleErrorDialog:false
		                 , isNoBack:-1
		                 , isNoTop:-1
		                 , showConnectWaitTimer:7200f
		                 , isIgnoreMonitor:true);
	}

	// AccessHiddenForeverをTutorial用に見やすくしただけ
	public Coroutine AccessHiddenTutorial<T>(APIRequestBase request, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB)
		where T : APIResponseBase
	{
		// Same presets as the single-request AccessHiddenForever.
		return AccessHiddenForever<T>(request, successCB, errorCB);
	}

	/// <summary>UIConnectIconを出さないアクセス:	エラーは外部から設定</summary>
	public Coroutine AccessFake<T>(List<APIRequestBase> requestList, string key, APIAccessBase.SuccessCallback<T> successCB)
		where T : APIResponseBase
	{
		// The response text is taken from UISupporter by key and later handed to
		// APIAccess.AccessFake together with the request data.
		string fake = UISupporter.GetSimpleJsonResponse(key);

		List<APIAccessRequestUnit> postList = null;
		// Same split as the list Access: index 0 becomes the main request and the rest post units;
		// an empty list fails at requestList[0].
		if(requestList.Count > 1)
		{
			postList = new List<APIAccessRequestUnit>();
			for(int i=1; i<requestList.Count; i++)
			{
				APIAccessRequestUnit post = new APIAccessRequestUnit(requestList[i]);
				postList.Add(post);
			}
		}

		APIAccessRequestData requestData = new APIAccessRequestData(requestList[0], postList);
		// As in _Access, a full pool returns null and starts nothing.
		APIAccess access = GetFreeAccess();
		if(access == null)
		{
			return null;
		}
		// Unlike _Access, this neither shows the connecting indicator nor bumps the sequence
		// counter, though GetFreeAccess still marks the entry waiting and queues it.
		return RsUtil.StartCoroutineSafe(this, access.AccessFake<T>(requestData, fake, successCB));
	}

	// アクセス
	public Coroutine Access<T>(
		APIRequestBase			request,
		APIAccessBase.SuccessCallback<T> successCB,
		APIAccessBase.ErrorCallback errorCB,
		List<APIAccessRequestUnit>		postList = null,
		bool			isRetry = false,
		bool			isNoStash = false, 
		bool 			isInvisibleIndicator = false, 
		bool			isInvisibleErrorDialog = false, 
		int 			isNoBack = -1, 
		int				isNoTop = -1, 
		float			showConnectWaitTimer = 0f, 
		bool			isIgnoreMonitor = false 
		)
		where T : APIResponseBase
	{
		// With postList null the request data holds only the main request; the trailing null fills
		// the access parameter of _Access.
		APIAccessRequestData requestData = new APIAccessRequestData(request, postList);
		return _Access<T>(requestData, successCB, errorCB
		                       , isRetry
		                       , isNoStash
		                       , isInvisibleIndicator
		                       , isInvisibleErrorDialog
		                       , isNoBack
		                       , isNoTop
		                       , showConnectWaitTimer
		                       , isIgnoreMonitor
		                       , null);
	}

	public Coroutine Access<T>(
		List<APIRequestBase>	requestList,
		APIAccessBase.SuccessCallback<T> 	successCB, 
		APIAccessBase.ErrorCallback errorCB, 
		bool 					isRetry = false, 
		bool					isNoStash = false, 
		bool 					isInvisibleIndicator = false, 
		bool					isInvisibleErrorDialog = false, 
		int 					isNoBack = -1, 
		int 					isNoTop = -1,
		float					showConnectWaitTimer = 0f, 
		bool					isIgnoreMonitor = false
		)
		where T : APIResponseBase
	{
		List<APIAccessRequestUnit> postList = null;
		// One request gives a null postList; three requests give the first as main request and a
		// two-unit postList for entries 1 and 2. The list must not be empty, since index 0 is read
		// without a check.
		if(requestList.Count > 1)
		{
			postList = new List<APIAccessRequestUnit>();
			for(int i=1; i<requestList.Count; i++)
			{
				APIAccessRequestUnit post = new APIAccessRequestUnit(requestList[i]);
				postList.Add(post);
			}
		}

		APIAccessRequestData requestData = new APIAccessRequestData(requestList[0], postList);
		return _Access(requestData, successCB, errorCB
		               , isRetry
		               , isNoStash
		               , isInvisibleIndicator
		               , isInvisibleErrorDialog
		               , isNoBack
		               , isNoTop
		               , showConnectWaitTimer
		               , isIgnoreMonitor
		               , null);
	}


	// アクセス
	private Coroutine _Access<T>(
		APIAccessRequestData	requestData,
		APIAccessBase.SuccessCallback<T> 	successCB, 
		APIAccessBase.ErrorCallback errorCB, 
		bool 					isRetry, 
		bool					isNoStash, 
		bool 					isInvisibleIndicator = false, 
		bool					isInvisibleErrorDialog = false, 
		int						isNoBack = -1, 
		int 					isNoTop = -1, 
		float					showConnectWaitTimer = 0f, 
		bool					isIgnoreMonitor = false, 
		APIAccess access = null)
		where T : APIResponseBase
	{
		string ActivityId = requestData.ActivityId;
		// A full pool yields null without queuing anything; the caller then gets null, no
		// coroutine runs and no indicator appears.
		APIAccess nextAccess = GetFreeAccess();
		if(nextAccess != null)
		{
			// Counted only once a pool entry is secured.
			m_nApiSequenceId++;
			int retryCount = 0;
			

			LogHelper.Log("<color=red>Access Index " + nextAccess.Index + "</color>");

			// isInvisibleIndicator is inverted into the show flag; the wait time reaches the
			// indicator only when it is shown.
			ReadyForAccess(isInvisibleIndicator==false, showConnectWaitTimer);
			// retryCount starts at 0 on every fresh access.
			return RsUtil.StartCoroutineSafe(this, nextAccess.SetAccess<T>(requestData, successCB, errorCB, isRetry, retryCount, isIgnoreMonitor));
		}
		return null;
    }

	private void ReadyForAccess(bool isShowIndicator, float showConnectWaitTimer = 0f)
	{
		// 接続通知
		if(isShowIndicator)
		{
			ShowConnectingIndicator(showConnectWaitTimer);
		}
	}

	/*
	 * 空いている API ユニットを返します
	 */
	private APIAccess GetFreeAccess () 
	{
		// Probes each of the ei entries once, starting just after the cursor and wrapping to 0;
		// with the cursor at 6 the order is 7, 0, 1, up to 6. The first entry whose IsValid() is
		// false is taken.
		int ei = m_oaAccess.Length;

	    for(int i=0; i<ei; ++i)
		{
			indexRequestBuffer++;
			if(indexRequestBuffer >= ei)
			{
				indexRequestBuffer = 0;
			}

			// 使われていないアクセスがあれば
			if(!m_oaAccess[indexRequestBuffer].IsValid())
			{
				
				// Taking an entry marks it waiting and queues it; NextStartAccess clears IsWait
				// for queued entries one per Update, in FIFO order.
				m_oaAccess[indexRequestBuffer].IsWait=true;
				accessQueue.Enqueue(m_oaAccess[indexRequestBuffer]);
				return m_oaAccess[indexRequestBuffer];
			}
		}
		return null;
	}

	public void FinishAccess()
	{
		isWorking = false;
	}

	public void NextStartAccess()
	{
		if(accessQueue.Count>0)
		{
			var TempAccess = accessQueue.Dequeue();
			if(TempAccess!=null)
			{
				TempAccess.IsWait = false;
				Debug.Log("<color=yellow> APIAccees go index "+TempAccess.Index+"</color>");
			}
		}
	}

	private Queue<APIAccess> accessQueue = new Queue<APIAccess>();
	
	/// <summary>
	/// Counts entries whose IsValid() is true, the opposite test to GetFreeAccess, so the entries
	/// counted here are those GetFreeAccess would skip.
	/// </summary>
	public int GetActiveAccessNum()
	{
	    int i = 0;
	    int n = 0;
		int nLength = m_oaAccess.Length;
	    for(; i<nLength; ++i)
		{
			// 使われていないアクセスがあれば
			if(m_oaAccess[i].IsValid())
			{
				++n;
			}			
		}

		return n;
	}

	public APIAccessReserve PopAccessReserve()
	{
		// FIFO: takes element 0; Remove deletes the first equal item, which is that same element.
		// An empty list gives null.
		if( 0 < m_oListAccessReserve.Count)
		{
			APIAccessReserve oAccessReserve = m_oListAccessReserve[0];
			m_oListAccessReserve.Remove(oAccessReserve);
			return oAccessReserve;
		}
		return null;
	}
	
	public void ResetAllAccess()
	{
		// すべてのAPIAccessをリセットする
		for(int i=0; i<m_oaAccess.Length; i++)
		{
			// Every entry is reset and the release queue emptied, so no reset entry later has
			// IsWait cleared by a stale queue slot.
			m_oaAccess[i].Reset();
		}
		accessQueue.Clear();
	}

	// afterPath はスラッシュから始まらないとおかしい
	public string FixPath(string afterPath)
	{
		// null or empty yields an empty string, not ServerPath.
		if(null == afterPath || afterPath.Length <= 0)
		{
			return string.Empty;
		}

		// Strips every leading slash, so "//user/status" becomes "user/status" and the result is
		// ServerPath + "user/status"; later slashes are kept.
		while(afterPath.IndexOf('/') == 0)
		{
			afterPath = afterPath.Substring(1);
		}

		string resultValueList = ServerPath + afterPath;
		return resultValueList;
	}
	public string GetUrlBasePath()
	{
		return ServerPath;
	}
	// スラッシュから始まるURL
	public string GetUrlPath(string dirPath)
	{
		// Unlike FixPath, dirPath is appended unchanged, with no slash trimming or null check; a
		// null dirPath yields just ServerPath, as string concatenation treats null as empty.
		return ServerPath + dirPath;
	}

	// 支払いリトライ処理のスタートアップ
	public void RetryTransactionStartUp()
	{
	}
	// 支払いリトライ処理
	public void RetryTransaction()
	{
	}
    
	// 支払い失敗時の処理
	public static void purchaseRetrySuccess(string res) 
	{
		
		// res must be JSON holding reqData and resData objects, each keyed by the same request
		// code; productId comes from the request side and status from the response side.
		Rising.JSONObject _jsonObj= new Rising.JSONObject(res);

		// リクエストデータを取得する
		Rising.JSONObject _jsonObjRequest= _jsonObj.GetJSONObject("reqData");

		// レスポンスデータを取得する
		Rising.JSONObject _jsonObjResponse = _jsonObj.GetJSONObject("resData");
		// 支払い情報を取得する
		Rising.JSONObject _jsonObjRequestTransaction = _jsonObjRequest.GetJSONObject("060103");
		string productId = _jsonObjRequestTransaction.GetString("productId");

		// 検証の成功$データを取得する
		Rising.JSONObject _jsonObjResponseVerify = _jsonObjResponse.GetJSONObject("060103");
		string status = _jsonObjResponseVerify.GetString("status");
		// Only status "1" with a non-null productId queues the id, which the next Update drains;
		// Instance must resolve to a live agent whose Awake built the list.
		if(status == "1" && productId != null)
		{
			Instance.m_oListProductId.Add(productId);
		}
	}
	// 支払いSDKとサーバーとの疎通が失敗しました
	private void SendProductIdForPartyTrack(string productId)
	{
	}
	public static void purchaseRetryError(int state, string res) 
	{
	}
	
	// 「接続中」アイテムを表示
	public void ShowConnectingIndicator(float _waitTime=0f)
	{
		// Every indicator show and hide in this class is gated by ShowLoadingDialog, so setting it
		// false suppresses them all.
		if(ShowLoadingDialog == true)
		{
			// Background alpha is 1/255 with the last flag false; ForceShowConnectingIndicator
			// passes the caller's alpha and true.
			UIDialogLoadingConnect.ShowDialog(true, _waitTime, 1f / 255f, false);
		}
	}

	public void ForceShowConnectingIndicator(float _waitTime=1f, float _bgAlpha=0f)
	{
		if(ShowLoadingDialog == true)
		{
			float _tempWaitTime = _waitTime;
			UIDialogLoadingConnect.ShowDialog(true, _tempWaitTime, _bgAlpha, true);
		}
	}

	// 「接続中」アイテムをdestroy+Load
	public void HideConnectingIndicator()
	{
		if(ShowLoadingDialog == true)
		{
			// HideConnectingIndicator passes false as the second flag;
			// ForceHideConnectingIndicator passes true.
			UIDialogLoadingConnect.HideDialog(true, false);
		}
	}
	// 「接続中」アイテムをdestroy
	public void ForceHideConnectingIndicator()
	{
		if(ShowLoadingDialog == true)
		{
			UIDialogLoadingConnect.HideDialog(true, true);
		}
	}

	[HideInInspector]
	public bool ShowLoadingDialog = true;


	public List<APIRequestBase> GetWorldInfoRequestList(APIAccessParameter param)
	{
		List<APIRequestBase> list = new List<APIRequestBase>();

		APIRequestQuestWorldInfo request1 = new APIRequestQuestWorldInfo();
		// A null world type list is replaced by [0] and written back into param, so the caller's
		// parameter object keeps that default afterwards.
		if ( param.m_nQuestWorldTypeList == null )
		{
			param.m_nQuestWorldTypeList = new List<object>();
			param.m_nQuestWorldTypeList.Add( 0 );
		}
		request1.type = param.m_nQuestWorldTypeList;
		list.Add(request1);

		APIRequestRaidbossList request4 = new APIRequestRaidbossList();
		list.Add(request4);

		return list;
	}

	public List<APIRequestBase> GetMissionInfoRequestList(APIAccessParameter param)
	{
		List<APIRequestBase> list = new List<APIRequestBase>();

		APIRequestQuestMissionInfo request1 = new APIRequestQuestMissionInfo();
		// In CBT builds worldId comes from param only during the tutorial, otherwise it is 1;
		// outside CBT it is copied only when positive, so 0 or a negative id leaves the request's
		// own default.
		if(masterDataManager.Instance.IS_CBT)
		{
			if(RsSingleton<TutorialManager>.Instance.IsTutorial == true)
			{
				request1.worldId = param.m_nQuestWorldId;
			}
			else
			{
				request1.worldId = 1;
			}
		}
		else
		{
			if(param.m_nQuestWorldId > 0)
			{
				request1.worldId = param.m_nQuestWorldId;
			}
		}
		// The quest mission request leads the list and so is the main request.
		list.Add(request1);

		APIRequestMissionNormalList request5 = new APIRequestMissionNormalList();
		list.Add(request5);

		APIRequestInfoEventMovieList movieRequest = new APIRequestInfoEventMovieList();
		list.Add(movieRequest);

		return list;
	}

	public Coroutine AccessTeamEdit(APIAccessParameter param, APIAccessBase.SuccessCallback<APIResponseTeamEdit> successCB, APIAccessBase.ErrorCallback errorCB, bool _isCheck = false)
	{
		APIRequestTeamEdit request = new APIRequestTeamEdit();
		request.teamId			= param.m_nTeamId;
		request.teamName		= param.m_nTeamName;
		request.teamMemo		= param.m_nTeamMemo;
		request.teamComment		= param.m_nTeamComment;
		// check is set to 1 only for a check call; otherwise the request keeps its default value.
		if( _isCheck == true ) request.check = 1;

		// Every option is spelled out, and each matches the Access default.
		return Access(
			request,
			successCB,
			errorCB,
			postList:null,
			isRetry:false,
			isNoStash:false,
			isInvisibleIndicator:false,
			isInvisibleErrorDialog:false,
			isNoBack:-1,
			isNoTop:-1,
			showConnectWaitTimer:0,
			isIgnoreMonitor:false);
	}

	// チームレコード募集機能----------------
	public Coroutine AccessTeamRecruitRegister(APIAccessParameter param, APIAccessBase.SuccessCallback<APIResponseRecruitRegister> successCB, APIAccessBase.ErrorCallback errorCB)
	{
		return null;
	}

	public Coroutine AccessFullMoonTop(APIAccessBase.SuccessCallback<uFullMoonQuestList> successCB, APIAccessBase.ErrorCallback errorCB)
	{
		// Nine requests go out in one batch; the full moon quest list is first and so becomes the
		// main request.
		List<APIRequestBase> aList = new List<APIRequestBase>();

		aList.Add(new APIRequestFullMoonQuestList());
		aList.Add(new APIRequestFullMoonRewardStatus());
		aList.Add(new APIRequestRaidbossList());
		aList.Add(new APIRequestMineQuestList());
		aList.Add(new APIRequestSystemGetTime());
		aList.Add(new APIRequestFullMoonMovieList());

		APIRequestSystemBannerList bannerRequest = new APIRequestSystemBannerList();
		bannerRequest.displayPlaceBit = 64;

		aList.Add(bannerRequest);

		APIRequestDatabaseUnityConstList clientRequest = new APIRequestDatabaseUnityConstList();
		clientRequest.unityKeyList = new List<string>();
		clientRequest.unityKeyList.Add("fmoonLastQuestId");
		clientRequest.unityKeyList.Add("fmoonLoopFirstQuestId");
		clientRequest.unityKeyList.Add("fmoonNormalQuestRewardCount");
		clientRequest.unityKeyList.Add("fmoonFirstExtraRewardId");

		aList.Add(clientRequest);
		aList.Add(new APIRequestTeamInfo());

		// Sent through AccessHidden; the wrapped callback runs UIFullMoon.Init() before the
		// caller's success callback, while errors go straight to errorCB.
		return AccessHidden(aList
		                 , new APIAccessBase.SuccessCallback<uFullMoonQuestList>
		                 (
							 (res) =>
							{
								UIFullMoon.Init();
								successCB(res);
							}
						 )
		                 , errorCB);
	}

	public Coroutine AccessMineTop(APIAccessBase.SuccessCallback<uMineQuestList> successCB, APIAccessBase.ErrorCallback errorCB)
	{
		
		// Six requests led by the mine quest list, sent through Access with retry on and the
		// indicator shown.
		List<APIRequestBase> aList = new List<APIRequestBase>();
		aList.Add(new APIRequestMineQuestList());
		aList.Add(new APIRequestMineQuestRewardStatus());
		aList.Add(new APIRequestMineBeforeQuestList());
		aList.Add(new APIRequestSystemGetTime());

		APIRequestSystemBannerList bannerRequest = new APIRequestSystemBannerList();
		bannerRequest.displayPlaceBit = 128;
		aList.Add(bannerRequest);

		APIRequestDatabaseUnityConstList clientRequest = new APIRequestDatabaseUnityConstList();
		clientRequest.unityKeyList = new List<string>();
		clientRequest.unityKeyList.Add("mineDailyFoundNumMax");
		clientRequest.unityKeyList.Add("mineLimitTimeSec");
		clientRequest.unityKeyList.Add("mineLoopQuestId");

		aList.Add(clientRequest);

		return Access(aList
		                 , new APIAccessBase.SuccessCallback<uMineQuestList>
		                 (
							 (res) =>
							{
								// UIMine.Init() runs before the caller's callback, as in
								// AccessFullMoonTop.
								UIMine.Init();
								successCB(res);
							}
						 )
		                 , errorCB
		              , isRetry:true
			, isNoStash:false
			, isInvisibleIndicator:false
			, isInvisibleErrorDialog:false
			, isNoBack:-1
			, isNoTop:-1
			, showConnectWaitTimer:0f);
	}
	
	public Coroutine AccessMineTop_FromMypage(APIAccessBase.SuccessCallback<uMineQuestList> successCB, APIAccessBase.ErrorCallback errorCB)
	{
		
		// A reduced three-request set of the mine top: no reward status, previous quest list or
		// banner request.
		List<APIRequestBase> aList = new List<APIRequestBase>();
		aList.Add(new APIRequestMineQuestList());
		aList.Add(new APIRequestSystemGetTime());
		
		APIRequestDatabaseUnityConstList clientRequest = new APIRequestDatabaseUnityConstList();
		clientRequest.unityKeyList = new List<string>();
		clientRequest.unityKeyList.Add("mineDailyFoundNumMax");
		clientRequest.unityKeyList.Add("mineLimitTimeSec");
		clientRequest.unityKeyList.Add("mineLoopQuestId");
		
		aList.Add(clientRequest);
		
		return Access(aList
		              , new APIAccessBase.SuccessCallback<uMineQuestList>
		              (
			(res) =>
			{
				UIMine.Init();
				successCB(res);
			}
		)
		              , errorCB
		              , isRetry:true
		              , isNoStash:false
		              , isInvisibleIndicator:false
		              , isInvisibleErrorDialog:false
		              , isNoBack:-1
		              , isNoTop:-1
		              , showConnectWaitTimer:0f);
	}
	
	/** システム通知詳細の取得 */
	public APIRequestSystemDetectGet GetSystemDetectGet()
	{
		// Always the same four categories, so every add or delete batch built below re-reads all
		// four.
		APIRequestSystemDetectGet request = new APIRequestSystemDetectGet();
		request.categoryIds = new List<int>();
		request.categoryIds.Add( (int)APIDetect.CATEGORY.HOME );
		request.categoryIds.Add( (int)APIDetect.CATEGORY.WORLD );
		request.categoryIds.Add( (int)APIDetect.CATEGORY.QUEST );
		request.categoryIds.Add( (int)APIDetect.CATEGORY.COMPANY );
		
		return request;
	}
	/** システム通知詳細の取得リクエスト付き取得(※外部から受け取る) */
	public List<APIRequestBase> GetSystemDetectAddRequest( APIDetect.CATEGORY category, int bit )
	{
		List<APIRequestBase> reqList = new List<APIRequestBase>();
		
		APIRequestSystemDetectAdd request = new APIRequestSystemDetectAdd();
		request.categoryId = category;
		request.detectBits = new List<int>();
		request.detectBits.Add( bit );
		reqList.Add( request );
		// The get request follows the add in the list, so the batch carries the change followed by
		// a read of the four categories.
		reqList.Add( Instance.GetSystemDetectGet() );
		
		return( reqList );
	}

	/** システム通知-設定 */
	public Coroutine AccessSystemDetectAdd( APIDetect.CATEGORY category, int bit, APIAccessBase.SuccessCallback<APIResponseBase> successCB, APIAccessBase.ErrorCallback errorCB, List<APIRequestBase> requestList = null)
	{
		// Extra requests are appended after the add and get pair, so they never become the main
		// request.
		List<APIRequestBase> reqList = GetSystemDetectAddRequest( category, bit );
		if(requestList != null)
		{
			reqList.AddRange(requestList);
		}
		return Instance.AccessHidden<APIResponseBase>( reqList, successCB, errorCB );
	}
	
	/** システム通知-削除 */
	public Coroutine AccessSystemDetectDelete( APIDetect.CATEGORY category, int bit, APIAccessBase.SuccessCallback<APIResponseBase> successCB, APIAccessBase.ErrorCallback errorCB )
	{
		List<APIRequestBase> reqList = GetSystemDetectDelete(category, bit);
		return Instance.AccessHidden<APIResponseBase>( reqList, successCB, errorCB );
	}

	/** システム通知-削除を集約*/
	public List<APIRequestBase> GetSystemDetectDelete( APIDetect.CATEGORY category, int bit )
	{
		List<APIRequestBase> reqList = new List<APIRequestBase>();
		
		APIRequestSystemDetectDelete request = new APIRequestSystemDetectDelete();
		request.categoryId = category;
		request.deleteBits = new List<int>();
		request.deleteBits.Add( bit );
		reqList.Add( request );
		reqList.Add( Instance.GetSystemDetectGet() );
		
		return reqList;
	}

	///////////////////////////////////////////////// 通信リクエスト集ここから /////////////////////////////////////////////////


	public List<APIRequestBase> GetUserStatusRequestList(APIRequestBase insertRequest = null)
	{
		// User status is always first and so the main request; an insertRequest, when given, goes
		// second, ahead of the fixed requests.
		List<APIRequestBase> list = new List<APIRequestBase>();
		
		list.Add(new APIRequestUserStatus());

		if(insertRequest != null)
		{
			list.Add(insertRequest);
		}

		list.Add(new APIRequestJobList());
		list.Add(new APIRequestJobAvatarList());
		list.Add(new APIRequestCardList());
		list.Add(new APIRequestCardDeckList());
		list.Add(new APIRequestItemList());
		list.Add(new APIRequestAbilityList());
		list.Add(new APIRequestAbilityDeckList());
		list.Add(new APIRequestTeamInfo());
		
		list.Add(new APIRequestBattleTowerUserStatus());
		
		
		list.Add(new APIRequestGuildBattleEntryInfo());
		list.Add(new APIRequestGrandPrixBaseInfo());
		list.Add(new APIRequestGrandPrixInfo());

		APIRequestPrefsList prefsList = new APIRequestPrefsList();
		prefsList.keyList.Add( "GVG_GPX_OPENING" );
		prefsList.keyList.Add( "GVG_GPX_HELP" );
		list.Add( prefsList );
		
		
		list.Add(new APIRequestInfoEventList());

		list.Add(new APIRequestInfoEventMovieList());

		list.Add(new APIRequestTutorialTalkEventStatus());
		
		APIRequestUserBitStatus dialogStateList = new APIRequestUserBitStatus();
		dialogStateList.categoryId = 1;
		list.Add(dialogStateList);
		return list;
		
	}


	/// <summary>
	/// UIConnectIconを出さないアクセス:	エラーは通常通りにアクティベートされる
	/// </summary>
	public Coroutine AccessUserStatus(APIAccessBase.SuccessCallback<uUserStatus> successCB, APIAccessBase.ErrorCallback errorCB, bool isHidden = false)
	{
		List<APIRequestBase> list = GetUserStatusRequestList();

		// isHidden false uses the Access defaults: no retry, indicator shown. True switches to
		// AccessHidden: retry on, indicator hidden.
		if(isHidden == false)
		{
			return Access<uUserStatus>(list, successCB, errorCB);
		}
		else
		{
			return AccessHidden<uUserStatus>(list, successCB, errorCB);
		}
	}


	/// <summary>
	/// ユーザーステータスのみの取得
	/// </summary>
	public Coroutine AccessUserStatusOnly(APIAccessBase.SuccessCallback<uUserStatus> successCB, APIAccessBase.ErrorCallback errorCB, bool isInvisibleIndicator = false) 
	{
		List<APIRequestBase> list = new List<APIRequestBase>();
		
		list.Add(new APIRequestUserStatus());

		APIRequestUserBitStatus dialogStateList = new APIRequestUserBitStatus();
		dialogStateList.categoryId = 1;
		list.Add(dialogStateList);
		
		// No retry; only the indicator visibility comes from the argument.
		return Access(list, successCB, errorCB
		              , isRetry:false
		              , isNoStash:false
		              , isInvisibleIndicator:isInvisibleIndicator
		              , isInvisibleErrorDialog:false
		              , isNoBack:-1
		              , isNoTop:-1);
	}


	// マイページ: 全体共通部分
	private List<APIRequestBase> GetMyPageBasis()
	{
		List<APIRequestBase> list = new List<APIRequestBase>();

		APIRequestTeamInfoSimple request = new APIRequestTeamInfoSimple();
		// Reads the player id from the user status masterDataManager already holds, so user status
		// must be loaded before a my-page batch is built.
		request.targetId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		list.Add( request );
		
		list.Add(new APIRequestGuildBattleEntryInfo());
		list.Add(new APIRequestGuildBattleRuleInfo());
		list.Add(new APIRequestGrandPrixBaseInfo());
		list.Add(new APIRequestGrandPrixInfo());

		APIRequestPrefsList prefsList = new APIRequestPrefsList();
		prefsList.keyList.Add( "GVG_GPX_OPENING" );
		prefsList.keyList.Add( "GVG_GPX_HELP" );
		list.Add( prefsList );

		list.Add( new APIRequestMissionNormalClearCount() );
		list.Add(new APIRequestRaidbossSubdueHistoryOther());

		APIRequestWorldQuestList request1 = new APIRequestWorldQuestList();
		list.Add(request1);

		APIRequestStoryTop request2 = new APIRequestStoryTop();
		list.Add(request2);

		list.Add( new APIRequestMyAtomGetInfo() );
		// Ends with the shared constant request whose keys include storyVersion and rankMax, the
		// two values CallbackMyPageBasisSuccess reads from DataBaseUnityConst.
		list.Add(GetUnityConstOftenUse());
		
		return list;
	}
	// マイページ: よく使う項目
	private List<APIRequestBase> GetMyPageFlavor()
	{
		// Login count info leads the list and is the main request; AccessMyPageFlavor types the
		// response as uLoginNewMsgList.
		List<APIRequestBase> list = new List<APIRequestBase>();

		list.Add( new APIRequestUserLoginCountInfo() );
		list.Add(new APIRequestInfoEventMovieList());
		APIRequestUserNewInfo newRequest = new APIRequestUserNewInfo();
		
		// While the sub-tutorial check returns true, new info is requested for the my-page place;
		// otherwise for home.
		if(RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT))
		{
			newRequest.displayPlaceBit = (int)APIUserNew.DISPLAY_PLACE.MY_PAGE;
		}
		else
		{
			newRequest.displayPlaceBit = (int)APIUserNew.DISPLAY_PLACE.HOME;
		}
		list.Add(newRequest);


		APIRequestUserUserNotYetInfo request6_0 = new APIRequestUserUserNotYetInfo();
		request6_0.categoryTypes = new List<int>();
		request6_0.categoryTypes.Add(1);	// ガチャ
		request6_0.categoryTypes.Add(2);	// 通知
		request6_0.categoryTypes.Add(3);	// メッセージ
		list.Add(request6_0);

		
		list.Add(new APIRequestItemOrbExchangeInfo());
		list.Add(new APIRequestSystemGetTime());

		list.Add(new APIRequestUserNewsCountInfo());
		
		list.Add(new APIRequestUserStatus());


		APIRequestUserGetNotification request_notification = new APIRequestUserGetNotification();
		request_notification.notificationIds = new List<object>();
		request_notification.notificationIds.Add(40);
		request_notification.notificationIds.Add(41);

		list.Add(request_notification);

		APIRequestUserMarquee request_info = new APIRequestUserMarquee();
		request_info.SetCategory(APIRequestUserMarquee.CATEGORY.HOME);
		list.Add(request_info);


		// One newest message of type 5 for the current player, with newOnly and noSave both set to
		// 1.
		APIRequestUserMessageList request3 = new APIRequestUserMessageList();
		request3.limit = 1;
		int typeFriend = 5;
		request3.type = typeFriend;
		request3.newOnly = 1;
		request3.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		request3.noSave = 1;
		list.Add(request3);

		APIRequestRemoteMaster_WorldM remoteMaster = new APIRequestRemoteMaster_WorldM();
		list.Add(remoteMaster);

		APIRequestSystemDetectGet request4 = GetSystemDetectGet();
		list.Add( request4 );

		list.Add(new APIRequestRaidbossFreeCount());

		// Ids from UISupporter are boxed into an object list; an empty id list still sends the
		// progress request with no ids.
		List<int> raidIdList = UISupporter.GetNotClearRaidbossIdList();
		APIRequestRaidbossProgress rb_request = new APIRequestRaidbossProgress();
		rb_request.raidbossIds = new List<object>();
		foreach(int id in raidIdList)
		{
			rb_request.raidbossIds.Add(id);
		}
		list.Add(rb_request);

		APIRequestShopNewInformation shopInfo = new APIRequestShopNewInformation();
		shopInfo.placeIds = new List<object>();
		// Covers every integer strictly between NONE and MAX; if NONE were 0 and MAX 4, the ids
		// would be 1, 2 and 3.
		for(int i = (int)APIShopItem.PLACE.NONE + 1; i < (int)APIShopItem.PLACE.MAX; ++i)
		{
			shopInfo.placeIds.Add(i);
		}
		list.Add(shopInfo);

		list.Add(new APIRequestCardList());


		// Building this list clears the cached UserMonitor at once, before the batch is sent or
		// answered.
		masterDataManager.Instance.UserMonitor = null;
		APIRequestSystemUserMonitor ub = new APIRequestSystemUserMonitor();
		ub.monitorId = 500001;
		list.Add(ub);

		// Asks for the first ten important home notices, from offset 0.
		APIRequestInfoList request5 = new APIRequestInfoList();
		request5.displayPlaceBit = (int)APIInformation.DISPLAY_PLACE.HOME;
		request5.isImportant = 1;
		request5.offset = 0;
		request5.limit = 10;
		list.Add( request5 );

		list.Add( new APIRequestCampaignPushSendSetting() );

		list.Add( new APIRequestBattleTowerPointReward() );
		list.Add( new APIRequestRaidbossList() );

		list.Add( new APIRequestMissionGetRankup() );
		// ディリー取得JExp
		list.Add( new APIRequestCampaignJExp() );
		list.Add( new APIRequestCampaignColosseumReward() );
		
		return list;
	}
	public APIRequestDatabaseUnityConstList GetUnityConstOftenUse()
	{
		// Twelve keys fetched in one request; the my-page basis batch carries it.
		APIRequestDatabaseUnityConstList request = new APIRequestDatabaseUnityConstList();		
		request.unityKeyList = new List<string>();
		request.unityKeyList.Add("questJobVersion");
		request.unityKeyList.Add("storyVersion");
		request.unityKeyList.Add("missionIdExtraNormalGuy");
		request.unityKeyList.Add("rankMax");
		request.unityKeyList.Add("maxMoney");
		request.unityKeyList.Add("RecoveryTime");
		request.unityKeyList.Add("importantInformationPopupMax");
		request.unityKeyList.Add("lastguildbattletime");
		request.unityKeyList.Add("guildbattleMatchingLimit");
		request.unityKeyList.Add("raidIsHideDropReward");
		request.unityKeyList.Add("SettingSkipConfig");
		request.unityKeyList.Add("myAtomConfig");
		return request;
	}
	
	// マイページ全体共通部分
	public Coroutine AccessBasisMyPageAll(APIAccessBase.SuccessCallback<uTeamInfoSimple> successCB, APIAccessBase.ErrorCallback errorCB)
	{
		List<APIRequestBase> list = GetMyPageBasis();
		// The all variant adds the battle tower status to the basis batch; AccessBasisMyPageFlavor
		// sends the basis alone.
		list.Add( new APIRequestBattleTowerUserStatus() );

		// Success is routed through CallbackMyPageBasisSuccess so the cached versions are
		// refreshed before the caller's callback runs.
		return Access(list, (uTeamInfoSimple x)=>CallbackMyPageBasisSuccess(successCB, x), errorCB);
	}
	// マイページ一部項目
	public Coroutine AccessBasisMyPageFlavor(APIAccessBase.SuccessCallback<uTeamInfoSimple> successCB, APIAccessBase.ErrorCallback errorCB)
	{
		List<APIRequestBase> list = GetMyPageBasis();
		return Access(list, (uTeamInfoSimple x)=>CallbackMyPageBasisSuccess(successCB, x), errorCB);
	}
	private void CallbackMyPageBasisSuccess(APIAccessBase.SuccessCallback<uTeamInfoSimple> successCB, uTeamInfoSimple x)
	{
		// A null entry leaves UISupporter.StoryVersion as it was; a non-numeric value makes
		// int.TryParse write 0 into it, since the out target is set even on failure.
		uDataBaseUnityConstData storyVersion = masterDataManager.Instance.DataBaseUnityConst.storyVersion;
		if(storyVersion != null)
		{
			int.TryParse(storyVersion.unityValue, out UISupporter.StoryVersion);
		}

		// The three local notice versions are copied without any condition.
		UISupporter.QuestWorldVersion = masterDataManager.Instance.GetHomeLocalNoticeVersion(HomeLocalNoticeData.NOTICE_ID.WORLD);
		UISupporter.QuestJobVersion = masterDataManager.Instance.GetHomeLocalNoticeVersion(HomeLocalNoticeData.NOTICE_ID.JOB);
		UISupporter.QuestMaterialVersion = masterDataManager.Instance.GetHomeLocalNoticeVersion(HomeLocalNoticeData.NOTICE_ID.MATERIAL);

		uDataBaseUnityConstData rankMax = masterDataManager.Instance.DataBaseUnityConst.rankMax;
		if(rankMax != null)
		{
			// Same rule as storyVersion: a non-numeric value sets RANK_MAX to 0.
			int.TryParse(rankMax.unityValue, out UISupporter.RANK_MAX);
			
		}
		// successCB may be null; then only the cached values are updated.
		if(successCB != null)
		{
			successCB(x);
		}
	}
	
	// マイページ一部項目
	public Coroutine AccessMyPageFlavor(APIAccessBase.SuccessCallback<uLoginNewMsgList> successCB, APIAccessBase.ErrorCallback errorCB)
	{
		List<APIRequestBase> list = GetMyPageFlavor();
		return Access(list, successCB, errorCB);
	}
	
	///////////////////////////////////////////////// 通信リクエスト集ここまで /////////////////////////////////////////////////


	
	/// <summary>
	/// ユーザーオプションステータスをサーバーに送信する
	/// </summary>
	public Coroutine AccessUserOptionList(APIAccessParameter param, APIAccessBase.SuccessCallback<APIResponseBase> successCB, APIAccessBase.ErrorCallback errorCB, bool isHidden = false)
	{
		uOptionData optionSetting = param.m_OptionSetting;
		Dictionary<string,object> dic = new Dictionary<string, object>();
		// With no option setting the dictionary stays empty and the request still goes out with an
		// empty optionList. All 34 keys are distinct, so Dictionary.Add never throws here.
		if(optionSetting != null)
		{	
			dic.Add("pushEvent", optionSetting.pushEvent);
			dic.Add("pushApRecover", optionSetting.pushApRecover);
			dic.Add("pushGuildBattlePriorStart", optionSetting.pushGuildBattlePriorStart);
			dic.Add("pushGuildBattleStart", optionSetting.pushGuildBattleStart);
			dic.Add("pushGuildBbs", optionSetting.pushGuildBbs);
			dic.Add("pushFriend", optionSetting.pushFriend);
			dic.Add("pushGuildJoin", optionSetting.pushGuildJoin);
			dic.Add("pushGuildAgree", optionSetting.pushGuildAgree);
			dic.Add("pushProfile", optionSetting.pushProfile);
			dic.Add("pushStory", optionSetting.pushStory);
			dic.Add("autoLimitBreak1", optionSetting.autoLimitBreak1);
			dic.Add("autoLimitBreak2", optionSetting.autoLimitBreak2);
			dic.Add("autoLimitBreak3", optionSetting.autoLimitBreak3);
			dic.Add("autoLimitBreak4", optionSetting.autoLimitBreak4);
			dic.Add("autoLimitBreak5", optionSetting.autoLimitBreak5);
			dic.Add("autoDivide1", optionSetting.autoDivide1);
			dic.Add("autoDivide2", optionSetting.autoDivide2);
			dic.Add("autoDivide3", optionSetting.autoDivide3);
			dic.Add("autoDivide4", optionSetting.autoDivide4);
			dic.Add("autoDivide5", optionSetting.autoDivide5);
			dic.Add("autoItemDivide", optionSetting.autoItemDivide);
			dic.Add("autoLock4", optionSetting.autoLock4);
			dic.Add("autoLock5", optionSetting.autoLock5);
			dic.Add("autoBattle", optionSetting.autoBattle);
			dic.Add("autoRecovery", optionSetting.autoRecovery);
			dic.Add("publishLibrary", optionSetting.publishLibrary);
			dic.Add("userNotification", optionSetting.userNotification);
			dic.Add("teamDestroy", optionSetting.teamDestroy);
			dic.Add("skipViewRaid", optionSetting.skipViewRaid);
			dic.Add("skipViewTower", optionSetting.skipViewTower);
			dic.Add("skipViewGuild", optionSetting.skipViewGuild);
			dic.Add("skipViewDivide", optionSetting.skipViewDivide);
			dic.Add("skipViewFusion", optionSetting.skipViewFusion);
			dic.Add("skipViewEvolution", optionSetting.skipViewEvolution);
		}

		APIRequestUserOptionList request = new APIRequestUserOptionList();
		request.optionList = dic;

		// Visible path: indicator hidden, no retry, error dialog on; hidden path: AccessHidden
		// with retry.
		if(isHidden == false)
		{
			return Access(request, successCB, errorCB 
			                 , isInvisibleIndicator:true);
		}
		else
		{
			return AccessHidden(request, successCB, errorCB);
		}
	}

	/// <summary>
	/// 新規メッセージの取得
	/// </summary>
	public APIRequestUserMessageList GetMessageListRequest(APIAccessParameter param)
	{
		APIRequestUserMessageList request = new APIRequestUserMessageList();
		request.targetUserId = param.m_nTargetUserId;
		if (param.m_nMessageType == 0)
		{
			// Message type 0 means all: the FRIEND, BBS, GUILD and TEAM flags ORed together; any
			// other value is sent as given.
			int typeAll = (int)APIUserMessage.CATEGORY.FRIEND | (int)APIUserMessage.CATEGORY.BBS | (int)APIUserMessage.CATEGORY.GUILD | (int)APIUserMessage.CATEGORY.TEAM;
			request.type = typeAll;
		}
		else
		{
			request.type = param.m_nMessageType;
		}
		request.limit = param.m_nListLimit;
		// Always the full list, unlike the my-page message request, which sets newOnly to 1.
		request.newOnly = 0; 

		return request;
	}

	public Coroutine AccessUserMessageList(APIAccessParameter param, APIAccessBase.SuccessCallback<uSocialMessageList> successCB, APIAccessBase.ErrorCallback errorCB)
	{
		APIRequestUserMessageList request = GetMessageListRequest(param);
		return Access<uSocialMessageList>(request, successCB, errorCB);
	}

	public Coroutine AccessHiddenUserMessageList(APIAccessParameter param, APIAccessBase.SuccessCallback<uSocialMessageList> successCB, APIAccessBase.ErrorCallback errorCB)
	{
		APIRequestUserMessageList request = GetMessageListRequest(param);
		return AccessHidden(request, successCB, errorCB);
	}


	/// <summary>
	/// メッセージチップ更新
	/// </summary>
	public Coroutine AccessUserChatPhraseEdit(APIAccessParameter param, APIAccessBase.SuccessCallback<APIResponseBase> successCB, APIAccessBase.ErrorCallback errorCB)
	{
		List<object> setPhrasesList = new List<object>();

		// A null phrase list sends an empty setPhrasesList; each phrase becomes an id and message
		// dictionary, kept in the same order.
		if(param.m_ChatPhraseList != null)
		{
			foreach(uUserChatPhraseData chatPhrase in param.m_ChatPhraseList)
			{
				setPhrasesList.Add(new Dictionary<string, object> { 
					{ "id", chatPhrase.id },
					{ "message", chatPhrase.message }
				});
			}
		}

		APIRequestUserChatPhraseEdit request = new APIRequestUserChatPhraseEdit();
		request.setPhrasesList = setPhrasesList;

		return Access(request, successCB, errorCB);
	}
}

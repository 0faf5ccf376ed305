/*
 * Holds the outcome of one API call: a status, error and warning texts, version-update hints,
 * maintenance details and one response dictionary per activity id. SetData hands the raw bytes to
 * a ThreadManager job that locks this object and runs LoadData. LoadData unpacks a MessagePack
 * map, and SetDataMsg reads its venus_status, update, maintenance, errorList and resData entries.
 * SetErrorWithMsg then fills the error texts for any status other than SUCCESS. Callers query the
 * Is* methods and fetch responses by activity id, and Reset returns the object to NONE between
 * uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

///////////////////////////////////////////////////////////////////////////////////////////////////
///////////////////////////////////////////////////////////////////////////////////////////////////
public class APIRequestResult
{
	//==============================================================================================
	////////////////////////////////////////////////////////////////////////////////////////////////
	// define
	////////////////////////////////////////////////////////////////////////////////////////////////

	public enum STATUS
	{
		/// <summary>
		/// The server's venus_status integer is cast straight to this enum, so the explicit numbers
		/// have to keep their values. NOVENUS is set locally when that key is missing, and
		/// NETWORK_ERROR is set by SetForNetworkError.
		/// </summary>
		NONE,
		SUCCESS,
		ERROR,
		MAINTENANCE,
		APPLICATION_ERROR = 7,
		BLOCKED_USER = 11,
		NOVENUS = 97,
		NETWORK_ERROR = 98,
		UNDEF = 99,
	}

	public enum MAINTENANCE_TYPE
	{
		/// <summary>
		/// The server's maintenance type integer is cast straight to this enum, and
		/// IsMaintenanceNormal tests for NORMAL only.
		/// </summary>
		NONE = 0,
		NORMAL,
		SEPARATE,
	}

	/// <summary>
	/// 0 and the empty string mark "no update" for the version hint fields. Reset writes them, and
	/// the IsMasterDataVersionUpdated and IsAssetBundleVersionUpdated checks compare against them.
	/// </summary>
	public const int NO_VERSION_UPDATE          = 0;
	public const string NO_VERSION_UPDATE_ASSET_BUNDLE = "";

	//==============================================================================================
	////////////////////////////////////////////////////////////////////////////////////////////////
	// member
	////////////////////////////////////////////////////////////////////////////////////////////////
	public STATUS   m_eStatus;
	
	public string 	m_strErrorTitle;
	public string 	m_strErrorMessage;
	public string 	m_strErrorCode;
	
	public int    m_nApplicationVersion;
	public int    m_nMasterDataVersion;
	public int    m_nAssetBundleVersion;

	public bool m_bIsWarning;
	public string m_strWarningTitle;
	public string m_strWarningMessage;
	public string m_strWarningCode;

	/// <summary>
	/// Set true only when the status is MAINTENANCE and a maintenance entry exists. After the job
	/// ends, SetData uses it to pass the URL through APIAgent.FixPath.
	/// </summary>
	public bool m_maintenance;
	public string m_jsondata;

	/// <summary>
	/// そのまんま
	/// </summary>
	public Dictionary<string, object> m_DictWarning;
	public Dictionary<string, object> m_Update;
	public MAINTENANCE_TYPE m_eMaintenanceType;
	public string m_strMaintenanceUrl;

    public int m_nVersionUpdateForApplication;
    public int m_nVersionUpdateForMasterData;
    /// <summary>
    /// Holds the assetBundleManifestName text from the update entry, or an empty string when that
    /// value is missing or null.
    /// </summary>
    public string m_nVersionUpdateForAssetBundle;

	/// <summary>
	/// Maps each activity id found in resData to its response dictionary. Add throws on a repeated
	/// key, so Reset has to clear the map before the same object loads a second reply.
	/// </summary>
	public Dictionary<string, Dictionary<string, object>> m_oDictResponse;

	/// <summary>
	/// An id above 0 makes IsAdditionalAccessValid true. Reset writes 0, so a fresh result reports
	/// no additional access.
	/// </summary>
	public int m_nAdditionalAccessId;
	public APIAccessParameter m_oAdditionalAccessParam;

	/// <summary>
	/// Emptied by each LoadData, then set to the first errorList entry of a successful reply when
	/// one exists.
	/// </summary>
	public string ErrorKeyForSimpleMessage;

	//==============================================================================================
	////////////////////////////////////////////////////////////////////////////////////////////////
	// method
	////////////////////////////////////////////////////////////////////////////////////////////////
	public APIRequestResult()
	{
		m_oDictResponse = new Dictionary<string, Dictionary<string, object>>();
		Reset();
	}

	/// <summary>
	/// Clears the status, error and warning texts, maintenance type and URL, version hints,
	/// responses and additional access. m_maintenance, m_jsondata, m_DictWarning, m_Update and
	/// ErrorKeyForSimpleMessage keep their values.
	/// </summary>
	public void Reset()
	{
		m_eStatus = STATUS.NONE;

		m_strErrorTitle = null;
		m_strErrorMessage = null;
		m_strErrorCode = null;

		m_nApplicationVersion = NO_VERSION_UPDATE;
		m_nMasterDataVersion = NO_VERSION_UPDATE;
		m_nAssetBundleVersion = NO_VERSION_UPDATE;

		m_bIsWarning = false;
		m_strWarningTitle = null;
		m_strWarningMessage = null;
		m_strWarningCode = null;

		m_eMaintenanceType = MAINTENANCE_TYPE.NONE;
		m_strMaintenanceUrl = null;

		m_nVersionUpdateForApplication = NO_VERSION_UPDATE;
		m_nVersionUpdateForMasterData = NO_VERSION_UPDATE;
		m_nVersionUpdateForAssetBundle = NO_VERSION_UPDATE_ASSET_BUNDLE;

		m_oDictResponse.Clear();

		m_nAdditionalAccessId = 0;
		m_oAdditionalAccessParam = null;
	}

	public static string ERROR_CODE_FROM_UNITY = "E-CL200";
	//==============================================================================================
	////////////////////////////////////////////////////////////////////////////////////////////////
	// GET
	////////////////////////////////////////////////////////////////////////////////////////////////
	public STATUS GetState() { return m_eStatus; }

	public bool IsValid()	{ return (m_eStatus != STATUS.NONE); }
	public bool IsSuccess() { return (m_eStatus == STATUS.SUCCESS); }
	public bool IsError() 	{ return (m_eStatus == STATUS.ERROR); }

	/// <summary>
	/// True for every status except SUCCESS, including NONE before anything is loaded. IsError, by
	/// contrast, matches ERROR only.
	/// </summary>
	public bool IsAnyError() { return (m_eStatus != STATUS.SUCCESS); }
	public bool IsApplicationError()	{ return (m_eStatus == STATUS.APPLICATION_ERROR); }
	public bool IsBlockedUser()		{ return (m_eStatus == STATUS.BLOCKED_USER); }
	public bool IsMaintenance()		{ return (m_eStatus == STATUS.MAINTENANCE); }
	public bool IsNetworkError()	{ return (m_eStatus == STATUS.NETWORK_ERROR); }
	public bool IsUndefine()		{ return (m_eStatus == STATUS.UNDEF); }
	public bool IsWarning()			{ return m_bIsWarning; }

	/// <summary>
	/// Both checks compare the stored error code exactly, and that code comes from SetError,
	/// SetErrorForAgeCheck or a reply's subject.
	/// </summary>
	public bool IsApplicationVersionUpdated() { return (m_strErrorCode != null && m_strErrorCode.Equals("E-AL06")); }
	public bool IsDataTranslated()			{ return (m_strErrorCode != null && m_strErrorCode.Equals("E-AL24")); }
	public bool IsMasterDataVersionUpdated(){ return m_nVersionUpdateForMasterData != NO_VERSION_UPDATE; }
	/// <summary>
	/// Null, "false", "False" and the empty string count as no update. Any other text, such as a
	/// manifest name, counts as an update.
	/// </summary>
	public bool IsAssetBundleVersionUpdated()
	{
		if ( m_nVersionUpdateForAssetBundle == null ) { return false; }
		if ( m_nVersionUpdateForAssetBundle == "false" ) { return false; }
		if ( m_nVersionUpdateForAssetBundle == "False" ) { return false; }
		return (m_nVersionUpdateForAssetBundle != NO_VERSION_UPDATE_ASSET_BUNDLE);
	}

	public int GetApplicationVersion() { return m_nVersionUpdateForApplication; }
	public int GetMasterDataVersion() { return m_nVersionUpdateForMasterData; }
	public string GetAssetBundleVersion() { return m_nVersionUpdateForAssetBundle; }

	public void SetAdditionalAccess(int id, APIAccessParameter param)
	{
		m_nAdditionalAccessId = id;
		m_oAdditionalAccessParam = param;
	}
	public bool IsAdditionalAccessValid() { return m_nAdditionalAccessId > 0; }
	public int GetAdditionalAccessId() { return m_nAdditionalAccessId; }
	public APIAccessParameter GetAdditionalAccessParam() { return m_oAdditionalAccessParam; }

	public void SetSuccessForLocal()
	{
		// SetSuccessForLocal and SetSuccessForReservedOnly each set only the status, leaving texts
		// and responses as they were.
		m_eStatus = STATUS.SUCCESS;
	}

	public void SetSuccessForReservedOnly()
	{
		m_eStatus = STATUS.SUCCESS;
	}

	public void SetErrorForPrecheck()
	{
		m_eStatus = STATUS.ERROR;
	}
	
	public void SetStatus(STATUS stat) { m_eStatus = stat; }
	public void SetError(string title, string message, string errorCode)
	{
		m_eStatus = STATUS.ERROR;

		m_strErrorTitle = title;
		m_strErrorMessage = message;
		m_strErrorCode = errorCode;
	}

	public void SetErrorForAgeCheck()
	{
		m_eStatus = STATUS.ERROR;

		m_strErrorTitle = "上限金額";
		m_strErrorMessage = "今月の上限金額をこえているため｜スターピースを購入することができません";
		m_strErrorCode = "E-CL123";
	}

	public string GetErrorTitle() { return m_strErrorTitle; }
	public string GetErrorMessage() { return m_strErrorMessage; }
	public string GetErrorCode() { return m_strErrorCode; }

	public string GetWarningTitle() { return m_strWarningTitle; }
	public string GetWarningMessage() { return m_strWarningMessage; }
	public string GetWarningCode() { return m_strWarningCode; }

	public bool IsMaintenanceNormal() { return m_eMaintenanceType == MAINTENANCE_TYPE.NORMAL; }
	/// <summary>
	/// A null URL comes back as an empty string.
	/// </summary>
	public string GetMaintenanceUrl() { return m_strMaintenanceUrl != null ? m_strMaintenanceUrl : string.Empty; }

	//==============================================================================================
	////////////////////////////////////////////////////////////////////////////////////////////////
	// SET
	////////////////////////////////////////////////////////////////////////////////////////////////
	public void LoadData(string strData, byte[] bytData)
	{
		ErrorKeyForSimpleMessage = string.Empty;

		// The unpacked root is cast to a string-keyed map, so bytData has to hold a MessagePack
		// map; any other root type makes the cast throw.
		var packer = new MiniMessagePack.MiniMessagePacker();
		var dataMsg = packer.Unpack(bytData);
		var msgData = (Dictionary<string, object>)dataMsg;
		SetDataMsg(msgData);
	}

	public void SetDataMsg(Dictionary<string, object> msgData)
	{
		object entry;
	
		// A missing venus_status becomes NOVENUS, which is not SUCCESS, so the error step at the
		// end runs.
		if ( msgData.TryGetValue("venus_status", out entry) ) {
			m_eStatus = (STATUS)System.Convert.ToInt32(entry);
		} else {
			m_eStatus = STATUS.NOVENUS;
		}

		// The update entry sets only the application and asset bundle hints. A missing or null app
		// gives NO_VERSION_UPDATE, and the master data hint is left as it was.
		if ( msgData.TryGetValue("update", out entry) ) {
			Dictionary<string, object> updates = (Dictionary<string, object>)entry;
            m_nVersionUpdateForApplication = updates.ContainsKey("app") && updates["app"] != null ? System.Convert.ToInt32(updates["app"]) : NO_VERSION_UPDATE;
            m_nVersionUpdateForAssetBundle = updates.ContainsKey("assetBundleManifestName") && updates["assetBundleManifestName"] != null ? System.Convert.ToString(updates["assetBundleManifestName"]) : string.Empty;
		}

		m_maintenance = false;

		// Maintenance details are read only under status MAINTENANCE. A null type gives 0, which
		// is MAINTENANCE_TYPE.NONE, and a null detailUrl gives an empty string.
		if ( m_eStatus == STATUS.MAINTENANCE && msgData.TryGetValue("maintenance", out entry) ) {
			m_maintenance = true;
			Dictionary<string, object> info = (Dictionary<string, object>)entry;
			m_eMaintenanceType = (MAINTENANCE_TYPE)( info["type"] != null ? System.Convert.ToInt32(info["type"]) : 0 );
			m_strMaintenanceUrl = info["detailUrl"] != null ? System.Convert.ToString(info["detailUrl"]) : string.Empty;
		}

		// result
		if ( m_eStatus == STATUS.SUCCESS ) {
			// A successful reply stays SUCCESS even when it has an errorList. The list's first
			// entry, which has to be a string, becomes ErrorKeyForSimpleMessage.
			if ( msgData.TryGetValue("errorList", out entry) ) {
				List<System.Object> errList = entry as List<System.Object>;
				if ( errList != null && errList.Count > 0 ) { ErrorKeyForSimpleMessage = (string)errList[0]; }
				m_eStatus = STATUS.SUCCESS;
			}

			// Only resData values that are exactly Dictionary<string, object> are stored. For
			// {"AB0101": {...}, "x": 3}, only AB0101 lands in m_oDictResponse. A SUCCESS reply
			// without resData becomes UNDEF and takes the error step below.
			if ( msgData.TryGetValue("resData", out entry) ) {
				Dictionary<string, object> dict = (Dictionary<string, object>)entry;
				int ct = 0;

				foreach( string key in dict.Keys ) {
					if ( dict[key] != null && dict[key].GetType() == typeof(Dictionary<string, object>) ) {
						Dictionary<string, object> item = (Dictionary<string, object>)dict[key];
						m_oDictResponse.Add(key, item);
						ct++;
					}
				}

			} else {
				m_eStatus = STATUS.UNDEF;
			}
		}

		// Every status other than SUCCESS, including NOVENUS and UNDEF set above, gets its error
		// texts from the reply.
		if( m_eStatus != STATUS.SUCCESS) {
			SetErrorWithMsg(msgData);
		}
	}

	/// <summary>
	/// Job that runs LoadData for SetData. It holds the result object's lock while the fields are
	/// written, so other code locking the same result waits until it finishes.
	/// </summary>
	public class ResponseSetData : ThreadManager.Job
	{
		APIRequestResult request;
		string strData;
		byte[] bytData;

		public ResponseSetData(APIRequestResult request, string strData, byte[] bytData)
		{
			Name = "ResponseSetData";
			this.request = request;
			this.strData = strData;
			this.bytData = bytData;
		}
		public override void Work()
		{
			lock (request) {
				request.LoadData(strData, bytData);
			}
		}
	}

	/// <summary>
	/// Queues the job and yields null until job.IsEnd, then passes the maintenance URL through
	/// FixPath. The result is complete only once this enumerator has run to its end.
	/// </summary>
	public IEnumerator SetData(string strData, byte[] bytData, int index)
	{
		ResponseSetData job = new ResponseSetData(this, strData, bytData);
		RsSingleton<ThreadManager>.Instance.RequestWork(job);
		while (job.IsEnd == false)
		{
			yield return null;
		}
		if (m_maintenance)
			m_strMaintenanceUrl = APIAgent.Instance.FixPath(m_strMaintenanceUrl);

	}

	public Dictionary<string, object> GetActivityResponse(string activityId)
	{
		// Returns null for an activity id with no stored response.
		if( m_oDictResponse.ContainsKey(activityId) ) {
			return m_oDictResponse[activityId];
		}
		return null;
	}
	public Dictionary<string, object> __GetActivityResponse(APIRequest.REQUEST_ID requestId)
	{
		// Same lookup as GetActivityResponse, keyed by the alias that GetAlias gives for
		// requestId.
		string activityId = requestId.GetAlias();
		if( m_oDictResponse.ContainsKey(activityId) ) {
			return m_oDictResponse[activityId];
		}
		return null;
	}

	public void SetForNetworkError()
	{
		// Reset runs first, so responses and texts left from an earlier reply are gone before
		// NETWORK_ERROR is set.
		Reset();
		//
		m_eStatus = STATUS.NETWORK_ERROR;
	}

	private void SetErrorWithMsg(Dictionary<string, object> msgData)
	{
		// Without a subject key the code is empty and becomes ERROR_CODE_FROM_UNITY with a fixed
		// message, while a null subject gives "E-AL**". A message still null or empty after that
		// falls back to a second fixed text. For {"subject":"E-AL06"} with no message, the code is
		// kept, the fallback message is used, and IsApplicationVersionUpdated returns true.
		m_strErrorTitle = "エラー";
		m_strErrorCode = string.Empty;
		if ( msgData.ContainsKey("subject") ) {
			m_strErrorCode = msgData["subject"] != null ? System.Convert.ToString(msgData["subject"]) : "E-AL**";
		}
		m_strErrorMessage = msgData.ContainsKey("message") && msgData["message"] != null ? System.Convert.ToString(msgData["message"]) : null;
		if( RsUtil.IsNullOrEmpty(m_strErrorCode) ) {
			m_strErrorCode = ERROR_CODE_FROM_UNITY;
			m_strErrorMessage = "通信に失敗しました｜通信環境の良い場所に移動して｜再度お試しください";
		}
		if( RsUtil.IsNullOrEmpty(m_strErrorMessage) )
		{
			m_strErrorMessage = "予期せぬエラーが発生しました\nアプリを再起動しても解決しない場合は\nエラーコードを記載の上お問い合わせ下さい";
		}

		// The raw update map is kept in m_Update, separate from the version hints that SetDataMsg
		// parses.
		if ( msgData.ContainsKey("update") ) {
			m_Update = msgData["update"] as Dictionary<string, object>;
		}
	}
}

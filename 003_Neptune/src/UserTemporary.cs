/*
 * Per-session user state that records whether the master data or asset bundle version check
 * failed, along with the reported version and a dictionary of pending version info for each kind.
 * Callers set an error with its version, supply the dictionary, then call the Pop methods
 * repeatedly to take entries one at a time, with GetCur returning the last one taken. The
 * constructor runs Clear, so a new instance starts with both flags false, both versions 0 and no
 * pending entries. The standby fields and the rotations are never reset by any Clear method.
 */
using System.Collections.Generic;
using UnityEngine;

//--------------------------------------------------------------------------------------
/*!
\brief	ユーザーの一時データ
*///------------------------------------------------------------------------------------
[System.Serializable]
public class UserTemporary
{
	public bool m_bMasterDataVersionError;
	public bool m_bAssetBundleVersionError;
	public int m_nMasterDataVersion;
	public int m_nAssetBundleVersion;
	
	/// <summary>
	/// NonSerialized fields are skipped when the object is serialized, so a restored copy comes
	/// back with these dictionaries and current entries null and the rotations at their default
	/// value.
	/// </summary>
	[System.NonSerialized]
	public Dictionary<string, MasterDataVersionInfo> m_oDictMasterDataInfo;
	[System.NonSerialized]
	public Dictionary<string, AssetBundleVersionInfo> m_oDictAssetBundleInfo;
	[System.NonSerialized]
	public MasterDataVersionInfo m_oCurMasterDataVersionInfo;
	[System.NonSerialized]
	public AssetBundleVersionInfo m_oCurAssetBundleVersionInfo;

	[System.NonSerialized]
	public Quaternion m_rotationSelectWorld;

	[System.NonSerialized]
	public Quaternion m_rotationEarthObject;

	//!< スタンバイでWORLD選択画面に戻った時に使用するフラグ
	public bool m_bStandbySelectWorldReturn;

	//!< スタンバイで使用するワールドトップでのクリア状況
	public int m_nWorldTopClearPhase;

	/*-----------------------------------------------------------------------------*//*!
	\brief	コンストラクタ

	\param	なし
	\return	なし
	*//*-----------------------------------------------------------------------------*/
	public UserTemporary()
	{
		Clear();
	}

	public void Clear()
	{
		ClearVersionError();
	}

	public void ClearVersionError()
	{
		ClearMasterDataVersionError();
		ClearAssetBundleVersionError();
	}

	public void ClearMasterDataVersionError()
	{
		m_bMasterDataVersionError = false;
		m_nMasterDataVersion = 0;
		// Dropping the dictionary discards any pending entries, so the next Pop returns null.
		m_oDictMasterDataInfo = null;
		m_oCurMasterDataVersionInfo = null;
	}

	public void ClearAssetBundleVersionError()
	{
		m_bAssetBundleVersionError = false;
		m_nAssetBundleVersion = 0;
		m_oDictAssetBundleInfo = null;
		m_oCurAssetBundleVersionInfo = null;
	}

	public void SetMasterDataVersionError( int version )
	{
		// Only the flag and version change; the pending dictionary has to be filled separately
		// before Pop has anything to return.
		m_bMasterDataVersionError = true;
		m_nMasterDataVersion = version;
	}

	public void SetAssetBundleVersionError( int version )
	{
		m_bAssetBundleVersionError = true;
		m_nAssetBundleVersion = version;
	}

	public bool CheckMasterDataVersionError()
	{
		return m_bMasterDataVersionError;
	}

	public bool CheckAssetBundleVersionError()
	{
		return m_bAssetBundleVersionError;
	}

	public int GetMasterDataVersion()
	{
		return m_nMasterDataVersion;
	}

	public int GetAssetBundleVersion()
	{
		return m_nAssetBundleVersion;
	}

	public bool CheckErrorForUpdateScene()
	{
		// True when either kind of version error is set; both must be cleared before this returns
		// false.
		if( m_bMasterDataVersionError ) return true;
		if( m_bAssetBundleVersionError ) return true;
		return false;
	}

	public void debugMasterDataInfoDictionaryLog()
	{
	}

	public void debugAssetBundleInfoDictionaryLog()
	{
	}

	public MasterDataVersionInfo PopMasterDataVersionInfo()
	{
		// Reset first so that a null or empty dictionary yields null, both here and from
		// GetCurMasterDataVersionInfo afterwards.
		m_oCurMasterDataVersionInfo = null;

		if( m_oDictMasterDataInfo != null ){
			string target_key = null;
			// Takes whatever key the enumeration yields first and stops; Dictionary gives no
			// guaranteed order, so entries come out in no defined sequence.
			foreach( string key in m_oDictMasterDataInfo.Keys )
			{
				target_key = key;
				break;
			}

			if( target_key != null )
			{
				m_oCurMasterDataVersionInfo = m_oDictMasterDataInfo[ target_key ];
				// Removing the taken entry drains the dictionary one call at a time: with two
				// entries, the third call returns null.
				m_oDictMasterDataInfo.Remove( target_key );
			}
		}

		return m_oCurMasterDataVersionInfo;
	}

	public MasterDataVersionInfo GetCurMasterDataVersionInfo()
	{
		return m_oCurMasterDataVersionInfo;
	}
	
	public AssetBundleVersionInfo PopAssetBundleVersionInfo()
	{
		// Same steps as PopMasterDataVersionInfo, applied to the asset bundle dictionary and its
		// current entry.
		m_oCurAssetBundleVersionInfo = null;

		if( m_oDictAssetBundleInfo != null ){
			string target_key = null;
			foreach( string key in m_oDictAssetBundleInfo.Keys )
			{
				target_key = key;
				break;
			}
			
			if( target_key != null )
			{
				m_oCurAssetBundleVersionInfo = m_oDictAssetBundleInfo[ target_key ];
				m_oDictAssetBundleInfo.Remove( target_key );
			}
		}

		return m_oCurAssetBundleVersionInfo;
	}
	
	public AssetBundleVersionInfo GetCurAssetBundleVersionInfo()
	{
		return m_oCurAssetBundleVersionInfo;
	}
}

/*
 * Holds per-bundle manifest records in a serializable Unity asset as two parallel lists, one of
 * names and one of infos, which AddInfo keeps aligned by index. Lookups go through a dictionary
 * with lowercased keys that is built from those lists on the first query that finds it empty. Once
 * that dictionary is filled, later AddInfo calls do not reach it. Each record classifies itself by
 * its labels and main asset type, derives a time limit from its labels, and keeps its cached
 * version and auto-delete flag in PlayerPrefs under keys built from its bundle name.
 */
using UnityEngine;
using System.Collections.Generic;
using Chopin;

[System.Serializable]
public class RsAssetBundleManifestInfoList : ScriptableObject
{
	public List<RsAssetBundleManifestInfo> list;
	public List<string> keyNameList;
	/// <summary>
	/// Filled only by FillDictionary, so it stays empty until one of the lookup methods first runs.
	/// </summary>
	[HideInInspector] public Dictionary<string, RsAssetBundleManifestInfo> infoDictionary = null;

	public RsAssetBundleManifestInfoList()
	{
		list = new List<RsAssetBundleManifestInfo>();
		keyNameList = new List<string>();
		infoDictionary = new Dictionary<string, RsAssetBundleManifestInfo>();
	}

	public void AddInfo(string bundleName, RsAssetBundleManifestInfo manifestInfo)
	{
		// Reusing the index of an existing name keeps keyNameList[i] paired with list[i], so
		// re-adding a bundle replaces its info instead of appending a second entry.
		if (keyNameList.Contains(bundleName))
		{
			int index = keyNameList.FindIndex(x => { return x == bundleName; });
			list[index] = manifestInfo;
		}
		else
		{
			keyNameList.Add(bundleName);
			list.Add(manifestInfo);
		}
	}

	// AssetDataBase上で用いられているバンドル名から情報を取得
	public RsAssetBundleManifestInfo GetInfo(string bundleNameOfAssetDatabase)
	{
		// The fill is lazy, so an empty list leaves the dictionary empty and each later call tries
		// again.
		if (infoDictionary.Count <= 0)
		{
			FillDictionary();
		}
		// Keys are stored lowercased and the argument is used as given, so a name such as
		// "UI/Title" is found only if the caller passes "ui/title".
		if (!infoDictionary.ContainsKey(bundleNameOfAssetDatabase))
			return null;

		return infoDictionary[bundleNameOfAssetDatabase];
	}

	void FillDictionary()
	{
		for (int i = 0; i < list.Count; ++i)
		{
			// When two names differ only by case, such as "Foo" and "foo", only the one at the
			// lower index gets into the dictionary.
			if (!infoDictionary.ContainsKey(keyNameList[i].ToLower()))
			{
				infoDictionary.Add(keyNameList[i].ToLower(), list[i]);
			}
		}
	}

	// MainAsset名から情報を取得
	public RsAssetBundleManifestInfo GetInfoFromMainAssetName(string mainAssetName)
	{
		if (infoDictionary.Count <= 0)
		{
			FillDictionary();
		}

		// The lowercased main asset name is compared against keys built from bundle names, so this
		// finds an entry only when the two names match once both are lowercased.
		if (infoDictionary.ContainsKey(mainAssetName.ToLower()))
		{
			return infoDictionary[mainAssetName.ToLower()];
		}

		return null;
	}

	public List<RsAssetBundleManifestInfo> GetInfoListFromLabel(string label)
	{
		if (infoDictionary.Count <= 0)
		{
			FillDictionary();
		}

		List<RsAssetBundleManifestInfo> infoList = new List<RsAssetBundleManifestInfo>();
		foreach (KeyValuePair<string, RsAssetBundleManifestInfo> pair in infoDictionary)
		{
			// Labels must match exactly, and IsLowCheck drops scene bundles meant for the other
			// performance tier. Because this iterates the dictionary, entries lost to case
			// collisions never appear.
			if (pair.Value.label.Contains(label) && (pair.Value.IsLowCheck == true))
			{
				infoList.Add(pair.Value);
			}
		}
		return infoList;
	}

	public string GetBundleName(string bundleNameOfAssetDatabase)
	{
		RsAssetBundleManifestInfo info = GetInfo(bundleNameOfAssetDatabase);
		// An unknown name gives an empty string rather than null.
		if (info == null)
			return string.Empty;

		return info.bundlePath;
	}

	public int GetNum()
	{
		return list.Count;
	}

	public List<RsAssetBundleManifestInfo> GetList()
	{
		// The list is new but holds the same info objects, so changing an element changes the
		// stored record.
		List<RsAssetBundleManifestInfo> returnList = new List<RsAssetBundleManifestInfo>();
		foreach (RsAssetBundleManifestInfo info in list)
		{
			returnList.Add(info);
		}
		return returnList;
	}

	public void DumpLog()
	{
		// Only the dictionary is dumped, so a call made before any lookup reports a count of 0.
		LogHelper.Log("## Dump AssetBundleManifestInfoDictionary : " + infoDictionary.Count);

		int cnt = 0;
		foreach (KeyValuePair<string, RsAssetBundleManifestInfo> pair in infoDictionary)
		{
			string tx = "[" + cnt + "] : " + pair.Key + "\n";
			tx += pair.Value.DumpLogStr();

			LogHelper.Log(tx);
			cnt++;
		}
	}
}

[System.Serializable]
public class RsAssetBundleManifestInfo
{
	public string[] dependencies;
	public string strVersion;
	public int limit;
	public string mainAssetName;
	public string mainAssetTypeName;
	public bool isDepended;
	public bool isZipCompressed;
	public string bundleName;
	public string bundlePath;
	public List<string> label;
	public long fileSize;
	public long baseFileSize;
	public bool CheckAutoDelete;
	/// <summary>
	/// Caches the limit parsed from labels. A value of 0 means either nothing has been parsed yet
	/// or no usable label was found.
	/// </summary>
	int usingLimit = 0;
	public string Hash;

	public RsAssetBundleManifestInfo()
	{
		label = new List<string>();
	}

	public RsAssetBundleManifestInfo(string bundleName, string version = "", string mainAssetName = null,
			string mainAssetTypeName = null, bool isZipCompressed = false, bool isDepended = false)
	{
		this.bundleName = bundleName;
		this.strVersion = version;
		this.mainAssetName = mainAssetName;
		this.mainAssetTypeName = mainAssetTypeName;
		this.isZipCompressed = isZipCompressed;
		this.isDepended = isDepended;

		label = new List<string>();
	}

	//プロパティ
	public System.Type mainAssetType
	{
		get
		{
			// Resolved again on each access. It yields null when the name is empty or Type.GetType
			// cannot find the type.
			return string.IsNullOrEmpty(mainAssetTypeName) ? null : System.Type.GetType(mainAssetTypeName);
		}
	}

	public string DumpLogStr()
	{
		string tx = string.Empty;

		if (dependencies != null)
		{
			tx += "# dependencies : " + dependencies.Length + "\n";
			for (int i = 0; i < dependencies.Length; ++i)
			{
				tx += "[" + i + "] = " + dependencies[i] + "\n";
			}
		}

		tx += "# version = " + strVersion + "\n";
		tx += "# limit = " + limit + "\n";
		tx += "# mainAssetName = " + mainAssetName + "\n";
		tx += "# mainAssetType = " + mainAssetType + "\n";
		tx += "# isDependied = " + isDepended + "\n";
		tx += "# isZipCompressed = " + isZipCompressed + "\n";
		tx += "# bundleName = " + bundleName + "\n";
		tx += "# bundlePath = " + bundlePath + "\n";

		if (label != null)
		{
			for (int i = 0; i < label.Count; ++i)
			{
				tx += "# label = " + label[i] + "\n";
			}
		}
		tx += "# fileSize = " + fileSize + "\n";
		tx += "# IdentifyKey = " + IdentifyKey + "\n";
		return tx;
	}
	public string IdentifyKey
	{
		get
		{
			// Returns the last path segment only; for example, "ui/title.unity3d" gives
			// "title.unity3d".
			return System.IO.Path.GetFileName(bundleName);
		}
	}

	#region Cache Version
	public string PlayerPrefsVersionKey
	{
		get
		{
			// Uses the full bundle name, so bundles with the same file name in different folders
			// keep separate keys.
			return "ABVERSTR_" + bundleName;
		}
	}
	public string PlayerPrefsAutoDeleteKey
	{
		get
		{
			return "ABDEL_" + bundleName;
		}
	}
	public string CacheVersion
	{
		get
		{
			return PlayerPrefs.GetString(PlayerPrefsVersionKey, string.Empty);
		}
		set
		{
			PlayerPrefs.SetString(PlayerPrefsVersionKey, value);
		}
	}

	public void DelecteCacheVersion()
	{
		PlayerPrefs.DeleteKey(PlayerPrefsVersionKey);
	}

	public bool AutoDeleteAlready
	{
		get
		{
			// Any stored nonzero value reads as true. The setter either writes 255 or removes the
			// key.
			return (PlayerPrefs.GetInt(PlayerPrefsAutoDeleteKey, 0) == 0) ? false : true;
		}
		set
		{
			if (value == false)
			{
				PlayerPrefs.DeleteKey(PlayerPrefsAutoDeleteKey);
			}
			else
			{
				PlayerPrefs.SetInt(PlayerPrefsAutoDeleteKey, 255);
			}
		}
	}

	#endregion

	public bool IsHaveLabel(string name)
	{
		if (label != null)
			return (label.Contains(name));

		return false;
	}

	public bool IsHaveLabels(List<string> names)
	{
		if ((label != null) && (names != null))
		{
			foreach (string name in names)
			{
				// Returns true as soon as any one of the names is present; an empty names list
				// gives false.
				if (label.Contains(name))
					return true;
			}
		}
		return false;
	}

	public bool IsInfo
	{
		get
		{
			if (mainAssetType != null)
			{
				return mainAssetType.Equals(typeof(RsAssetBundleManifestInfoList));
			}
			return false;
		}
	}

	public bool IsUnloadAssets
	{
		get
		{
			bool ret = false;
			// True for a bundle whose main asset is a manifest list, or for one labelled "Master".
			ret |= IsInfo;
			ret |= IsHaveLabel("Master");
			return ret;
		}
	}
	public bool IsPersistent
	{
		get
		{
			bool ret = false;

			if (mainAssetType != null)
			{
				ret |= mainAssetType.Equals(typeof(Shader));
				ret |= mainAssetType.Equals(typeof(AudioClip));
				ret |= mainAssetType.Equals(typeof(AnimationClip));
			}
			ret |= IsHaveLabel(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.InitSE));
			ret |= IsHaveLabel(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.InitAtlas));
			ret |= IsHaveLabel(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.InitFont));

			return ret;
		}
	}
	public bool IsScene
	{
		get
		{
			if (label.Contains("Scene"))
			{
				return true;
			}
			if (label.Contains("Low_Scene"))
			{
				return true;
			}
			return false;
		}
	}

	public bool IsAtlas
	{
		get
		{
			return IsHaveLabel("Atlas");
		}
	}

	public bool IsVoice
	{
		get
		{
			return IsHaveLabel("Voice");
		}
	}

	public bool IsBgm
	{
		get
		{
			if (mainAssetType != null)
			{
				return mainAssetType.Equals(typeof(AudioClip)) && IsHaveLabel("BGM");
			}
			return false;
		}
	}


	public bool IsSe
	{
		get
		{
			if (mainAssetType != null)
			{
				return mainAssetType.Equals(typeof(AudioClip)) && IsHaveLabel("SE");
			}
			return false;
		}
	}

	public bool IsAutoDelete
	{
		get
		{
			return IsHaveLabel("AutoDelete");
		}
	}

	public bool IsLock
	{
		get
		{
			return IsHaveLabel("Lock");
		}
	}

	public bool IsHashCheck
	{
		get
		{
			return RsUtil.IsNullOrEmpty(Hash) == false && IsHaveLabel("Master");
		}
	}
	public bool IsLowCheck
	{
		get
		{
			// "Scene" takes priority over "Low_Scene". For example, a "Scene" bundle on a
			// low-performance device gives false, and a bundle with neither label gives true.
			bool hasScene = label.Contains("Scene");
			bool hasLowScene = label.Contains("Low_Scene");
			bool isLowPerformance = PerformanceManager.isLowPerformance;
			if (hasScene)
			{
				return !isLowPerformance;
			}
			else if (hasLowScene)
			{
				return isLowPerformance;
			}
			return true;
		}
	}

	public int LimitTime
	{
		get
		{
			// Because parsing repeats whenever usingLimit is 0, a bundle without a limit label
			// rescans its labels on every read.
			if (usingLimit == 0)
			{
				if (label != null)
				{
					foreach (string l in label)
					{
						// Labels are uppercased first, so "limit_30" parses as 30. A later
						// matching label overwrites an earlier one, and a non-numeric suffix
						// resets the value to 0.
						string lUpper = l.ToUpper();
						if (lUpper.StartsWith("LIMIT_"))
						{
							string value = lUpper.Replace("LIMIT_", string.Empty);
							if (!int.TryParse(value, out usingLimit))
							{
								usingLimit = 0;
							}
						}
					}
				}
			}
			// Falls back to the serialized limit. For example, with no LIMIT_ label and limit 60,
			// this returns 60.
			int result = usingLimit != 0 ? usingLimit : limit;
			return result;
		}
	}
}

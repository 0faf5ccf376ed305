using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// アセットバンドルのダウンロードと読み込み. The manifest that the server names (000005) is read
/// from the asset server, under RemoteUrl; a label download fetches its bundles that are not yet
/// cached (their version kept as the bundle's CacheVersion). A load answers with what
/// Resources.Load gives for the path.
/// </summary>
public class RsAssetBundleController : MonoBehaviour
{
	/// <summary>
	/// The downloads started for a set of labels, and how far they have got.
	/// </summary>
	public class LoadTasks
	{
		public int MaxTasks;
		public int CurrentTask;
		public float ChildProgress;
		internal long size;

		public bool IsDone
		{
			get { return CurrentTask >= MaxTasks; }
		}

		/// <summary>
		/// Bytes still to download.
		/// </summary>
		public long GetSize()
		{
			return size;
		}

		public void SetIgnoreErrorDialog()
		{
		}

		/// <summary>
		/// Pauses the downloads (sw false) or lets them go on (sw true); callback runs once they go
		/// on again.
		/// </summary>
		public void Hold(bool sw, Action callback = null)
		{
			if (sw && callback != null)
			{
				callback();
			}
		}

		public void Reset()
		{
			CurrentTask = 0;
			ChildProgress = 0f;
		}
	}

	private static RsAssetBundleController instance;

	public static RsAssetBundleController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<RsAssetBundleController>();
			}
			return instance;
		}
	}

	/// <summary>
	/// アセットサーバーの URL: the game server's root, its folder assetbundle/.
	/// </summary>
	public static string RemoteUrl = string.Empty;

	/// <summary>
	/// The manifest name in use; empty until one is set up (VersionDataMgr reads empty as the first load).
	/// </summary>
	public static string CacheAssetBundleManifestName { get; set; } = string.Empty;

	private RsAssetBundleManifestInfoList manifest;

	public static void ClearAllCaches(bool isPersistent)
	{
	}

	/// <summary>
	/// 指定ラベルのアセットを端末から削除します
	/// </summary>
	public static void AbsAssetDelete(List<string> labels)
	{
	}

	public void SetupAssetBundleManifest(string manifestFileName, Action<bool> callback)
	{
		StartCoroutine(FetchManifest(manifestFileName, callback));
	}

	/// <summary>
	/// The manifest is a JSON file of the manifest list; a server that has none leaves nothing to download.
	/// </summary>
	private IEnumerator FetchManifest(string manifestFileName, Action<bool> callback)
	{
		RemoteUrl = ConstantAddr.ApiRootUrl() + "assetbundle/";
		WWW www = new WWW(RemoteUrl + manifestFileName + ".json");
		yield return www;
		manifest = string.IsNullOrEmpty(www.error) ? JsonFx.Json.JsonReader.Deserialize<RsAssetBundleManifestInfoList>(www.text) : new RsAssetBundleManifestInfoList();
		if (callback != null)
		{
			callback(true);
		}
	}

	public RsAssetBundleManifestInfoList GetAssetBundleManifestInfoList()
	{
		return manifest;
	}

	public List<string> GetManifestListFromLabels(string[] labels)
	{
		return new List<string>();
	}

	public List<string> GetAssetNameListFromLabels(string[] labels)
	{
		return new List<string>();
	}

	public List<string> GetAtlasNameListFromLabels(string[] labels)
	{
		return new List<string>();
	}

	public void SyncIsDummyWriteCacheError()
	{
	}

	/// <summary>
	/// The labels' bundles whose cached version is not the manifest's are downloaded one after the
	/// other, and callback gets whether all came; with none to fetch the tasks are done at once and
	/// callback is not called (the callers finish the step themselves).
	/// </summary>
	public LoadTasks DownloadLabel(string[] labels, bool userCard, Action<bool> callback, bool deleteCheck)
	{
		LoadTasks tasks = new LoadTasks();
		List<RsAssetBundleManifestInfo> infos = new List<RsAssetBundleManifestInfo>();
		if (manifest != null && labels != null)
		{
			foreach (string label in labels)
			{
				foreach (RsAssetBundleManifestInfo info in manifest.GetInfoListFromLabel(label))
				{
					if (info.CacheVersion != info.strVersion && !infos.Contains(info))
					{
						infos.Add(info);
						tasks.size += info.fileSize;
					}
				}
			}
		}
		tasks.MaxTasks = infos.Count;
		if (infos.Count > 0)
		{
			StartCoroutine(Download(tasks, infos, callback));
		}
		return tasks;
	}

	private IEnumerator Download(LoadTasks tasks, List<RsAssetBundleManifestInfo> infos, Action<bool> callback)
	{
		foreach (RsAssetBundleManifestInfo info in infos)
		{
			WWW www = new WWW(RemoteUrl + info.bundleName);
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogError("asset bundle " + info.bundleName + ": " + www.error);
				if (callback != null)
				{
					callback(false);
				}
				yield break;
			}
			info.CacheVersion = info.strVersion;
			tasks.size -= info.fileSize;
			tasks.CurrentTask++;
		}
		PlayerPrefs.Save();
		if (callback != null)
		{
			callback(true);
		}
	}

	public LoadTasks LoadLabel(string[] labels, bool userCard, Action<bool> callback)
	{
		return new LoadTasks();
	}

	public LoadTasks DownloadAndLoadLabel(string[] labels, bool userCard, Action<bool> callback)
	{
		return new LoadTasks();
	}

	public void UnloadLabel(string[] labels)
	{
	}

	public void ClearCacheLabel(string[] labels)
	{
	}

	/// <summary>
	/// Nothing is ever released here, so autoRelease (false keeps a shared icon loaded) changes nothing.
	/// </summary>
	public IEnumerator DownloadAndLoadFromResourcePath<T>(string assetPath, Action<T> callback, bool forceLocal = false, bool autoRelease = true) where T : UnityEngine.Object
	{
		return LoadFromResourcePath(assetPath, callback);
	}

	public IEnumerator LoadFromResourcePath<T>(string assetPath, Action<T> callback) where T : UnityEngine.Object
	{
		yield return null;
		T result = LoadResource<T>(assetPath);
		if (callback != null)
		{
			callback(result);
		}
	}

	public IEnumerator DownloadFromResourcePath(string assetPath, Action<bool> callback)
	{
		yield return null;
		if (callback != null)
		{
			callback(true);
		}
	}

	/// <summary>
	/// The level is loaded by its name, the last part of its path, beside the loaded ones, when the
	/// build has it; a level that it does not have does not load (callback false: a take that waits
	/// on it ends at once). As nothing is downloaded, forceLocal changes nothing.
	/// </summary>
	public IEnumerator DownloadAndLoadLevelAdditive(string assetPath, Action<bool> callback, bool forceLocal)
	{
		AsyncOperation load = Application.LoadLevelAdditiveAsync(System.IO.Path.GetFileName(assetPath));
		yield return load;
		if (callback != null)
		{
			callback(load != null);
		}
	}

	/// <summary>
	/// No path (a take's result prefab asked before its scene data names it) loads nothing: null.
	/// </summary>
	public T LoadResource<T>(string assetPath) where T : UnityEngine.Object
	{
		return assetPath == null ? null : Resources.Load<T>(assetPath);
	}

	public bool IsCached(string assetPath)
	{
		return true;
	}

	public bool IsLoadedAssetBundleList(RsAssetBundleManifestInfo info)
	{
		return false;
	}

	public void RemoveResource(string assetPath)
	{
	}

	public void UnloadAssetBundle(RsAssetBundleManifestInfo info, bool unloadAllLoadedObjects)
	{
	}

	public void UnloadBgmAll()
	{
	}

	public void UnloadSceneAll()
	{
	}

	public void UnloadTemporaryAll()
	{
	}
}

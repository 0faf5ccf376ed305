/*
 * Caches Spine skeleton data assets for avatars and loads them on demand through a coroutine.
 * There are two stores. One is a single slot for the current player's avatar file, turned on by
 * usePlayerCache. The other is a dictionary keyed by file name, turned on by useCache. Loading
 * checks both stores through GetCache and loads on a miss, storing the result through AddCache. It
 * then calls UpdatePlayerAvatar so the player slot follows the player's current job avatar before
 * the caller's callback runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;

public class AvatarUtil : RsSingleton<AvatarUtil>
{
    private Dictionary<string, SkeletonDataAsset> _cache = new Dictionary<string, SkeletonDataAsset>();
    public bool useCache = false;

    public bool usePlayerCache = false;
    /// <summary>
    /// Single-slot cache for the player's avatar. Its default Key is null, so nothing matches until
    /// AddCache or UpdatePlayerAvatar fills it. Neither ClearCache overload touches it.
    /// </summary>
    private KeyValuePair<string, SkeletonDataAsset> _playerAvatarData;
    public string playerAvatar;
    private float timer;

    // デバッグ用ステータス
    public List<AvatarLoadStatus> _loadStatus = new List<AvatarLoadStatus>();
    [System.Serializable]
    public class AvatarLoadStatus
    {
        public string file;
        public bool isLoaded;
        public AvatarLoadStatus(string str, bool load)
        {
            file = str;
            isLoaded = load;
        }
    }

    // プレイヤーのアバターファイル名を取得
    private string PlayerAvatarFileName
    {
        get
        {
            // Read fresh on every access, so the value follows job changes. It is null when master
            // data, the user job or its skeleton record is missing.
            if (masterDataManager.Instance == null || masterDataManager.Instance.UserJob == null)
                return null;
            var jobData = masterDataManager.Instance.GetAvatarSkeletonData(masterDataManager.Instance.UserJob.jobAvatarId);
            if (jobData == null)
                return null;
            return jobData.Filename;
        }
    }


    private void UpdateLoadStatus()
    {
    }

    void Update()
    {
    }


    // キャッシュに追加
    public void AddCache(string fileName, SkeletonDataAsset data)
    {
        if (usePlayerCache)
        {
            // The player's file goes only into the player slot and not into the dictionary.
            // GetCache still finds it through its slot check as long as usePlayerCache stays on.
            if (PlayerAvatarFileName == fileName)
            {
                _playerAvatarData = new KeyValuePair<string, SkeletonDataAsset>(fileName, data);
                return;
            }
        }

        if (useCache)
        {
            // A duplicate name keeps the first asset stored; the later one is dropped with a log
            // entry.
            if (_cache.ContainsKey(fileName))
            {
                LogHelper.Log("Already Cached.");
                return;
            }
            _cache.Add(fileName, data);
        }
    }
    // キャッシュから取得
    public SkeletonDataAsset GetCache(string fileName)
    {
        if (usePlayerCache)
        {
            if (_playerAvatarData.Key == fileName)
            {
                // A null stored in the slot is not returned; the lookup falls through to the
                // dictionary instead.
                if(_playerAvatarData.Value != null)
                    return _playerAvatarData.Value;
            }
        }

        if (useCache)
        {
            SkeletonDataAsset r;
            _cache.TryGetValue(fileName, out r);
            return r;
        }
        else
        {
            return null;
        }
    }

    // すべてのキャッシュを削除
    public void ClearCache()
    {
        _cache.Clear();
        UpdateLoadStatus();
    }
    // 指定したキャッシュを削除
    public void ClearCache(string fileName)
    {
        if (_cache.ContainsKey(fileName))
        {
            _cache.Remove(fileName);
        }
    }

    // プレイヤーのアバターを更新
    public void UpdatePlayerAvatar()
    {
        if (usePlayerCache == false)
            return;

        var currentFileName = PlayerAvatarFileName;
        if (string.IsNullOrEmpty(currentFileName))
            return;

        // Nothing to do when the slot already holds the current file. After a job change the key
        // differs, and the new file moves into the slot only if the dictionary already holds it.
        // The dictionary entry stays in place.
        if (_playerAvatarData.Key == currentFileName)
            return;

        var playerData = GetCache(currentFileName);
        if (playerData != null)
        {
            _playerAvatarData = new KeyValuePair<string, SkeletonDataAsset>(
                    currentFileName,
                    playerData
                );
        }
    }

    public Coroutine LoadAvatarAsync(int avatarId, System.Action<SkeletonDataAsset> callback = null)
    {
        var avatarSkeletonData = masterDataManager.Instance.GetAvatarSkeletonData(avatarId);
        if (avatarSkeletonData == null)
        {
            LogHelper.LogWarning(" null AvatarSkeletonData ");
            if(callback != null)
                callback(null);
            return null;
        }

        LogHelper.Log("AvatarUtil LoadAvatar FileName " + avatarSkeletonData.Filename);
        return RsUtil.StartCoroutineSafe(this, _loadAvatar(avatarSkeletonData.Filename, callback));
    }

    public Coroutine LoadAvatarAsync(string fileName, System.Action<SkeletonDataAsset> callback = null)
    {
        LogHelper.Log("AvatarUtil LoadAvatar FileName " + fileName);
        return RsUtil.StartCoroutineSafe(this, _loadAvatar(fileName, callback));
    }

    private IEnumerator _loadAvatar(string fileName, System.Action<SkeletonDataAsset> callback = null)
    {
        // A null or empty name reports null to the callback and never touches the caches or the
        // timer.
        if (string.IsNullOrEmpty(fileName))
        {
            if (callback != null)
                callback(null);
            yield break;
        }

        // 読み込み速度の計測
        var sw = new System.Diagnostics.Stopwatch();
        sw.Start();

        // アバター読み込み 読み込みキャッシュに入っていない場合通常読み込み
        SkeletonDataAsset asset = GetCache(fileName);
        bool isLoaded = asset != null;
        if (isLoaded == false)
        {
            // Waits for the asset manager load. The lambda writes into the local asset and caches
            // it, so the callback below sees the loaded asset, or null if the load produced none.
            yield return RsAssetManager.Instance.LoadAvatarSkeletonAsync(
                fileName, 
                (obj)=>
                {
                    asset = obj;
                    AddCache(fileName, obj);
                }
            );
        }
        // Keeps the player slot in step with the player's current job avatar, copying it from the
        // dictionary when it is cached there but not yet in the slot.
        UpdatePlayerAvatar();

        if (callback != null)
            callback(asset);

        sw.Stop();
        LogHelper.Log("AvatarUtil AvatarLoad Success.   time :" + sw.ElapsedMilliseconds + " [ms]");

        UpdateLoadStatus();
    }
}

/*
 * Loads prefabs from a path made of Prefix plus an id, through Resources or RsAssetManager, and
 * creates GameObjects under a parent. Instantiate always loads and creates afresh. Spawn first
 * checks prefabList and then acts by InstantiateType: some modes cache the loaded prefab,
 * KeepInstance reuses one live instance, and DontInstantiate and NoCached hand back the asset
 * itself. Despawn destroys objects, except in KeepInstance, where it only deactivates them so
 * Spawn can return them again.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// ポッド型オブジェクト管理クラス
/// </summary>
[Serializable]
public class RsObjectPool
{
    public enum InstantiateType
    {
        NoCachedInstantiate,
        DontInstantiate,
        KeepInstance,
        InstantiateOnSpawn,
        NoCached,
        CachePrefab,
    }

    [SerializeField] private InstantiateType instantiateType = new InstantiateType();
    [SerializeField] private List<RsPooledObject> prefabList = new List<RsPooledObject>();
    [SerializeField] private List<GameObject> instanceList = new List<GameObject>();
    [SerializeField] private string prefix = "";
    //--------------------------------------------------

    public RsObjectPool(InstantiateType _instantiateType, string _prefix)
    {
        instantiateType = _instantiateType;
        // The slash is appended here; Prefix also adds one to a value set by serialization.
        prefix = _prefix + "/";
    }

    //PrefixのGetterで最後にスラッシュが入っていない場合は入れる
    string Prefix
    {
        get
        {
            if (!prefix.EndsWith("/"))
            {
                prefix = prefix + "/";
            }
            return prefix;
        }
    }

    /// <summary>
    /// プレハブのリストを返す
    /// </summary>
    /// <returns></returns>
    public List<RsPooledObject> GetPrefabList()
    {
        return this.prefabList;
    }

    /// <summary>
    /// オブジェクト生成
    /// </summary>
    public GameObject Instantiate(string _id, UnityEngine.Object _parent = null,bool bResourceLoad = false)
    {
        UnityEngine.Object res = null;
        GameObject go = null;
        // Any failure, such as an asset that did not load, is swallowed, and null is returned.
        try
        {
            if (bResourceLoad)
            {
                res = Resources.Load(Prefix + _id);
            }
            else
            {
                res = RsSingleton<RsAssetManager>.Instance.Load<UnityEngine.Object>(Prefix + _id);
            }
            go = UnityEngine.Object.Instantiate(res) as GameObject;
            go.name = _id;
            RsUtil.Attach(go, _parent);
            go.SetActive(true);
        }
        catch { }
        return go;
    }

    /// <summary>
    /// コンポーネント指定でオブジェクト生成
    /// </summary>
    public T Instantiate<T>(string _id, UnityEngine.Object _parent = null,bool bResourceLoad = false) where T : UnityEngine.Component
    {
        return Instantiate(_id, _parent, bResourceLoad).GetComponent<T>();
    }

    /// <summary>
    /// ポッドに収納
    /// </summary>
    public void PoolPrefab<T>(string _id) where T : MonoBehaviour
    {
        // An id already pooled is left as is, so its first prefab stays.
        var sameKeyItem = prefabList.Find(x => x.key == _id);
        if (sameKeyItem != null)
        {
            return;
        }
        // Loads from Resources only; a failed load stores null, which the next Spawn removes.
        UnityEngine.Object prefab = Resources.Load(Prefix + _id);
        prefabList.Add(new RsPooledObject() { key = _id, value = prefab });
    }

    /// <summary>
    /// ポッドから解放
    /// </summary>
    public void ReleasePrefab(string _id)
    {
        int targetIndex = -1;
        for (int i = 0; i < prefabList.Count; i++)
        {
            if (prefabList[i].key == _id)
            {
                targetIndex = i;
                break;
            }
        }
        if (targetIndex == -1)
        {
            return;
        }

        // 1個しか削除できないけど、まあいいか
        prefabList.RemoveAt(targetIndex);
    }

    /// <summary>
    /// オブジェクト生成
    /// </summary>
    public UnityEngine.Object Spawn(string _id, UnityEngine.Object _parent = null,bool bResourceLoad = false)
    {
        // 破棄されているかもしれないので定期的にリストから削除
        prefabList.RemoveAll(item => item.value == null);
        // Unity's overloaded null test also matches destroyed objects, so entries whose objects
        // were destroyed are dropped here.
        instanceList.RemoveAll(item => item == null);

        GameObject instance = null;
        var prefabItem = prefabList.Find(x => x.key == _id);
        // For KeepInstance the cached value is the live instance, not the asset.
        UnityEngine.Object prefab = prefabItem != null ? prefabItem.value : null;

        if (prefab == null)
        {
            // ポッドに見つからなかったら以下の順に探してくる
            // 1.Resourcesフォルダ
            // 2.AssetBundle
            if(bResourceLoad)
            {
                // With bResourceLoad, Resources is tried first and RsAssetManager is the fallback;
                // otherwise only RsAssetManager is used.
                prefab = Resources.Load(Prefix + _id);
                if(prefab == null)
                {
                    prefab = RsSingleton<RsAssetManager>.Instance.Load<UnityEngine.Object>(Prefix +_id);                    
                }
            }
            else
            {
                prefab = RsSingleton<RsAssetManager>.Instance.Load<UnityEngine.Object>(Prefix + _id);
            }

            // それでもみつからなかったらnullが返る
            if (prefab == null)
            {
                return null;
            }

            // KeepInstanceならここでインスタンス化
            if (instantiateType == InstantiateType.KeepInstance)
            {
                // KeepInstance creates its one instance on the first load; later Spawns find it in
                // prefabList and reuse it.
                instance = UnityEngine.Object.Instantiate(prefab) as GameObject;
                instanceList.Add(instance);
                prefab = instance;
            }

            // キャッシュするならキャッシュ
            if (instantiateType != InstantiateType.NoCachedInstantiate
                && instantiateType != InstantiateType.NoCached
                && instantiateType != InstantiateType.CachePrefab)
            {
				// The cached modes are DontInstantiate, KeepInstance and InstantiateOnSpawn. Spawn
				// adds nothing for CachePrefab, whose entries come only from PoolPrefab.
				prefabList.Add(new RsPooledObject() { key = _id, value = prefab });
            }
        }

        // These three modes make a new copy on every call, while KeepInstance returns its single
        // instance.
        if (instantiateType == InstantiateType.InstantiateOnSpawn
            || instantiateType == InstantiateType.NoCachedInstantiate
            || instantiateType == InstantiateType.CachePrefab)
        {
            instance = UnityEngine.Object.Instantiate(prefab) as GameObject;
        }
        else
        if (instantiateType == InstantiateType.KeepInstance)
        {
            instance = prefab as GameObject;
        }


        // 実体は生成しない
        if (instantiateType == InstantiateType.DontInstantiate
            || instantiateType == InstantiateType.NoCached)
        {
            // DontInstantiate and NoCached return the asset itself, without renaming or attaching
            // it.
            return prefab;
        }
        else
        {
            // オブジェクトの生成
            if (instance != null)
            {
                // A reused KeepInstance object is renamed, reparented and reactivated on each
                // Spawn, which undoes Despawn.
                instance.name = _id;
                RsUtil.Attach(instance, _parent);
                instance.gameObject.SetActive(true);
            }
        }
        return instance;
    }

    /// <summary>
    /// コンポーネント指定でオブジェクト生成
    /// </summary>
    public T Spawn<T>(string _id, UnityEngine.Object _parent = null,bool bResourceLoad = false) where T : Component
    {
        GameObject go = Spawn(_id, _parent, bResourceLoad) as GameObject;
        // Null when nothing was spawned or the result is not a GameObject, such as a
        // non-GameObject asset returned by DontInstantiate.
        return go ? go.GetComponent<T>() : null;
    }

    /// <summary>
    /// 型でオブジェクト生成
    /// </summary>
    public T SpawnAs<T>(string _id, UnityEngine.Object _parent = null) where T : UnityEngine.Object
    {
        // Passes no bResourceLoad, so loading goes through RsAssetManager only.
        return Spawn(_id, _parent) as T;
    }

    /// <summary>
    /// オブジェクト破棄
    /// </summary>
    public void Despawn(MonoBehaviour o)
    {
        // Every mode but KeepInstance destroys the GameObject; KeepInstance only deactivates it,
        // keeping it for reuse.
        switch (instantiateType)
        {
            default:
                GameObject spawnObj = RsUtil.AsGameObject(o);
                if (spawnObj)
                {
                    UnityEngine.Object.Destroy(spawnObj);
                }
                break;
            case InstantiateType.KeepInstance:
                GameObject keepObj = RsUtil.AsGameObject(o);
                if (keepObj)
                {
                    keepObj.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// 非同期でオブジェクト生成
    /// </summary>
    public void SpawnAsync<T>(string _id, Action<T> _act = null, int _priority = 0) where T : Component
    {
        // Runs on the RsGUIManager singleton's coroutine. It loads from Resources only, bypasses
        // the pool, and neither attaches the copy to a parent nor calls SetActive on it.
        RsUtil.StartCoroutineSafe(RsSingleton<RsGUIManager>.Instance, _SpawnAsync<T>(_id, _act, _priority));
    }

    /// <summary>
    /// 非同期でオブジェクト生成
    /// </summary>
    private IEnumerator _SpawnAsync<T>(string _id, Action<T> _act = null, int _priority = 0) where T : Component
    {
        ResourceRequest r = Resources.LoadAsync(Prefix + _id);

        // 読み込みが終わるまで待機
        while (!r.isDone)
        {
            yield return null;
        }
        UnityEngine.Object prefab = r.asset;

        GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
        go.name = _id;

        // コールバック
        // フレームをまたいでいるので、呼び出し先のオブジェクトが削除されてるかもしれないのでnullチェック
        if (_act != null)
        {
            _act.Invoke(go ? go.GetComponent<T>() : null);
        }
    }

    /// <summary>
    /// キャッシュしたインスタンスのみを削除
    /// </summary>
    public void ClearCache()
    {
        // Destroys the KeepInstance instances and empties both lists, so every later Spawn loads
        // again.
        foreach (var i in instanceList)
        {
            if (i != null)
            {
                UnityEngine.Object.Destroy(i);
            }
        }
        prefabList.Clear();
        instanceList.Clear();
    }

    /// <summary>
    /// オブジェクトプールを初期化
    /// </summary>
    public void Clear()
    {
        // Only prefabList is emptied. KeepInstance instances stay alive in instanceList, and the
        // next Spawn of such an id creates a second one.
        prefabList.Clear();
    }
}

/// <summary>
/// One pool entry: the id, and either the loaded asset or, for KeepInstance, the live instance.
/// </summary>
[Serializable]
public class RsPooledObject
{
    public string key;
    public UnityEngine.Object value;
}

/*
 * Pools instantiated GameObjects by prefab path in a static dictionary, each entry flagged as
 * handed out or free. Awake keeps the first manager as the singleton; Start preloads card icons.
 * Spawn reuses a free entry for the path or instantiates and registers a new one, and Despawn
 * frees it, parents it back under the pool and deactivates it. CreateUI spawns a prefab, then
 * renumbers its depth above the enclosing UIBase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RsMonoObjectPoolManager : MonoBehaviour
{
    class ObjectData
    {
        public GameObject   m_GameObject;
        public bool         m_IsSpawn;

        public ObjectData()
        {
            m_GameObject = null;
            m_IsSpawn = false;
        }
    }

    /// <summary>
    /// Number of card icons preloaded in Start, one per frame.
    /// </summary>
    private const int CARD_ICON_READY_NUM = 1;

	private	static	RsMonoObjectPoolManager								s_Instance;
    private static Dictionary<string, List<ObjectData>> s_ObjectDict;

    // アプリ(RsResourceManagerって共通基盤なので使えねぇ・・・)
    public static RsMonoObjectPoolManager instance { get { return s_Instance; } }

    void Awake()
    {
        if (s_Instance == null)
        {
            s_Instance = this;
            // The dictionary is created only by the first manager, so later managers that destroy
            // themselves leave it intact.
            s_ObjectDict = new Dictionary<string, List<ObjectData>>();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    IEnumerator Start()
    {
        string cardIconPath             = "UI/Common/UIPartsCardIcon";
        Object cardIconPrefab           = Resources.Load(cardIconPath);
        // Add throws if the path is already a key, so Start must run before any Spawn of the card
        // icon path.
        s_ObjectDict.Add(cardIconPath, new List<ObjectData>());
        GameObject goBuf = null;
        for(int i = 0; i < CARD_ICON_READY_NUM; ++i)
        {
            goBuf = SpawnInstatiate(cardIconPrefab, s_ObjectDict[cardIconPath]);
            // Preloaded copies stay inactive and free, so the next Spawn of this path hands them
            // out instead of instantiating.
            goBuf.SetActive(false);
            RsUtil.Attach(goBuf.gameObject, transform);
            yield return new WaitForEndOfFrame();
        }
    }

    public GameObject   Spawn(string prefabPath, Object instanceObj = null, Object parent = null)
    {
        // 既存の同じリソースが登録されているモノを探す
        if (s_ObjectDict.ContainsKey(prefabPath))
        {
            // 探す
            ObjectData     od = s_ObjectDict[prefabPath].Find(x => !x.m_IsSpawn);
            // 無かったら作る
            if (od != null)
            {
                // 見つかった
                if (od.m_GameObject != null)
                {
                    // parentが指定されていたら、親にアタッチ
                    if (parent != null)
                    {
                        // 初期回転、初期座標、初期スケール
                        RsUtil.Attach(od.m_GameObject, parent);
                    }
                    od.m_GameObject.SetActive(true);
                    od.m_IsSpawn = true;
                    return  od.m_GameObject;
                }
                // 某理由でGameObjectの参照が取れていなかったら、リストから消す
                LogHelper.LogError("RsMonoObjectPoolManager::Spawn() : od.m_GameObject == null ");
                // A destroyed object compares equal to null, so its stale entry is dropped and a
                // new instance is made below; other free entries are not retried.
                s_ObjectDict[prefabPath].Remove(od);
            }
        }
        else
        {
            s_ObjectDict.Add(prefabPath, new List<ObjectData>());
        }

        // [重複無視 & Object指定]
        GameObject goNew;
        // When instanceObj is given it is instantiated instead of loading the path, but the entry
        // is still pooled under prefabPath.
        if (instanceObj != null)
        {
            // Only freshly instantiated objects are registered here, and they are marked as
            // handed out.
            goNew = SpawnInstatiate(instanceObj, s_ObjectDict[prefabPath]);
        }
        else
        {
            // [重複無視 & Path指定]
            goNew = SpawnInstatiate(Resources.Load(prefabPath), s_ObjectDict[prefabPath]);
        }
        List<ObjectData> objList = s_ObjectDict[prefabPath];
        // SpawnInstatiate appends, so the last entry is the one just created.
        objList[objList.Count - 1].m_IsSpawn = true;
        if (parent != null && goNew != null)
        {
            RsUtil.Attach(goNew, parent);
        }
        return goNew;
    }

    private GameObject  SpawnInstatiate(Object instanceObj, List<ObjectData> objList)
    {
        ObjectData od = new ObjectData();
        // If the clone is not a GameObject the cast yields null, and Spawn returns null for it.
        od.m_GameObject         = Instantiate(instanceObj) as GameObject;
        objList.Add(od);
        return od.m_GameObject;
    }

    public void Despawn(GameObject obj)
    {
        if (obj != null)
        {
            bool        isSearchGameObject = false;
            // Linear search over every path's list; the first matching entry is freed.
            foreach(KeyValuePair<string, List<ObjectData>> pair in s_ObjectDict)
            {
                foreach(ObjectData od in pair.Value)
                {
                    if (od.m_GameObject == obj)
                    {
                        od.m_IsSpawn = false;
                        isSearchGameObject = true;
                        break;
                    }
                }
                if (isSearchGameObject)
                {
                    break;
                }
            }

            // An object not found is still reparented and deactivated, just not tracked.
            if (!isSearchGameObject)
            {
                LogHelper.LogError("What!?!?!?!? not found GameObject!!!!!!!!");
            }

            // ちゃんとアタッチしてから殺せ！
            RsUtil.Attach(obj, transform);
            obj.SetActive(false);
        }
    }

    public T        CreateUI<T>(string prefabPath, Object _parent, bool _isLockedMaxDepth = true) where T : Component
    {
        // 親との関係は後から構築できるので、ここでは親子関係の構築は最低限
        T       tbuf = this.Spawn(prefabPath, null, _parent).GetComponent<T>();
        if (!tbuf)
        {
            return default(T);
        }

        // UIBaseを使っているなら深度を合わせる
        UIBase      ui = tbuf.GetComponentInParent<UIBase>();
        if (!ui)
        {
            return tbuf;
        }
        ui.isLockedMaxDepth = _isLockedMaxDepth;

        // With maxDepth 10, the depth passed on starts at 11.
        int     beaseDepth = ui.maxDepth;
        // depthを計算する前に、sortingOrderの階層をspriteに設定する必要がある
        UIBase.NormalizePanelDepth(tbuf, ui.sortingOrder, beaseDepth + 1);

		// 新しいdepthに基づいて、spriteRenderer等を更新する
		UIWidget[]	tn_uiTrans = tbuf.GetComponentsInChildren<UIWidget>();
		foreach(UIWidget tn in tn_uiTrans)
		{
			tn.ParentHasChanged();
		}
        return tbuf;
    }
}

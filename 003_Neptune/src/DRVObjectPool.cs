/*
 * Keeps a fixed set of PoolObject instances built once by InitPool, hands them out by the IsFree
 * flag on each one's DRVRow, and takes them back through GiveBackToPool; DestoryPoolObject
 * destroys them all.
 */
using UnityEngine;
using System.Collections.Generic;

public class DRVObjectPool {

    public int MaxObjectInPool;
    private List<GameObject> m_ObjectPool;
    public GameObject PoolObject;

    public void InitPool()
    {
        // A populated pool is kept, so repeated calls create nothing; with MaxObjectInPool at 0 or
        // less the list stays null.
        if (m_ObjectPool != null && m_ObjectPool.Count > 0)
        {
            return;
        }
        if (MaxObjectInPool > 0)
        {
            m_ObjectPool = new List<GameObject>();
            for (int i = 0; i < MaxObjectInPool; i++)
            {
                GameObject obj = GameObject.Instantiate(PoolObject) as GameObject;
                obj.name = "RowView[" + i + "]";
                m_ObjectPool.Add(obj);
            }
        }
    }

    public GameObject GetFreeObject()
    {
        if (m_ObjectPool != null && m_ObjectPool.Count > 0)
        {
            // Linear scan; the first free row is claimed before returning, and a pool with no free
            // row yields null.
            foreach (GameObject TemObject in m_ObjectPool)
            {
                DRVRow c = TemObject.GetComponent<DRVRow>();
                if (c.IsFree == true)
                {
                    c.IsFree = false;
                    return TemObject;
                }
            }
        }
        LogHelper.LogError("Pull is out of object!");
        return null;
    }

    public void GiveBackToPool(GameObject prefab)
    {
        // Clears parent, index and active state so the next GetFreeObject caller receives a
        // detached, hidden row.
        prefab.transform.parent = null;
        prefab.GetComponent<DRVRow>().IsFree = true;
        prefab.GetComponent<DRVRow>().IndexToData = 0;
        prefab.SetActive(false);
    }

    public void DestoryPoolObject()
    {
        foreach (GameObject TempObject in m_ObjectPool)
        {
            GameObject.Destroy(TempObject);
        }
        m_ObjectPool = null;
    }
}

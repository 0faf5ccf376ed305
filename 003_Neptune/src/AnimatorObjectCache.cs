/*
 * Stores Unity objects under names in a list so they can be looked up later and destroyed all at
 * once.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimatorObjectCache
{
    private class CacheObject {
        public string m_name;
        public UnityEngine.Object m_object;
    }

    private List<CacheObject> m_list;

    public AnimatorObjectCache()
    {
        m_list = new List<CacheObject>();
    }

    public void AddObject( string name, UnityEngine.Object obj )
    {
        var cache = new CacheObject();
        cache.m_name = name;
        cache.m_object = obj;
        m_list.Add( cache );
    }

    public UnityEngine.Object GetObject( string name  )
    {
        // A linear search returns the first entry with this name. A later entry added under the
        // same name is never returned, but ClearCache still destroys it.
        var itm = m_list.Find( x => x.m_name == name );
        if( itm == null )
        {
            return null;
        }

        return itm.m_object;
    }

    public void ClearCache()
    {
        foreach( var item in m_list )
        {
            if( item.m_object != null )
            {
                GameObject.DestroyImmediate( item.m_object, true );
                item.m_object = null;
            }
        }

        m_list.Clear();
    }
}

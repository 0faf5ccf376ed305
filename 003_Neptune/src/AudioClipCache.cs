using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AudioClipのキャッシュ
/// </summary>
[System.Serializable]
public class AudioClipCache
{
    [System.Serializable]
    private class CacheAudioClip
    {
        public string       m_name;
        public AudioClip    m_clip;
    }

    /// <summary>
    /// Linear list, so lookups cost one comparison per entry.
    /// </summary>
    private List<CacheAudioClip>	m_list;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public AudioClipCache()
    {
        m_list = new List<CacheAudioClip>(0);
    }

    /// <summary>
    /// 音楽リスト登録処理
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="clip">The clip.</param>
    public void AddAudioClip(string name, AudioClip clip)
    {
        CacheAudioClip info = new CacheAudioClip();
        info.m_name = name;
        info.m_clip = clip;
        // Duplicate names are kept; GetAudioClip returns only the first added, so later clips with
        // that name are never returned.
        m_list.Add(info);

    }

	/// <summary>
	/// 音楽リスト検索処理
	/// </summary>
	/// <returns>The audio clip.</returns>
	/// <param name="name">Name.</param>
	public AudioClip GetAudioClip ( string name )
	{
		// Returns null both for an unknown name and for an entry stored with a null clip.
		CacheAudioClip info = m_list.Find((CacheAudioClip x) => {return x.m_name == name;});
		if (info == null)
		{
			return null;
		}
		return info.m_clip;
	}

    /// <summary>
    /// キャッシュデータのクリア
    /// </summary>
    public void ClearCache()
    {
        // Drops references only; the clips themselves are not unloaded.
        m_list.Clear();
    }
}

/*
 * Instantiates a prefab loaded by path through RsAssetManager and attaches it under this object,
 * logging the path if it is null. It then sets BaseDepth to 50.
 */
using UnityEngine;
using TalkScript;

public class UIPartsTalkPrefab : UIPartsTalkBase
{
	GameObject m_Prefab;

	public virtual void Load(string Path)
	{
		m_Prefab = (GameObject)GameObject.Instantiate(RsSingleton<RsAssetManager>.Instance.LoadPrefab(Path));
		if (m_Prefab != null)
		{
			RsUtil.Attach(m_Prefab, this.gameObject);
		}
		else
		{
			LogHelper.Log(">>>>> プレハブが読み込めませんでした : " + Path);
		}
		
		BaseDepth = 50;
	}

}

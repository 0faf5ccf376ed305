/*
 * Swaps NGUI placeholder fonts for fonts loaded by the placeholder's name. SetupFont must run
 * first. Replace and SetFont act only on names whose load has finished and been recorded in
 * LoadedRealFont.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FontManager : RsSingleton<FontManager>
{
	[SerializeField]
	List<UIFont> InitNGUIFont;
	Dictionary<string, UIFont> LoadedRealFont=new Dictionary<string, UIFont>();
	public Coroutine SetupFont()
	{
		return RsUtil.StartCoroutineSafe(this,co_SetupFont());
	}
	IEnumerator co_SetupFont()
	{
		foreach(var x in InitNGUIFont)
		{
			// Yields one frame before each request; the loop does not wait on the LoadFont
			// callback itself.
			yield return null;

			RsAssetManager.Instance.LoadFont(((Object)x).name,(y)=>{
				if(y!=null)
				{
					var b=y.GetComponent<UIFont>();
					if(b!=null)
					{
						x.replacement=b;
						LoadedRealFont[((Object)x).name]=b;
					}
				}
			});
		}

	}
	public void Replace(UIFont _font)
	{
		if(LoadedRealFont.ContainsKey(((Object)_font).name))
			_font.replacement=LoadedRealFont[((Object)_font).name];
	}
	public void SetFont(UILabel _label)
	{
		if(LoadedRealFont.ContainsKey(((Object)_label.font).name))
			_label.font=LoadedRealFont[((Object)_label.font).name];
	}
}

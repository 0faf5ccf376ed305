/*
 * Hides the avatar widgets on CanvasIn, restores them on CanvasOut and fades them in with spring
 * easing. FadeIn takes twice FadeTimeBase; FadeInShort takes FadeTimeBase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UICanvasJobSelect : UICanvasBase
{
	//表示物
    [SerializeField]
    private List<UIWidget> avatarList;

	public override void CanvasIn()
	{
		//非表示
		this.SetAlpha(this.avatarList, 0.0f);
	}
    
	public override void CanvasOut()
	{
		//表示状態に戻す
		this.SetAlpha(this.avatarList, 1.0f);
	}
	
	public override IEnumerator FadeIn(bool toRight = false)
	{
		float fadeTime = (FadeTimeBase * 2f);
		// The fade runs as a separate coroutine, so a caller yielding on FadeIn does not wait for
		// it.
		RsUtil.StartCoroutineSafe(this, this.Fade(avatarList, 0.0f, 1.0f, fadeTime, 0f, iTween.EaseType.spring));
		yield break;
	}
	
	public IEnumerator FadeInShort(bool toRight = false)
	{
		float fadeTime = (FadeTimeBase);
		RsUtil.StartCoroutineSafe(this, this.Fade(avatarList, 0.0f, 1.0f, fadeTime, 0f, iTween.EaseType.spring));
		yield break;
	}

}

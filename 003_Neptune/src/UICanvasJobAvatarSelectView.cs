/*
 * Controls the alpha of the avatar widget list. CanvasIn and CanvasOut set it at once, while the
 * fade methods run the base Fade coroutine over 0.1 s, or over zero seconds in FadeOutNoTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UICanvasJobAvatarSelectView : UICanvasBase
{
    [SerializeField] public List<UIWidget> avatarList;

    public override void CanvasIn()
    {
        SetAlpha(avatarList, 0);
    }

    public override void CanvasOut()
    {
        SetAlpha(avatarList, 1);
    }

    public override IEnumerator FadeIn(bool toRight = false)
    {
        var fadeTime = 0.1f;
        // The fade is started and this coroutine ends immediately, so a caller yielding on FadeIn
        // does not wait. FadeOut yields its fade, so its callers do wait.
        RsUtil.StartCoroutineSafe(this, Fade(avatarList, 0, 1, fadeTime));
        yield break;
    }


    public override IEnumerator FadeOut(bool toRight = false, bool isLastWait = false)
    {
        var fadeTime = 0.1f;
        // Fades down to 1/255 rather than 0, and FadeInShort starts from that same value.
        yield return RsUtil.StartCoroutineSafe(this, Fade(avatarList, 1, 1f/255f, fadeTime));
    }

    public IEnumerator FadeOutNoTime(bool toRight = false, bool isLastWait = false)
    {
        var fadeTime = 0f;
        yield return RsUtil.StartCoroutineSafe(this, Fade(avatarList, 1, 1f/255f, fadeTime));
    }

    public IEnumerator FadeInShort()
    {
        var fadeTime = 0.1f;
        yield return RsUtil.StartCoroutineSafe(this, Fade(avatarList, 1f/255f, 1f, fadeTime));
    }
}

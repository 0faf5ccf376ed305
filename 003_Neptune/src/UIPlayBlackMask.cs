/*
 * Fades the alpha of one black texture. Open and Close show or hide it, and each Play wrapper
 * tweens from the current alpha to a fixed level over a set or given time.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UIPlayBlackMask : MonoBehaviour
{
    [SerializeField]
    private UITexture blackTexture;

    [SerializeField]
    private float TIME_FADE_IN = 1f;

    [SerializeField]
    private float TIME_FADE_IN_FULL = 1f;

    [SerializeField]
    private float TIME_FADE_OUT = 0.5f;

    /// <summary>
    /// isClear true starts the mask fully transparent; false starts it fully black.
    /// </summary>
    public void Open(bool isClear = true)
    {
        if (this.blackTexture == null)
        {
            return;
        }

        this.blackTexture.gameObject.SetActive(true);
        if( isClear == true)
        {
            this.blackTexture.alpha = 0f;
        }
        else
        {
            this.blackTexture.alpha = 1f;
        }
    }

    public void Close()
    {
        if (this.blackTexture == null)
        {
            return;
        }

        this.blackTexture.gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts an eased tween from the current alpha and waits its full length, so a caller yielding
    /// on it resumes when the fade ends. The wrappers return this enumerator without running it, so
    /// the tween begins only when the caller starts iterating it.
    /// </summary>
    private IEnumerator Play(float time, float alpha)
    {
        RsiTween.ValueTo(this.gameObject, OnUpdateAlpha, this.blackTexture.alpha, alpha, time, iTween.EaseType.easeOutCubic, 0f);
        yield return new WaitForSeconds(time);
    }

    public IEnumerator PlayFadeInHalf()
    {
        return this.Play(this.TIME_FADE_IN, 0.5f);
    }

    public IEnumerator PlayFadeInHalfFast()
    {
        return this.Play(0.5f, 0.5f);
    }

    public IEnumerator PlayFadeInOverlay(float time = 1f)
    {
        return this.Play(time, 0.9f);
    }

    public IEnumerator PlayFadeInFull()
    {
        return this.Play(this.TIME_FADE_IN_FULL, 1f);
    }

    public IEnumerator PlayFadeOut(float time = 0.5f)
    {
        return this.Play(time, 0f);
    }

    public IEnumerator PlayFadeOutHalf()
    {
        // Uses the fade-out time but stops at half alpha (0.5), not at 0.
        return this.Play(this.TIME_FADE_OUT, 0.5f);
    }

    public void SetClear()
    {
        this.blackTexture.alpha = 0f;
    }

    private void OnUpdateAlpha(float val)
    {
        this.blackTexture.alpha = val;
    }
}

/*
 * Plays a warning banner on an NGUI panel. InitEffect resets every part to its hidden start pose,
 * StartEffect runs a timed coroutine that opens the background, shows the lines and brings in the
 * raid icon, and EndEffect fades the whole panel out. Each iTween tween is stopped by name before
 * it is restarted, and m_tweenId and m_hash are scratch values reused for every tween.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Chopin;
using RsLib;


//_______________________________________________________________________________
// Warning Panel
//_______________________________________________________________________________

public class EffectWarning : MonoBehaviour
{
    [SerializeField]
    private UISprite bgWarning;
    [SerializeField]
    private UISprite iconRaid;
    [SerializeField]
    private UnityEngine.GameObject lineUpper;
    [SerializeField]
    private UnityEngine.GameObject lineLower;

    /// <summary>
    /// This is looked up only in InitEffect. Before InitEffect or StartEffect has run,
    /// updateAllAlpha finds it null and the EndEffect fade changes nothing.
    /// </summary>
    private UIPanel warningPanel = null;

    private string m_tweenId = null;
    private Hashtable m_hash = null;

    private void Start()
    {
    }

    /// <summary>
    /// reset effect
    /// </summary>
    public void InitEffect()
    {
        warningPanel = gameObject.GetComponent<UIPanel>();
        // Stops a fade left over from EndEffect, so it cannot pull alpha back down after it is
        // reset to 1 here.
        iTween.StopByName(gameObject, "ValueTo__all");
        if (warningPanel != null)
        {
            warningPanel.alpha = 1f;
        }

        // scale and collection set
        bgWarning.transform.localScale = new Vector3(1f, 0f, 1f);
        bgWarning.gameObject.SetActive(true);
        iconRaid.alpha = 0f;
        iconRaid.transform.localScale = new Vector3(2f, 2f, 1f);
        iconRaid.gameObject.SetActive(true);

        lineUpper.SetActive(false);
        lineLower.SetActive(false);
    }

    /// <summary>
    /// play effect
    /// </summary>
    public void StartEffect()
    {
        InitEffect();

        RsUtil.StartCoroutineSafe(this, co_WarningAnim());
    }


    /// <summary>
    /// warning animation
    /// </summary>
    private IEnumerator co_WarningAnim()
    {
        SoundManager.SeStagingPlay("alert", 1f, false);

        // Timeline after the alert sound: a 0.5 s wait, then the background opens over 0.3 s and
        // the lines appear at 0.8 s. One frame later the icon shrinks and fades in, both over 0.3
        // s.
        yield return new WaitForSeconds(0.5f);

        m_tweenId = "ScaleTo__bgWarning";
        iTween.StopByName(bgWarning.gameObject, m_tweenId);

        m_hash = iTween.Hash(
            "name", m_tweenId,
            "y", 1.0f,
            "time", 0.3f,
            "easeType", iTween.EaseType.easeOutCubic
        );
        iTween.ScaleTo(bgWarning.gameObject, m_hash);

        yield return new WaitForSeconds(0.3f);

        // relative icon ui
        lineUpper.SetActive(true);
        lineLower.SetActive(true);

        yield return null;

        // icon tween
        m_tweenId = "ScaleTo__iconRaid";
        iTween.StopByName(iconRaid.gameObject, m_tweenId);

        m_hash = iTween.Hash(
            "name", m_tweenId,
            "scale", new Vector3(1f, 1f, 1f),
            "time", 0.3f,
            "easeType", iTween.EaseType.easeInSine
        );
        iTween.ScaleTo(iconRaid.gameObject, m_hash);

        // alpha tween
        m_tweenId = "ValueTo__iconRaid";
        iTween.StopByName(gameObject, m_tweenId);

        m_hash = iTween.Hash(
            "name", m_tweenId,
            "from", 0.0f,
            "to", 1.0f,
            "time", 0.3f,
            "onupdate", "updateIconAlpha"
        );
        iTween.ValueTo(gameObject, m_hash);
    }

    /// <summary>
    /// alpha tween
    /// </summary>
    private void updateIconAlpha(float _a)
    {
        // iTween calls this by name through onupdate for each step of the 0 to 1 fade.
        iconRaid.alpha = _a;
    }

    /// <summary>
    /// warning out
    /// </summary>
    public void EndEffect()
    {
        m_tweenId = "ValueTo__all";
        iTween.StopByName(gameObject, m_tweenId);

        m_hash = iTween.Hash(
             "name", m_tweenId,
             "from", 1.0f,
             "to", 0.0f,
             "time", 0.5f,
             "onupdate", "updateAllAlpha"
        );
        iTween.ValueTo(gameObject, m_hash);
    }

    private void updateAllAlpha(float _a)
    {
        if (warningPanel != null)
        {
            warningPanel.alpha = _a;
        }
    }
}

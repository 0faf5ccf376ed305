/*
 * Lets a tap on this object skip an animation sequence. A tap cancels tweens under each object
 * tagged AnimationSceneRoot, stops sound effects and jumps the named timeline take to SkipFrame.
 * An optional delay keeps the skip object and collider off after enabling. The tap handler is
 * added on enable and removed on disable or destroy.
 */
using UnityEngine;
using System.Collections;

public class AnimatorSceneSkip : AnimatorBase
{
    [SerializeField]
    public string SkipTakeName = "START";

    [SerializeField]
    public bool m_doubleSkip = false;//2重になってるかどうか

    [SerializeField]
    public int SkipFrame;

    [SerializeField]
    public int SkipFrame2nd;

    [SerializeField]
    private float DelayActivateTime;

    [SerializeField]
    private MeshCollider collider;

    [SerializeField]
    private GameObject SkipObj;

    public System.Action SkipCallback = null;
    public System.Action SkipCallback_2nd = null;
    public System.Action SkipCallback_3nd = null;//3重でも対応する場合

    int m_tapNum = 0;

    void OnEnable()
    {
        // With a zero or negative delay, the object and collider keep whatever state they had.
        // Only a positive delay hides them until the coroutine turns them back on.
        if (DelayActivateTime > 0f)
        {
            if (SkipObj!= null)
            {
                SkipObj.SetActive(false);
            }
            if (collider != null)
            {
                collider.enabled = false;
            }
            RsUtil.StartCoroutineSafe(this, DelayActivate());
        }
        EasyTouch.On_SimpleTap += On_SimpleTap;
    }

    IEnumerator DelayActivate()
    {
        yield return new WaitForSeconds(DelayActivateTime);
        if (SkipObj != null)
        {
            SkipObj.SetActive(true);
        }
        if (collider != null)
        {
            collider.enabled = true;
        }
    }

    void OnDisable()
    {
        UnsubscribeEvent();
    }
	
    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    private void UnsubscribeEvent()
    {
        EasyTouch.On_SimpleTap -= On_SimpleTap;
    }

    private void On_SimpleTap(Gesture gesture)
    {
        if (this.gameObject != null)
        {
            if (gesture != null)
            {
                // Only taps whose picked object is this object trigger the skip.
                if (gesture.pickedObject == this.gameObject)
                {
                    FindEditorTag();
                }
            }
        }
    }

    private void FindEditorTag()
    {
        var rootArray = GameObject.FindGameObjectsWithTag("AnimationSceneRoot");
        bool found = false;
        foreach (GameObject root in rootArray)
        {
            if (root != null)
            {
                // The tweens are cancelled for each tagged root, and the skip runs once per tap.
                AnimatorBase.CancelAMTweens(root);
                found = true;
            }
        }
        // When no tagged root is found, the tap neither plays a sound nor jumps the timeline.
        if (found)
        {
            CanceledPlay();
        }
    }

    public void CanceledPlay()
    {
        LogHelper.Log("SceneGacha : CanceledPlay : gameObject.name : " + gameObject.name);
        SoundManager.SeAllStop(0.5f);
        // In single mode SkipCallback is never called, and the first tap both jumps the timeline
        // and hides this object.
        if (m_doubleSkip== false)
        {
            AnimatorTimeline.PlayFromFrame(SkipTakeName, SkipFrame);
            
            SoundManager.SeStagingPlay("kettei");


            this.gameObject.SetActive(false);
        }else
        {
            // m_tapNum counts taps. CountUp can raise it from outside, so the next tap then takes
            // the second branch without jumping.
            if (m_tapNum == 0)
            {
                m_tapNum++;
                SoundManager.SeStagingPlay("kettei");
                AnimatorTimeline.PlayFromFrame(SkipTakeName, SkipFrame);
                if (SkipCallback != null)
                {
                    SkipCallback();
                }
            }else
            {
                // In the second branch the sound plays only when SkipCallback_2nd is set, but the
                // object is hidden either way.
                m_tapNum++;
                if (SkipCallback_2nd != null)
                {
                    SkipCallback_2nd();
                    SoundManager.SeStagingPlay("kettei");
                }
                this.gameObject.SetActive(false);
            }
            
        }
       


        

    }

    public void CountUp()
    {
        m_tapNum++;
    }
}

/*
 * Base for quest UI pages that slide in and out, built on UIMotionSupport. Setup parks the page
 * off-screen at twice WIDTH_X, unless isNoAnimFirst is set, and stores its resting position. Boot
 * and SwitchIn run the subclass's SetList, move the page to that position, then run
 * PlayAfterSetList, waiting for each through RsUtil.StartCoroutineSafe. The protected SwitchOut
 * slides the given objects out in order and parks the page off-screen again.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPartsQuestBase : UIMotionSupport
{
    protected System.Action<System.Type, bool> SwitchingAction;

    Vector2 initVec2;
    public bool IsInitialized = false;

	public void Setup(System.Action<System.Type, bool> switchAction, Vector2 vec2 = new Vector2(), bool isNoAnimFirst = false) 
	{
        if(!isNoAnimFirst) this.gameObject.transform.localPosition = new Vector2(WIDTH_X * 2, 0);

        // Stored for subclasses; nothing in this class invokes it.
        SwitchingAction = switchAction;

	    // Defaults to the zero vector when no position is passed.
	    initVec2 = vec2;
    }

    public virtual IEnumerator SetList(bool toRightPage, bool isNoTime)
    {
        yield break;
    }

    public virtual IEnumerator PlayAfterSetList()
    {
        yield break;
    }

    public IEnumerator Boot(bool _isNoTime = false)
    {
        // Cleared here; a subclass sets it again once its list is laid out.
        IsInitialized = false;
        this.gameObject.SetActive(true);
		
        yield return RsUtil.StartCoroutineSafe(this, SetList(true, _isNoTime));

        this.gameObject.transform.localPosition = initVec2;
        yield return RsUtil.StartCoroutineSafe(this, PlayAfterSetList());
    }

    public virtual IEnumerator SwitchOut(bool toRightPage, bool isNoTime)
    {
        yield break;
    }
    
    protected IEnumerator SwitchOut(List<GameObject> goList,bool toRightPage, bool isNoTime)
    {
        int idx = 0;
        foreach (var go in goList)
        { 
            // Each object gets its position in the list as the index passed to SlideOut.
            SlideOut(go, idx++, toRightPage, isNoTime);    
        }
        
        // Unless isNoTime is set, waits GetWaitTime for one more than the object count before
        // parking the page.
        if(!isNoTime) yield return new WaitForSeconds(GetWaitTime(idx + 1, false));
        

        this.gameObject.transform.localPosition = new Vector2(WIDTH_X * 2, 0);
    }

    public virtual IEnumerator SwitchIn(bool toRightPage, bool isNoTime)
    {
        yield return RsUtil.StartCoroutineSafe(this, SetList(toRightPage, isNoTime));
        this.gameObject.transform.localPosition = initVec2;
        yield return RsUtil.StartCoroutineSafe(this, PlayAfterSetList());
    }

    public virtual IEnumerator SwitchOutMissionInfo()
    {
        yield break;
    }

    public virtual IEnumerator SwitchInMissionInfo()
    {
        yield break;
    }
}

/*
 * Steps through a staged animation with one skip button, which the class exposes as a lazily found
 * singleton. Each press jumps the timeline take named by skipTakeName to the next entry of
 * skipFrameList and runs the matching entry of skipCallbackList, both indexed by m_skipCnt. SkipOn
 * resets that counter and shows the button, and the button hides itself once skipLimit presses
 * have counted. ShowTouch moves the button to the origin and shows the touch object, while
 * HideTouch puts the button back at its raised spot. CountUp advances the counter and runs the
 * current callback without jumping any frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RsLib;

public class ScreenSkipController : MonoBehaviour {
	//----------------------------------------------
	// [SerializeField]
	//----------------------------------------------
	[SerializeField]
	private UIButtonTween	btnSkipObject	= null;

    [SerializeField]
    private GameObject objTouch = null;

	[HideInInspector]
	public GameObject objTweenCancelTarget = null;
	
	[HideInInspector]
	public List<int> skipFrameList;
	
	[HideInInspector]
	public int skipLimit = 1;
	
	[HideInInspector]
	public string skipTakeName = "START";
	
	[HideInInspector]
	public List<Action> skipCallbackList = new List<Action>();
	
	//----------------------------------------------
	// member val
	//----------------------------------------------
	int		m_skipCnt;

	//----------------------------------------------
	// singleton
	//----------------------------------------------
	private static ScreenSkipController instance;
	public static ScreenSkipController Instance {
		get {
			if( instance == null ) {
				// The scene is searched once and the result cached; if no instance exists the
				// field stays null and the next access searches again.
				instance = (ScreenSkipController)FindObjectOfType( typeof(ScreenSkipController) );
			}
			return instance;
		}
	}

	public void SkipOn() {
		// Resetting here means a later SkipOn starts again from the first frame entry and the
		// first callback.
		m_skipCnt = 0;
		btnSkipObject.gameObject.SetActive( true );
		InitializeView();
	}
	public void SkipOff() {
		btnSkipObject.gameObject.SetActive( false );
	}

	void InitializeView()
	{
		objTouch.SetActive(false);
		
		// A y of 140 is the button's resting spot while the touch object is hidden; ShowTouch
		// moves it to 0.
		btnSkipObject.transform.localPosition = new Vector3(0.0f, 140.0f, 0.0f);
	}

	//----------------------------------------------
	// public
	//----------------------------------------------
	public void SetClickEvent( EventDelegate eventDelegate ) {
		btnSkipObject.CallbackOnClick.Add( eventDelegate );
	}
	public void RemoveClickEvent( EventDelegate eventDelegate ) {
		btnSkipObject.CallbackOnClick.Remove( eventDelegate );
	}
	public void ResetClickEvent() {
		btnSkipObject.CallbackOnClick = new List<EventDelegate>();
	}

	public void CountUp()
	{
		// The counter advances even when the callback is missing, so it stays aligned with the
		// entries of skipFrameList.
		if (m_skipCnt < skipCallbackList.Count && skipCallbackList[m_skipCnt] != null) Instance.skipCallbackList[m_skipCnt]();
		m_skipCnt++;
	}

	public void ShowTouch() {
		LogHelper.Log( "ScreenSkip : ShowTouch" );
		objTouch.SetActive(true);
		
		btnSkipObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	}
	public IEnumerator ShowTouch2() {
		yield return new WaitForSeconds( 5 );
		LogHelper.Log( "ScreenSkip : ShowTouch" );
		objTouch.SetActive(true);
		
		btnSkipObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	}
	public void HideTouch() {
		InitializeView();
	}
	public bool IsSkipLast() {
        // Example: with skipLimit 3 this is false after two presses and true after the third.
        return skipLimit <= m_skipCnt;
    }
	public void SkipLast()
	{
		// Pointing the counter at the last frame entry makes the OnClick_Skip call below play the
		// final jump.
		m_skipCnt = skipFrameList.Count - 1;
		LogHelper.Log( "ScreenSkip : SkipLast : m_skipCnt        : " + m_skipCnt );
		OnClick_Skip();
	}
	public void OnClick_Skip() {
		LogHelper.Log( "ScreenSkip : OnClick_Skip : skipLimit : " + skipLimit );
		LogHelper.Log( "ScreenSkip : OnClick_Skip : m_skipCnt : " + m_skipCnt );
        // A limit below 1 turns skipping off completely, before any sound is stopped.
        if ( 1 > skipLimit ) {
            return;
        }
		// sound
		SoundManager.SeAllStop( 0.5f );
		
        if ( m_skipCnt < skipFrameList.Count ) {
			// A frame value of 0 or less leaves the timeline where it is, but the callback for
			// that step still runs.
			if ( 0 < skipFrameList[m_skipCnt] ) {
				AnimatorTimeline.PlayFromFrame(  skipTakeName, skipFrameList[m_skipCnt], false );
			}
        }
		
		LogHelper.Log( "ScreenSkip : skipFrameList.Count : " + skipFrameList.Count );
		
		if ( null != skipCallbackList &&
		     m_skipCnt < skipCallbackList.Count &&
		     null != skipCallbackList[m_skipCnt] ) {
				// On the last callback, while the touch object is hidden, the method returns
				// before the sound and the increment. The counter stays put, so the next press
				// repeats this step.
				if( skipCallbackList.Count-1 == m_skipCnt && !objTouch.activeSelf )
				{
					return;
				}
				
				skipCallbackList[m_skipCnt]();
        }
		
		LogHelper.Log( "ScreenSkip : skipCallbackList.Count : " + skipCallbackList.Count );
		
		// sound
		SoundManager.SeStagingPlay( "kettei", 1.0f, false );
		
		m_skipCnt++;
        // Example: with skipLimit 2 the button hides at the end of the second counted press.
        if( skipLimit <= m_skipCnt ) {
            btnSkipObject.gameObject.SetActive( false );
        }
    }
}

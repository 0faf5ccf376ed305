/*
 * Singleton wrapper around a skip button whose tap area can switch between a small default box and
 * a full-screen box. SkipOn sets the collider size and shows the button. It hides the visible
 * button graphic when the opening data asks for single-tap skipping, so only the collider catches
 * taps. SkipOff restores the default size before hiding. Click handlers are forwarded to the
 * button's callback list, a delivery flag is stored for other code to read, and the panel depth
 * can be set.
 */
using UnityEngine;
using System.Collections.Generic;
using RsLib;

public class SkipController : MonoBehaviour
{
	[SerializeField] private	UIButtonTween		SkipObject;
	
    public enum SkipSizeType
    {
        Default = 0,
        FullScreen
    }
    
    public const int DEFAULT_DEPTH = 1000;
    
    private Vector3 posDefault = Vector3.zero;
    /// <summary>
    /// FullScreen pairs an offset centre with a 700 by 1200 box; Default is a 220 by 110 box
    /// centred on the origin.
    /// </summary>
    private Vector3 posFullScreen = new Vector3(-220, 500, 0);
    
    private Vector3 vecDefault = new Vector3(220, 110, 1);
    private Vector3 vecFullScreen = new Vector3(700, 1200, 1);
    
    [SerializeField] 
    private GameObject SkipButtonObject = null;
    
    /// <summary>
    /// Only written and read through the two accessors below; nothing in this class clears it by
    /// itself.
    /// </summary>
    private bool m_skipDeliveryFlag = false;
    
	//----------------------------------------------
	// singleton
	//----------------------------------------------
	private static SkipController instance;
	public static SkipController Instance {
		get {
			if( instance == null ) {
				instance = (SkipController)FindObjectOfType( typeof(SkipController) );
			}
			return instance;
		}
	}
	
	public void SkipOn( SkipSizeType type = SkipSizeType.Default ) {
        SetColliderSize(type);
        
		SkipObject.gameObject.SetActive( true );
        
        // For single-tap skipping the button graphic is hidden while SkipObject and its collider
        // stay active.
        if (masterDataManager.AnimationOpeningData.SkipType == AnimationOpening.OPSkipType.SingleTap)
        {
            SkipButtonObject.SetActive(false);
        }
        else
        {
            SkipButtonObject.SetActive(true);
        }
	}
	
	public void SkipOff()
    {
        // Restoring the default box first means a later SkipOn with no argument starts from the
        // small area.
        SetColliderSize(SkipSizeType.Default);
        
		SkipObject.gameObject.SetActive( false );
	}
	
	public void SetClickEvent( EventDelegate eventDelegate ) {
		SkipObject.CallbackOnClick.Add( eventDelegate );
	}
	public void RemoveClickEvent( EventDelegate eventDelegate ) {
		SkipObject.CallbackOnClick.Remove( eventDelegate );
	}
	public void ResetClickEvent() {
		SkipObject.CallbackOnClick = new List<EventDelegate>();
    }

    //スキップ処理が実行されたフラグ
    public void SetSkipDeliveryFlag(bool flag)
    {
        m_skipDeliveryFlag = flag;
    }

    public bool GetSkipDeliveryFlag()
    {
        return m_skipDeliveryFlag;
    }

    private void SetColliderSize(SkipSizeType type)
    {
        BoxCollider skipCollider = SkipObject.GetComponent<BoxCollider>();
        // An enum value with no case leaves the collider unchanged.
        switch (type)
        {
        case SkipSizeType.Default:
            skipCollider.center = posDefault;
            skipCollider.size = vecDefault;
            break;
        case SkipSizeType.FullScreen:
            skipCollider.center = posFullScreen;
            skipCollider.size = vecFullScreen;
            break;
        }
    }

    public void SetDepth(int depth)
    {
        UIPanel skipPanel = SkipObject.GetComponent<UIPanel>();
        // If the button has no UIPanel, the depth request is ignored; DEFAULT_DEPTH is a value
        // callers can pass in.
        if (skipPanel != null)
        {
            skipPanel.depth = depth;
        }
    }
}

/*
 * Runs a quest shutter. CloseShutter and OpenShutter set a composite toggle to index 0 or 1 and
 * pass the callback to the matching animation controller.
 */
using UnityEngine;

public class UIAnimationQuestShutter : MonoBehaviour {
    [SerializeField] public GameObject ObjQuestClose;
	[SerializeField] public GameObject ObjQuestOpen;
    [SerializeField] AnimationTransformController animClose;
    [SerializeField] AnimationTransformController animOpen;
    [SerializeField] GameObject TexUpper;
    [SerializeField] GameObject TexDowner;
    [SerializeField] UICompositeToggle shutterToggle;
    [SerializeField] GameObject ShutterEffect;

	/// <summary>
	/// While the shutter is closed, the effect is turned on once the upper texture is at or below y
	/// 568 and the lower texture is at or above y -568. Nothing here turns it off.
	/// </summary>
	void Update(){
		if( shutterToggle.indexValue == 0 ){
			if ( !ShutterEffect.activeSelf ){
				if( TexUpper.transform.localPosition.y <= 568f ){
					if( TexDowner.transform.localPosition.y >= -568f ){
						ShutterEffect.SetActive(true);
					}
				}
			}
		}
	}

    public void CloseShutter(System.Action callback)
    {
        shutterToggle.indexValue = 0;
        animClose.Callback = callback;
    }

    public void OpenShutter(System.Action callback)
    {
        shutterToggle.indexValue = 1;
        animOpen.Callback = callback;
    }

}

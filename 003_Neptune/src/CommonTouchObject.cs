/*
 * Places a touch prompt near the bottom center of the screen and pulses its scale and alpha with
 * iTween. While a TalkManager conversation runs, it pauses the pulse and hides the child ring
 * texture, unless SetupAsTalk has marked it to ignore talks.
 */
using UnityEngine;

public class CommonTouchObject : MonoBehaviour {
	[SerializeField]
	GameObject _TouchObject;
	/// <summary>
	/// Falls back to this object's own transform when no separate touch object is assigned.
	/// </summary>
	public Transform TouchObjectTrans{ get{ return _TouchObject==null ? transform : _TouchObject.transform; } }
	
	[SerializeField]
	bool isDisableAutoAdjust;
	public bool IsDisableAutoAdjust {
		get { return isDisableAutoAdjust; }
		set { isDisableAutoAdjust = value; }
	}
	
	UIWidget widget;
	public bool IsIgnoreTalk;
	public bool IsEnableOnEnableAutoAdjust;
	
	void Awake() {
		widget = GetComponent<UIWidget>();
		if( widget == null ){
			LogHelper.LogWarning("TouchObject UIWighet Not Found!");
			// With no widget the component is disabled, so Update stops running.
			enabled = false;
		}
	}
	
	void Start() {
		AutoAdjust();
	}
	
	public UIButtonTween ButtonTween{ get{ return transform.GetComponent<UIButtonTween>(); } }
	
	void AutoAdjust() {
		if( !isDisableAutoAdjust ){
			bool isInactive = false;
			// The object is activated briefly so positioning works, then returned to its inactive
			// state.
			if( !gameObject.activeInHierarchy ){
				isInactive = true;
				gameObject.SetActive(true);
			}
			
			// The prompt sits screen height / 11.6 above the bottom, centered horizontally. For
			// example, a 1160 px tall screen puts it 100 px up.
			float h = Screen.height / 11.6f;
			TouchObjectTrans.position = RsGUIManager.uiCamera.cachedCamera.ScreenToWorldPoint( new Vector3( Screen.width / 2, h, 0 ) );
			// Records the resulting local position after placement.
			vecLocalDefault = TouchObjectTrans.localPosition;

			if( isInactive ){
				gameObject.SetActive(false);
			}
		}
	}
	public Vector3 vecLocalDefault = default(Vector3);

	public float loopTime = 0.96f;
	public float sizeRateSmall = 1.4f;
	public float sizeRateBig = 1.8f;

	public void SetupAsTalk(){
		IsIgnoreTalk = true;
		UIButtonTween ut = ButtonTween;
		if( ut ){
			ut.IsDisableGlobalBlock = true;
		}
	}
	
	bool isActive = true;
	void Update() {
		if( IsIgnoreTalk ){
			return;
		}
		if( isActive ){
			if( !RsSingleton<TalkManager>.Instance.GetIsEnd() ){
				UITexture touchRing = transform.GetComponentInChildren<UITexture>();
				if( touchRing ){
					touchRing.enabled = false;
				}
				
				// OnDisable and OnEnable are called directly instead of disabling the component,
				// so Update keeps polling for the talk to end.
				OnDisable();
			}
		}
		else{
			if( RsSingleton<TalkManager>.Instance.GetIsEnd() ){
				OnEnable();

				UITexture touchRing = transform.GetComponentInChildren<UITexture>();
				if( touchRing ){
					touchRing.enabled = true;
				}
			}
		}
	}
	
	void StartAnimation(){
		transform.localScale = Vector3.one;
		
		// Scale ping-pongs between 1.4 and 1.8 over loopTime; iTween reaches SetScale and SetAlpha
		// by name through onupdate.
		iTween.ValueTo( gameObject, iTween.Hash( "from", 1.0f*sizeRateSmall, "to", 1.0f*sizeRateBig, "time", loopTime, "onupdate", "SetScale", "looptype", "pingPong", "easetype", "linear" ) );
		
		widget.alpha = 0.01f;
		// Alpha ping-pongs from 0.01 to 1 with the same timing, so the prompt is brightest at its
		// largest.
		iTween.ValueTo( gameObject, iTween.Hash( "from", 0.01f, "to", 1.0f, "time", loopTime, "onupdate", "SetAlpha", "looptype", "pingPong", "easetype", "linear" ) );
	}
	
	void SetAlpha( float value ){
		widget.alpha = value;
	}
	void SetScale( float value ){
		transform.localScale = Vector3.one * value;
	}
	
	void OnEnable(){
		if( IsEnableOnEnableAutoAdjust ) {
			// A one-shot reposition, cleared after use.
			AutoAdjust();
			IsEnableOnEnableAutoAdjust = false;
		}
		
		widget.alpha = 0.01f;
		// Running tweens are stopped before restarting so the loops do not stack.
		iTween.Stop( gameObject );
		
		StartAnimation();
		
		isActive = true;
	}
	
	void OnDisable(){
		iTween.Stop( gameObject );
		isActive = false;
	}
	
	void OnDestroy(){
		iTween.Stop( gameObject );
	}
}

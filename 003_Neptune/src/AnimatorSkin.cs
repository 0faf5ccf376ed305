/*
 * Blinks a Spine character by swapping skins on the sibling AnimatorSkeleton. A repeating timer
 * calls _Wink or _WinkFront, and each call schedules three skin changes through AMTween: closed,
 * half-closed, then open. Starting either mode first cancels all pending Invoke calls on this
 * component, so only one repeat runs at a time.
 */
using UnityEngine;

public class AnimatorSkin : MonoBehaviour {

	[SerializeField]
	[Header("目パチアニメーションの速度")]
	private float speed = 1f;

	[SerializeField]
	[Header("目パチの間隔時間の長さ")]
	private float winkSpan = 1f;
	
	// Wink.
	public void StartWinkAnimation()
	{
		
		StopAnimation();

		// With winkSpan 1 the first blink comes after 3 s and then every 5 s; each blink also adds
		// its own random delay of up to 2.5 s.
		InvokeRepeating("_Wink",3f * winkSpan, 5f * winkSpan);
	}

	public void StartWinkFrontAnimation()
	{
		StopAnimation();

		InvokeRepeating("_WinkFront",0.5f * winkSpan, 3.5f * winkSpan);
	}

	public void StopAnimation()
	{
		CancelInvoke();
	}

	private void _WinkFront()
	{
		GameObject go = this.gameObject;

		float _delay = UnityEngine.Random.Range(0f, 1f) ;
		Component component = go.GetComponent("AnimatorSkeleton");

		// The component and method are found by name, so set_SkinName must stay a public method of
		// AnimatorSkeleton.
		System.Reflection.MethodInfo methodSetSkinName = ((object)component).GetType().GetMethod("set_SkinName");

		// Offsets scale with speed, so larger values slow the blink. With speed 1 and a random
		// 0.4, close fires at 0.5 s, half at 0.55 s and open at 0.6 s.
		AMTween.InvokeMethod(component, AMTween.Hash("delay",_delay  + 0.1f * speed, "methodinfo", methodSetSkinName,
			"parameters",new object[] {
				"close_front"
			}));

		AMTween.InvokeMethod(component, AMTween.Hash("delay", _delay  + 0.15f * speed, "methodinfo", methodSetSkinName,
			"parameters", new object[] {
				"close_half_front"
			}));

		AMTween.InvokeMethod(component, AMTween.Hash("delay", _delay  + 0.2f * speed, "methodinfo", methodSetSkinName,
			"parameters", new object[] {
				"open_front"
			}));
	}

	private void _Wink()
	{
		GameObject go = this.gameObject;
		float _delay = UnityEngine.Random.Range(0f, 2.5f) ;
		Component component = go.GetComponent("AnimatorSkeleton");

		System.Reflection.MethodInfo methodSetSkinName = ((object)component).GetType().GetMethod("set_SkinName");

		AMTween.InvokeMethod(component, AMTween.Hash("delay", _delay + 0.1f * speed, "methodinfo", methodSetSkinName,
			"parameters", new object[] {
				"close"
			}));

		AMTween.InvokeMethod(component, AMTween.Hash("delay", _delay + 0.15f * speed, "methodinfo", methodSetSkinName,
			"parameters", new object[] {
				"close_half"
			}));

		AMTween.InvokeMethod(component, AMTween.Hash("delay", _delay + 0.2f * speed, "methodinfo", methodSetSkinName,
			"parameters", new object[] {
				"open"
			}));
	}

}

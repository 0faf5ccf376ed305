/*
 * Plays a one-shot reveal on a card detail view. The arms sprite scales from 0.1 to 1 while rising
 * from y 100 to 264 over 0.4 s, then at 1 s a black overlay appears at half alpha and the smith
 * widget fades in over 0.4 s. StartAnimation takes its references from UIPartsCardDetailStatus on
 * the same GameObject on each call, so that component must be present and filled in first.
 */
using System.Reflection;
using UnityEngine;

public class UIAnimationManaFountain : AnimatorBase 
	{
		// Private Variables.
		// UIのオブジェクトの参照渡し
		private GameObject spriteArms;
		private UIWidget widgetBlack;
		private GameObject smith;

		// Animation.

		/// <summary>
		/// Starts the animation.
		/// </summary>
		public void StartAnimation()
		{
			LogHelper.Log("ManaFountain : UIAnimationManaFountain : StartAnimation");
			spriteArms = GetComponent<UIPartsCardDetailStatus>().spriteArms;
			widgetBlack = GetComponent<UIPartsCardDetailStatus>().widgetBlack;
			smith = GetComponent<UIPartsCardDetailStatus>().smith;

			float delay = 0.0f;
			float time = 0.4f;
			float startValue = 0.1f;
			float endValue = 1.0f;

			Vector3 startScale = new Vector3(startValue,startValue,1);
			Vector3 endScale = new Vector3(endValue,endValue,1);

			// Start values are applied immediately, and each tween's from value matches them.
			spriteArms.transform.localScale = startScale;
			Transform component = spriteArms.transform;
			PropertyInfo propertyInfo = component.GetType().GetProperty("localScale");
			AMTween.PropertyTo(component, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", startScale, "to", endScale, "easetype", "easeInQuad"));
			
			startScale = new Vector3(0,100,0);
			endScale = new Vector3(0,264,1.0f);
			spriteArms.transform.localPosition = startScale;
			Transform Trans = spriteArms.transform;
			propertyInfo = Trans.GetType().GetProperty("localPosition");
			AMTween.PropertyTo(Trans, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", startScale, "to", endScale, "easetype", "easeInQuad"));
			
			delay = delay + 1;

			widgetBlack.GetComponent<UISprite>().alpha = 0;
			UISprite widget = widgetBlack.GetComponent<UISprite>();
			propertyInfo = widget.GetType().GetProperty("alpha");
			// From and to are both 0.5, so the overlay stays at alpha 0 until the tween starts at
			// 1 s and holds at 0.5 from then on.
			AMTween.PropertyTo(widget, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", 0.5f, "to", 0.5f, "easetype", "easeInQuad"));


			smith.GetComponent<UIWidget>().alpha = 0;
			UIWidget smithUIwidget = smith.GetComponent<UIWidget>();
			propertyInfo = smithUIwidget.GetType().GetProperty("alpha");
			AMTween.PropertyTo(smithUIwidget, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", 0, "to", 1f, "easetype", "easeInQuad"));
		}

		private void CameraFadeIn()
		{
			// Requests a white camera fade-in with 0.6 as the argument.
			RsGUIManager.CameraFadeWhiteIn(0.6f);
		}
	}

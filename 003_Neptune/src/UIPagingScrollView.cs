/*
 * Requests more data when a drag on the attached NGUI scroll view ends near the top. Start
 * replaces the scroll view's onDragFinished with DragFinished. DragFinished fires the onReflesh
 * delegates only when the content lies outside its bounds and the clip offset is below
 * InitialOffset plus 10.
 */
using UnityEngine;

[RequireComponent(typeof(UIScrollView))]
[ExecuteInEditMode]
public class UIPagingScrollView : MonoBehaviour
{
	private UIScrollView scrollView;
	public System.Collections.Generic.List<EventDelegate> onReflesh = new System.Collections.Generic.List<EventDelegate>(1);
	private float _initialOffset = 0.0f;

	public float InitialOffset
	{
		set
		{
			_initialOffset = value;
		}
		get
		{
			return _initialOffset;
		}
	}

	// Use this for initialization
	void Start()
	{
		scrollView = transform.GetComponent<UIScrollView>();
		scrollView.onDragFinished = this.DragFinished;
	}

	void DragFinished() {
		LogHelper.Log("DragFinished");
		LogHelper.Log("currentMomentum = " + scrollView.currentMomentum);
		LogHelper.Log("clipOffset= " + _initialOffset);
		LogHelper.Log("bounds.min" + scrollView.bounds.min);
		LogHelper.Log("bounds.max" + scrollView.bounds.max);
		LogHelper.Log("current clipOffset.y=" + scrollView.panel.clipOffset.y);
		var constraint = scrollView.panel.CalculateConstrainOffset(scrollView.bounds.min, scrollView.bounds.max);
		LogHelper.Log("constraint sqrMagnitude= " + constraint.sqrMagnitude);
		// For example, with InitialOffset 0, an overscrolled release at clipOffset.y 5 triggers a
		// refresh, while one at 50 does not.
		if(constraint.sqrMagnitude > 0.1f && scrollView.panel.clipOffset.y < _initialOffset + 10.0f)
		{
			LogHelper.Log("Need to get next data");
			EventDelegate.Execute(onReflesh);
		}
		else
		{
			LogHelper.Log("TOP!! no need to get");
		}
	}
}

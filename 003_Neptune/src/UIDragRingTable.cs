/*
 * Relays drag and drag-end events by SendMessage to the nearest UIRingTable found in this object's
 * parents.
 */
using UnityEngine;

public class UIDragRingTable : MonoBehaviour {
	
	[SerializeField]
	private UIRingTable m_Target;
	
	void Update () 
	{
		// The search runs only while no target is set, and only on frames where the transform
		// reports a change.
		if (this.gameObject.transform.hasChanged &&
		    m_Target == null)
		{
			Transform transform = this.gameObject.transform;
			
			m_Target = NGUITools.FindInParents<UIRingTable>(transform);
		}
	}
	
	private void OnDrag (Vector2 Delta)
	{
		if (m_Target != null)
		{
			m_Target.gameObject.SendMessage("OnDrag", Delta);
		}
	}
	
	private void OnDragEnd ()
	{
		if (m_Target != null)
		{
			m_Target.gameObject.SendMessage("OnDragEnd");
		}
	}
}

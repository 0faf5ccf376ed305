/*
 * Relays each drag and drag-end event by SendMessage to every object in m_TargetObject.
 */
using UnityEngine;

public class UIDragTarget : MonoBehaviour {
	
	/// <summary>
	/// Starts with one empty slot; every slot needs an object assigned, since each one is messaged
	/// directly.
	/// </summary>
	[SerializeField]
	private GameObject[] m_TargetObject = new GameObject[1];
	
	void Start () 
	{
	}
	
	void OnDestroy ()
	{
	}
	
	void Update () 
	{
	}
	
	void OnDrag (Vector2 Delta)
	{
		foreach (GameObject item in m_TargetObject)
		{
			item.SendMessage("OnDrag", Delta);
		}
		
	}
	
	void OnDragEnd ()
	{
		foreach  (GameObject item in m_TargetObject)
		{
			item.SendMessage("OnDragEnd");
		}
	}
}

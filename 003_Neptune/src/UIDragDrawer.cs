/*
 * Slides this object along one axis between its starting local position and that position plus
 * MovementDistance. While a drag is in progress, Update adds the scaled drag delta each frame,
 * clamped to that range. On drag end, or when Opened is set, the next Update picks an end and
 * tweens there with iTween, which then runs CallbackOnComplete through CompleteHandler.
 * CheckCancelInput uses the last drag delta to decide whether the release returns to the current
 * end instead of switching.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDragDrawer : MonoBehaviour {
	
	[SerializeField]
	private DIRECTION m_Direction;
  
	[SerializeField]
	private float m_MovementTime = 0.5f;

	[SerializeField]
	private float m_MovementDistance;
  
	/// <summary>
	/// True when the drawer rests at the displaced end; the next switch moves it back to the start
	/// position and clears it.
	/// </summary>
	private bool m_Opened;

	/// <summary>
	/// Asks the next Update to tween to an end position; set by drag end and by Opened.
	/// </summary>
	private bool m_IsChanged;

	private Vector3 m_DefaultPos;

	private bool m_IsMoving;

	private Vector2 m_DragMovementDelta;

	/// <summary>
	/// Set by CheckCancelInput from the last drag delta; makes the release return to the current
	/// end instead of switching.
	/// </summary>
	private bool m_IsCancel;
  
	private iTween m_Tween;

	private UIRoot m_UIRoot;
 
	public enum DIRECTION 
	{
		VERTICAL,

		HORIZONTAL
	}

	public List<EventDelegate> CallbackOnDrag = new List<EventDelegate>();

	public List<EventDelegate> CallbackOnComplete = new List<EventDelegate>();

	public DIRECTION Direction
	{
		get
		{
			return m_Direction;
		}
		set
		{
			m_Direction = value;
		}
	}

	public float MovementDistance
	{
		get
		{
			return m_MovementDistance;
		}
		set
		{
			m_MovementDistance = value;
		}
	}

	public float MovementTime
	{
		get
		{
			return m_MovementTime;
		}
		set
		{
			m_MovementTime = value;
		}
	}

	public bool Opened
	{
		get
		{
			return m_Opened;
		}
		set
		{
			// Stores the inverse because the next Update flips m_Opened while choosing the target:
			// setting true leads to a tween to the start position plus MovementDistance and leaves
			// m_Opened true.
			m_IsMoving = false;
			m_IsChanged = true;
			m_IsCancel = false;
			m_Opened = !value;
		}
	}

	void Start () 
	{
		// Captured once; both ends of travel are measured from this position.
		m_DefaultPos = this.gameObject.transform.localPosition;
		m_IsMoving = false;
		m_UIRoot = NGUITools.FindInParents<UIRoot>(this.gameObject.transform.parent);
	}
  
	void OnDestroy ()
	{

	}
  
	void Update () 
	{
		if (!m_IsChanged)
		{
			if (!m_IsMoving)
			{
				return;
			}
			
			Vector3 pos = this.gameObject.transform.localPosition;

			switch (m_Direction) 
			{
				case DIRECTION.VERTICAL:
					float max = 0f;
					float min = 0f;
				
					// min and max order the two ends, so a negative MovementDistance also works.
					if (m_DefaultPos.y < m_DefaultPos.y + m_MovementDistance)
					{
						min = m_DefaultPos.y;
						max = m_DefaultPos.y + m_MovementDistance;
					}
					else
					{
						min = m_DefaultPos.y + m_MovementDistance;
						max = m_DefaultPos.y;
					}
				
					pos.y = Mathf.Clamp(pos.y + m_DragMovementDelta.y, min, max);
				
					break;
				
				case DIRECTION.HORIZONTAL:
					
					if (m_DefaultPos.x < m_DefaultPos.x + m_MovementDistance)
					{
						min = m_DefaultPos.x;
						max = m_DefaultPos.x + m_MovementDistance;
					}
					else
					{
						min = m_DefaultPos.x + m_MovementDistance;
						max = m_DefaultPos.x;
					}
				
					pos.x = Mathf.Clamp(pos.x + m_DragMovementDelta.x, min, max);
				
					break;
			}

			this.gameObject.transform.localPosition = pos;
			
			// Cleared so that a frame without a new OnDrag leaves the drawer in place.
			m_DragMovementDelta = Vector2.zero;
		}
		else
		{
			Vector3 pos = m_DefaultPos;

			bool opened = m_Opened;

			// A cancelled release targets the end the drawer already belonged to and leaves
			// m_Opened unchanged; otherwise m_Opened is flipped.
			if (m_IsCancel)
			{
				opened = !m_Opened;

				m_IsCancel = false;
			}
			else
			{
				opened = m_Opened;

				m_Opened = !m_Opened;
			}

			if (opened) 
			{
				pos = m_DefaultPos;
			}
			else 
			{
				switch (m_Direction) 
				{
				case DIRECTION.VERTICAL:
					pos = m_DefaultPos + new Vector3 (0.0f, m_MovementDistance, 0.0f);
					break;
				
				case DIRECTION.HORIZONTAL:
					pos = m_DefaultPos + new Vector3 (m_MovementDistance, 0.0f, 0.0f);
					break;
				}
			}
			
			// iTween calls CompleteHandler by name on this object when the move ends.
			iTween.MoveTo(this.gameObject,iTween.Hash(
				"position", 	pos ,
				"time" , 		m_MovementTime,
				"islocal", 		true,
				"oncomplete", 	"CompleteHandler"
			));
			
			m_IsChanged = false;
		}
	}
  
	void OnDrag (Vector2 Delta)
	{
		if (m_UIRoot == null)
		{
			return;
		}

		// CallbackOnDrag fires only on the first drag event of a gesture, before m_IsMoving is
		// set.
		if (!m_IsChanged && !m_IsMoving)
		{
			EventDelegate.Execute(CallbackOnDrag);
		}
			
		// Scaled by the UIRoot pixel adjustment so the delta matches local units.
		m_DragMovementDelta = Delta * m_UIRoot.pixelSizeAdjustment;
		
		m_IsMoving = true;
		
		m_IsChanged = false;

		CheckCancelInput(Delta);
	}
  
	void OnDragEnd ()
	{
		m_IsMoving = false;
		
		m_IsChanged = true;
	}

	void CheckCancelInput (Vector2 Delta)
	{
		m_IsCancel = false;

		switch (m_Direction) 
		{
			case DIRECTION.VERTICAL:

				// Cancels when the last delta points toward the end the drawer already belongs to,
				// or is zero. Example: MovementDistance 100, m_Opened false, last delta y -3 gives
				// a release back to the start position.
				if (m_DefaultPos.y < m_DefaultPos.y + m_MovementDistance)
				{
					if ((m_Opened && Delta.y >= 0f) || (!m_Opened && Delta.y <= 0f))
					{
						m_IsCancel = true;
					}
				}
				else
				{
					if ((m_Opened && Delta.y <= 0f) || (!m_Opened && Delta.y >= 0f))
					{
						m_IsCancel = true;
					}
				}

				break;
			
			case DIRECTION.HORIZONTAL:

				if (m_DefaultPos.x < m_DefaultPos.x + m_MovementDistance)
				{
					if ((m_Opened && Delta.x >= 0f) || (!m_Opened && Delta.x <= 0f))
					{
						m_IsCancel = true;
					}
				}
				else
				{
					if ((m_Opened && Delta.x <= 0f) || (!m_Opened && Delta.x >= 0f))
					{
						m_IsCancel = true;
					}
				}

				break;
		}
	}

	void CompleteHandler ()
	{
		EventDelegate.Execute(CallbackOnComplete);
	}

	public void NotifyOnDrag(Vector2 Delta)
	{
		OnDrag(Delta);
	}

	public void NotifyOnDragEnd()
	{
		OnDragEnd();
	}
}

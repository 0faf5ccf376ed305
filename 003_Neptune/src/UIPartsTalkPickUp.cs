using UnityEngine;

/// <summary>
/// 枠のスポット: a frame that springs from 120% down to its size over the given time, with the
/// screen around it blacked out when IsBlack. With Collider off the frame lets taps through.
/// </summary>
public class UIPartsTalkPickUp : UIPartsTalkBase
{
	[SerializeField] private UIWidget widgetFrame;
	[SerializeField] private GameObject objBlackMask;

	private float m_Width;
	private float m_Height;
	private float m_AnimTime;
	private bool m_Collider;

	/// <summary>
	/// Only stores values and places the frame; StartAnimation plays it.
	/// </summary>
	public void Initialize(float Width, float Height, float OffsetX, float OffsetY, float AnimTime, bool Collider, bool IsBlack)
	{
		m_Width = Width;
		m_Height = Height;
		m_AnimTime = AnimTime;
		m_Collider = Collider;
		widgetFrame.transform.localPosition = new Vector3(OffsetX, OffsetY, 0f);
		if (objBlackMask != null)
		{
			objBlackMask.SetActive(IsBlack);
		}
	}

	public void StartAnimation()
	{
		foreach (BoxCollider col in gameObject.GetComponentsInChildren<BoxCollider>(true))
		{
			col.enabled = m_Collider;
		}
		iTween.ValueTo(gameObject, iTween.Hash("from", m_Width * 1.2f, "to", m_Width, "time", m_AnimTime, "easetype", iTween.EaseType.spring, "onUpdate", "SetWidgetSizeWidth"));
		iTween.ValueTo(gameObject, iTween.Hash("from", m_Height * 1.2f, "to", m_Height, "time", m_AnimTime, "easetype", iTween.EaseType.spring, "onUpdate", "SetWidgetSizeHeight"));
	}

	/// <summary>
	/// Turns every collider of the frame on, so it takes taps whatever Collider said.
	/// </summary>
	public void SetActiveCollider()
	{
		foreach (BoxCollider col in gameObject.GetComponentsInChildren<BoxCollider>(true))
		{
			col.enabled = true;
		}
	}

	private void SetWidgetSizeWidth(float Size)
	{
		widgetFrame.width = (int)Size;
	}

	private void SetWidgetSizeHeight(float Size)
	{
		widgetFrame.height = (int)Size;
	}
}

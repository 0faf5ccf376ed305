/*
 * Animates a pick-up highlight: Initialize stores the center, size, duration and collider flag,
 * and StartAnimation must follow. StartAnimation enables every child BoxCollider, puts the mask
 * base and circle at the center, and runs three spring tweens that shrink the mask base from 120%
 * of the target size and fade alpha from 0.01 to 1. Update keeps the circle's scale tied to the
 * mask base size each frame. When the height tween ends, OnCompleteCallback picks the collider
 * setup from TalkManager's end state.
 */
using UnityEngine;
using TalkScript;

public class UIPartsTalkPickUpCircle : UIPartsTalkBase
{
	[SerializeField] private UIWidget widgetMaskBase;
	[SerializeField] private UIWidget widgetCircle;
	[SerializeField] private BoxCollider colliderMaskBase;
	[SerializeField] private UISprite spriteMaskUp;
	[SerializeField] private UISprite spriteMaskDown;
	[SerializeField] private UISprite spriteMaskLeft;
	[SerializeField] private UISprite spriteMaskRight;

	private float m_CenterX;
	private float m_CenterY;
	private float m_Width;
	private float m_Height;
	private float m_AnimTime;
	private bool m_Collider;

	public void Initialize(float AnimTime, float CenterX, float CenterY, float Width, float Height, bool Collider = true)
	{
		m_AnimTime = AnimTime;
		m_CenterX = CenterX;
		m_CenterY = CenterY;
		m_Width = Width;
		m_Height = Height;
		m_Collider = Collider;
	}

	public void StartAnimation()
	{
		iTween.EaseType Ease = iTween.EaseType.spring;

		BoxCollider[] Colliders = gameObject.GetComponentsInChildren<BoxCollider>(true);
		foreach (BoxCollider Coll in Colliders) {
			Coll.enabled = true;
		}

		widgetMaskBase.transform.localPosition = new Vector3(m_CenterX, m_CenterY, 0.0f);
		widgetCircle.transform.localPosition = new Vector3(m_CenterX, m_CenterY, 0.0f);

		float From = 0;
		float To = 0;

		// Example: a width of 200 tweens from 240 down to 200, and the setter casts each value to
		// int, so the widget moves in whole pixels.
		From = m_Width * 1.2f;
		To = m_Width;
		iTween.ValueTo(gameObject, iTween.Hash("from", From, "to", To, "time", m_AnimTime, "easetype", Ease, "onUpdate", "SetWidgetSizeWidth"));

		From = m_Height * 1.2f;
		To = m_Height;
		// Only this tween has an onComplete; both size tweens share m_AnimTime, so collider setup
		// runs once, after both have finished.
		iTween.ValueTo(gameObject, iTween.Hash("from", From, "to", To, "time", m_AnimTime, "easetype", Ease, "onUpdate", "SetWidgetSizeHeight", "onComplete", "OnCompleteCallback"));

		// Setting alpha before the tween starts means the part begins almost invisible instead of
		// waiting for the tween's first update.
		SetWidgetAlpha(0.01f);
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.01f, "to", 1.0f, "time", m_AnimTime, "easetype", Ease, "onUpdate", "SetWidgetAlpha"));
	}

	private void OnCompleteCallback()
	{
		//最終の
		if (RsSingleton<TalkManager>.Instance.GetIsEnd()) {
			SetActiveCollider();
		}
		//タップしたら次へコールバック
		else {
			SetDefaultCollider();
		}
	}

	void Update()
	{
		if (widgetCircle) {
			Vector3 scale = widgetCircle.transform.localScale;
			// Example: a mask base 240 by 180 gives the circle a local scale of 185 by 125.
			scale.x = widgetMaskBase.width - 55.0f;
			scale.y = widgetMaskBase.height - 55.0f;
			widgetCircle.transform.localScale = scale;
		}

	}

	public void SetActiveCollider()
	{
		BoxCollider[] Colliders = gameObject.GetComponentsInChildren<BoxCollider>(true);
		foreach (BoxCollider Coll in Colliders) {
			Coll.enabled = true;
		}
		// GetComponentsInChildren includes this object and inactive children, so the mask base
		// collider is switched off again last if the loop turned it on.
		colliderMaskBase.enabled = false;
	}

	public void SetDefaultCollider()
	{
		BoxCollider[] Colliders = gameObject.GetComponentsInChildren<BoxCollider>(true);
		foreach (BoxCollider Coll in Colliders) {
			// With m_Collider false, every collider found here is turned off, the mask base's
			// included.
			Coll.enabled = m_Collider;
		}
		colliderMaskBase.enabled = false;
	}

	private void SetWidgetSizeWidth(float Size)
	{
		widgetMaskBase.width = (int)Size;
	}

	private void SetWidgetSizeHeight(float Size)
	{
		widgetMaskBase.height = (int)Size;
	}

	public override void SetWidgetAlpha(float Alpha)
	{
		base.SetWidgetAlpha(Alpha);

		//コライダーのSetActiveがUIPanelに阻害されるので
		gameObject.SetActive(false);
		// This runs on every alpha tween update, so the object is deactivated and reactivated on
		// each frame of the fade.
		gameObject.SetActive(true);
	}

	public void SetPosition(float PosPerX, float PosPerY)
	{
		// Percentages are of half the screen size, measured from the center: PosPerX 50 on a
		// screen 1280 wide gives x = 320.
		gameObject.transform.localPosition = new Vector3((TalkManager.GetScreenWidth() / 2) * (PosPerX / 100.0f), (TalkManager.GetScreenHeight() / 2) * (PosPerY / 100.0f), 0);
	}
}

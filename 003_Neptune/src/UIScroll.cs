/*
 * Scrolls the object at a constant speed per second and wraps x and y into the overlap range; it
 * can also pulse the widget alpha back and forth. The start position is captured once and restored
 * each time the object is enabled.
 */
using UnityEngine;

[System.Serializable]
public class UIScroll : MonoBehaviour
{
	/**
	 * @note デバッグインスペクタで変更可にしています。
	 */
	public Vector3 speed = Vector3.zero;

	/**
	 * @note デバッグインスペクタで変更可にしています。
	 */
	public Vector3 overlap = Vector3.one;

	/**
	 * @note デバッグインスペクタで変更可にしています。
	 */
	public float alphaTime;

	/**
	 * @note デバッグインスペクタで変更可にしています。
	 */
	public float time = 0f;

	private UIPanel _uiPanel = null;
	private UIPanel uiPanel
	{
		get
		{
			if (_uiPanel == null) { _uiPanel = GetComponent<UIPanel>(); }
			return _uiPanel;
		}
	}

	private UIWidget _uiWidget = null;
	private UIWidget uiWidget
	{
		get
		{
			if(_uiWidget == null) { _uiWidget = GetComponent<UIWidget>(); }
			return _uiWidget;
		}
	}

	private Vector3 m_originalPos;
	private Vector3 OriginalPos {
		get {
			if(!m_initialized){ Init(); }
			return m_originalPos;
		}
		set{
			m_originalPos = value;
		}
	}

	private bool m_initialized = false;
	private void Init()
	{
		if(m_initialized) { return;}
		m_initialized = true;

		OriginalPos = transform.localPosition;
	}

	void Awake()
	{
		Init();
	}

	void OnEnable()
	{
		transform.localPosition = OriginalPos;
	}

	void Update()
	{
		time += Time.deltaTime;

		if(0f < speed.magnitude)
		{
			Vector3 newPos = transform.localPosition + (speed*Time.deltaTime);

			// Mathf.Repeat wraps a value into 0 to overlap, so overlap.x 100 turns 105 into 5 and
			// -3 into 97. A zero or negative overlap leaves that axis unwrapped, and z is never
			// wrapped.
			newPos.x = 0f<overlap.x ? Mathf.Repeat(newPos.x, overlap.x) : newPos.x;
			newPos.y = 0f<overlap.y ? Mathf.Repeat(newPos.y, overlap.y) : newPos.y;

			transform.localPosition = newPos;
		}

		if(0f < alphaTime)
		{
			// PingPong over alphaTime gives a 0-to-1 triangle wave; alphaTime 2 and time 3 give 1
			// / 2 = 0.5.
			uiWidget.alpha = Mathf.PingPong(time, alphaTime) / alphaTime;
		}
	}
	/// <summary>
	/// Runs one Update after zeroing the time, which adds this frame's deltaTime and moves the
	/// object once.
	/// </summary>
	public void Reset()
	{
		time = 0;
		Update();
	}
}

/*
 * Shows and hides a UI object with tweened position, scale and alpha effects. Awake applies a
 * preset, which chooses the effect flags, slide offset, timing and callbacks, and then captures
 * the original and hidden positions. Show and Hide hand the work to TweenEffect.Play. A nullable
 * flag records the last requested state so that repeated calls do not replay an effect. onupdate
 * applies a progress value x, where 0 is the hidden pose and 1 the shown pose.
 */
using UnityEngine;

/// <summary>
/// EFFECT_CULLING: Select your effect as you need.
/// showAtStart: At start,Animation will play. 
/// preset: If you use prefab,This variable will be auto set. 
/// Show(bool _anim, bool _recersive)
/// Hide(bool _anim, bool _recersive)
/// Animation play when _anim is true.This object has ChildrenObject,then _recersive is true Animation play children object.
/// </summary>
public class UIHideEffectObject : MonoBehaviour
{
	/// <summary>
	/// The values are powers of two so they combine as flags; Position|Alpha is 5.
	/// </summary>
	public enum EFFECT_CULLING
	{
		None = 0,
		Position = 1,
		Scale = 2,
		Alpha = 4
	}
	
	[SerializeField]
	public UIHideEffectPreset.PRESET preset = UIHideEffectPreset.PRESET.Auto;

	[SerializeField]
	[RsBitMask(typeof(UIHideEffectObject.EFFECT_CULLING))]
	public UIHideEffectObject.EFFECT_CULLING effectCulling;

	[SerializeField]
	public bool showAtStart;

	[SerializeField]
	public TweenEffect showEffect = new TweenEffect(TweenEffect.EFFECT_TYPE.SHOW);

	[SerializeField]
	public TweenEffect hideEffect = new TweenEffect(TweenEffect.EFFECT_TYPE.HIDE);

	[SerializeField]
	public Vector2 slideValue = new Vector2();

	[SerializeField]
	public float time = 0.2f;

	[SerializeField]
	public float delay;

	private bool m_initialized;

	/// <summary>
	/// Stays null until the first Show or Hide, so the first call always plays.
	/// </summary>
	private bool? isShowActive;

	private UIPanel _uiPanel;

	private UIWidget _uiWidget;

	private Vector3 m_originalPos;

	private Vector3 m_hidePos;

	private void Init()
	{
		if (m_initialized)
		{
			return;
		}
		m_initialized = true;
		m_originalPos = transform.localPosition;
		transform.localPosition = m_originalPos;
		// The hidden z is forced to 0: from an original of (10,20,5) and a slide of (0,30), the
		// hidden position is (10,50,0).
		m_hidePos = new Vector3(m_originalPos.x + slideValue.x, m_originalPos.y + slideValue.y, 0f);
	}

	private void Awake()
	{
		iTween.Stop(gameObject);
		if (preset != UIHideEffectPreset.PRESET.None)
		{
			// Passed by ref so that Auto is replaced by the preset it resolves to.
			UIHideEffectPreset.SetToPreset(this, ref preset);
		}
		// Init runs after the preset so that the hidden position uses the preset's slide value.
		Init();
	}

	private void Start()
	{
		if (showAtStart)
		{
			Show(true, false);
		}
	}

	private void onupdate(float x)
	{
		if ((effectCulling & UIHideEffectObject.EFFECT_CULLING.Position) == UIHideEffectObject.EFFECT_CULLING.Position)
		{
			transform.localPosition = Vector3.Lerp(HidePos, OriginalPos, x);
		}
		else
		{
			// Without the Position flag the object is held at its original position.
			transform.localPosition = OriginalPos;
		}
		if ((effectCulling & UIHideEffectObject.EFFECT_CULLING.Scale) == UIHideEffectObject.EFFECT_CULLING.Scale)
		{
			// Scale grows from 0 to 1, replacing any other local scale.
			transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, x);
		}
		if ((effectCulling & UIHideEffectObject.EFFECT_CULLING.Alpha) == UIHideEffectObject.EFFECT_CULLING.Alpha)
		{
			// A panel's alpha takes precedence over a widget's.
			if (uiPanel != null)
			{
				uiPanel.alpha = x;
			}
			else if (uiWidget != null)
			{
				uiWidget.alpha = x;
			}
		}
	}

	private UIPanel uiPanel
	{
		get
		{
			if (_uiPanel == null)
			{
				_uiPanel = GetComponent<UIPanel>();
			}
			return _uiPanel;
		}
	}

	private UIWidget uiWidget
	{
		get
		{
			if (_uiWidget == null)
			{
				_uiWidget = GetComponent<UIWidget>();
			}
			return _uiWidget;
		}
	}

	private Vector3 OriginalPos
	{
		get
		{
			if (!m_initialized)
			{
				Init();
			}
			return m_originalPos;
		}
		set
		{
			m_originalPos = value;
		}
	}

	private Vector3 HidePos
	{
		get
		{
			if (!m_initialized)
			{
				Init();
			}
			return m_hidePos;
		}
		set
		{
			m_hidePos = value;
		}
	}

	public void Show(bool _anim = false, bool _recersive = false)
	{
		// A disabled component never animates; it changes state immediately.
		bool anim = _anim && enabled;
		// The show effect plays when the object is not marked shown or is inactive. If it is
		// already shown and active, a non-animated call replays the show instantly to snap it to
		// the shown pose.
		if (isShowActive != true || !gameObject.activeSelf)
		{
			isShowActive = true;
			gameObject.SetActive(true);
			showEffect.Play(anim, gameObject, time, delay);
		}
		else if (!_anim && gameObject.activeSelf)
		{
			showEffect.Play(false, gameObject, 0f, 0f);
		}
		if (_recersive)
		{
			// The results include this object's own component along with active children's
			// components, so this object is called once more without recursion.
			UIHideEffectObject[] children = GetComponentsInChildren<UIHideEffectObject>();
			foreach (UIHideEffectObject child in children)
			{
				child.Show(anim, false);
			}
		}
	}

	public void Hide(bool _anim = false, bool _recersive = false)
	{
		bool anim = _anim && enabled;
		// Plays only when the object is not already marked hidden; deactivation is left to the
		// effect.
		if (isShowActive != false)
		{
			isShowActive = false;
			hideEffect.Play(anim, gameObject, time, delay);
		}
		if (_recersive)
		{
			UIHideEffectObject[] children = GetComponentsInChildren<UIHideEffectObject>();
			foreach (UIHideEffectObject child in children)
			{
				child.Hide(anim, false);
			}
		}
	}
}

/*
 * Plays a float-and-fade animation on a UI widget with iTween. StartFloat resets the widget to its
 * start position at full alpha, moves it by SlideValue, and fades alpha from 1 to 0.01 through a
 * named update callback. When the fade completes, the widget is disabled and the optional callback
 * runs. The start and end positions are captured once, on the first StartFloat.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class UIFloatedWidget : MonoBehaviour
{
	[SerializeField]
	private iTween.EaseType easeType;

	private bool isInitialized;

	private UIWidget _widget;

	private UILabel _label;

	private UISprite _sprite;

	/// <summary>
	/// When true, the fade and the final disable are skipped, so only the movement plays.
	/// </summary>
	private bool isIgnoreClear;
	
	private System.Action callback;

	private Vector3 initialPos = new Vector3();

	private Vector3 finalPos = new Vector3();

	[SerializeField]
	private float timeForPosition = 1f;

	[SerializeField]
	private float delayForPosition = 0.2f;

	[SerializeField]
	private float timeForAlpha = 0.4f;

	[SerializeField]
	private float delayForAlpha = 0.7f;

	[SerializeField]
	private Vector3 SlideValue = new Vector3(0f, 30f);

	private void Init()
	{
		if (isInitialized)
		{
			return;
		}
		// Captured only the first time: at (0,0,0) with the default SlideValue, every float runs
		// from (0,0,0) to (0,30,0), even if the object was moved later.
		initialPos = transform.localPosition;
		finalPos = transform.localPosition + SlideValue;
		isInitialized = true;
	}

	public Color color
	{
		set
		{
			if (label)
			{
				label.color = value;
			}
			if (sprite)
			{
				sprite.color = value;
			}
		}
	}

	public string text
	{
		set
		{
			if (label)
			{
				label.text = value;
			}
		}
	}

	private UIWidget widget
	{
		get
		{
			if (!_widget)
			{
				_widget = GetComponent<UIWidget>();
			}
			return _widget;
		}
	}

	private UILabel label
	{
		get
		{
			if (!_label)
			{
				_label = GetComponentInChildren<UILabel>();
			}
			return _label;
		}
	}

	private UISprite sprite
	{
		get
		{
			if (!_sprite)
			{
				_sprite = GetComponentInChildren<UISprite>();
			}
			return _sprite;
		}
	}

	public void StartFloat()
	{
		gameObject.SetActive(true);
		widget.enabled = true;
		Init();
		// Stops running tweens so a restart does not stack a second move or fade.
		iTween.Stop(gameObject);
		transform.localPosition = initialPos;
		widget.alpha = 1f;
		iTween.MoveTo(gameObject, iTween.Hash(new object[]
		{
			"position",
			finalPos,
			"time",
			timeForPosition,
			"delay",
			delayForPosition,
			"easetype",
			easeType,
			"islocal",
			true
		}));
		// iTween calls the update and completion methods by name, so renaming them breaks the
		// fade. With the defaults the fade runs from 0.7 s to 1.1 s, while the move runs from 0.2
		// s to 1.2 s.
		iTween.ValueTo(gameObject, iTween.Hash(new object[]
		{
			"from",
			1,
			"to",
			0.01f,
			"time",
			timeForAlpha,
			"delay",
			delayForAlpha,
			"easetype",
			easeType,
			"onupdate",
			"onupdate_UIFloatedText",
			"oncomplete",
			"oncomplete_UIFloatedText"
		}));
	}

	public void StartFloat(string _text, Color _color, bool isIgnoreClear = false, System.Action callback = null)
	{
		// The tweens are delayed, so the text, colour and flags set just after this call are in
		// place before the first fade update.
		StartFloat();
		this.text = _text;
		this.color = _color;
		this.isIgnoreClear = isIgnoreClear;
		this.callback = callback;
	}

	private void onupdate_UIFloatedText(float x)
	{
		if (!isIgnoreClear)
		{
			widget.alpha = x;
		}
	}

	private void oncomplete_UIFloatedText()
	{
		if (!isIgnoreClear)
		{
			// Disabling the widget hides it; StartFloat enables it again.
			widget.enabled = false;
		}
		if (callback != null)
		{
			callback();
		}
	}
}

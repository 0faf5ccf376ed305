/*
 * Shows a banner text. The same string goes into three labels under one widget, whose alpha is
 * faded in by an iTween value tween while the widget's Animation restarts from its beginning.
 * Exiting hides the banner at once and stops that animation. IsDisp records whether the banner is
 * currently shown.
 */
using UnityEngine;

///<summary>
///----------------------------------
/// ベルトテキスト
///----------------------------------
///</summary>
public class BeltController : MonoBehaviour
{
	[SerializeField]
    private UIWidget textObject;

	[SerializeField]
	private UILabel labelText1;

	[SerializeField]
	private UILabel labelText2;

	[SerializeField]
	private UILabel labelText3;

	private bool m_isDisp;
	public bool IsDisp{ 
		set{ m_isDisp = value; }
		get{ return m_isDisp; }
	}

	private void Start()
	{
		// Starts hidden until InitBeltText is called.
		this.textObject.alpha = 0;
		this.IsDisp = false;
	}
	
	// テキストセット
	public void InitBeltText(string _text)
	{
		IsDisp = true;
		labelText1.text = _text;
		labelText2.text = _text;
		labelText3.text = _text;
		// Alpha is reset to 0 first, so the fade always starts from invisible.
		textObject.alpha = 0;
        var animation = textObject.GetComponent<Animation>();
        animation.Rewind();
        animation.Play();
		this.ValueToTextAlpha (0.0f, 1.0f, 0.3f);
	}

	// テキストを解放する
	public void ExitBeltText()
	{
		IsDisp = false;
		textObject.alpha = 0;
        var animation = textObject.GetComponent<Animation>();
        animation.Stop();
	}

	/// <summary>
	/// A time of zero or less sets the end alpha at once. Otherwise iTween calls updateAlpha each
	/// frame with the interpolated value, e.g. 0 to 1 over 0.3 s.
	/// </summary>
	private void ValueToTextAlpha(float _from, float _to, float _time = 0)
	{
		if (_time <= 0.0f)
            updateAlpha(_to);
        else
            iTween.ValueTo(this.gameObject, iTween.Hash("name", "ValueTo__BeltText",
				"from", _from, "to", _to, "time", _time, "onupdate","updateAlpha", "oncomplete", "completeAlpha"));
	}
    private void updateAlpha(float _a)
    {
        textObject.alpha = _a;
    }
    private void completeAlpha()
    {
    }
}

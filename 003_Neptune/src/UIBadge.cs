/*
 * Numeric badge label. Setting num hides the badge at zero, shows "!" for negatives and caps the
 * count at max with a plus. Setting text bypasses the count and toggles only this object, not the
 * sprite.
 */
using System;
using UnityEngine;

public class UIBadge : MonoBehaviour
{
	[SerializeField]
	private UISprite badgeSprite;
	
	private UILabel _label;
	
	private int _num;
	public int num
	{
		get { return _num; }
		set {
			_num = value;
			SetValue(num);
		}
	}
	
	
	[SerializeField]
	private int _max = 99;
	public int max
	{
		get { return _max; }
		set {
			// A max of zero or less is ignored.
			if (0 < value) {
				_max = value;
				SetValue(num);
			}
		}
	}
	
	private UILabel label
	{
        get
        {
        	// The UILabel on this object is fetched once and cached.
        	_label = _label ?? GetComponent<UILabel>();
			return _label;
        }
    }
	
	public String text{
		get{
			return label.text;
		}
		
		set{
			if(value == string.Empty){
				gameObject.SetActive(false);
			}else{
				gameObject.SetActive(true);
				label.text = value;
			}
		}
	}

	private void SetValue(int _val)
	{
		// With max 99: 0 hides the badge, -1 shows "!", 42 shows "42", and 150 shows "99+".
		if (_val == 0)
		{
			SetActive(false);
			label.text = string.Empty;
			return;
		}
		if (_val < 0)
		{
			SetActive(true);
			label.text = "!";
			return;
		}
		if (max < _val)
		{
			SetActive(true);
			label.text = max + "+";
		}
		else
		{
			SetActive(true);
			label.text = _val.ToString();
		}
	}

	private void SetActive(bool isActive)
	{
		gameObject.SetActive(isActive);
		if (badgeSprite != null) badgeSprite.gameObject.SetActive(isActive);
	}
}

/*
 * Footer with left, center and right buttons. Create instantiates the prefab under the parent and
 * points each SubNavigate at that component. It wires the left button to the parent's
 * OnClick_BackButton, so the left button is the only one left visible. Setting methodName or
 * method replaces the click handler and shows the button. The child sprite and label are looked up
 * on first access and then cached.
 */
using UnityEngine;
using TMPro;

/// <summary>フッター表示用.</summary>
public class UINavigateFooter : MonoBehaviour
{
	public SubNavigate leftNavi = new SubNavigate();
	public SubNavigate centerNavi = new SubNavigate();
	public SubNavigate rightNavi = new SubNavigate();

    // ================================================================================


    public static UINavigateFooter Create(Component _parent)
    {
      UINavigateFooter newNavigate = RsGUIManager.CreateUI<UINavigateFooter>("UINavigateFooter", _parent.gameObject);
      newNavigate.leftNavi.parent   = _parent;
      newNavigate.centerNavi.parent = _parent;
      newNavigate.rightNavi.parent  = _parent;
      newNavigate.leftNavi.actived   = true;
      newNavigate.centerNavi.actived = false;
      newNavigate.rightNavi.actived  = false;
      // The parent is cast to MonoBehaviour for the EventDelegate, so a parent that is not one
      // gives a null target.
      newNavigate.leftNavi.methodName = "OnClick_BackButton";
      return newNavigate;
    }

}

/// <summary>サブNavi.</summary>
[System.Serializable]
public class SubNavigate
{
	private Component _parent;

	/// <summary>ボタン.</summary>
	public UIButtonTween button;

	/// <summary>ボタン画像</summary>
	private UISprite _sprite;

	/// <summary>ボタンラベル</summary>
	private UILabel _label;

	/// <summary>アクティブフラグ</summary>
	public bool actived
	{
		get { return button.gameObject.activeSelf; }
		set
		{
			// SetActive is skipped when the state already matches.
			if (actived != value)
			{
				button.gameObject.SetActive(value);
			}
		}
	}

	/// <summary>親Component</summary>
	public Component parent
	{
		get { return this._parent; }
		set
		{
			this._parent = value;
		}
	}

	// スプライト用
	public UISprite sprite
	{
		get{
			// A found sprite is kept through ??; when none is found, the search repeats on each
			// access.
			this._sprite = this._sprite ?? button.GetComponentInChildren<UISprite>();
			return this._sprite;
		}
	}

	// 画像名
	public string spriteName
	{
		set
		{
			//画像がなかったら名前をセットしても意味なし
			if(sprite)
				sprite.spriteName = value;
		}
	}

	// ラベル用
	public UILabel label
	{
		get{
			this._label = this._label ?? button.GetComponentInChildren<UILabel>();
			return this._label;
		}
	}

	// ラベルのテキスト
	public string text
	{
		set
		{
			if(label)
				label.text = value;
		}
	}

	/// <summary>メソッド名.</summary>
	public string methodName
	{
		set
		{
			EventDelegate.Set(this.button.CallbackOnClick, new EventDelegate(this.parent as MonoBehaviour, value));
			this.actived = true;
		}
	}

	/// <summary>メソッド名.</summary>
	public EventDelegate.Callback method
	{
		set
		{
			EventDelegate.Set(this.button.CallbackOnClick, value);
			this.actived = true;
		}
	}
}

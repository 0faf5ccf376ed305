/*
 * Town enhancement top screen. OnClick_NextAction maps a button's name to a title and description
 * in the shared _dict and opens UIDialogTownEnhance with it. Both colosseum handlers request the
 * same colosseum top screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScreenTownEnhanceTop : UIScreen
{
	protected override IEnumerator Init()
	{
		yield break;
	}

	protected override void OnUpdate()
	{
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void OnClick_ColosseumTop()
	{
		RsGUIManager.ReqScreen("Colosseum/UIScreenColosseumTop", true, false, false, null);
	}

	private void OnClick_Colosseum()
	{
		RsGUIManager.ReqScreen("Colosseum/UIScreenColosseumTop", true, false, false, null);
	}

	/// <summary>
	/// Each name from "UIButton_1" to "UIButton_7" writes its own pair; for example "UIButton_6"
	/// writes the material title and description. A null or unknown name writes nothing, so the
	/// dialog gets whatever the last click left behind, or an empty dictionary on first use.
	/// </summary>
	private void OnClick_NextAction(UIButtonTween _v)
	{
		LogHelper.Log(_v.name);
		string name = _v.name;
		if (name != null)
		{
			if (!(name == "UIButton_1"))
			{
				if (!(name == "UIButton_2"))
				{
					if (!(name == "UIButton_3"))
					{
						if (!(name == "UIButton_4"))
						{
							if (!(name == "UIButton_5"))
							{
								if (!(name == "UIButton_6"))
								{
									if (name == "UIButton_7")
									{
										this._dict["title"] = "闘技場";
										this._dict["description"] = "闘技場の説明";
									}
								}
								else
								{
									this._dict["title"] = "マテリアル";
									this._dict["description"] = "マテリアルの説明";
								}
							}
							else
							{
								this._dict["title"] = "アルパカ";
								this._dict["description"] = "アルパカの説明";
							}
						}
						else
						{
							this._dict["title"] = "大広場";
							this._dict["description"] = "大広場の説明";
						}
					}
					else
					{
						this._dict["title"] = "ファクトリー";
						this._dict["description"] = "ファクトリーの説明";
					}
				}
				else
				{
					this._dict["title"] = "ブラックマーケット";
					this._dict["description"] = "ブラックマーケットの説明";
				}
			}
			else
			{
				this._dict["title"] = "王宮";
				this._dict["description"] = "王宮の説明";
			}
		}
		UIDialogTownEnhance.ShowDialog(this._dict, base.gameObject);
	}

	/// <summary>
	/// This one dictionary is reused on every click and passed to the dialog each time.
	/// </summary>
	public Dictionary<string, string> _dict = new Dictionary<string, string>();
}

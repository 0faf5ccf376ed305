/*
 * Header panel for a weapon. UpdateStatus copies values from a string dictionary into labels. It
 * builds lists of star and limit names sized from "reality_current" and "limit_current", which it
 * hands to ViewSelect. It also colours and names the attribute children by looking up their codes
 * in PropList. Both public setters return this, so calls can be chained.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPartsArmsHeaderStatus : UIPartsObjectSkelton
{
	[SerializeField]
	private UISprite UIButton_Change;
	[SerializeField]
	private UILabel Label_ArmsName;
	[SerializeField]
	private UILabel Label_LvNum;
	[SerializeField]
	private UILabel Label_AtkNum;
	[SerializeField]
	private UILabel Label_CostNum;
	[SerializeField]
	private UILabel Label_SkillName;
	[SerializeField]
	private UILabel Label_SkillDescription;
	[SerializeField]
	UIWidget Widget_Reality;
	[SerializeField]
	UIWidget Widget_Limit;

	[SerializeField]
	UIWidget Widget_PropStatus;

	public GetPropType PropList = new GetPropType();

	void Awake()
	{
	}

	/// ヘッダーステータスのボタンを表示するかしないか
	public UIPartsArmsHeaderStatus SetButton(bool _v){
		//プレハブに"UIButton_Change"が付いている方がおかしい。無力化に限る。
		Destroy(UIButton_Change.gameObject);
		return this;
	}

	/// 武器の情報を取得してStatusを書き換える
	public UIPartsArmsHeaderStatus UpdateStatus(Dictionary<string,string> _v){
		Label_ArmsName.text = _v ["name"];
		Label_LvNum.text = _v ["lv_curernt"] + "/" + _v ["lv_max"];
		Label_AtkNum.text = _v ["statusnum"];
		Label_CostNum.text = _v ["cost"];

		Label_SkillName.text = _v ["skill_name"];
		Label_SkillDescription.text = _v ["skill_description"];

		// 現在の特訓数を表示する射程
		List<string> list = new List<string> ();
		// A value of "3" produces Star0, Star1 and Star2.
		for (int i = 0; i < int.Parse(_v ["reality_current"]); i++) {
			list.Add ("Star" + i);
		}
		ViewSelect (Widget_Reality, list);

		List<string> list_s = new List<string> ();
		for (int i = 0; i < int.Parse(_v ["limit_current"]); i++) {
			list_s.Add ("Limit" + i);
		}
		ViewSelect (Widget_Limit, list_s);

		// Only direct children are visited, matched by exact name; others are skipped.
		foreach (Transform tmp in Widget_PropStatus.transform) {
			switch (tmp.name) {
			case "Sprite_Prop1Color":
				// The "prop_1" code must be "0" to "4" and the "prop_2" code "0" to "3", or the
				// lookup throws.
				tmp.gameObject.GetComponent<UISprite> ().color = (Color)PropList.prop_1 [_v ["prop_1"]] ["color"];
				break;
			case "Label_Zokusei":
				tmp.gameObject.GetComponent<UILabel> ().text = (string)PropList.prop_1 [_v ["prop_1"]] ["name"];
				break;
			case "Label_Type":
				tmp.gameObject.GetComponent<UILabel> ().text = PropList.prop_2 [_v ["prop_2"]];
				break;
			}
		}
		return this;
	}

	/// <summary>
	/// Lookup tables keyed by string codes: prop_1 gives a name and a Color whose 0–255 components
	/// are divided by 255, and prop_2 gives a name.
	/// </summary>
	public class GetPropType{
		public Dictionary<string, Dictionary<string,object>> prop_1 = new Dictionary<string, Dictionary<string,object>>();
		public Dictionary<string, string> prop_2 = new Dictionary<string, string>();
		public GetPropType(){
			prop_1 ["0"] = new Dictionary<string,object>();
			prop_1 ["0"] ["name"] = "火";
			prop_1 ["0"] ["color"] = new Color (230.0f / 255.0f, 62.0f / 255.0f, 52.0f / 255.0f, 1);
			prop_1 ["1"] = new Dictionary<string,object>();
			prop_1 ["1"] ["name"] = "水";
			prop_1 ["1"] ["color"] = new Color (84.0f / 255.0f, 193.0f / 255.0f, 251.0f / 255.0f, 1);
			prop_1 ["2"] = new Dictionary<string,object>();
			prop_1 ["2"] ["name"] = "雷";
			prop_1 ["2"] ["color"] = new Color (255.0f / 255.0f, 248.0f / 255.0f, 53.0f / 255.0f, 1);
			prop_1 ["3"] = new Dictionary<string,object>();
			prop_1 ["3"] ["name"] = "光";
			prop_1 ["3"] ["color"] = new Color (255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1);
			prop_1 ["4"] = new Dictionary<string,object>();
			prop_1 ["4"] ["name"] = "闇";
			prop_1 ["4"] ["color"] = new Color (165.0f / 255.0f, 84.0f / 255.0f, 249.0f / 255.0f, 1);

			prop_2 ["0"] = "戦士";
			prop_2 ["1"] = "魔導";
			prop_2 ["2"] = "疾風";
			prop_2 ["3"] = "機工";
		}
	}

}

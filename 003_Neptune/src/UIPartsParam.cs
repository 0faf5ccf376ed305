/*
 * Shows a card's attribute and type. UpdateStatus looks both up in the tables built by
 * GetPropType, writes the names to the labels and the attribute colour to the attribute
 * background, and skips unassigned parts. It returns itself so calls can be chained.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPartsParam : MonoBehaviour {
	
	[SerializeField] private UISprite spriteAttrBg;
	[SerializeField] private UISprite spriteTypeBg;
	[SerializeField] private UILabel labelAttr;
	[SerializeField] private UILabel labelType;

	
	public class GetPropType {
		/// <summary>
		/// prop_1 maps each attribute to a small table with the keys "name" (string) and "color"
		/// (Color), which are read back with casts; prop_2 maps each card type straight to its
		/// name.
		/// </summary>
		public Dictionary<CardData.eCardAttribute, Dictionary<string, object>> prop_1 = new Dictionary<CardData.eCardAttribute, Dictionary<string, object>>();
		public Dictionary<CardData.eCardType, string> prop_2 = new Dictionary<CardData.eCardType, string>();

		public GetPropType() {
			prop_1[CardData.eCardAttribute.NONE] = new Dictionary<string, object>();
			prop_1[CardData.eCardAttribute.NONE]["name"] = "--";
			prop_1[CardData.eCardAttribute.NONE]["color"] = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			
			
			prop_1[CardData.eCardAttribute.FIRE] = new Dictionary<string, object>();
			prop_1[CardData.eCardAttribute.FIRE]["name"] = "火";
			prop_1[CardData.eCardAttribute.FIRE]["color"] = new Color(0.901960784f, 0.243137255f, 0.203921569f);
			
			prop_1[CardData.eCardAttribute.ICE] = new Dictionary<string, object>();
			prop_1[CardData.eCardAttribute.ICE]["name"] = "水";
			prop_1[CardData.eCardAttribute.ICE]["color"] = new Color(0.32941177f, 0.75686276f, 0.9843137f);
			
			prop_1[CardData.eCardAttribute.THUNDER] = new Dictionary<string, object>();
			prop_1[CardData.eCardAttribute.THUNDER]["name"] = "雷";
			prop_1[CardData.eCardAttribute.THUNDER]["color"] = new Color(1, 0.972549f, 0.207843f);
			
			prop_1[CardData.eCardAttribute.LIGHT] = new Dictionary<string, object>();
			prop_1[CardData.eCardAttribute.LIGHT]["name"] = "光";
			prop_1[CardData.eCardAttribute.LIGHT]["color"] = new Color(1, 1, 1);
			
			prop_1[CardData.eCardAttribute.DARK] = new Dictionary<string, object>();
			prop_1[CardData.eCardAttribute.DARK]["name"] = "闇";
			prop_1[CardData.eCardAttribute.DARK]["color"] = new Color(0.647058824f, 0.329411765f, 0.976470588f);

			prop_2[CardData.eCardType.NONE] = "----";
			prop_2[CardData.eCardType.FIGHTER] = "戦士";
			prop_2[CardData.eCardType.MAGIC] = "魔導";
			prop_2[CardData.eCardType.SPEED] = "疾風";
			prop_2[CardData.eCardType.MACHINE] = "機工";
		}
	}
	
	/// <summary>
	/// Each component builds its own copy of the tables when it is created.
	/// </summary>
	public GetPropType PropList = new GetPropType();
	
	void Awake() {
		
	}
	
	public UIPartsParam UpdateStatus(CardData.eCardAttribute _cardAttr, CardData.eCardType _cardType) {
		
		if(labelAttr) {
			// An attribute or type not added in GetPropType makes the Dictionary indexer throw
			// KeyNotFoundException.
			labelAttr.text = (string)PropList.prop_1[_cardAttr]["name"];
		}
		if(labelType) {
			labelType.text = PropList.prop_2[_cardType];
		}
		if(spriteAttrBg) {
			spriteAttrBg.color = (Color)PropList.prop_1[_cardAttr]["color"];
		}
		if(spriteTypeBg) {
		}
		
		
		
		return this;
	}
	
}

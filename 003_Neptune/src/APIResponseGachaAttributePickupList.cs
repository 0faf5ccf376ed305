/*
 * Holds ten integer lists, one for each element (fire, ice, thunder, light, dark) crossed with
 * arms or armor, and each list starts empty. GetPickupList picks one of these lists by a
 * UIScreenGachaAttribute.AttributeType value.
 */
using UnityEngine;
using System.Collections.Generic;

public class APIResponseGachaAttributePickupList : APIResponseBase 
{
	public List<int> attributeFireArms = new List<int>();
	public List<int> attributeFireArmor = new List<int>();
	public List<int> attributeIceArms = new List<int>();
	public List<int> attributeIceArmor = new List<int>();
	public List<int> attributeThunderArms = new List<int>();
	public List<int> attributeThunderArmor = new List<int>();
	public List<int> attributeLightArms = new List<int>();
	public List<int> attributeLightArmor = new List<int>();
	public List<int> attributeDarkArms = new List<int>();
	public List<int> attributeDarkArmor = new List<int>();
	
	/// <summary>
	/// Returns the list object itself, so any change the caller makes alters this response; a type
	/// without a case, including values outside the ten named ones, gives null.
	/// </summary>
	public List<int> GetPickupList(UIScreenGachaAttribute.AttributeType type)
	{
		switch(type)
		{
		case UIScreenGachaAttribute.AttributeType.FireArms: return this.attributeFireArms;
		case UIScreenGachaAttribute.AttributeType.FireArmor: return this.attributeFireArmor;
		case UIScreenGachaAttribute.AttributeType.IceArms: return this.attributeIceArms;
		case UIScreenGachaAttribute.AttributeType.IceArmor: return this.attributeIceArmor;
		case UIScreenGachaAttribute.AttributeType.ThunderArms: return this.attributeThunderArms;
		case UIScreenGachaAttribute.AttributeType.ThunderArmor: return this.attributeThunderArmor;
		case UIScreenGachaAttribute.AttributeType.LightArms: return this.attributeLightArms;
		case UIScreenGachaAttribute.AttributeType.LightArmor: return this.attributeLightArmor;
		case UIScreenGachaAttribute.AttributeType.DarkArms: return this.attributeDarkArms;
		case UIScreenGachaAttribute.AttributeType.DarkArmor: return this.attributeDarkArmor;
		}
		// Reached only when type matches none of the ten cases above.
		return null;
	}
	
}

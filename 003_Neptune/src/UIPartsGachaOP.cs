#region Namespaces


using UnityEngine;

#endregion // Namespaces

/// <summary>
/// ガチャOP.
/// </summary>
public class UIPartsGachaOP : UIPartsAnimatorSupporter 
{
	#region Field
	
	/// <summary>
	/// Theme id of the draw opening; written only by SetGachaThemeId.
	/// </summary>
	public int gachaThemeId;
	
	#endregion // Field
	
	#region Method
	
	public void SetGachaThemeId(int gachaThemeId)
	{
		this.gachaThemeId = gachaThemeId;
	}
	
	public void NextAnimation(int index) {}
	
	#endregion // Method
}

#region Namespaces


using System.Collections;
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
	
	/// <summary>
	/// Starts the opening one frame after it is placed and runs while it plays. The end comes
	/// from the animation's own event (EndAnimation) or from the caller's skip, which stops this.
	/// </summary>
	public IEnumerator SetView()
	{
		if (animator == null)
		{
			animator = GetComponent<Animator>();
		}
		yield return null;
		if (animator != null)
		{
			animator.enabled = true;
		}
		while (this != null && gameObject.activeInHierarchy)
		{
			yield return null;
		}
	}

	public void NextAnimation(int index) {}
	
	#endregion // Method
}

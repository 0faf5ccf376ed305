/*
 * Turns the SpriteRenderer components of an object and all its children on or off, including
 * inactive children. GameObject activity is left as it was, and a null object does nothing.
 */
using UnityEngine;

/// <summary>
/// TimelineSpriteRender
/// </summary>
public class TimelineSpriteRenderEnabled : MonoBehaviour {
	
	/// <summary>
	/// 可視の切り替え
	/// </summary>
	public void Active(GameObject go , bool isEnabled) 
	{
		if ( go == null )
			return;

		SpriteRenderer[] renderers = go.GetComponentsInChildren< SpriteRenderer >( true );

		if ( renderers == null )
			return;

		foreach ( SpriteRenderer renderer in renderers ) {
			renderer.enabled = isEnabled;
		}
	}
}

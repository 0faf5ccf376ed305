/*
 * Swaps this object's UIAtlas or UIFont for the matching component on a prefab loaded from
 * resourcePath. The swap happens when Load is called, and the object's own components are looked
 * up only once.
 */
using UnityEngine;

[RequireComponent( typeof(UIAtlas) )]
public class UIReference : MonoBehaviour
{
	[SerializeField]
	private string		resourcePath = string.Empty;

	private UIAtlas		m_atlas;
	private UIFont		m_font;
	private bool		m_Cached;

	private void Cache()
	{
		if( m_Cached )
		{
			return;
		}
		
		m_Cached = true;

		m_atlas = GetComponent<UIAtlas>();
		m_font = GetComponent<UIFont>();
	}

	public void Load()
	{
		Cache();

		GameObject obj = RsSingleton<RsAssetManager>.Instance.LoadPrefab( resourcePath );
		UIAtlas atlas = obj.GetComponent<UIAtlas>();
		UIFont font = obj.GetComponent<UIFont>();

		// The atlas takes priority. The font replacement is tried only when this object or the
		// loaded prefab lacks a UIAtlas.
		if( ( m_atlas != null ) && ( atlas != null ) )
		{
			m_atlas.replacement = atlas;
		}
		else if( ( m_font != null ) && ( font != null ) )
		{
			m_font.replacement = font;
		}
	}
}

/*
 * Shows a single string in a label. Assigning MaterialData writes the label only when the new
 * string differs from the stored one.
 */
using UnityEngine;

public class UIViewLeagueMaterialItemSummary : MonoBehaviour {

	[SerializeField]
	protected UILabel m_labelMaterial;
	
	private string _materialData = null;
	public string MaterialData
	{
		set{ 
			// Reassigning an equal string skips ApplyParam, so the label is not refreshed for it.
			if( _materialData != value )
			{
				_materialData = value;
				ApplyParam();
			}
		}
		get{ return _materialData; }
	}
	
	protected void Start () {
	
	}
	
	protected void Update () {
	
	}
	
	private void ApplyParam()
	{
		if( m_labelMaterial )
			m_labelMaterial.text = MaterialData;
	}
}

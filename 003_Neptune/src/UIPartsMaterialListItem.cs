/*
 * List icon for one material, driven by its owner UIPartsMaterialDeckEdit. Its properties map the
 * selected and equipped states onto toggle indices and flags, and a click sends abilityId back to
 * rootObj.
 */
using UnityEngine;

public class UIPartsMaterialListItem : MonoBehaviour
{
	// Icon
	[SerializeField] private UICompositeToggle			toggleSelectedStatus;  // 素材が選ばれている状態
	[SerializeField] private UILabel					labelSelectedCnt;  // 素材が選ばれている状態
	[SerializeField] private UICompositeToggle			toggleEquip;  // すでに編成されている状態
	[SerializeField] private UIViewMaterialSummary		viewMaterialSummary;
	[SerializeField]public UIButtonTween				itemButton;
	[SerializeField]private UITexture					textureMaterial;
	public int abilityId;
	public int deckIndex;
	public int equipIndex;
	public UIPartsMaterialDeckEdit	rootObj;
	private int m_selectedCnt;
	private bool m_isEditSelect;
	
	/// <summary>
	/// Reads as selected when the toggle index is 1; setting false uses index 0.
	/// </summary>
	public bool iconSelected{
		get{ bool result= toggleSelectedStatus.indexValue == 1?true:false; return result;}
		set{toggleSelectedStatus.indexValue = value == true ? 1 :0;}
	}
	/// <summary>
	/// Only stores a flag and changes nothing on screen.
	/// </summary>
	public bool iconSelectedOnly{
		get{return m_isEditSelect;}
		set{m_isEditSelect = value;}
	}

	/// <summary>
	/// Reads the same way as iconSelected, but clearing it sets index 3 instead of 0.
	/// </summary>
	public bool iconSelectedSingle{
		get{ bool result= toggleSelectedStatus.indexValue == 1?true:false; return result;}
		set{toggleSelectedStatus.indexValue = value == true ? 1 :3;}
	}

	/// <summary>
	/// A positive value shows index 2 with the count in the label, so 3 shows "3". Zero or a
	/// negative value resets to index 0 with "0". Reads and writes the public equipIndex field.
	/// </summary>
	public int iconSelectedBulk{
		get{return equipIndex;}
		set{
			if (value > 0)
			{
				toggleSelectedStatus.indexValue = 2;
				equipIndex = value;
				labelSelectedCnt.text = equipIndex.ToString();
			}
			else
			{
				toggleSelectedStatus.indexValue = 0;
				equipIndex = 0;
				labelSelectedCnt.text = equipIndex.ToString();
			}
		}
	}

	//編成状態のみ
	public bool iconEquippedOnly{
		get{return toggleEquip.booleanValue;}
		set{toggleEquip.booleanValue = value;}
	}

	//ホムンクルス解放用
	public bool iconEquipped{
		get{return toggleEquip.booleanValue;}
		set{toggleEquip.booleanValue = value; itemButton.GetComponent<BoxCollider>().enabled = !value;}
	}

	public void SetView()
	{
		// Hands abilityId to the summary view as its material id.
		viewMaterialSummary.MaterialId = abilityId;
	}

	public void ResetImage()
	{
		textureMaterial.mainTexture = null;
	}

	private void OnClick_Icon()
	{
		// Clicks do nothing when no owner is set.
		if( rootObj != null )
		{
			rootObj.OnClick_Icon( abilityId );
		}
	}
}

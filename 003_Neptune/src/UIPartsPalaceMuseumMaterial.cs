/*
 * Shows one material slot in the museum and, on tap, opens the ability detail dialog for its type
 * and id. IsHave redraws the slot. An unowned material gets a masked name, a grayscale thumbnail,
 * a hidden toggle group and no collider.
 */
using UnityEngine;

public class UIPartsPalaceMuseumMaterial : MonoBehaviour {

	public AbilityData.eType MaterialType;

	[SerializeField]
	private UIViewMaterialSummary materialSummary;

	[SerializeField]
	private GameObject ToggleGroup;
	[SerializeField]
	private GameObject OffObj;
	[SerializeField]
	private UITexture Thumb;
	[SerializeField]
	private UILabel LabelName;
	[SerializeField]
	private Shader shaderGrayscale;

	public int MaterialId { set { materialSummary.MaterialId = value; } }

	
	private bool _isHave = false;
	public bool IsHave { set { _isHave = value; SetView(); } }
	/// <summary>
	/// Sets the view.
	/// </summary>
	private void SetView() {
		if (_isHave) {
			OffObj.SetActive(false);
		}
		else {
			OffObj.SetActive(true);
			// Keeps the name's length but hides the text, so a 4-character name becomes ????. The
			// label must hold the real name before IsHave is set.
			int length = LabelName.text.Length;
			LabelName.text = string.Empty;
			for (int i = 0; i < length; i++) {
				LabelName.text += "?";
			}
			ToggleGroup.SetActive(false);
			Thumb.shader = shaderGrayscale;
			GetComponent<BoxCollider>().enabled = false;
		}
	}

	void OnDestroy() {
		if (Thumb != null) Thumb.mainTexture = null;
	}

	void OnClick_Parts() {
		UIDialogStatusAbilityDetail dialog = RsGUIManager.ReqDialog<UIDialogStatusAbilityDetail>("Ability/UIDialogStatusAbilityDetail", true, null, null);
		// MaterialType comes from the inspector field and the id comes from the summary view.
		dialog.SetAbilityId(0, false, MaterialType, materialSummary.MaterialId, false);
	}
}

/*
 * Shows one ability deck slot as equipped, empty or locked, and passes taps on slots that are not
 * locked to a caller's callback, together with the slot index. SetView stores its arguments and
 * chooses the panel toggle index from the slot state and the ability type.
 */
using UnityEngine;
using System;


public class UIPartsMaterialDeckListItem : MonoBehaviour {

	[SerializeField]
	private UICompositeToggle togglePanelType = null;

	//サマリーのウィジェット
	[SerializeField]
	private UIViewMaterialSummary viewMaterialSummary = null;

	[SerializeField]
	private GameObject Go_MaterialInfo = null;


	//アイテム所持タイプ
	public enum LIST_TYPE {
		EMPTY = 0,	// 枠あり所持なし
		SET,		// 装備中
		LOCK		// 解放なし
	}

	[SerializeField]
	public UIButtonTween itemButton = null;

	//インデックス
	public int m_Index;

	//リストタイプ
	public LIST_TYPE m_SelectType;

	public AbilityData.eType m_AbilityType;

	public int m_AbilityId;

	private Action<int> m_ButtonCallback;

	/// <summary>
	/// Toggle index: SET gives 3 for Action and 4 for Support; EMPTY gives 0 or 1; LOCK gives 2;
	/// any other type leaves 0. Material info is hidden for EMPTY and LOCK, and SET does not turn
	/// it back on.
	/// </summary>
	public void SetView(int Index, LIST_TYPE ListType, AbilityData.eType AbilityType, int AbilityId, Action<int> ButtonCallback=null) {
		m_Index = Index;
		m_SelectType = ListType;
		m_AbilityType = AbilityType;
		m_AbilityId = AbilityId;
		m_ButtonCallback = ButtonCallback;
		int toggleId = 0;
		if (m_SelectType == LIST_TYPE.SET) {
			if (viewMaterialSummary != null) {
				viewMaterialSummary.MaterialId = m_AbilityId;
			}
			if (m_AbilityType == AbilityData.eType.Action) {
				toggleId = 3;
			} else if (m_AbilityType == AbilityData.eType.Support) {
				toggleId = 4;
			}
		} else if (m_SelectType == LIST_TYPE.EMPTY) {
			if (Go_MaterialInfo != null) {
				Go_MaterialInfo.SetActive(false);
			}
			if (m_AbilityType == AbilityData.eType.Action) {
				toggleId = 0;
			} else if (m_AbilityType == AbilityData.eType.Support) {
				toggleId = 1;
			}
		} else if (m_SelectType == LIST_TYPE.LOCK) {
			if (Go_MaterialInfo != null) {
				Go_MaterialInfo.SetActive(false);
			}
			toggleId = 2;
		}

		if (togglePanelType != null) {
			togglePanelType.indexValue = toggleId;
		}
	}

	//====アイテムボタン
	void OnClick_Change() {

		// Taps on locked slots, and taps when no callback was given, do nothing.
		if (m_SelectType == LIST_TYPE.LOCK) {
			return ;
		}

		if (m_ButtonCallback != null) {
			LogHelper.Log("====callback");
			m_ButtonCallback(m_Index);
		}
	}
}

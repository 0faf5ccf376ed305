/*
 * Holds a fixed set of effect item slots: ItemSize counts them, Reset hides every slot, and
 * SetData shows and fills one slot. SetData ignores an index at or past the end.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPartsGVGTargetItemEffectContainer : MonoBehaviour
{
	#region Inspector
	[SerializeField] private List<UIPartsGVGAssistEffectItem> ItemList;	// 文字列リスト
	#endregion

	#region Processing
	public int ItemSize { get { if (ItemList == null) return 0; return ItemList.Count; } }

	public void SetData(int _index, APISocketCallbackGvGEffectData _effect)
	{
		if (ItemList == null) return;
		if (ItemList.Count <= _index) return;
		ItemList[_index].gameObject.SetActive(true);
		ItemList[_index].SetData(_effect);
	}

	public void Reset()
	{
		foreach (UIPartsGVGAssistEffectItem item in ItemList) item.gameObject.SetActive(false);
	}
	#endregion
}

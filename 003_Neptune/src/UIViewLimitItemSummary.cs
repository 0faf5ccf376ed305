/*
 * Shows an item's name and count labels for an item id. Assigning a different limititemId rewrites
 * both labels with text built from that id.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class UIViewLimitItemSummary : MonoBehaviour {
	public int useNum = 0;
	private int hasNum = 0;
	[SerializeField]
	UILabel Label_ItemName = null;//アイテムの名称
	[SerializeField]
	UILabel Label_ItemDescription = null;//アイテムの説明
	[SerializeField]
	UILabel Label_ItemHasNum = null;//アイテムの所持数
	[SerializeField]
	UILabel Label_ItemUseNum = null;//アイテムの使用数



	
	
	public UIButtonTween selectButton = null;//ボタンGameObject

	private int _limititemId = 0;//利用アイテムのmasterId
	public int limititemId{
		// The labels are rewritten only when the id actually changes. Assigning the current id
		// again does nothing.
		set{  if(_limititemId !=value){_limititemId = value; UpdateStatus();}}
		get{ return _limititemId; }
	}
	
	private void UpdateStatus(){//アイテム情報の更新
		if(Label_ItemName){
			Label_ItemName.text = "強化アイテム名称" + _limititemId.ToString();
		}
		if(Label_ItemHasNum){
			Label_ItemHasNum.text = _limititemId.ToString();
		}
	}
}

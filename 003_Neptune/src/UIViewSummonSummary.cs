/*
 * Whenever SummonId is set to a value different from the current one, this view writes a fixed
 * name and description into whichever of its two labels are assigned.
 */
using UnityEngine;

/// <summary>
/// clga014UserInfoMyPage.html 参照
/// モデルからのSummary情報をセット.
/// ※プレハブ名は"Object/UIObjSummonSummaryX"と名前が付けられていたが
/// 使い回されているクラスなのでより適切な名前に変更.
/// </summary>
public class UIViewSummonSummary : MonoBehaviour
{
	private int _id = 0;
	
	public int SummonId
	{
		get{ return this._id; }
		set{
			// Setting the same id again skips the label update.
			if(this._id != value) {
				this._id = value;
				this.ApplyParam();
			}
		}
	}
	
#region SERIALIZE
	[SerializeField]
	private UILabel labelName;
	[SerializeField]
	private UILabel labelDescription;
#endregion

	void Start(){
	}

	void ApplyParam(){
		string setName = "バハムート";
		string setDescription = "バハムートの説明";
		
		if(labelName){
			labelName.text = setName;
		}
		if(labelDescription){
			labelDescription.text = setDescription;
		}
	}
}

/*
 * Keeps a chosen count between 0 and HasNum, changed by an add and a subtract button, and shows it
 * on a label.
 */
using UnityEngine;

public class UIPartsUserCountSelector : MonoBehaviour {

	[SerializeField] private UIButtonTween Button_Add;//増やすボタン
	[SerializeField] private UIButtonTween Button_Sub;//減らすボタン
	[SerializeField] private UILabel Label_UseNum;//使用数

	public int UseNum;//選択した枚数
	public int HasNum;//持ってる枚数


	void Awake () {
		if(Button_Add){
			EventDelegate.Add(Button_Add.CallbackOnClick, new EventDelegate(this, "OnClick_CtrButton", Button_Add));
		}
		if(Button_Sub){
			EventDelegate.Add(Button_Sub.CallbackOnClick, new EventDelegate(this, "OnClick_CtrButton", Button_Sub));
		}
		if(Label_UseNum){
			Label_UseNum.text = UseNum.ToString();
		}

	}


	void OnClick_CtrButton(UIButtonTween _v)
	{
		// A commandValue of 4 marks the subtract button, and any other value adds. For example,
		// subtracting from 0 stays at 0, and with HasNum 3, adding at 3 stays at 3.
		if (_v.commandValue == 4) {
			//減らすボタン
			UseNum = UseNum - 1 < 1 ? 0: UseNum - 1;
		} else {
			//増やすボタン
			UseNum = UseNum + 1 > HasNum ? HasNum : UseNum + 1;
		}

		if(Label_UseNum){
			Label_UseNum.text = UseNum.ToString();
		}
	}
}

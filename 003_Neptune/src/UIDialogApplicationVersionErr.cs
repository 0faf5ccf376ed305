/*
 * Version error dialog whose OK button opens the store page for the app id that
 * ConstantAddr.AppIdForAndroid returns.
 */
using UnityEngine;

using Neptune.OpenApp;

public class UIDialogApplicationVersionErr : UIDialog {

	public void OnClick_ButtonOk(){
		//アプリのURLを開く

		//アンドロイドの場合
		NpURL.OpenAppPageInAppStore (ConstantAddr.AppIdForAndroid ());

	}

}

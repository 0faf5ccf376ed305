/// <summary>
/// ウェブビューURLマスター
/// </summary>
[System.Serializable]
public class WebviewUrlData : response_BASE
{
	public int WebviewUrlId = 0;	// WebviewUrlID
	public string Key = null;
	public string Header = null;	// WEBVIEW HEADER
	public string Url = null;		// WEBVIEW URL
	/// <summary>
	/// Codes 1 to 4 choose the buttons: 1 close only, 2 gacha, 3 offer, 4 campaign. 0 is the
	/// default when no value is set.
	/// </summary>
	public int ButtonType = 0;		// ボタン表示（1：閉じるのみ　2：ガチャ　3：オファー　4：キャンペーン）
	/// <summary>
	/// 1 means no background and 2 means one is shown; the default of 0 is neither.
	/// </summary>
	public int BgType = 0;			// 背景表示（1：なし　2：あり）
}

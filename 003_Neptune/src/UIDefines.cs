/// <summary>
/// UIの定義
/// </summary>
public class UIDefines
{
	/// <summary>
	/// 戻るボタンの表示 (UIPartsCommonBackのトグル番号)
	/// </summary>
	public enum SE_ID
	{
		BUTTON,		// 直前の画面から決める
	}
}

using System;

/// <summary>
/// トークメッセージマスター.
/// </summary>
[Serializable]
public class TalkMessageData : response_BASE
{
    public string	groupId;			// グループ
    public int		messageId;			// メッセージID
    /// <summary>
    /// Only charaId has an explicit null default; the other strings are left to the serializer.
    /// </summary>
    public string	charaId = null;		// キャラクターID
    public string	title;				// 選択肢ボタン用タイトル
    public string	message;			// メッセージ
	public int openCountSelect;
	public int openNextInterval;
	/// <summary>
	/// The default of 0.025 applies only when nothing overwrites the field; a loaded value of zero
	/// or less is replaced by the property below.
	/// </summary>
	public float messageSpeed = 0.025f;	// メッセージ送り速度（デフォルト）
    
	/// <summary>
	/// メッセージの描画速度
	/// </summary>
	public float MessageSpeed
	{
		get
		{
			// Only a positive speed is returned as is. For example 0 or -1 gives 0.012, which
			// differs from the 0.025 field default.
			if ( messageSpeed > 0f ) { return messageSpeed; }
			return 0.012f; // デフォルト値
		}
	}
}

/*
 * Chat stamp selection button: assigning StampData loads the stamp's material asynchronously and
 * applies it to the stamp texture when the load completes.
 */
using UnityEngine;

public class UIPartsChatStampBtn : MonoBehaviour
{
	/// <summary>
	/// チャットスタンプ画像
	/// </summary>
	[SerializeField] UITexture Texture_Stamp = null;	// チャットスタンプ

	/// <summary>
	/// スタンプ選択ボタン
	/// </summary>
	[SerializeField] public UIButtonTween Button_Select = null;


	/// <summary>
	/// チャットスタンプデータ
	/// </summary>
	ChatStampData _stampData = null;
	public ChatStampData StampData
	{
		get
		{
			return _stampData;
		}
		set
		{
			_stampData = value;

			ApplyParam ();
		}
	}



	/// <summary>
	/// スタンプデータを反映
	/// </summary>
	void ApplyParam ()
	{
		// Reads chatStampId directly, so StampData must be assigned a value first.
		RsSingleton<RsAssetManager>.Instance.LoadChatStampAsync (_stampData.chatStampId, delegate (Material mat) {
			Texture_Stamp.material = mat;
		});
	}
}

using UnityEngine;

[System.Serializable, DisallowMultipleComponent]
public class UIPartsEventQuestBase : MonoBehaviour
{
	/// <summary>
	/// 背景画像のパス.
	/// </summary>
	public string EventAutoBGImagePath;
	/// <summary>
	/// 背景画像の大きさ.
	/// </summary>
	public Vector2 EventAutoBGImageSize;
	/// <summary>
	/// ターンの「ヘッダー」
	/// </summary>
	public GameObject header;
	/// <summary>
	/// ターンの「フッター」
	/// </summary>
	public GameObject footer;

	/// <summary>
	/// 「ヘッダー」を親に追加する
	/// </summary>
	/// <param name="parent">親</param>
	public virtual void SetHeader(Transform parent)
	{
		// Header and footer are optional; when present they are reparented and reset to the
		// parent's origin, unit scale and no rotation.
		if( header )
		{
			header.transform.SetParent( parent );
			header.transform.localPosition = Vector3.zero;
			header.transform.localScale = Vector3.one;
			header.transform.localRotation = Quaternion.identity;
		}
	}
	/// <summary>
	/// 「フッター」を親に追加する
	/// </summary>
	/// <param name="parent">親</param>
	public virtual void SetFooter(Transform parent)
	{
		if( footer )
		{
			footer.transform.SetParent( parent );
			footer.transform.localPosition = Vector3.zero;
			footer.transform.localScale = Vector3.one;
			footer.transform.localRotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// GVGのタイマー表示
	/// </summary>
	public bool enableRaidInfo;
	/// <summary>
	/// GVGのレアレイド表示
	/// </summary>
	public bool enableRareRaidInfo;
}

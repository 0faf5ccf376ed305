/*
 * Sets a chat label's text and grows its background sprite by the printed text size, adding to
 * whatever size the sprite already has.
 */
using UnityEngine;
public class UIPartsChat : MonoBehaviour
{
	// 会話を表す背景の画像
	[SerializeField] public UISprite uiSprite = new UISprite(); // 画像の背景を取得
	[SerializeField] public UILabel uiLabel = new UILabel(); // 表示しているテキストを取得

	// 作成したUIパーツを汎用UIに登録する処理
	public void CreateUIPartsChat(string message)
	{
		uiLabel.text = message;
		uiSprite.width += (int)uiLabel.printedSize.x;
		uiSprite.height += (int)uiLabel.printedSize.y;
	}
}

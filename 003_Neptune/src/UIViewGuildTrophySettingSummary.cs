/*
 * Shows one trophy from master data. The caller assigns trophyData and then calls ApplyParam,
 * which writes the name and detail and loads an image.
 */
using UnityEngine;

///----------------------------------------------------------------------------
/// <summary>
/// ギルドトロフィーアイテムビュー
/// </summary>
///----------------------------------------------------------------------------
public class UIViewGuildTrophySettingSummary : MonoBehaviour
{
	[SerializeField]
	protected UILabel			labelTrophyName;
	[SerializeField]
	protected UILabel			labelDescription;
	[SerializeField]
	protected UITexture			textureTrophyIcon;

	public TrophyData			trophyData = null;
	
	public void ApplyParam()
	{	
		// ラベル情報
		if (labelTrophyName) {
			labelTrophyName.text = trophyData.TrophyName;
		}
		if (labelDescription) {
			labelDescription.text = trophyData.TrophyDetail;
		}

		// 画像情報
		if (textureTrophyIcon) {
			// The image id comes from the rank category rather than the trophy's own image id: a
			// RankCategory of 0 loads image 1.
			RsSingleton<RsAssetManager>.Instance.LoadTrophyImageAsync ((int)trophyData.RankCategory+1, (Texture2D x)=>{
				textureTrophyIcon.mainTexture = x;
			});
		}
	}
}

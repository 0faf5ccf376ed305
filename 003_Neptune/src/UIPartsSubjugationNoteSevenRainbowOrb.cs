using UnityEngine;

/// <summary>
/// 七夕クエストクリア 討伐報告書 用の虹玉
/// </summary>
public class UIPartsSubjugationNoteSevenRainbowOrb : MonoBehaviour
{
	/// <summary> 報酬虹玉表示用画像オブジェクト </summary>
	[SerializeField]
	private UITexture m_TextureReward;

	public void Initialize()
	{
		RsSingleton<RsAssetManager>.Instance.LoadItemImageAsync(63, (x) => 
		{
			// The texture is cleared so the loaded material is the one used for drawing.
			m_TextureReward.mainTexture = null;
			m_TextureReward.material = x;
		});
	}
}

/*
 * Loads one asset from ABpath asynchronously, as a material or a texture depending on mIsMaterial,
 * and assigns it to every listed UITexture and UI2DSprite.
 */
using UnityEngine;


public class UITextureSyncLoader : MonoBehaviour
{
	[SerializeField]
	[Header("複数のUITextureに同じテクスチャをAssetBundleロードして参照する")]
	private UITexture[]		textureList;

	[SerializeField]
	private UI2DSprite[]	spriteList;

	[SerializeField]
	private string			ABpath;

	[SerializeField]
	private bool			mIsMaterial;

	private void Awake()
	{
		// Unity calls Awake only once, so a component disabled at this point never loads.
		if (!enabled) return;

		if (mIsMaterial)
		{
			RsAssetManager.Instance.LoadMaterialAsync(ABpath, (o) =>
			{
				foreach (var t in textureList)
				{
					// Null entries are skipped, and if the asset is not of the expected type the
					// assignment is null.
					if (t) t.material = o as Material;
				}

				foreach (var s in spriteList)
				{
					if (s) s.material = o as Material;
				}
			});
		}
		else
		{
			RsAssetManager.Instance.LoadImageAsync(ABpath, (o) =>
			{
				foreach (var t in textureList)
				{
					if (t) t.mainTexture = o as Texture2D;
				}

				foreach (var s in spriteList)
				{
					if (s) s.mainTexture = o as Texture2D;
				}
			});
		}		
	}
}

/*
 * Login bonus detail dialog. Init polls each frame until the texture's asset bundle is loaded
 * before bringing in the canvas, and OnShown then fades the canvas in.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ログインボーナス報酬チェック
/// </summary>
public class UIDialogDailyBonusDetail : UIDialog 
{
	[SerializeField] UITexture	texture = null;
	[SerializeField] UICanvasWidgetBase canvas;

	/// <summary>
	/// 画像ロード
	/// </summary>
	protected override IEnumerator Init()
	{
		while (!texture.IsAssetBundleLoaded)
		{
			yield return null;
		}
		this.canvas.CanvasIn();
	}

	/// <summary>
	///  フェードイン
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
	}
}

using UnityEngine;


/// <summary>
/// バナー広告のクラス
/// </summary>
public class UIPartsBanner : MonoBehaviour
{
	// ボタン用のスクリプト
	[SerializeField]
	UIButtonTween buttonBanner;

	// バナー用のテクス
	[SerializeField]
	UITexture textureBanner;

	// データ格納用
	APIResponseSystemBannerListData bannerData;

	/// <summary>
	/// データを設定する関数
	/// </summary>
	/// <param name="BannerData">バナーデータ</param>
	public void SetBannerData(APIResponseSystemBannerListData BannerData) {
		// データを設定する
		this.bannerData = BannerData;

		// バナー画像を取得
		RsSingleton<RsAssetManager>.Instance.LoadRareRaidBannerImageMatAsync(BannerData.bannerId, delegate(Material material) {
			// テクスチャを設定
			textureBanner.material = material;
		});
	}

	/// <summary>
	/// バナーがクリックされた時の処理
	/// </summary>
	void OnClick_Banner() {
		// データがなかったら何もしない
		if(this.bannerData == null) {
			// A click that arrives before SetBannerData has been called is ignored.
			return;
		}

		// IDを取得
		int id = this.bannerData.redirectId;

		// Both redirectId and webViewPath are passed; the transition logic decides which of the
		// two is used.
		TimelineManager.ReqTransitionFromIdOrWebViewPath(id, null, bannerData.webViewPath);
	}
}

/*
 * Shows one system banner, chosen by index from the master data banner list. viewUpdate stores the
 * index and flags. CoApplyParam then runs Refresh to fill the friend-count labels and starts
 * SetTexture, which makes everything transparent, loads the banner material, and then either fades
 * it up or hides it. The fades drive SetAlpha on the texture and labels through iTween and finish
 * in Show or Hide. Those forward to a UIPartsBannerBase on the same object, or else to a
 * UIPartsBannerSocialBase. IsFade is set when a fade starts and cleared by Show, Hide or
 * viewUpdate.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// バナーポップ画面のビュークラス
/// </summary>
public class UIViewBannerSummary : UIView
{
	/// <summary>
	/// バナー用のテクスチャ
	/// </summary>
	[SerializeField]
	private UITexture	texture;
	[SerializeField]
	private UILabel[] labelTable;

	/// <summary>
	/// バナーID
	/// </summary>
	[System.NonSerialized]
	private int index = 0;
	/// <summary>
	/// 遅延コルーチン
	/// </summary>
	private Coroutine corou = null;

	private bool isFirst;
	private bool isRight;

	public bool IsFade { get; set; }

	public bool IsSlideBanner { get; set; }

	// 情報設定処理
	public void viewUpdate(int index, bool isSlide = false, bool isFirst = false)
	{
		this.index = index;
		IsFade = false;
		IsSlideBanner = isSlide;
		this.isChanged = true;
		this.isFirst = isFirst;
	}

	void OnDestory()
	{
		iTween.Stop();

		if(this.corou != null)
		{
			RsUtil.StopCoroutineSafe(this, this.corou);
		}
	}

	protected override IEnumerator CoApplyParam()
	{
		this.Refresh(true);

		// The handle is kept so the coroutine can be stopped with StopCoroutineSafe.
		this.corou = RsUtil.StartCoroutineSafe(this, this.SetTexture());

		yield break;
	}

	IEnumerator SetTexture()
	{
		var master = masterDataManager.Instance;

		APIResponseSystemBannerListData data = master.SystemBannerList.bannerList[index];

		if (texture != null && data != null)
		{

			bool _isSet = false;
			// Starts transparent, so the banner appears only through the fade below or stays
			// hidden.
			SetAlpha(0);
			// The event id is padded to three digits, so 7 becomes "007". The callback sets the
			// material and releases the wait below.
			RsSingleton<RsAssetManager>.Instance.LoadQuestEventBannerImageMatAsync(string.Format("{0:D3}",data.eventId), (mat)=>{texture.material = mat;_isSet = true;});

			while(!_isSet){
				yield return null;
			}
			if(this.gameObject != null){
				// A slide banner raises its alpha only when it is the first one, and later slides
				// are hidden. A non-slide banner always raises its alpha through FadeOut.
				if (IsSlideBanner)
				{
					if(isFirst)
					{
						FadeOut();
					}
					else
					{
						Hide();
					}
				}
				else
				{
					FadeOut();
				}
			}
		}
	}

	public void Refresh(bool alphaOn = false)
	{
		APIResponseSystemBannerList bannerInfo = masterDataManager.Instance.SystemBannerList;

		if (bannerInfo == null)
		{
			return;
		}


		if (index >= bannerInfo.bannerList.Count)
		{
			return;
		}

		APIResponseSystemBannerListData data = bannerInfo.bannerList[index];

		if (data != null && labelTable.Length > 0)
		{
			foreach(var label in labelTable)
			{
				// All labels are hidden first, and only the branch below shows them again.
				label.gameObject.SetActive(false);
			}
			//フレンドポイントバナーの時は専用の動きをする
			if (data.bannerId == 11)
			{
				foreach(var label in labelTable)
				{
					label.gameObject.SetActive(true);
				}

				if(labelTable.Length > 0)
				{
					labelTable[0].text = 			masterDataManager.Instance.friendApproveInfo.totalCnt.ToString();
				}
				if(labelTable.Length > 1)
				{
					// The second label gets the received count with a trailing slash, so 3 shows
					// "3/".
					labelTable[1].text = 	masterDataManager.Instance.friendApproveInfo.receiveCnt.ToString() + "/";
				}
				// For a non-slide banner the labels start transparent, so the texture's fade
				// raises them along with it.
				if(alphaOn &&  IsSlideBanner == false)
				{
					if(labelTable.Length > 0)
					{
						labelTable[0].alpha = 0f;
					}
					if(labelTable.Length > 1)
					{
						labelTable[1].alpha = 0f;
					}
				}
			}
		}
	}

	public void FadeOut()
	{
		IsFade = true;
		SetAlpha(0);
		// Alpha rises from 0 to 1 over 0.3 seconds. iTween calls SetAlpha by name on each update
		// and Show at the end.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.3f, "onupdate", "SetAlpha", "oncomplete", "Show"));
	}

	public void FadeIn()
	{
		IsFade = true;
		SetAlpha(1);
		// Alpha falls from 1 to 0 over 0.3 seconds, and Hide runs at the end.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", 0.3f, "onupdate", "SetAlpha", "oncomplete", "Hide"));
	}

	private void SetAlpha(float value)
	{
		//UITextureをα値0で消す
		if (texture != null)
		{
			// Labels are changed only when a texture is assigned.
			texture.alpha = value;
			foreach(var label in labelTable)
			{
				label.alpha = value;
			}
		}
	}

	private void Show()
	{
		IsFade = false;

		// Only one banner component is told. UIPartsBannerBase takes precedence over
		// UIPartsBannerSocialBase when both are present.
		var added = GetComponent<UIPartsBannerBase>();

		if(added != null)
		{
			added.Show();
		}
		else
		{
			var addedSocial = GetComponent<UIPartsBannerSocialBase>();
			if(addedSocial != null)
			{
				addedSocial.Show();
			}
		}
	}
	private void Hide()
	{
		IsFade = false;

		var added = GetComponent<UIPartsBannerBase>();

		if(added != null)
		{
			added.Hide();
		}
		else
		{
			var addedSocial = GetComponent<UIPartsBannerSocialBase>();
			if(addedSocial != null)
			{
				addedSocial.Hide();
			}
		}
	}
}

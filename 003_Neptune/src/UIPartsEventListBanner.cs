/*
 * Fills one event banner row from a system banner list entry. Assigning ListData at once writes
 * the date range, title, body and banner texture into the bound widgets. Tapping the row flips a
 * composite toggle while the parent auto table is briefly enabled. The event button passes the
 * entry's redirect id and web view path to the timeline transition.
 */
using System;
using UnityEngine;
using System.Collections;

public class UIPartsEventListBanner : MonoBehaviour
{

																		[SerializeField]
	private UITexture textureBanner;
																		[SerializeField]
	private UILabel labelTitle;
																		[SerializeField]
	private UILabel labelDescription;
																		[SerializeField]
	private UILabel labelDate;
																		[SerializeField]
	private UICompositeToggle toggleEventBtn;
    
	public UIAutoTable tableParent;

	private APIResponseSystemBannerListData _listData;

	public APIResponseSystemBannerListData ListData
	{
		get { return _listData; }
        
		set
		{
			// The field must be stored before ApplyPalam runs, because that method reads
			// everything back through the ListData getter.
			_listData = value;
			ApplyPalam();
		}
	}
   
	#region Follow

	private void ApplyPalam()
	{
		// set date
		var parsedStart = DateTime.Parse(ListData.execStartTime);
		var parsedEnd = DateTime.Parse(ListData.execEndTime);
		// Only month and day are kept, so a start of month 3 day 5 and an end of month 3 day 12
		// show as "3/5 〜 3/12"; year and time of day are dropped.
		labelDate.text = string.Format("{0}/{1} 〜 {2}/{3}",
										parsedStart.Month,
										parsedStart.Day,
										parsedEnd.Month,
										parsedEnd.Day);

		// set text
		labelTitle.text = ListData.description;
		labelDescription.text = ListData.listBody;

		// set texture
		RsSingleton<RsAssetManager>.Instance.LoadMainEventBannerAsync(ListData.bannerId, x => { textureBanner.mainTexture = x; });
		LogHelper.Log( "===========banner id: " + ListData.bannerId);
	}

	#endregion


	#region onclick
	private void OnClick_ToggleArea()
	{
		RsUtil.StartCoroutineSafe(this, toggleDetail());
	}
	private IEnumerator toggleDetail()
	{
		// The table is enabled only for the toggle change and the 0.2 second wait that follows,
		// then disabled again.
		tableParent.enabled = true;
		toggleEventBtn.booleanValue = !toggleEventBtn.booleanValue;

		yield return new WaitForSeconds(0.2f);

		tableParent.enabled = false;
	}

	private void OnClick_Event()
	{
		TimelineManager.ReqTransitionFromIdOrWebViewPath(ListData.redirectId, null, ListData.webViewPath);
	}
	#endregion
}

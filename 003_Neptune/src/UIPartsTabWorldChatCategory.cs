/*
 * Fills a scrollable NGUI table with one item per community thread and passes a tapped thread to
 * OnClickBbsCallback. Init starts a coroutine that clears the table, sends a community-list
 * request and, on success, builds items from masterDataManager's UserCommunityBbsList rather than
 * from the response argument. It then adds a spacer, repositions the table and resets the scroll;
 * request errors are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UIPartsTabWorldChatCategory : MonoBehaviour {

	[SerializeField] private UIScrollView Scroll_CategoryList;

	[SerializeField] private UITable tableWorldCatList;

	public System.Action<uCommunityBbs> OnClickBbsCallback;

	public void Init()
	{
		RsUtil.StartCoroutineSafe(this, InitCoroutine());
	}

	public IEnumerator InitCoroutine()
	{

		foreach(Transform _transform in tableWorldCatList.GetChildList())
		{
			Destroy(_transform.gameObject);
		}

		APIRequestCommunityList request = new APIRequestCommunityList ();
		APIAgent.Instance.Access (request, (uCommunityBbsList res) => {
			if(masterDataManager.Instance.UserCommunityBbsList.threadList == null)
				return;

			for (int i = 0; i < masterDataManager.Instance.UserCommunityBbsList.threadList.Count; i++) {

				UIPartsTabWorldCatItem partsTab = RsGUIManager.CreateUI<UIPartsTabWorldCatItem>(
					"UIPartsTabWorldCatItem",
					tableWorldCatList.gameObject,
					true
				);
				// Each item's click is bound to OnClick_SelectBbs with that item's own thread as
				// the argument, so a tap reports the thread the item shows.
				EventDelegate.Add(partsTab.buttonSelectBbs.CallbackOnClick, new EventDelegate(this, "OnClick_SelectBbs", masterDataManager.Instance.UserCommunityBbsList.threadList[i]));

				partsTab.Info = masterDataManager.Instance.UserCommunityBbsList.threadList[i];
			}
			// The spacer is a 30-pixel widget at depth int.MaxValue that adds room to the table
			// before it is repositioned.
			var spacer = NGUITools.AddWidget<UIWidget>(tableWorldCatList.gameObject, int.MaxValue);
			spacer.height = 30;

			tableWorldCatList.Reposition();
			Scroll_CategoryList.ResetPosition();
		}, (APIError e) => {
		});

		// The items are built in the response callback, so the end of this coroutine does not mean
		// they exist yet.
		yield return null;
	}


	void OnClick_SelectBbs(uCommunityBbs info){
		if(OnClickBbsCallback!=null){
			OnClickBbsCallback(info);
		}
	}
}

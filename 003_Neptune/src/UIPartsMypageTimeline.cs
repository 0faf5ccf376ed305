/*
 * Runs the my page news ticker: present and unapproved friend request counts from the my page data
 * become list items. On enable, each item pops up once as a staggered copy of a template under
 * gridPopup. A loop then shows one item every three seconds in a rolling label, which fades in
 * only while the popup grid is empty. A click opens the dialog for the item on show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPartsMypageTimeline : MonoBehaviour {

	[System.Serializable] public class TimelineInfoListItem{
		 
		public string link;
		public string prefabType;
		public string title;
		public string msg;
		
		/// <summary>
		/// 表示メッセージ
		/// </summary>
		/// <value>The message.</value>
		public string message{
			// Text depends only on type and count: Present with count 3 gives the present message
			// with 3 inserted; any other type falls back to the generic new message text.
			get {
				switch(this.timeLineType){
					case TimelineType.Present:
						return string.Format("{0}件のプレゼントを受け取ることができます", count);
					case TimelineType.FriendApplication:
						return string.Format("{0}件のフレンド未承認があります", count);
					default:
						return "新着メッセージがあります";
				}
			}
		}
		
		public TimelineType timeLineType;
		
		public int count;

		
		public TimelineInfoListItem(TimelineType _type, int _count){
			count = _count;
			timeLineType = _type;

		}
		
	}
	public enum TimelineType
	{
		Present = 0,
		FriendApplication = 1,
	}
	
	[SerializeField] int currentIndex = 0;
	
	public bool isChanged = true;
	
	public TimelineInfoListItem CurrentTimelineData;
	
	[SerializeField] List<TimelineInfoListItem> _PopupTimelineList;

	public List<TimelineInfoListItem> PopupTimelineList {
		// Rebuilt from masterDataManager only when isChanged is set and my page data exists;
		// otherwise the cached list is returned. A rebuild clears the list and adds at most two
		// items, presents first, skipping counts of 0 or less.
		get {
			if(this.isChanged && masterDataManager.Instance.Mypage !=  null)
			{
				isChanged = false;

				_PopupTimelineList.Clear();

				uMypageUserNewsCountList p = masterDataManager.Instance.Mypage.userNewsCountList;

				if (0 < p.prize) {
					_PopupTimelineList.Add(new TimelineInfoListItem(TimelineType.Present, p.prize));
				}
				if (0 < p.friendApplication) {
					_PopupTimelineList.Add(new TimelineInfoListItem(TimelineType.FriendApplication, p.friendApplication));
				}
				
				return _PopupTimelineList;
			}
			else {
				return _PopupTimelineList;
			}
		}
		set {
			_PopupTimelineList = value;
		}
	}

	
	
	[SerializeField] UIWidget widgetPopupMessage;
	[SerializeField] UIWidget widgetRollMessage;
	
	[SerializeField] UITable gridPopup;
	
	void OnEnable() {
		if(widgetPopupMessage)
			widgetPopupMessage.gameObject.SetActive(false);
		
		RsUtil.StartCoroutineSafe(this, Co_Loop());
	}
	
	IEnumerator Co_Loop() {
		widgetRollMessage.GetComponent<UITweener>().ResetToBeginning();
		
		pop();
		
		while(true) {
			
			if (0 == gridPopup.transform.childCount && null != PopupTimelineList && 0 < PopupTimelineList.Count) {
				
				fade(widgetRollMessage, true, 0);
				// The guard above keeps Count above 0, so the index wraps safely: index 5 with two
				// items gives 1.
				currentIndex = currentIndex % PopupTimelineList.Count;
				CurrentTimelineData = PopupTimelineList[currentIndex];
				if(widgetRollMessage)
					widgetRollMessage.GetComponentInChildren<UILabel>().text = CurrentTimelineData.message;
			}
			else {
				fade(widgetRollMessage, false, 0);
				
				// Cleared while popups remain or the list is empty, so a click then does nothing.
				CurrentTimelineData = null;
			}
			
			yield return new WaitForSeconds(3f);

			// Advances the index and marks the list stale, so the next pass re-reads the counts.
			currentIndex++;
			isChanged = true;
		}
	}
	
	public void fade(UIWidget _w, bool _in, float _delay = 0) {
		
		var tween = _w.GetComponent<TweenAlpha>();
		
		tween.delay = _delay;
		
		if(_in) {
			tween.PlayForward();
		}
		else {
			tween.PlayReverse();
		}
	}
	
	
	
	public void Update() {
	}
	
	public void SetLinkList(){
		
	}

	void OnClick_LinkButton() {
		
		if(null != CurrentTimelineData) {
			switch(CurrentTimelineData.timeLineType) {
			case TimelineType.Present:
				RsGUIManager.ReqDialog("Others/UIDialogPresentBox");
				break;
			case TimelineType.FriendApplication:
				UIDialogFriend dialog = RsGUIManager.ReqDialog<UIDialogFriend>("Others/UIDialogFriend");
				dialog.ListType = UIDialogFriend.eListType.UNAPPROVED;
				break;
			default:
				RsGUIManager.ReqScreen<UIScreenSocialTop>("UIScreenSocialTop");
				break;
			}
		}
	}
	
	[ContextMenu("pop")]
	void Popup() {
		
		// Invoke finds pop by its name string, so renaming pop breaks this menu entry.
		Invoke("pop", 2f);
	}
	
	public void pop() {
		
		LogHelper.Log("start pop!");
		float wait = 0f;
		
		foreach (TimelineInfoListItem item in PopupTimelineList) {
			var output = GameObject.Instantiate(widgetPopupMessage.gameObject) as GameObject;
			output.SetActive(true);
			
			var label = output.GetComponentInChildren<UILabel>();
			label.text = item.message;
			
			RsUtil.Attach(output, gridPopup);
			
			var tweens = output.GetComponentsInChildren<UITweener>(true);
			foreach(var e in tweens) {
				e.ResetToBeginning();
				// The running wait is added to each copied tween's own delay, so items start 0, 1,
				// 2 seconds after one another.
				e.delay = e.delay + wait ;
				e.PlayForward();
			}
			
			wait += 1f;
		}
		
		gridPopup.repositionNow = true;
	}
	
	/// <summary>
	/// 子供オブジェクトの削除
	/// </summary>
	public void DeleteObject(Object _o){
		Destroy(_o);
	}
	
	IEnumerator pop2(GameObject _o, float _wait) {
		
		yield return null;
	}
}

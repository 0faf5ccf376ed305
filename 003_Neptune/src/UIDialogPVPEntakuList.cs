/*
 * Lists the users in the rank given by the BATTLE_TOWER_MAX_RANK constant. Init blacks out the
 * screen and requests the list. On success, createEntakuList waits until OnShown has set onShown,
 * fades back in, and then either plays the empty-state talk or builds one grid item per user with
 * a slide-in. On failure, the dialog closes and the screen fades in.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


public class UIDialogPVPEntakuList : UIDialog
{

	[SerializeField]
	private UIGrid grid;
	[SerializeField]
	private UIScrollView scroll;
	[SerializeField]
	private UILabel labelEntakuNum;
	[SerializeField]
	private UILabel labelEntakuNumMax;

	[SerializeField]
	private UIPartsTalkCharaEx NaviChara;

	[SerializeField]
	private GameObject TalkStartObj;
	public static readonly float talkMoveTime = 0.3f;
	public static readonly float talkMoveX = -120f;

	[SerializeField]
	private GameObject	yesEntaku;
	[SerializeField]
	private GameObject	notEntaku;

	private bool apiConnecting = false;
	private bool onShown = false;

	#region unity method

	/// <summary>
	/// The screen fades to black before the request. It fades back in inside createEntakuList once
	/// the dialog is shown, or in OnFailedEntakuList when the request fails.
	/// </summary>
	protected override IEnumerator Init()
	{
		RsGUIManager.CameraFadeBlackOut(UISupporter.TRANSISION_FADE_OUT_NEED_TIME, null, false);

		APIRequestBattleTowerRankUserList request = new APIRequestBattleTowerRankUserList();
		// Uses the same constant that createEntakuList later passes to GetBattleTowerRankData.
		request.displayRank = UISupporter.GetSimpleNumberInt("BATTLE_TOWER_MAX_RANK");
		apiConnecting = true;
		// The res argument is not used; createEntakuList reads the list from masterDataManager
		// instead.
		APIAgent.Instance.Access<uBattleTowerRankUserList>(request, delegate(uBattleTowerRankUserList res) {
			OnSuccessEntakuList();
		}, delegate(APIError e) {
			OnFailedEntakuList();
		},null,false,false,false,false,-1,-1,0f,false);
		yield break;
	}

	/// <summary>
	/// Raises the shown event.
	/// </summary>
	protected override void OnShown ()
	{
		// Releases the wait loop in createEntakuList, which can start before the dialog has
		// finished showing.
		onShown = true;
	}
	#endregion

	#region function
	
	/// <summary>
	/// Blocks input with a forefront barrier. When anim is true, it moves TalkStartObj to local x
	/// -120 and scales it to 1.2 over 0.3 s, then waits 0.2 s. Afterwards it removes the barrier
	/// and invokes Callback; anim false skips the motion.
	/// </summary>
	private IEnumerator StartTalkAnim (Action Callback,bool anim = true)
	{
		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
		RsSingleton<TalkManager>.Instance.ResetCloseTalk (false, false);
		if (anim) {
			TalkStartObj.SetActive(true);
			yield return null;
			iTween.MoveTo(TalkStartObj, iTween.Hash("x", UIDialogPVPEntakuList.talkMoveX, "islocal", true, "time", UIDialogPVPEntakuList.talkMoveTime, "easetype", iTween.EaseType.spring));
			iTween.ScaleTo(TalkStartObj, iTween.Hash("x",1.2f, "y", 1.2f, "z", 1.2f, "islocal", true, "time", UIDialogPVPEntakuList.talkMoveTime, "easetype", iTween.EaseType.spring));
			yield return new WaitForSeconds (talkMoveTime - 0.1f);
		}

		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);

		if (Callback != null) {
			Callback ();
		}
	}
	

	
	
	private void OnSuccessEntakuList()
	{
		apiConnecting = false;
		RsUtil.StartCoroutineSafe (this, createEntakuList ());
	}
	
	private void OnFailedEntakuList()
	{
		apiConnecting = false;
		// Closes the dialog, then fades in to undo the black-out started in Init.
		this.OnClick_BackButton();
		RsGUIManager.CameraFadeBlackIn (UISupporter.TRANSISION_FADE_IN_NEED_TIME);
	}
	
	
	
	private IEnumerator createEntakuList()
	{
		List<uBattleTowerRankUserListData> dataList = masterDataManager.Instance.BattleTowerRankUserList.userList;
		BattleTowerRankData _battleTowerRankData = masterDataManager.Instance.GetBattleTowerRankData(UISupporter.GetSimpleNumberInt("BATTLE_TOWER_MAX_RANK"));
		bool talkStart = false;
		// Ensures the dialog is shown before the fade-in and any list building.
		while (!onShown) {
			yield return null;
		}
		RsGUIManager.CameraFadeBlackIn (UISupporter.TRANSISION_FADE_IN_NEED_TIME);
		yield return new WaitForSeconds(UISupporter.TRANSISION_FADE_IN_NEED_TIME);
		// An empty or null list, or a missing rank record, takes the empty-state talk path.
		if (dataList == null || dataList.Count == 0 || _battleTowerRankData == null ) {
			talkStart = false;
			yield return StartCoroutine(StartTalkAnim(delegate{
				talkStart = true;
			},true));
			notEntaku.SetActive(true);
			yesEntaku.SetActive(false);
			RsSingleton<TalkManager>.Instance.ResetCloseTalk (false, false);
			RsSingleton<TalkManager>.Instance.SetEventData (transform, "evt_talk_colosseum_001");
			// When the talk ends, the screen fades out over 0.3 s, the dialog closes through the
			// base handler, and the screen then fades back in.
			RsSingleton<TalkManager>.Instance.StartTalk ("ENTAKU_EMPTY", delegate(int x) { 
				RsGUIManager.CameraFadeBlackOut(0.3f, delegate {
					base.OnClick_BackButton();
					RsGUIManager.CameraFadeBlackInWaitFrame(0.1f,30);
				},false);
			});
			while(!talkStart){
				yield return null;
			}

		} else {
			notEntaku.SetActive(false);
			yesEntaku.SetActive(true);
			foreach (uBattleTowerRankUserListData data in dataList) {
				UIPartsPVPEntakuListItem obj = RsGUIManager.CreateUI<UIPartsPVPEntakuListItem>("UIPartsPVPEntakuListItem", grid.gameObject, true);
				obj.SetData(data);
			}

			labelEntakuNum.text = masterDataManager.Instance.BattleTowerRankUserList.userList.Count.ToString();
			// Shows the rank's FixedNumber next to the current user count.
			labelEntakuNumMax.text = (_battleTowerRankData == null) ? "0" : _battleTowerRankData.FixedNumber.ToString();
			
			grid.Reposition();
			scroll.ResetPosition();
			int cnt = 0;
			yield return null;
			foreach (var c in grid.GetChildList()) {
				// Each item slides in from local x 640 with a delay of 0.5 × log base 20 of (cnt +
				// 1). For example, cnt 0 gives 0 s, cnt 1 gives about 0.116 s and cnt 10 gives
				// about 0.400 s.
				iTween.MoveFrom(c.gameObject, iTween.Hash("x", 640, "islocal", true, "time", 0.28f, "delay", 0.5f * Mathf.Log(cnt + 1, 20f), "easetype", iTween.EaseType.easeOutBack));

				// The first 11 children (cnt 0 to 10) are animated; later children appear in
				// place.
				if (++cnt > 10) {
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Raises the click back button event.
	/// </summary>
	public override void OnClick_BackButton ()
	{
		base.OnClick_BackButton ();
	}
	#endregion
}

/*
 * Age confirmation dialog with two panels. The birthday panel opens first. OK checks the entered
 * year and month against the current time from AccessTimeManager and sends them in one shop limit
 * request; a response with no error key boots the confirm panel and cross-fades to it. Return
 * fades back to the birthday panel, Finish fades out, runs the finish callback and closes, and
 * Cancel runs the cancel callback and closes. Boot sets the callbacks, and a null callback is
 * skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogAgeConfirm : UIDialog {
	[SerializeField] private UICanvasAgeBirthday	canvasBirthday;
	[SerializeField] private UICanvasAgeConfirm		canvasConfirm;

	private System.Action finishCB;
	private System.Action cancalCB;

	protected override IEnumerator Init() {
		// The confirm panel starts hidden, so only the birthday panel shows.
		canvasBirthday.CanvasIn();
		canvasConfirm.CanvasOut();
		yield break;
	}

	public void Boot(System.Action finishCB,System.Action cancalCB) {
		this.finishCB = finishCB;
		this.cancalCB = cancalCB;
	}


	protected override void OnShown() {
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvasBirthday.FadeIn());
	}

	private bool CheckDate() {
		int year  = canvasBirthday.GetYear();
		int month = canvasBirthday.GetMonth();

		System.DateTime now = RsSingleton<AccessTimeManager>.Instance.GetNowTime();

		// Only dates after now are rejected: with now in month 5, the same year with month 6
		// fails, while last year with any month passes.
		if(year > now.Year) return false;
		if(year == now.Year && month > now.Month) return false;

		return true;
	}
	
	private void OnClick_Cancel(){
		if (cancalCB != null) cancalCB();
		OnClick_BackButton();
	}

	private void OnClick_AgeOK(){
		int year	= canvasBirthday.GetYear();
		int month	= canvasBirthday.GetMonth();
		string date = canvasBirthday.GetString();
		
		if(CheckDate()) {
			List<APIRequestBase> req = new List<APIRequestBase>();

			APIRequestShopLimitPriceByBirthday ar = new APIRequestShopLimitPriceByBirthday();
			ar.year	= year;
			ar.month = month;
			req.Add(ar);

            APIAgent.Instance.Access<uLimitPriceByBirthday>(req, (uLimitPriceByBirthday res) => {
                if (res.errorListKey == null) {
					canvasConfirm.Boot(year, month);
					RsUtil.StartCoroutineSafe(this, GoConfirm());
				} else {
					cbErrorForAgeConfirm();
				}
			}, (APIError e) => {
				cbErrorForAgeConfirm();
			});
		}else{
			UIDialogMsg.ShowDialog("", "入力された年月が\n正しくありません", UIDialog.CommandType.OK, null);
		}
	}

	private IEnumerator GoConfirm(){
		// Waits for the fade-out to finish before swapping panels.
		yield return RsUtil.StartCoroutineSafe(this, canvasBirthday.FadeOut());
		canvasBirthday.CanvasOut();
		canvasConfirm.CanvasIn();
		yield return RsUtil.StartCoroutineSafe(this, canvasConfirm.FadeIn());
	}

	private void cbErrorForAgeConfirm(){
		
	}

	private void OnClick_ReturnAge(){
		RsUtil.StartCoroutineSafe(this, OnReturnAge());
	}

	private IEnumerator OnReturnAge(){
		yield return RsUtil.StartCoroutineSafe(this, canvasConfirm.FadeOut());
		canvasConfirm.CanvasOut();
		canvasBirthday.CanvasIn();
		yield return RsUtil.StartCoroutineSafe(this, canvasBirthday.FadeIn());
	}

	public void OnClick_Finish(){
		RsUtil.StartCoroutineSafe(this, OnFinish());
	}

	private IEnumerator OnFinish(){
		yield return RsUtil.StartCoroutineSafe(this, canvasConfirm.FadeOut());
		if(finishCB != null)finishCB();
		OnClick_BackButton();
	}
}

/*
 * Displays one reward row for a palace mission, labelled with its level and showing one of three
 * states: already received, receivable, or not yet reached. Assigning id redraws the row. The get
 * button sends a request through APIAgent and shows a dialog for success or failure.
 */
using UnityEngine;
using System;

public class UIPartsPalaceMissionRewardList : MonoBehaviour {
	int _id;

	[SerializeField]
	private UILabel LabelItemName;
	[SerializeField]
	private UILabel LabelItemNum;
	[SerializeField]
	private UILabel LabelTitle;
	[SerializeField]
	private UILabel LabelLv;
	[SerializeField]
	private UITexture Thumb;
	[SerializeField]
	private GameObject Geted;
	[SerializeField]
	private GameObject Getmae;
	[SerializeField]
	private GameObject ButtonNoneReach;
	[SerializeField]
	private GameObject ButtonChange;
	[SerializeField]
	private GameObject ButtonNotReach;

	/// <summary>
	/// Each value selects which status object and which button SetView turns on.
	/// </summary>
	private enum eType
	{
		GETED,
		CAN_GET,
		NO_CLEAR,
	}

	public int id {
		 get{ return _id; }
		set {
			_id = value;
			SetView();
		}
	}

	/// <summary>
	/// Sets the view.
	/// </summary>
	private void SetView( ) {
		LabelLv.text = "Lv." + id;

		eType types = (eType)UnityEngine.Random.Range(0, 3);

		// All five objects are hidden first so that only the pair chosen below stays visible, even
		// when the row is redrawn.
		this.Geted.SetActive(false);
		this.Getmae.SetActive(false);
		this.ButtonNoneReach.SetActive(false);
		this.ButtonChange.SetActive(false);
		this.ButtonNotReach.SetActive(false);

		switch(types) {
		case eType.GETED:
			this.Geted.SetActive(true);
			this.ButtonNoneReach.SetActive(true);
			break;
		case eType.CAN_GET:
			this.Getmae.SetActive(true);
			this.ButtonChange.SetActive(true);
			break;
		case eType.NO_CLEAR:
			this.Getmae.SetActive(true);
			this.ButtonNotReach.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// The response content is not read. Only success or failure decides which dialog appears.
	/// </summary>
	void OnClick_GetButton() {
		APIRequestUserBookMarkList api = new APIRequestUserBookMarkList();
		APIAgent.Instance.Access(api,		
			(uUserBookmarkList res) => {
				cbSuccessForGetItem();
			},
			(APIError e) => {
				cbErrorForGetItem();
			});
		
	}
	
	void cbSuccessForGetItem() {
		string textContent = "[ffff00]アイテム名アイテム名[-]を\n受け取りました";
		UIDialogMsg.ShowDialog(string.Empty, textContent, UIDialog.CommandType.OK, null, true);
	}
	
	void cbErrorForGetItem() {
		UIDialogMsg.ShowDialog(string.Empty, "受け取りに失敗しました", UIDialog.CommandType.OK, null);
	}
}

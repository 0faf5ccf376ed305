/*
 * Shows one avatar slot in the museum, laid out either as a rank header or as an avatar entry.
 * Setting Rank switches to the header layout and setting IsHave switches to the entry layout, so
 * whichever is set last decides what the slot shows. AvatarId passes straight through to the job
 * summary view.
 */
using UnityEngine;
using System;

public class UIPartsPalaceMuseumAvatar : MonoBehaviour {

	public int Index = 0;

	[SerializeField]
	private UIViewMyJobSummary summary;

	[SerializeField]
	private GameObject OffObj;
	[SerializeField]
	private UITexture Thumb;
	[SerializeField]
	private UILabel LabelJobName;
	[SerializeField]
	private UILabel LabelAvatarName;
	[SerializeField]
	private Shader shaderGrayscale;
	[SerializeField]
	private GameObject ObjHead;
	[SerializeField]
	private GameObject ObjParts;
	[SerializeField]
	private UILabel LabelRank;

	public int AvatarId { set { summary.AvatarId = value; } }

	private JobData.JOB_RANK _rank;
	public JobData.JOB_RANK Rank { set { _rank = value; SetHeader(); } }

	private bool _isHave = false;
	public bool IsHave { set { _isHave = value; SetView(); } }


	private void SetHeader() {
		ObjHead.SetActive(true);
		ObjParts.SetActive(false);
		LabelRank.text = _rank.ToString();
	}

	/// <summary>
	/// Sets the view.
	/// </summary>
	private void SetView() {
		ObjHead.SetActive(false);
		ObjParts.SetActive(true);
		if (_isHave) {
			OffObj.SetActive(false);
		}
		else {
			OffObj.SetActive(true);
			// Replaces each name with as many question marks as it had characters, so a
			// 5-character name becomes ?????. The label must already hold the real name.
			int length = LabelJobName.text.Length;
			LabelJobName.text = string.Empty;
			for (int i = 0; i < length; i++) {
				LabelJobName.text += "?";
			}
			length = LabelAvatarName.text.Length;
			LabelAvatarName.text = string.Empty;
			for (int i = 0; i < length; i++) {
				LabelAvatarName.text += "?";
			}
			// Unowned avatars are grayed out, and their entry collider is disabled so they cannot
			// be tapped.
			Thumb.shader = shaderGrayscale;
			ObjParts.GetComponent<BoxCollider>().enabled = false;
		}
	}

	void OnDestroy() {
		if (Thumb != null) Thumb.mainTexture = null;
	}

	void OnClick_Parts() {
		// The job detail dialog reads the avatar from the shared edit data, so it is set before
		// the dialog is requested.
		masterDataManager.statusWork.jobEditData.avatarId = summary.AvatarId;
		RsGUIManager.ReqDialog("Job/UIDialogJobDetail", true, null, null);
	}
}

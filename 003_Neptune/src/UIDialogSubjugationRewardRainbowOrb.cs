/*
 * Shows a single reward item. Init starts loading the image material for ItemId, copies the public
 * text fields into the labels, and hides the label window when both reward texts are empty.
 * Callers set these public fields after requesting the dialog.
 */
using System.Collections;
using UnityEngine;

public class UIDialogSubjugationRewardRainbowOrb : UIDialog
{
	protected override IEnumerator Init()
	{
		// The material is assigned whenever the load callback fires, which may be after Init has
		// already finished.
		RsSingleton<RsAssetManager>.Instance.LoadItemImageAsync(this.ItemId, delegate(Material x)
		{
			this.m_TextureReward.material = x;
		});
		this.m_LabelTitle.text = this.TitleText;
		this.m_LabelReward1.text = this.RewardText1;
		this.m_LabelReward2.text = this.RewardText2;
		// The ranking reward dialogs leave both reward texts at their default string.Empty, so
		// their label window is hidden.
		if (this.RewardText1 == string.Empty && this.RewardText2 == string.Empty)
		{
			this.m_ObjLabelWindow.SetActive(false);
		}
		this.m_LabelDiscriptionTitle.text = this.DiscriptionTitleText;
		this.m_LabelDiscriptionBody.text = this.DiscriptionBodyText;
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
	}

	[SerializeField]
	private UITexture m_TextureReward;

	[SerializeField]
	private GameObject m_ObjLabelWindow;

	[SerializeField]
	private UILabel m_LabelTitle;

	[SerializeField]
	private UILabel m_LabelReward1;

	[SerializeField]
	private UILabel m_LabelReward2;

	[SerializeField]
	private UILabel m_LabelDiscriptionTitle;

	[SerializeField]
	private UILabel m_LabelDiscriptionBody;

	public int ItemId;

	public string TitleText = string.Empty;

	public string RewardText1 = string.Empty;

	public string RewardText2 = string.Empty;

	public string DiscriptionTitleText = string.Empty;

	public string DiscriptionBodyText = string.Empty;
}

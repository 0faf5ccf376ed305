/*
 * Confirms a skill enhancement for smithWork.skillUpData. Init shows the card summary, the chosen
 * item count with a counter suffix, and fixed result text. Confirming sends a skill fusion request
 * with only the base card id set. On success it requests the effect screen and then removes all
 * dialogs.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// UIDialogSmithSkillEnhanceConfirm
/// </summary>
public class UIDialogSmithSkillEnhanceConfirm : UIDialog
{
	[SerializeField]
	private UIViewCardSummary viewCardSummary;
	[SerializeField]
	private UIViewItemSummary viewItemSummary;

	[SerializeField]
	private UILabel Label_UseItemNum;

	[SerializeField]
	private UILabel Label_ResultSkillName;
	[SerializeField]
	private UILabel Label_ResultSkillDescription;

	protected override IEnumerator Init()
	{
		viewCardSummary.UserCardId = masterDataManager.smithWork.skillUpData.userCardId;
		Label_UseItemNum.text = masterDataManager.smithWork.skillUpData.itemNum.ToString() + "個";
		// setStatus does not read its argument; both result labels get the same fixed text
		// whatever value is passed.
		setStatus(5);
		//描画だけ設定
		yield break;
	}

	/// <summary>
	/// Writes fixed strings to the result skill name and description labels.
	/// </summary>
	private void setStatus(int _resultLimitStatus)
	{
		Label_ResultSkillName.text = "結果のスキル名 Lv1";
		Label_ResultSkillDescription.text = "結果のスキルの説明説明";
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	/// <summary>
	/// "OnClick_DoLimitButton" - callback
	/// </summary>
	private void OnClick_DoLimitButton(UIButtonTween _v)
	{
		CommandEnhanceSkill();
	}

	private void CommandEnhanceSkill()
	{
		//通信
		SkillUpData data = masterDataManager.smithWork.skillUpData;
		uUserCard userCard = masterDataManager.Instance.GetUserCard(data.userCardId);

		APIRequestCardSkillFusion req = new APIRequestCardSkillFusion();
		req.baseCard = data.userCardId;

		APIAgent.Instance.Access(
			req,
			(APIResponseCardSkillFusion res) => {
				this.OnSuccess_CommandEnhanceSkill();
			},
			(APIError e) => {
				this.OnFailed_CommandEnhanceSkill();
			});
	}

	private void OnSuccess_CommandEnhanceSkill()
	{
		// The effect screen is requested before all dialogs, this one included, are removed.
		RsGUIManager.ReqScreen("UIScreenSmithSkillEnhanceEffect", true, false, false, null);
		RsGUIManager.RemoveDialogAll();
	}

	private void OnFailed_CommandEnhanceSkill()
	{
	}
}

/*
 * Shared base for PvP battle history rows. Subclasses build a topic text and call _Boot, which
 * stores the battle, decides win or loss from the viewer's side, and fills only the widgets that
 * are assigned. OnClick_Item later passes the stored battle and isAttackHistory to the detail
 * dialog, so isAttackHistory must be set before _Boot and kept unchanged afterwards.
 */
using System;
using UnityEngine;

public class UIPartsPVPHistoryItemBase : MonoBehaviour
{
	[SerializeField]
	private UIViewPvpUserSummary userSummary;

	[SerializeField]
	private UILabel labelBattleTime;

	[SerializeField]
	private UICompositeToggle toggleTopic;

	[SerializeField]
	private UILabel labelTopic;

	[SerializeField]
	private UITexture textureAvatar;

	[SerializeField]
	private UICompositeToggle toggleWin;

	private uBattleTowerBattle _historyData;

	[HideInInspector]
	public bool isAttackHistory = true;

	protected void _Boot(uBattleTowerBattle data, string textTopic)
	{
		_historyData = data;
		bool isWin = false;
		// Attack history counts only Win as a win, while defence history counts any result other
		// than Lose as a win.
		isWin = ((!isAttackHistory) ? (data.result.total != uBattleTowerBattleResult.eResult.Lose) : (data.result.total == uBattleTowerBattleResult.eResult.Win));
		if ((bool)toggleWin)
		{
			toggleWin.booleanValue = isWin;
		}
		string shaderName = "Unlit/Transparent Colored";
		if (isWin)
		{
			shaderName = "Rising/Grayscale(For NGUI)";
		}
		if ((bool)textureAvatar)
		{
			textureAvatar.shader = Shader.Find(shaderName);
		}
		if ((bool)userSummary)
		{
			userSummary.ApplyParam(data.vsUserStatus);
		}
		if ((bool)labelBattleTime)
		{
			// If parsing fails, result stays default(DateTime), and that value is what the label
			// shows.
			DateTime.TryParse(data.createTime, out var result);
			labelBattleTime.text = UISupporter.GetDateStringFull2Line(result);
		}
		if (string.IsNullOrEmpty(textTopic))
		{
			if ((bool)toggleTopic)
			{
				toggleTopic.booleanValue = false;
			}
		}
		else if ((bool)toggleTopic)
		{
			toggleTopic.booleanValue = true;
		}
		if ((bool)labelTopic)
		{
			labelTopic.text = textTopic;
			UICompositeToggle topicToggle = labelTopic.GetComponent<UICompositeToggle>();
			if ((bool)topicToggle)
			{
				UISupporter.SetToggleLabel(topicToggle, textTopic);
			}
		}
	}

	protected void OnClick_Item()
	{
		UIDialogPVPResultDetail uIDialogPVPResultDetail = RsGUIManager.ReqDialog<UIDialogPVPResultDetail>("Colosseum/Pvp/UIDialogPVPResultDetail");
		uIDialogPVPResultDetail.SetDataHistory(_historyData, isAttackHistory);
	}
}

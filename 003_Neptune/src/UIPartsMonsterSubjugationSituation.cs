/*
 * One row of the subjugation status list. RaidBossId only stores the id. SetParam asks the summary
 * view to apply its own parameters, and a click opens the battle situation dialog with
 * IsAlreadyEnd set to true.
 */
using UnityEngine;

//討伐状況一覧内容
public class UIPartsMonsterSubjugationSituation : MonoBehaviour {

	[SerializeField] private UIViewRaidListSummary Script_RaidSummary;

	private int m_ListNum;

	private int m_RaidBossId;//この討伐UIに含まれているレイドボスのID

	//プロパティ
	public int RaidBossId
	{
		get{ return m_RaidBossId; }
		set{ m_RaidBossId = value; }
	}

	public void SetParam()
	{
		Script_RaidSummary.ApplyParam();
	}

	void OnClick_BattleSituation()
	{
		UIDialogMonsterSubjugationBattleSituation dialog = RsGUIManager.ReqDialog<UIDialogMonsterSubjugationBattleSituation>("MonsterSubjugation/UIDialogMonsterSubjugationBattleSituation", true);
		dialog.IsAlreadyEnd = true;
	}
}

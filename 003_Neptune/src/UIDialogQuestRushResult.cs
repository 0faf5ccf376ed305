/*
 * Fills the rush mode result dialog from the rush start data each time the dialog is enabled, and
 * closes it once through the back button. The values come from masterDataManager's
 * QuestRushModeStart and its specialZoneAction. The labels wrap numbers in colour markup of the
 * form [rrggbb]text[-], highlighting them against plain text.
 */
using UnityEngine;

public class UIDialogQuestRushResult : UIDialog
{
	[SerializeField]
	private UILabel labelTotalCrush;

	[SerializeField]
	private UILabel labelTotalGolemCrush;

	[SerializeField]
	private UILabel labelRecoverBP;

	[SerializeField]
	private UILabel labelDetailTotalCrush;

	[SerializeField]
	private UILabel labelDetailMana1;

	[SerializeField]
	private UILabel labelDetailMana2;

	[SerializeField]
	private UILabel labelDetailMana3;

	[SerializeField]
	private UILabel labelDetailTotalGolemCrush;

	[SerializeField]
	private UILabel labelDetailRecoverRush;

	private bool m_isBackBtn;

	public System.Action _callback;

    override protected void OnEnable()
    {
        base.OnEnable();
		int comboCount = masterDataManager.Instance.QuestRushModeStart.specialZoneAction.comboCount;
		int golemCount = masterDataManager.Instance.QuestRushModeStart.specialZoneAction.golemCount;
		int recoveryBp = masterDataManager.Instance.QuestRushModeStart.specialZoneAction.recoveryBp;
		// マナ・ヴォルテックス
		int addZoneMoney = masterDataManager.Instance.QuestRushModeStart.specialZoneAction.money;
		// マナ
		int addMoney = masterDataManager.Instance.QuestRushModeStart.money;
		// ゲージ増加
		int gaugeRushRatio = masterDataManager.Instance.QuestRushModeStart.specialZoneAction.addStockGauge/100;

		labelTotalCrush.text = "[ffd800]" + comboCount + "体[-]撃破";
		labelTotalGolemCrush.text = "[ffd800]" + golemCount + "体[-]ゴーレム撃破";
		labelRecoverBP.text = "[ffd800]BP" + recoveryBp + "[-]回復";
		labelDetailTotalCrush.text = "[ffd800]" + comboCount + "体[-]撃破";
		labelDetailMana1.text = "[ffd800]" + string.Format("{0:#,0}",addZoneMoney) + "[-]";
		labelDetailMana2.text = "[ffffff]" + string.Format("{0:#,0}",addMoney) + "[-]";
		// The total line is zone money plus regular money: 1,200 and 300 show as 1,500.
		labelDetailMana3.text = "[ffd800]" + string.Format("{0:#,0}",addMoney + addZoneMoney) + "[-]";
		labelDetailTotalGolemCrush.text = "[ffd800]" + golemCount + "体[-]ゴーレム撃破";
		labelDetailRecoverRush.text = "Rushゲージ[ffd800]" + gaugeRushRatio + "%[-]回復";
    }



    /// <summary>
    /// Raises the disable event.
    /// </summary>
    override protected void OnDisable()
    {
        base.OnDisable();
    }

    /// <summary>
    /// Raises the shown event.
    /// </summary>
    override protected void OnShown()
    {
		base.OnShown();
			
		// Reset on each show, so a reopened dialog accepts one back press again.
		m_isBackBtn	= false;		
    }

	/// <summary>
	/// Raises the hidden event.
	/// </summary>
	override protected void OnHidden()
    {
		base.OnHidden();
    }

    /// <summary>
    /// Raises the click back button event.
    /// </summary>
    override public void OnClick_BackButton()
    {
		if(m_isBackBtn)
			return;

		m_isBackBtn = true;
        // The base close runs before the callback, and the flag makes both happen once per
        // showing.
        base.OnClick_BackButton();

		if(_callback != null){
			_callback();
		}
    }
}

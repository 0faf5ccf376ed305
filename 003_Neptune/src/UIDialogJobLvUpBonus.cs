/*
 * Lists the level-up bonuses of the job held in statusWork.jobEditData. It creates one row per
 * ability in the order the master data returns, one master row, and an extra row when the max
 * level is above the master level. A row uses the normal prefab when the user's level has reached
 * that bonus's level, and the "Off" prefab otherwise. Once the rows exist, the grid is
 * repositioned and the rows are registered with canvas2. On showing, canvas fades in first and
 * canvas2 after it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogJobLvUpBonus : UIDialog
{
	[SerializeField]
	private UIGrid grideAbilityList;

	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UICanvasWidgetBase canvas2;

	private List<UIWidget> m_targetList = new List<UIWidget>();

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();
		int job_id = masterDataManager.statusWork.jobEditData.jobId;
		JobData job_data = masterDataManager.Instance.GetJobData(job_id);
		uJobListData u_job_data = masterDataManager.Instance.GetUserJobData(job_id);
		List<AbilityData> ability_data_list = masterDataManager.Instance.GetAbilitySortUseLvList(job_id);
		// A job the user has no record for is treated as level 1.
		int _level = (u_job_data == null) ? 1 : u_job_data.level;
		for (int i = 0; i < ability_data_list.Count; i++)
		{
			UIPartsJobLvUpBonusList abilityItem = null;
			// For example, at level 20 an ability that needs level 25 gets the Off prefab.
			abilityItem = ((_level >= ability_data_list[i].MaterialJobLevel) ? RsGUIManager.CreateUI<UIPartsJobLvUpBonusList>("Status/UIPartsJobLvUpBonusList", grideAbilityList.gameObject, true) : RsGUIManager.CreateUI<UIPartsJobLvUpBonusList>("Status/UIPartsJobLvUpBonusListOff", grideAbilityList.gameObject, true));
			abilityItem.InitializeAbility(job_id, ability_data_list[i].AbilityId, i);
			m_targetList.Add(abilityItem.GetComponent<UIWidget>());
		}
		UIPartsJobLvUpBonusList masterItem = null;
		masterItem = ((_level >= job_data.MasterLevel) ? RsGUIManager.CreateUI<UIPartsJobLvUpBonusList>("Status/UIPartsJobLvUpBonusList", grideAbilityList.gameObject, true) : RsGUIManager.CreateUI<UIPartsJobLvUpBonusList>("Status/UIPartsJobLvUpBonusListOff", grideAbilityList.gameObject, true));
		masterItem.InitializeMaster(job_id);
		m_targetList.Add(masterItem.GetComponent<UIWidget>());
		// The extra row exists only when MaxLevel is above MasterLevel; with master 50 and max 50
		// it is skipped.
		if (job_data.MaxLevel > job_data.MasterLevel)
		{
			UIPartsJobLvUpBonusList extraItem = null;
			extraItem = ((_level >= job_data.MaxLevel) ? RsGUIManager.CreateUI<UIPartsJobLvUpBonusList>("Status/UIPartsJobLvUpBonusList", grideAbilityList.gameObject, true) : RsGUIManager.CreateUI<UIPartsJobLvUpBonusList>("Status/UIPartsJobLvUpBonusListOff", grideAbilityList.gameObject, true));
			extraItem.InitializeExtra(job_id);
			m_targetList.Add(extraItem.GetComponent<UIWidget>());
		}
		// The code waits one frame after creating the rows before repositioning, and one more
		// frame before handing the widgets to canvas2.
		yield return null;
		grideAbilityList.Reposition();
		yield return null;
		canvas2.AddTargetList(0, m_targetList);
		canvas2.CanvasIn();
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, co_ShownCanvasAnim());
	}

	private IEnumerator co_ShownCanvasAnim()
	{
		// canvas2 starts fading only after canvas has finished, and its own fade is not awaited.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
		RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
	}
}

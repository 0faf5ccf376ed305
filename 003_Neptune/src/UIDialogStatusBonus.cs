/*
 * Totals the job mastery bonuses across all of the user's jobs and shows the level-up stat values
 * for the current job. Each job that has master data adds its four MasterBonus1x values to the
 * master totals once its level reaches MasterLevel, and its four MasterBonus2x values to the extra
 * totals once it reaches MaxLevel. The level-up values come from ValueMisc, built from the current
 * job, its avatar, the active attack and defense decks and the regular ability deck. Any total or
 * value of zero or less is shown as "ー".
 */
using System.Collections;
using UnityEngine;


public class UIDialogStatusBonus : UIDialog
{
	[SerializeField]
	private UILabel labelTotalMasterBonusPAtk;
	[SerializeField]
	private UILabel labelTotalMasterBonusMAtk;	
	[SerializeField]
	private UILabel labelTotalMasterBonusPDef;
	[SerializeField]
	private UILabel labelTotalMasterBonusMDef;
	
	[SerializeField]
	private UILabel labelTotalExtraBonusPAtk;
	[SerializeField]
	private UILabel labelTotalExtraBonusMAtk;	
	[SerializeField]
	private UILabel labelTotalExtraBonusPDef;
	[SerializeField]
	private UILabel labelTotalExtraBonusMDef;

	[SerializeField]
	public UILabel labelLvUpPhysicalAttack;
	[SerializeField]
	public UILabel labelLvUpMagicAttack;
	[SerializeField]
	public UILabel labelLvUpPhysicalDefense;
	[SerializeField]
	public UILabel labelLvUpMagicDefense;
	
	protected override IEnumerator Init()
	{
		int master_patk;
		int master_matk;
		int master_pdef;
		int master_mdef;
		master_mdef = master_pdef = master_matk = master_patk = 0;

		int extra_patk;
		int extra_matk;
		int extra_pdef;
		int extra_mdef;		
		extra_mdef = extra_pdef = extra_matk = extra_patk = 0;
		
 		foreach(var data in masterDataManager.Instance.UserJobList.userJobList)
		{
			var job_data = masterDataManager.Instance.GetJobData(data.jobId);

			if(job_data == null)
			{
				// Jobs with no master data add nothing to either total.
				continue;
			}
			
			// The two checks are independent. Example: with MasterLevel 40 and MaxLevel 60, a
			// level-50 job adds only to the master totals, while a level-60 job adds to both.
			if(data.level >= job_data.MasterLevel)
			{
				master_patk +=  job_data.MasterBonus11;

				master_matk +=  job_data.MasterBonus12;

				master_pdef +=  job_data.MasterBonus13;

				master_mdef +=  job_data.MasterBonus14;
			}

			if(data.level >= job_data.MaxLevel)
			{
				extra_patk +=  job_data.MasterBonus21;

				extra_matk +=  job_data.MasterBonus22;

				extra_pdef +=  job_data.MasterBonus23;

				extra_mdef +=  job_data.MasterBonus24;
			}
		}

		// "0 >= x" sends zero and negative totals to the dash; only positive totals go through
		// CalcBonusRatingStr.
		labelTotalMasterBonusPAtk.text = 0 >= master_patk ? "ー" : JobAvatarData.CalcBonusRatingStr(master_patk, true, true);
		labelTotalMasterBonusMAtk.text = 0 >= master_matk ? "ー" : JobAvatarData.CalcBonusRatingStr(master_matk, true, true);		
		labelTotalMasterBonusPDef.text = 0 >= master_pdef ? "ー" : JobAvatarData.CalcBonusRatingStr(master_pdef, true, true);
		labelTotalMasterBonusMDef.text = 0 >= master_mdef ? "ー" : JobAvatarData.CalcBonusRatingStr(master_mdef, true, true);

		labelTotalExtraBonusPAtk.text = 0 >= extra_patk ? "ー" : JobAvatarData.CalcBonusRatingStr(extra_patk, true, true);
		labelTotalExtraBonusMAtk.text = 0 >= extra_matk ? "ー" : JobAvatarData.CalcBonusRatingStr(extra_matk, true, true);		
		labelTotalExtraBonusPDef.text = 0 >= extra_pdef ? "ー" : JobAvatarData.CalcBonusRatingStr(extra_pdef, true, true);
		labelTotalExtraBonusMDef.text = 0 >= extra_mdef ? "ー" : JobAvatarData.CalcBonusRatingStr(extra_mdef, true, true);
		

		var job_id = masterDataManager.Instance.UserJob.jobId;
		var job_avatar_id = masterDataManager.Instance.UserJob.jobAvatarId;

		var valueMisc = APIResponseBase.CreateInstance<ValueMisc>();
		var UserJobData = masterDataManager.Instance.GetUserJobData(job_id);
		var avatarData = masterDataManager.Instance.GetJobAvatarData(job_avatar_id);
		var attack_deck_num = masterDataManager.Instance.UserCardDeckInfo.attackDeckNum;
		var defense_deck_num = masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum;
		var ability_deck_category = uAbilityDeck.eDeckCategory.Regular;
		// The decks are chosen by the active attack and defense deck numbers stored in
		// UserCardDeckInfo.
		var UserCardDeckDataAttack = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(attack_deck_num, uUserCardDeck.DECK_KIND.ATTACK);
		var UserCardDeckDataDefense = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(defense_deck_num, uUserCardDeck.DECK_KIND.DEFENSE);
		var current_ability = masterDataManager.Instance.getCurrentUserAbility(ability_deck_category);	
		valueMisc.SetValue(	ValueMisc.ValueType.LevelUp,
		                  		UserJobData,
								avatarData,
								UserCardDeckDataAttack,
								UserCardDeckDataDefense,
								current_ability);
		// One variable is reused for all four stats, each formatted with the same dash rule.
		int value = valueMisc.physicalAttack;
		labelLvUpPhysicalAttack.text = 0 >= value ? "ー" : UIViewBattleStatusSummary.GetValueString(value, true);
		value = valueMisc.magicAttack;
		labelLvUpMagicAttack.text = 0 >= value ? "ー" : UIViewBattleStatusSummary.GetValueString(value, true);
		value = valueMisc.physicalDefense;
		labelLvUpPhysicalDefense.text = 0 >= value ? "ー" : UIViewBattleStatusSummary.GetValueString(value, true);
		value = valueMisc.magicDefense;
		labelLvUpMagicDefense.text = 0 >= value ? "ー" : UIViewBattleStatusSummary.GetValueString(value, true);
		yield break;
	}
}

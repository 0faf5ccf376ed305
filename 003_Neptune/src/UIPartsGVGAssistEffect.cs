/*
 * Lists the ability effects active on one guild battle user, read from the shared GvgStatus for
 * TargetUserId, which must be set before Init. An effect is kept only if master data has both its
 * ability and its effect type, and that type is flagged for display on the user's side. Each kept
 * effect gets a spawned item under the table. An empty result shows the "no effect" object
 * instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPartsGVGAssistEffect : MonoBehaviour
{
	[SerializeField]
	[Header("Status")]
	private UIViewGVGUserSummary View_GvgUser;

	[Header("Ability Effect")]
	[SerializeField]
	private UIScrollView Scroll_AbilityEffect;

	[SerializeField]
	private UITable Table_AbilityEffect;

	[SerializeField]
	private GameObject Obj_NoAbilitytEffect;


	public int TargetUserId
	{
		get;
		set;
	}

	public void Init()
	{
		GVGStatus Status = UIScreenGuildBattle.GvgStatus;
		GVGStatus.User UserStatus = Status.GetUserStatus(TargetUserId);
		GVGStatus.Team TeamStatus = UIScreenGuildBattle.GvgStatus.IsMyTeamMember(TargetUserId) ? Status.MyTeam : Status.VsTeam;

		if( View_GvgUser )
		{
			View_GvgUser.ApplyParam(UserStatus);
		}

		List<APISocketCallbackGvGEffectData> EffectList = new List<APISocketCallbackGvGEffectData>();
		if(UserStatus.effectList != null)
		{
			foreach(APISocketCallbackGvGEffectData Item in UserStatus.effectList)
			{
				AbilityData AbData = masterDataManager.Instance.GetAbilityData(Item.abilityId);
				if (AbData == null)
				{
					continue;
				}
				AbilityEffectData EffectData = masterDataManager.Instance.GetAbilityEffectData(Item.effectType);
				if(EffectData == null)
				{
					continue;
				}
				// Allies keep only effect types flagged ShowInAllyEffects, and enemies only those
				// flagged ShowInEnemyEffects. For example, an effect flagged for allies alone is
				// dropped from an enemy's list.
				if(!UserStatus.IsEnemy && !EffectData.ShowInAllyEffects)
				{
					continue;
				}
				if(UserStatus.IsEnemy && !EffectData.ShowInEnemyEffects)
				{
					continue;
				}

				EffectList.Add(Item);
			}
		}

		if(EffectList == null || EffectList.Count == 0)
		{
			Table_AbilityEffect.gameObject.SetActive(false);
			Obj_NoAbilitytEffect.gameObject.SetActive(true);
		}
		else
		{
			Table_AbilityEffect.gameObject.SetActive(true);
			Obj_NoAbilitytEffect.gameObject.SetActive(false);

			foreach(APISocketCallbackGvGEffectData Item in EffectList)
			{
				var CreatedItem = RsGUIManager.CreateUI<UIPartsGVGAssistEffectItem>(
					"UIPartsGVGAssistEffectItem"
					, Table_AbilityEffect.gameObject
					, true
				);
				CreatedItem.SetData(Item);
			}
			// Repositioning runs once, after every item has been created, so the table lays out
			// the whole list. The scroll view then returns to its start.
			Table_AbilityEffect.Reposition();
			if( Scroll_AbilityEffect ) {Scroll_AbilityEffect.ResetPosition();}
		}
	}
}

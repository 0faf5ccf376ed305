/*
 * Tracks overdrive effect lists for the player's team and the opposing team and drives the
 * matching battle effects. The two setters store a list and move LastCheck so the next check runs
 * at once or after a delay. Update checks about once a second, but only while CurrentTake is
 * GVGTOP. Each check takes the highest active effect value and, when it changes, starts the effect
 * at ten times that value, or ends it when the value is zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsGVGEffect : MonoBehaviour
{
	private int myCurrentEffect;

	private int vsCurrentEffect;

	private List<APISocketCallbackGvGEffectData> myEffectList;

	private List<APISocketCallbackGvGEffectData> vsEffectList;

	private float LastCheck;

	public void SetMyEffect(List<APISocketCallbackGvGEffectData> effectList, bool forceUpdate = false, float _delay = 0f)
	{
		if (forceUpdate)
		{
			// -1 never equals a computed maximum, which is at least 0, so the next check reapplies
			// the effect.
			myCurrentEffect = -1;
		}
		myEffectList = effectList;
		if (_delay > 0f)
		{
			LastCheck = Time.realtimeSinceStartup + _delay;
		}
		else
		{
			// Setting LastCheck a second in the past lets the next Update pass its one-second
			// gate. A positive delay pushes it into the future; a delay of 2 means a wait of about
			// 3 seconds.
			LastCheck = Time.realtimeSinceStartup - 1f;
		}
	}

	public void SetVsEffect(List<APISocketCallbackGvGEffectData> effectList, bool forceUpdate = false, float _delay = 0f)
	{
		if (forceUpdate)
		{
			vsCurrentEffect = -1;
		}
		vsEffectList = effectList;
		if (_delay > 0f)
		{
			LastCheck = Time.realtimeSinceStartup + _delay;
		}
		else
		{
			LastCheck = Time.realtimeSinceStartup - 1f;
		}
	}

	public void CheckMyEffect()
	{
		int maxEffect = 0;
		if (myEffectList != null)
		{
			foreach (APISocketCallbackGvGEffectData myEffect in myEffectList)
			{
				if (myEffect.IsValidOverDrive)
				{
					maxEffect = Mathf.Max(maxEffect, myEffect.effectValue);
				}
			}
		}
		if (maxEffect != myCurrentEffect)
		{
			myCurrentEffect = maxEffect;
			if (maxEffect > 0)
			{
				masterDataManager.TopGVGBattleParamData.StartOverDriveEffect(isMy: true, maxEffect * 10);
			}
			else
			{
				masterDataManager.TopGVGBattleParamData.EndOverDriveEffect(isMy: true);
			}
		}
	}

	public void CheckVsEffect()
	{
		int maxEffect = 0;
		if (vsEffectList != null)
		{
			foreach (APISocketCallbackGvGEffectData vsEffect in vsEffectList)
			{
				// The opposing list is filtered by ability ids 150 to 158 and an end time later
				// than the local clock, while the own list uses IsValidOverDrive.
				if (vsEffect.abilityId >= 150 && vsEffect.abilityId <= 158 && vsEffect.EffectEndTime > DateTime.Now)
				{
					maxEffect = Mathf.Max(maxEffect, vsEffect.effectValue);
				}
			}
		}
		if (maxEffect != vsCurrentEffect)
		{
			vsCurrentEffect = maxEffect;
			if (maxEffect > 0)
			{
				masterDataManager.TopGVGBattleParamData.StartOverDriveEffect(isMy: false, maxEffect * 10);
			}
			else
			{
				masterDataManager.TopGVGBattleParamData.EndOverDriveEffect(isMy: false);
			}
		}
	}

	private void Update()
	{
		if (!(Time.realtimeSinceStartup - LastCheck < 1f))
		{
			if (UIScreenGuildBattle.CurrentTake != AnimatorManager.TAKE_NAME.GVGTOP)
			{
				return;
			}
			LastCheck = Time.realtimeSinceStartup;
			CheckMyEffect();
			CheckVsEffect();
		}
	}
}

/*
 * Shows one reward of a job level-up: an ability, the master bonus, or the extra bonus, each with
 * a job-level threshold. Each Set method loads the icon asynchronously and compares the levels
 * before and after the gain with that threshold. A reward already reached shows in full color
 * without a label. One not yet reached turns grayscale with the threshold as label, and GetNow is
 * set if the new level reaches it. PlayGetAnim then reveals flagged rewards.
 */
using System.Collections;
using UnityEngine;

public class UIPartsJobLvUp : MonoBehaviour
{
	[SerializeField]
	private UILabel labelJobLv;

	[SerializeField]
	private UITexture textureAbilityIcon;

	[SerializeField]
	private ParticleActivation Particle;

	/// <summary>
	/// Set only by the Set methods and never cleared.
	/// </summary>
	private bool GetNow;

	public void SetAbility(int JobId, int BeforeJobLv, int AfterJobLv, int AbilityId)
	{
		AbilityData abilityData = masterDataManager.Instance.GetAbilityData(AbilityId);
		JobData jobData = masterDataManager.Instance.GetJobData(JobId);
		// With MaterialJobLevel 10 and a level change from 8 to 12, the icon turns gray with label
		// "10" and GetNow is set. Going from 8 to 9 leaves it gray without GetNow.
		if (BeforeJobLv >= abilityData.MaterialJobLevel)
		{
			RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(AbilityId, delegate(Texture2D x)
			{
				textureAbilityIcon.mainTexture = x;
			});
			labelJobLv.gameObject.SetActive(false);
		}
		else
		{
			RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(AbilityId, delegate(Texture2D x)
			{
				textureAbilityIcon.mainTexture = x;
			});
			textureAbilityIcon.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);
			labelJobLv.gameObject.SetActive(true);
			labelJobLv.text = abilityData.MaterialJobLevel.ToString();
			if (AfterJobLv >= abilityData.MaterialJobLevel)
			{
				GetNow = true;
			}
		}
	}

	public void SetMasterBonus(int JobId, int BeforeJobLv, int AfterJobLv)
	{
		JobData jobData = masterDataManager.Instance.GetJobData(JobId);
		// The icon load starts before the threshold check, so both branches get the icon.
		RsSingleton<RsAssetManager>.Instance.LoadAbilityOtherIconAsync("master", delegate(Texture2D x)
		{
			textureAbilityIcon.mainTexture = x;
		});
		// The master bonus uses MasterLevel as its threshold, and SetExtraBonus uses MaxLevel.
		if (BeforeJobLv >= jobData.MasterLevel)
		{
			labelJobLv.gameObject.SetActive(false);
			return;
		}
		textureAbilityIcon.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);
		labelJobLv.gameObject.SetActive(true);
		labelJobLv.text = jobData.MasterLevel.ToString();
		if (AfterJobLv >= jobData.MasterLevel)
		{
			GetNow = true;
		}
	}

	public void SetExtraBonus(int JobId, int BeforeJobLv, int AfterJobLv)
	{
		JobData jobData = masterDataManager.Instance.GetJobData(JobId);
		RsSingleton<RsAssetManager>.Instance.LoadAbilityOtherIconAsync("extra", delegate(Texture2D x)
		{
			textureAbilityIcon.mainTexture = x;
		});
		if (BeforeJobLv >= jobData.MaxLevel)
		{
			labelJobLv.gameObject.SetActive(false);
			return;
		}
		textureAbilityIcon.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);
		labelJobLv.gameObject.SetActive(true);
		labelJobLv.text = jobData.MaxLevel.ToString();
		if (AfterJobLv >= jobData.MaxLevel)
		{
			GetNow = true;
		}
	}

	public void PlayGetAnim()
	{
		LogHelper.LogWarning("PlayGetAnim GetNow ? " + GetNow);
		// For a flagged reward, plays the particle if one is assigned, hides the label, and
		// switches from grayscale to the TransparentColored shader. Otherwise it does nothing.
		if (GetNow)
		{
			if ((bool)Particle)
			{
				Particle.PlayOneShot();
			}
			labelJobLv.gameObject.SetActive(false);
			textureAbilityIcon.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.TransparentColored);
		}
	}

	public void PlayGetIcon(float Dulay)
	{
	}

	public void StopGetIcon()
	{
		StopCoroutine("DulayPlayGetIcon");
	}

	private IEnumerator DulayPlayGetIcon(float Dulay)
	{
		yield return new WaitForSeconds(Dulay);
	}
}

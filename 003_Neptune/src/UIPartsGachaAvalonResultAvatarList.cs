/*
 * Gacha result entry with two modes: an avatar icon with avatar and weapon names, or an orb card
 * icon with weapon and rank names. The caller sets the public fields, and SetView starts the
 * matching coroutine through RsUtil.StartCoroutineSafe.
 */
using UnityEngine;
using System.Collections;

public class UIPartsGachaAvalonResultAvatarList : MonoBehaviour
{
	public string WeaponName;
	[SerializeField] private UILabel LabelWeaponName;
	[SerializeField] public int ImageId;
	public string AvatarName;
	[SerializeField] private UITexture TexImage;
	[SerializeField] private UILabel LabelAvatarName;
	public int OrbImageId;
	public string WeaponRankName;
	[SerializeField] private UITexture TexOrbImage;
	[SerializeField] private UILabel LabelWeaponRankName;
	[SerializeField] public GameObject goLine_Orb;

	public void SetView(bool isRainbowOrb = false)
	{
		if (isRainbowOrb)
		{
			RsUtil.StartCoroutineSafe(this, SetOrbList());
		}
		else
		{
			RsUtil.StartCoroutineSafe(this, SetAvatarList());
		}
	}

	public IEnumerator SetAvatarList()
	{
		if (TexImage != null)
		{
			// The coroutine yields the loader's return value, so the labels below are written only
			// after it resumes; with no TexImage they are written at once.
			yield return RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(ImageId, delegate(Texture2D x) 
			{
				TexImage.mainTexture = x;
			});
		}

		// LabelAvatarName and LabelWeaponName are used without null checks and must be assigned.
		LabelAvatarName.text = AvatarName;
		LabelWeaponName.text = WeaponName;
	}

	public IEnumerator SetOrbList()
	{
		if (TexOrbImage != null)
		{
			LogHelper.Log("GachaResult : OrbImageId : " + OrbImageId);
			yield return RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(OrbImageId, TexOrbImage, delegate(Texture2D x) 
			{
				TexOrbImage.mainTexture = x;
			},false);
		}

		// Orb mode writes the weapon and rank labels, leaving LabelAvatarName as it was.
		LabelWeaponName.text = WeaponName;
		LabelWeaponRankName.text = WeaponRankName;
	}
	public void ShowTitle()
	{

	}
	public void HideTitle()
	{

	}
}

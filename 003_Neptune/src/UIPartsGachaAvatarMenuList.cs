/*
 * Gacha theme entry in a list: the caller fills the public fields, calls SetView to show the
 * banner, the new and complete badges and the owned-of-total count, and a click passes
 * GachaThemaId to Callback.
 */
using System;
using UnityEngine;

public class UIPartsGachaAvatarMenuList : UIParts
{
	public void SetView()
	{
		global::LogHelper.Log("AvatarGacha : SetView");
		this.ShowImage();
		this.Icon_New.SetActive(this.IsNew);
		this.Icon_Complete.SetActive(this.IsComplete);
		global::LogHelper.Log("AvatarGacha : List : HasNum : " + this.HasNum);
		// E.g. HasNum 3 and TotalNum 10 show as "3" and "/10".
		this.Label_HasNum.text = this.HasNum.ToString();
		this.Label_TotalNum.text = "/" + this.TotalNum.ToString();
	}

	private void ShowImage()
	{
		// The banner material arrives asynchronously; the shader is set on it after it is
		// assigned.
		RsSingleton<RsAssetManager>.Instance.LoadAvatarGachaListBannerAsync(this.GachaThemaId, delegate(Material x)
		{
			this.Texture_Image.material = x;
			this.Texture_Image.material.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.TransparentColored);
		});
	}

	public void OnClick_ListButton()
	{
		// Callback must be set before the button is clicked.
		this.Callback(this.GachaThemaId);
	}

	[SerializeField]
	private UITexture Texture_Image;

	[SerializeField]
	private GameObject Icon_New;

	[SerializeField]
	private GameObject Icon_Complete;

	[SerializeField]
	private UILabel Label_HasNum;

	[SerializeField]
	private UILabel Label_TotalNum;

	[HideInInspector]
	public bool IsNew;

	[HideInInspector]
	public bool IsComplete;

	[HideInInspector]
	public int HasNum;

	[HideInInspector]
	public int TotalNum;

	[HideInInspector]
	public int GachaThemaId;

	[HideInInspector]
	public Action<int> Callback;
}

/*
 * Fills the labels of three gacha banners with fixed texts. Each banner has a toggle followed by
 * four labels: message, end time, single-draw price and ten-draw price. ApplyParam writes these
 * labels and leaves the three toggles unchanged.
 */
using UnityEngine;

public class UIPartsMonsterGachaObject : MonoBehaviour
{
	[SerializeField]	protected UICompactToggle	toggleGacha1;
	
	[SerializeField]	private UILabel	Label_Gacha1_Msg;
	[SerializeField]	private UILabel	Label_Gacha1_EndTime;
	[SerializeField]	private UILabel	Label_Gacha1_OneVal;
	[SerializeField]	private UILabel	Label_Gacha1_TenVal;

	[SerializeField]	protected UICompactToggle	toggleGacha2;

	[SerializeField]	private UILabel	Label_Gacha2_Msg;
	[SerializeField]	private UILabel	Label_Gacha2_EndTime;
	[SerializeField]	private UILabel	Label_Gacha2_OneVal;
	[SerializeField]	private UILabel	Label_Gacha2_TenVal;
	
	[SerializeField]	protected UICompactToggle	toggleGacha3;
	
	[SerializeField]	private UILabel	Label_Gacha3_Msg;
	[SerializeField]	private UILabel	Label_Gacha3_EndTime;
	[SerializeField]	private UILabel	Label_Gacha3_OneVal;
	[SerializeField]	private UILabel	Label_Gacha3_TenVal;


	/// <summary>
	/// Each label is written only when it is assigned, so a banner can leave any of its labels
	/// empty in the scene; repeated calls give the same result.
	/// </summary>
	public void ApplyParam()
	{
		if(Label_Gacha1_Msg) Label_Gacha1_Msg.text = " ガチャ1なにかあたるよ！";
		if(Label_Gacha1_EndTime) Label_Gacha1_EndTime.text = "2015/1/25まで";
		if(Label_Gacha1_OneVal) Label_Gacha1_OneVal.text = "100pt";
		if(Label_Gacha1_TenVal) Label_Gacha1_TenVal.text = "1000pt";
		
		if(Label_Gacha2_Msg) Label_Gacha2_Msg.text = " ガチャ2なにかあたるよ！";
		if(Label_Gacha2_EndTime) Label_Gacha2_EndTime.text = "2015/2/26まで";
		if(Label_Gacha2_OneVal) Label_Gacha2_OneVal.text = "1000pt";
		if(Label_Gacha2_TenVal) Label_Gacha2_TenVal.text = "10000pt";
		
		if(Label_Gacha3_Msg) Label_Gacha3_Msg.text = " ガチャ1なにかあたるよ！";
		if(Label_Gacha3_EndTime) Label_Gacha3_EndTime.text = "2015/3/27まで";
		if(Label_Gacha3_OneVal) Label_Gacha3_OneVal.text = "10000pt";
		if(Label_Gacha3_TenVal) Label_Gacha3_TenVal.text = "100000pt";

	}
}

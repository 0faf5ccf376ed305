/*
 * Sets up the dialog for choosing a single or serial draw of a silver or gold gacha. It reads the
 * selected theme's price and the user's stone count. Buttons the user cannot afford are dimmed and
 * lose their collider. It then fills in the title, cost labels and how many draws a serial pull
 * makes. Either button opens the confirm dialog and passes on GachaType and the draw count.
 * GachaType must be set before Init runs, or no price branch matches.
 */
using UnityEngine;
using System.Collections;

public class UIDialogMonsterSubjugationGachaSelect : UIDialog
{
	[SerializeField]
	private UILabel labelTitle;
	[SerializeField]
	private UISprite spriteSingleGachaButton;
	[SerializeField]
	private UISprite spriteSerialGachaButton;
	[SerializeField]
	private UILabel labelDStoneUseNumSingle;
	[SerializeField]
	private UILabel labelDStoneUseNumSerial;
	[SerializeField]
	private UILabel labelSerialNum;
	[SerializeField]
	private UILabel labelDStoneHaveNum;
	public System.Action CallBackGacha;

	public enum eGachaType
	{
		None,
		Gold,
		Silver
	}

	public eGachaType GachaType = eGachaType.None;

	/// <summary>
	/// Setting this also writes the draw count to labelSerialNum, if the label exists, so the count
	/// and its label stay in step.
	/// </summary>
	private int serialNum
	{
		set
		{
			this._serialNum = value;
			if (labelSerialNum)
			{
				labelSerialNum.text = value + "回";
			}
		}
		get
		{
			return this._serialNum;
		}
	}

	private int _serialNum;

	protected override IEnumerator Init()
	{
		// Init waits one frame before reading anything, which gives the caller time to set
		// GachaType after requesting the dialog.
		yield return null;
		int silverUseNum = masterDataManager.Instance.GetGachaThemeData(GachaThemeData.THEME_ID_RAID_SILVER).Price;
		int goldUseNum = masterDataManager.Instance.GetGachaThemeData(GachaThemeData.THEME_ID_RAID_GOLD).Price;
		uUserItemListData userDStoneData = masterDataManager.Instance.GetUserItem(33);
		int userDStoneNum;
		// A missing item record counts as zero stones, which disables both buttons below.
		if (userDStoneData != null)
		{
			labelDStoneHaveNum.text = string.Format("{0:#,0}", userDStoneData.itemLife);
			userDStoneNum = userDStoneData.itemLife;
		}
		else
		{
			labelDStoneHaveNum.text = string.Format("{0:#,0} g", 0);
			userDStoneNum = 0;
		}
		// Thresholds use the price of the selected gacha type.
		int useNum = (GachaType == eGachaType.Gold) ? goldUseNum : silverUseNum;
		// If one draw is not affordable, both buttons are disabled. If one is affordable but two
		// are not, only the serial button is. With a price of 300, 450 stones leaves only the
		// single button active.
		if (userDStoneNum < useNum)
		{
			spriteSingleGachaButton.alpha = 0.5f;
			spriteSingleGachaButton.gameObject.GetComponent<BoxCollider>().enabled = false;
			spriteSerialGachaButton.alpha = 0.5f;
			spriteSerialGachaButton.gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		else if (userDStoneNum < useNum * 2)
		{
			spriteSerialGachaButton.alpha = 0.5f;
			spriteSerialGachaButton.gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		if (GachaType == 
			eGachaType.Silver)
		{
			labelTitle.text = "シルバーガチャ";
			labelDStoneUseNumSingle.text = string.Format("{0:#,0}消費", silverUseNum);
			// Ten or more affordable draws cap the serial pull at 10. Below two, the serial button
			// is already disabled and its label just shows the ten-draw price. Otherwise the count
			// is as many draws as the stones cover: 1,000 stones at 300 gives 3 draws and a 900
			// cost label.
			if (userDStoneNum >= silverUseNum * 10)
			{
				labelDStoneUseNumSerial.text = string.Format("{0:#,0}消費", silverUseNum * 10);
				serialNum = 10;
			}
			else if (userDStoneNum < silverUseNum * 2)
			{
				labelDStoneUseNumSerial.text = string.Format("{0:#,0}消費", silverUseNum * 10);
				serialNum = 10;
			}
			else
			{
				labelDStoneUseNumSerial.text = string.Format("{0:#,0}消費", userDStoneNum / silverUseNum * silverUseNum);
				serialNum = userDStoneNum / silverUseNum;
			}
		}
		else if (GachaType == 
			eGachaType.Gold)
		{
			labelTitle.text = "ゴールドガチャ";
			labelDStoneUseNumSingle.text = string.Format("{0:#,0}消費", goldUseNum);
			if (userDStoneNum >= goldUseNum * 10)
			{
				labelDStoneUseNumSerial.text = string.Format("{0:#,0}消費", goldUseNum * 10);
				serialNum = 10;
			}
			else if (userDStoneNum < goldUseNum * 2)
			{
				labelDStoneUseNumSerial.text = string.Format("{0:#,0}消費", goldUseNum * 10);
				serialNum = 10;
			}
			else
			{
				labelDStoneUseNumSerial.text = string.Format("{0:#,0}消費", userDStoneNum / goldUseNum * goldUseNum);
				serialNum = userDStoneNum / goldUseNum;
			}
		}
		yield break;
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void OnClick_SingleButton()
	{
		LogHelper.Log("OnClick_SingleButton");
		UIDialogMonsterSubjugationGachaConfirm UIAtvConfirm = RsGUIManager.ReqDialog<UIDialogMonsterSubjugationGachaConfirm>("MonsterSubjugation/UIDialogMonsterSubjugationGachaConfirm", true, null, null);
		UIAtvConfirm.GachaType = this.GachaType;
		// A single draw always sends a count of 1, while the serial button sends the serialNum
		// worked out in Init.
		UIAtvConfirm.multiCount = 1;
	}

	private void OnClick_SerialButton()
	{
		LogHelper.Log("OnClick_SerialButton");
		UIDialogMonsterSubjugationGachaConfirm UIAtvConfirm = RsGUIManager.ReqDialog<UIDialogMonsterSubjugationGachaConfirm>("MonsterSubjugation/UIDialogMonsterSubjugationGachaConfirm", true, null, null);
		UIAtvConfirm.GachaType = this.GachaType;
		UIAtvConfirm.multiCount = this.serialNum;
	}
}

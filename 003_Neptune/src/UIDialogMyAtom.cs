/*
 * Shows the My Atom level screen from MyAtomGetInfo: level, mana progress toward the next level,
 * mana cap and timing, the combat-power goal and the blue-crystal cost. Setup derives a mode that
 * sets the button state, and OnClick_Levelup dispatches on it. The mode leads either to a crystal
 * exchange, after which Setup runs again, or to the level-up confirm dialog.
 */
using UnityEngine;
using System.Collections;

public class UIDialogMyAtom : UIDialog {
	/// <summary>
	/// The values double as indexes of toggle_SaleButton, which Setup sets from the cast mode.
	/// </summary>
	private enum eStatus {
		NoInput				= 0,
		ChangeBuleCrystal	= 1,
		LevelUp				= 2,
	}

	[SerializeField]
	private UILabel label_Level;

	[SerializeField]
	private UILabel label_LevelMessage;

	[SerializeField]
	private UIProgressBar bar_mana;

	[SerializeField]
	private UILabel label_Mana_Max;

	[SerializeField]
	private UILabel label_Mana_Time;

	[SerializeField]
	private UILabel label_PowerMessage;

	[SerializeField]
	private GameObject object_Check;

	[SerializeField]
	private UICompositeToggle toggle_Levelup_Message;

	//個数
	[SerializeField]
	private UILabel label_salesCrystalCount;

	[SerializeField]
	private UICompositeToggle toggle_salesCrystalCount;

	[SerializeField]
	private UILabel label_salesCrystalCount_OnButton;

	[SerializeField]
	private UICompositeToggle toggle_SaleButton;

	[SerializeField]
	private UITexture atomImage;

	private bool m_isReturn;

	/// <summary>
	/// Selects the level-up message toggle: 0 not enough blue crystal, 1 status bit set, 2 normal,
	/// 3 max level.
	/// </summary>
	private int modeLevelup = 2;
	private UIDialogMyAtom.eStatus mode;
	
	protected override IEnumerator Init()
	{
		this.Setup();
		yield break;
	}

	private void Setup()
	{
		int level = 1;
		int needMoney = 0;
		int maxGrowMoney = 0;
		float oneMoneyTime = 0f;
		float rate = 0f;
		int maxTotalStatus = 0;
		int needBlue = 0;

		string levelmessage = string.Empty;
		string NumBlueCrystal = "0";

		this.object_Check.SetActive(false);

		var mu = masterDataManager.Instance.UserStatus;
		int crystal = mu.playerInfo.crystalFree;		//ブルークリスタル
		int rainbow = mu.playerInfo.crystal;			//レインボークリスタル
		if (masterDataManager.Instance.MyAtomGetInfo != null)
		{
			APIResponseMyAtomGetInfo info = masterDataManager.Instance.MyAtomGetInfo;
			APIMyAtomInfoBase now = info.now;
			level = now.level;
			// e.g. a cost of 1000 with 250 held leaves needMoney 750 and a bar rate of 0.25.
			// Holding more than the cost clamps to 0 and a full bar.
			needMoney = now.levelUpNeedMoney - info.havingMoney;
			if (needMoney <= 0)
			{
				needMoney = 0;
			}
			rate = 1f - (float)needMoney / (float)now.levelUpNeedMoney;
			maxGrowMoney = now.maxGrowMoney;
			oneMoneyTime = now.oneMoneyTime;
			maxTotalStatus = now.maxTotalStatusCap;
			// The check mark shows when bit 0 of levelUpStatus is clear.
			this.object_Check.SetActive((info.levelUpStatus & 1) == 0);
			mode = eStatus.LevelUp;
			modeLevelup = 2;

			needBlue = info.needBlue;
			this.toggle_salesCrystalCount.indexValue = 1;
			NumBlueCrystal = needBlue.ToString("#,0");

			// Without enough blue crystal, the button offers an exchange instead. When no rainbow
			// crystal is held, it is disabled.
			int _buleCount = crystal - info.needBlue;
			if (_buleCount < 0) {

				//この画面ではレインボーの場合はレベルUPは出来ない
				this.toggle_salesCrystalCount.indexValue = 0;
				modeLevelup = 0;
				mode = eStatus.ChangeBuleCrystal;
				_buleCount = 0;
				if(rainbow == 0) {
					mode = eStatus.NoInput;
				}
			}

			//現在のステータスが１だったら０にしてスキップする
			if ((info.levelUpStatus & 1) == 1) {
				modeLevelup = 1;
				mode = eStatus.NoInput;
			}
			
			// A missing next level means max level. Because the mode is NoInput here, the confirm
			// dialog, which reads next, can't be opened.
			if (info.next == null)
			{
				levelmessage = string.Format("レベルは最大です");
				NumBlueCrystal = "--";
				this.modeLevelup = 3;
				rate = 1f;
				mode = eStatus.NoInput;

			}
			else if (needMoney == 0)
			{
				levelmessage = string.Format("LvUPまでのマナは貯まりました", new object[0]);
			}
			else
			{
				levelmessage = string.Format("LvUPまで あと[66ff00]{0:#,0}[-]マナ", needMoney);
			}
		}
		// Without MyAtomGetInfo these show level 1, zeros and an empty message.
		this.toggle_SaleButton.indexValue = (int)mode;
		this.toggle_Levelup_Message.indexValue = this.modeLevelup;

		this.label_Level.text = string.Format("Lv.{0}", level);
		this.label_LevelMessage.text = levelmessage;
		this.bar_mana.value = rate;
		this.label_Mana_Max.text = maxGrowMoney.ToString("#,0");
		this.label_Mana_Time.text = string.Format("{0:#0.0}", oneMoneyTime);
		this.label_PowerMessage.text = string.Format("戦闘力「{0:#,0}」達成", maxTotalStatus);
		
		//レベルアップ可能なボタン
		this.label_salesCrystalCount.text = NumberDisp.Instance.ConvNum(Mathf.Max(0, crystal), 4, false, false);
		this.label_salesCrystalCount_OnButton.text = NumBlueCrystal;

		//---
		string imageName = UISupporter.GetThumbImageName(level);
		// The atom image is chosen by level and applied when its material finishes loading.
		RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync(imageName, delegate(Material x)
		{
			this.atomImage.material = x;
		});
	}

	/// <summary>
	/// NoInput falls to the default branch and does nothing.
	/// </summary>
	private void OnClick_Levelup()
	{
		switch (mode)
		{
		case eStatus.ChangeBuleCrystal:
			OnClick_Crystal();
			break;
		case eStatus.LevelUp:
			OnClick_Exec();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// After the exchange, Setup runs again to refresh counts and mode. When the face header
	/// exists, the user status is refetched and its summary marked changed; a failed fetch is only
	/// logged.
	/// </summary>
	private void OnClick_Crystal()
	{
		//この画面からは進化できない
		UISupporter.ReqExchangeToBlue(() =>
	                              {
			this.m_isReturn = true;
			this.Setup();
			
			if (UIFaceHeader.Instance)
			{
				APIAgent.Instance.AccessUserStatusOnly(delegate(uUserStatus res)
				       {
					UIFaceHeader.Instance.viewUserSummary.changed = true;
				}, delegate(APIError e)
				       {
					LogHelper.Log("ユーザーステータス更新失敗");
				}, false);
			}
		}, this);
	}
	
	private void OnClick_Exec()
	{
		//マイアトムLvUP確認画面へ(使用レインボークリスタル数の確認)
		this.m_isReturn = true;

		// Opens the confirm dialog; the level-up itself is triggered from that dialog.
		UIDialogMyAtomConfirm dialog = RsGUIManager.ReqDialog<UIDialogMyAtomConfirm>("MyAtom/UIDialogMyAtomConfirm", true, delegate(int x)
		                                                                             {
			LogHelper.Log("@@@@@ OnClick_CrystalBuyButton Back", "green");
		} , null);
	}
}

/*
 * Confirms a red-crystal gacha draw before it starts. On show it fills in the owned paid and free
 * crystal counts and the cost m_CrystalNum × multiCount. The execute button compares the paid
 * crystal count with the single or multi cost, then either invokes callback with the draw count,
 * at most once, or opens the not-enough dialog. Back closes the dialog through the base handling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// コンファームダイアログ　発生する場所により種類が変わります。
/// </summary>
public class UIDialogGachaSR10Confirm : UIDialog
{
	/// <summary>
	/// コンファームダイアログのタイプ分け
	/// </summary>
	[HideInInspector]
	public enum DialogType
	{
		single,		///< シングル
		first,		///< 初回ガチャ
		second,		///< 二回目の以降のガチャ
		everydayFirst, ///< 初クエスト勝利後のガチャ
	};

	////コンファームダイアログの必要情報　コールバック
	[HideInInspector]
	public System.Action<int, int> callback = null;

	//ダイアログ状態
	[HideInInspector]
	public DialogType dialogType = DialogType.single;


	//レッドクリスタル所持数
	[SerializeField]
	private UILabel labelRedCrystalNum;

	//ブルークリスタル所持数
	[SerializeField]
	private UILabel labelBlueCrystalNum;

	[SerializeField]
	private UICompositeToggle toggleExecuteButton = null;

	[SerializeField]
	private UILabel labelUseCrystalNum = null;


	[HideInInspector]
	public bool m_IsMulti = false;  //マルチかどうか
    /// <summary>
    /// Set on the first accepted start and never cleared, so callback fires at most once per
    /// dialog.
    /// </summary>
    private bool button_called = false;

	/// <summary>
	/// Fixed at 10 in this class and also used for the cost label.
	/// </summary>
	private int multiCount = 10;  //マルチ時カウント数

	// Aboutガチャの必要変数
	[HideInInspector]
	public int m_CrystalNum = 50;  //ガチャに必要なクリスタル数


	protected override void OnShown()
	{
		SetView();
		base.OnShown();
	}

	private void SetView()
	{
		labelRedCrystalNum.text = NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystal);
		labelBlueCrystalNum.text = NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystalFree);
		// The cost label always uses multiCount, so the defaults show 50 × 10 = 500.
		labelUseCrystalNum.text = string.Format("{0}", m_CrystalNum * multiCount);
	}

	private void StartSingleRedGacha()
	{
		// Only the paid crystal count is compared; the free count is displayed but not checked.
		if (m_CrystalNum <= masterDataManager.Instance.UserStatus.playerInfo.crystal)
		{
            if (button_called)
            {
                return;
            }
            button_called = true;
            
			// The second argument is always 1 in this class.
			callback(1, 1);
		}
		else
		{
			OpenDialog_GachaCrystalNotEnough();
		}
	}

	private void StartMultiRedGacha()
	{
		// With the defaults, at least 500 paid crystals are needed.
		if (m_CrystalNum * multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystal)
		{
            if (button_called)
            {
                return;
            }
            button_called = true;

			callback(multiCount, 1);
		}
		else
		{
			OpenDialog_GachaCrystalNotEnough();
		}
	}

	private void OpenDialog_GachaCrystalNotEnough()
	{
		RsGUIManager.ReqDialog("Gacha/UIDialogGachaCrystalNotEnough");
	}

	/// <summary>
	/// 十回ガチャボタン
	/// </summary>
	public void OnClick_RedCrystal()
	{
		if (m_IsMulti)
		{
			StartMultiRedGacha();
		}
		else
		{
			StartSingleRedGacha();
		}
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	private IEnumerator FadeOut()
	{
		base.OnClick_BackButton();
		yield return null;
	}
}

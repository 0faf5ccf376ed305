/*
 * Shows a purchase confirmation that states the cost in crystals, with the balance before and
 * after. The caller fills it through SetView and may set callback and backCallback. Each button
 * runs its own action at most once, then closes through the base back handler.
 */
using UnityEngine;

public class UIDialogBlackMarketItemExchangeConfirmMarket : UIDialog
{
	#region nested

	#endregion


	#region public fields

	/// <summary>
	/// 引数
	/// </summary>
	[HideInInspector]
	public System.Action callback = null;
	[HideInInspector]
	public System.Action backCallback = null;
	
	#endregion


	#region private fields
	
	[SerializeField]
	private UILabel confirmDescrptionLabel = null;

	[SerializeField]
	private UILabel useItemNameLabel = null;

	[SerializeField]
	private UILabel useItemBeforeCountLabel = null;

	[SerializeField]
	private UILabel useItemAfterCountLabel = null;

	[SerializeField]
	private UICompositeToggle toggleUseCrystal = null;

	#endregion


	#region public method

	public void SetView(string itemName, string useItemName, int useItemCount, bool useBlueCrystal)
	{
		string text = "[ffe400]"+ useItemName + useItemCount + "個[-]を渡して\n";
		text += "[ffe400]" + itemName + "[-]\nを購入しますか？";
		this.confirmDescrptionLabel.text = text;

		this.useItemNameLabel.text = useItemName + "所持数";

		this.toggleUseCrystal.SetBooleanValue(useBlueCrystal);

		int useCrystalCount = 0;
		// The toggle chooses the balance: false reads crystal and true reads crystalFree.
		if (useBlueCrystal == false)
		{
			useCrystalCount = masterDataManager.Instance.UserStatus.playerInfo.crystal;
		} else {
			useCrystalCount = masterDataManager.Instance.UserStatus.playerInfo.crystalFree;
		}

		// The result is not clamped, so it can go negative. For example, 10 held with 3 used shows
		// 7, and 2 held with 3 used shows -1.
		int resultCount = useCrystalCount - useItemCount;

		this.useItemBeforeCountLabel.text = useCrystalCount.ToString();
		this.useItemAfterCountLabel.text = resultCount.ToString();
	}

	#endregion


	#region event

	/// <summary>
	/// バックボタン押したとき
	/// </summary>
	public override void OnClick_BackButton()
	{
		if ( backCallback != null )
		{
			backCallback();
			// The action is cleared after it runs, so a repeated press cannot invoke it twice.
			backCallback = null;
		}
		base.OnClick_BackButton();
	}

	/// <summary>
	/// 決定ボタンおしたとき
	/// </summary>
	public void OnClick_DecideButton()
	{
		if ( callback != null )
		{
			callback();
			callback = null;
		}
		// Deciding also closes through the base back handler, after the callback.
		base.OnClick_BackButton();
	}

	#endregion
}

/*
 * Handles one gacha limit panel. SetPanel sizes the background from the data's block count and
 * size type, loads its image asynchronously, and moves the count label and effect by offsets from
 * the data. SetParam stores the counter and reward ids and shows the count. OnClick opens a detail
 * dialog with these values and ignores further taps while the dialog is pending.
 */
using System;
using UnityEngine;

public class UIPartsGachaLimitPanel : UIParts
{	
	public GachaLocalLimitData	data;
	public int					counter;	// -1 を指定すると数字は表示されない
	public int[]				extendRewardIds;
	
	public int bonusLevel { get { return data.BonusLevel; } }
	public int width  { get { return widget.width; } }
	public int height { get { return widget.height; } }
	
	[SerializeField] private UIWidget widget;
	[SerializeField] private UITexture texture;
	[SerializeField] private UILabel labelGetNum;
	[SerializeField] private UICompositeToggle toggleEffect;	// type は 0～3
	
	/// <summary>
	/// Holds a height for each SizeType, indexed 0 to 3. SizeType 0 gives zero height.
	/// </summary>
	private int[] SIZE = new int[4]
	{
		0,
		144, 	//一部でレアが144pixel
		174,
		200
	};
	
	public void SetPanel(GachaLocalLimitData data)
	{
		this.data = data;
		name = string.Format("Panel_{0}", bonusLevel);
		
		//背景表示
		UIWidget   w = widget;
		Vector3    offsetPosition;
		
		// The width is 50 pixels per block. For example, Block 3 gives 150 for both the widget and
		// the texture.
		texture.width = w.width = 50 * data.Block;
		texture.height = w.height = SIZE[data.SizeType];
		// The texture is assigned later, when the asynchronous load calls back.
		RsSingleton<RsAssetManager>.Instance.LoadImageAsync(data.AssetbundlePath, delegate (Texture2D x) { texture.mainTexture = x; });
		
		//回数表示
		offsetPosition = labelGetNum.transform.localPosition + data.GetNumOffsetPosition();
		labelGetNum.gameObject.SetActive((data.ShowGetNum != 0) ? true : false);
		labelGetNum.transform.localPosition = offsetPosition;
		
		//エフェクト表示
		offsetPosition = toggleEffect.transform.localPosition + data.EffectOffsetPosition();
		toggleEffect.SetIndexValue(data.EffectType);
		toggleEffect.transform.localPosition = offsetPosition;
	}
	
	public void SetParam(int counter, int[] extendRewardIds)
	{
		this.counter           = counter;
		this.extendRewardIds   = extendRewardIds;
		
		if (labelGetNum != null)
		{
			// The count is capped at 999999, so 1234567 shows as 999,999. A negative counter such
			// as -1 hides the label.
			int shownCount = System.Math.Min(this.counter, 999999);
			labelGetNum.text = string.Format("{0:#,0}", shownCount);
			labelGetNum.gameObject.SetActive(0 <= shownCount);
		}
	}
	
	protected bool button_called;
	
	public void OnClick()
	{
		// The flag is cleared by the callback given to ReqDialog, or below when no dialog is
		// returned.
		if (button_called) return;
		button_called = true;
		UIDialogGachaLimitDetail  dialog = RsGUIManager.ReqDialog<UIDialogGachaLimitDetail>("Gacha/UIDialogGachaLimitDetail", false, delegate(int dummy) { button_called = false; });
		if (dialog == null) { button_called = false; return; }
		dialog.bonusLevel                 = this.bonusLevel;
		// Passes -1 when this panel has no count label or holds a negative counter.
		dialog.counter                    = (this.labelGetNum == null || this.counter < 0) ? -1 : this.counter;
		dialog.extendRewardIds            = this.extendRewardIds;
	}
}

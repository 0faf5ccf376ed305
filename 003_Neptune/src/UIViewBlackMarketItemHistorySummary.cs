/*
 * Extends the asset summary with an exchange history row: it shows the stored time text and a
 * comment, in colour markup, naming the exchanged asset.
 */
using UnityEngine;

public class UIViewBlackMarketItemHistorySummary : UIViewAssetSummary
{
	public string HistoryTime
	{
		get
		{
			return this.m_HistoryTime;
		}
		set
		{
			this.m_HistoryTime = value;
			// Setting the time refreshes the whole row, including the base asset fields.
			this.ApplyParam();
		}
	}

	protected override void ApplyParam()
	{
		base.ApplyParam();
		if (this.labelExchangeTime)
		{
			this.labelExchangeTime.text = this.m_HistoryTime;
		}
		// The asset name is wrapped in yellow colour markup and followed by fixed Japanese text.
		this.labelAssetNameComment.text = "[ffff00]" + this.m_AssetName + "[-]を交換しました";
	}

	[SerializeField]
	private UILabel labelExchangeTime;

	[SerializeField]
	private UILabel labelAssetNameComment;

	protected string m_HistoryTime;
}

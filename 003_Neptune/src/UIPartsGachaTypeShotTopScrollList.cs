/*
 * Fills one page of the type-shot gacha top scroll from public fields that the caller assigns
 * before calling SetView: rank name, job type id, card ids and slide position. The job type id
 * drives the type label text, the type icon and both background toggles. Each card texture slot is
 * loaded asynchronously from the card id at the same index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIPartsGachaTypeShotTopScrollList.
/// </summary>
public class UIPartsGachaTypeShotTopScrollList : MonoBehaviour 
{
	/// <summary>
	/// 職タイプアイコン.
	/// </summary>
	[SerializeField]
	private UICompositeToggle toggleTypeIcon;
	
	/// <summary>
	/// ラベルランク.
	/// </summary>
	[SerializeField]
	private TMPro.TextMeshPro labelRank;
	
	/// <summary>
	/// ラベルランクの光る部分.
	/// </summary>
	[SerializeField]
	private TMPro.TextMeshPro labelRankGlow;
	
	/// <summary>
	/// ラベル種族(釦の上あたりのやつ).
	/// </summary>
	[SerializeField]
	private TMPro.TextMeshPro labelType;
	
	/// <summary>
	/// ラベル種族(上の光る部分).
	/// </summary>
	[SerializeField]
	private TMPro.TextMeshPro labelTypeGlow;
	
	/// <summary>
	/// カードリスト.
	/// </summary>
	[SerializeField]
	private List<UITexture> texCardList;

	/// <summary>
	/// 背景タイトル.
	/// </summary>
	[SerializeField]
	private UICompositeToggle toggleBgTitle;

	/// <summary>
	/// 背景ウィンドウ.
	/// </summary>
	[SerializeField]
	private UICompositeToggle toggleBgWindow;

	/// <summary>
	/// スライドする位置のアイコン.
	/// </summary>
	[SerializeField]
	public UICompositeToggle toggleSlidePositionIcon;
	
	/// <summary>
	/// 表示設定.
	/// </summary>
	public void SetView()
	{
		// ランクの文字
		this.labelRank.text = this.rankName;
		this.labelRankGlow.text = this.rankName;
		
		// タイプの文字を設定
		switch (this.jobTypeId) 
		{
		// Only job types 0 to 3 have a label; any other id leaves labelType with its previous
		// text, which the glow label then copies.
		case 0:	this.labelType.text = "「戦士タイプ」";	break;
		case 1:	this.labelType.text = "「魔導タイプ」";	break;
		case 2:	this.labelType.text = "「疾風タイプ」";	break;
		case 3:	this.labelType.text = "「機工タイプ」";	break;
		}
		this.labelTypeGlow.text = this.labelType.text;
		
		// タイプアイコンの切り替え
		this.toggleTypeIcon.SetIndexValue(this.jobTypeId);
		
		// 背景
		this.toggleBgTitle.SetIndexValue(this.jobTypeId);
		// The title and window backgrounds both use the job type id as their index.
		this.toggleBgWindow.SetIndexValue(this.jobTypeId);
		
		LogHelper.Log ("TypeShotGacha : texCardList.Count : " + this.texCardList.Count);
		LogHelper.Log ("TypeShotGacha : cardIdList.Count : " + this.cardIdList.Count);
		
		// 小さい画像
		for (int i = 0; i < this.texCardList.Count; ++i) 
		{
			var random = Random.Range(0,100);

			LogHelper.Log ("TypeShotGacha : i : " + i);
			LogHelper.Log ("TypeShotGacha : cardIdList[i] : " + cardIdList[i]);
			LogHelper.Log ("TypeShotGacha : texCardList[i] : " + texCardList[i]);

			if (this.texCardList[i] != null)
			{
				var texCard = this.texCardList[i];
				// cardIdList is read at the same index as texCardList, so it needs at least as
				// many entries. Capturing texCard in a local makes each async callback set its own
				// texture.
				RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(this.cardIdList[i], texCard, x => {
					texCard.mainTexture = x;
				});
			}
		}
		
		// スライド位置のアイコン.
		this.toggleSlidePositionIcon.SetIndexValue(this.slidePositionIcon);
	}
	
	// ランクの名前.
	[HideInInspector]
	public string rankName;
	
	// 職タイプのID.
	[HideInInspector]
	public int typeIconId;

	// 職タイプID.
	[HideInInspector]
	public int jobTypeId;
	
	// カードのIDリスト.
	[HideInInspector]
	public List<int> cardIdList;

	// スライドする位置のアイコン
	[HideInInspector]
	public int slidePositionIcon;
}

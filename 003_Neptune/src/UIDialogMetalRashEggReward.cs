/*
 * Reward preview dialog. Init fills six win/lose pairs of texture and label with DROP rewards, one
 * pair for each egg grade named by the fields, and then brings the canvas in. Each slot goes
 * through SetItemData, which starts an asynchronous texture load and sets the label text at once,
 * so names can appear before their icons. All six lose slots share one asset value, while each win
 * slot has its own. OnShown starts the canvas fade-in once the dialog is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogMetalRashEggReward : UIDialog 
{
	[SerializeField] private UITexture Texture_Win_Bronz;
	[SerializeField] private UILabel Label_Win_Bronz;
	[SerializeField] private UITexture Texture_Lose_Bronz;
	[SerializeField] private UILabel Label_Lose_Bronz;
	[SerializeField] private UITexture Texture_Win_Silver;
	[SerializeField] private UILabel Label_Win_Silver;
	[SerializeField] private UITexture Texture_Lose_Silver;
	[SerializeField] private UILabel Label_Lose_Silver;
	[SerializeField] private UITexture Texture_Win_Gold;
	[SerializeField] private UILabel Label_Win_Gold;
	[SerializeField] private UITexture Texture_Lose_Gold;
	[SerializeField] private UILabel Label_Lose_Gold;
	[SerializeField] private UITexture Texture_Win_Plutinum;
	[SerializeField] private UILabel Label_Win_Plutinum;
	[SerializeField] private UITexture Texture_Lose_Plutinum;
	[SerializeField] private UILabel Label_Lose_Plutinum;
	[SerializeField] private UITexture Texture_Win_Mithril;
	[SerializeField] private UILabel Label_Win_Mithril;
	[SerializeField] private UITexture Texture_Lose_Mithril;
	[SerializeField] private UILabel Label_Lose_Mithril;
	[SerializeField] private UITexture Texture_Win_Adaman;
	[SerializeField] private UILabel Label_Win_Adaman;
	[SerializeField] private UITexture Texture_Lose_Adaman;
	[SerializeField] private UILabel Label_Lose_Adaman;

	/// <summary>
	/// Parent of every slot; Init calls CanvasIn on it and OnShown fades it in.
	/// </summary>
	[SerializeField] private UICanvasWidgetBase canvas;

	/// <summary>
	/// Finishes in one step because it ends with yield break; the texture loads it starts complete
	/// later.
	/// </summary>
	protected override IEnumerator Init()
	{
		// Arguments are the drop category, the asset value, an amount of 1, and the label that
		// shows the reward's name.
		SetItemData(Texture_Win_Bronz,(int) masterDataManager.eAssetCategory.DROP,1,1,Label_Win_Bronz);
		SetItemData(Texture_Lose_Bronz, (int)masterDataManager.eAssetCategory.DROP, 75,1, Label_Lose_Bronz);

		SetItemData(Texture_Win_Silver, (int)masterDataManager.eAssetCategory.DROP, 2,1, Label_Win_Silver);
		SetItemData(Texture_Lose_Silver, (int)masterDataManager.eAssetCategory.DROP, 75,1, Label_Lose_Silver);

		SetItemData(Texture_Win_Gold, (int)masterDataManager.eAssetCategory.DROP, 3,1, Label_Win_Gold);
		SetItemData(Texture_Lose_Gold, (int)masterDataManager.eAssetCategory.DROP, 75,1, Label_Lose_Gold);

		SetItemData(Texture_Win_Plutinum, (int)masterDataManager.eAssetCategory.DROP, 4,1, Label_Win_Plutinum);
		SetItemData(Texture_Lose_Plutinum, (int)masterDataManager.eAssetCategory.DROP, 75,1, Label_Lose_Plutinum);

		SetItemData(Texture_Win_Mithril, (int)masterDataManager.eAssetCategory.DROP, 5,1, Label_Win_Mithril);
		SetItemData(Texture_Lose_Mithril, (int)masterDataManager.eAssetCategory.DROP, 75,1, Label_Lose_Mithril);

		SetItemData(Texture_Win_Adaman, (int)masterDataManager.eAssetCategory.DROP, 76,1, Label_Win_Adaman);
		SetItemData(Texture_Lose_Adaman, (int)masterDataManager.eAssetCategory.DROP, 75, 1, Label_Lose_Adaman);

		canvas.CanvasIn();

		yield break;
	}

	/// <summary>
	/// The category comes in as an int and is cast back to eAssetCategory for both calls. The load
	/// callback assigns the texture to tex when it arrives, and GetRewardName supplies the label
	/// text for the same category and value.
	/// </summary>
	private void SetItemData(UITexture tex,int categoryId,int assetValue,int assetNum,UILabel label)
	{
		AssetSupport.LoadAsyncNoFlame(tex, (masterDataManager.eAssetCategory)categoryId, assetValue, x => tex.mainTexture = x, null, null, assetNum);
		label.text = AssetSupport.GetRewardName((masterDataManager.eAssetCategory)categoryId, assetValue);
	}

	protected override void OnShown()
	{
		base.OnShown();
		// The fade-in runs as a coroutine on this dialog, after the base OnShown handling.
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}
}

/*
 * Builds a scrollable list of full-moon floor rewards. Init collects one clear reward per
 * normal-area quest into rewardList, then creates one row group per block of ten floors, anchoring
 * each under the previous group's bottom widget and yielding a frame after each. The reward items
 * inside a group are built only when it is first tapped, in OnTapItem, which reads rewardList by
 * floor number and uses the four icon textures loaded in Init, then centers the tapped group after
 * a delay. OnDestroy releases the two prefab pools that Init opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MasterDataTable;

/// <summary>
/// 満月レイドイベント攻略報酬ダイアログ
/// </summary>
public class UIDialogFullMoonRewardList : UIDialog
{
	/// <summary>インスペクタ登録Scroll View</summary>
	[SerializeField]
	private UIScrollView	m_scrollView;

	/// <summary>間隔</summary>
	[SerializeField]
	private float			m_space = 4.0f;

	/// <summary>インスペクタ登録UITable</summary>
	[SerializeField]
	private UITable			m_table;

	/// <summary>
	/// Canvas whose CanvasIn and FadeIn run only at the end of Init, after every group exists.
	/// </summary>
	[SerializeField]
	private UICanvasWidgetBase canvas;

	/// <summary>
	/// Disabled at the start of Init; co_Focus still calls CenterOn on it directly.
	/// </summary>
	[SerializeField]
	private UICenterOnChild	centerOnChild;

	/// <summary>
	/// Passed to CenterOn as its second argument.
	/// </summary>
	[SerializeField]
	private float			focusFactor;

	/// <summary>
	/// Seconds co_Focus waits before centering.
	/// </summary>
	[SerializeField]
	private float			focusDelay;


	/// <summary>
	/// Icons for item ids 13 to 16, filled asynchronously from Init; each stays null until its load
	/// completes.
	/// </summary>
	private Texture2D		texR;
	private Texture2D		texRR;
	private Texture2D		texS;
	private Texture2D		texSS;

	/// <summary>
	/// One entry per normal-area quest, in questList order, and entries may be null; OnTapItem
	/// reads floor n at index n-2.
	/// </summary>
	private List<ExtendRewardData> rewardList;


	//==============================================================
	//
	//==============================================================

	/// <summary>
	/// 開始.
	/// </summary>
	protected override IEnumerator Init()
	{
		// Pools both prefabs before any CreateUI call uses their paths.
		RsGUIManager.PoolPrefabUI<UIPartsFullMoonRewardList>("FullMoon/UIPartsFullMoonRewardList");
		RsGUIManager.PoolPrefabUI<UIPartsFullMoonRewardItem>("FullMoon/UIPartsFullMoonRewardItem");

		centerOnChild.enabled = false;

		// 共通処理
		if(!UIFullMoon.isOpen)
		{
			// Init stops here when the event isn't open, so no groups are built.
			InitFailed();
			yield break;
		}
		var normalArea = UIFullMoon.NormalArea;
		if(normalArea == null || normalArea.questList == null || normalArea.questList.Count <= 0)
		{
			InitFailed();
			yield break;
		}

		// アイテムアイコン取得
		RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(13, x=>texR  = x);
		RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(14, x=>texRR = x);
		RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(15, x=>texS  = x);
		RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(16, x=>texSS = x);

		// 報酬リスト作成
		if(rewardList == null)
		{
			rewardList = new List<ExtendRewardData>();
		}
		else
		{
			rewardList.Clear();
		}

		// A null reward is still added, so list positions keep matching quest order.
		foreach(var quest in normalArea.questList)
		{
			// 階層ごとに先に報酬データを取っておく
			ExtendRewardData reward = UISupporter.GetWorldStageClearReward(quest.worldQuestId);
			if(reward == null )
			{
				LogHelper.LogWarning("UIDialog GetWorldStageClearReward Null : " + quest.worldQuestId);
			}
			rewardList.Add(reward);
		}

		// Example: 25 rewards give mod 5 and page 2, which builds a first group for floors 6–10
		// and then groups 1 and 2 for floors 11–20 and 21–30. With 20 rewards, mod is 0, so no
		// group 0 is made and groups start at floors 11–30.
		int mod = rewardList.Count % 10;
		int page = rewardList.Count / 10;

		// 上から最初の階層を作って親をセット
		// 1層目
		UIPartsFullMoonRewardList parent = null;
		if(mod > 0)
		{
			// Each group is parented to the table and given the dialog's scroll view, so dragging
			// over it scrolls the list.
			var grid = RsGUIManager.CreateUI<UIPartsFullMoonRewardList>("FullMoon/UIPartsFullMoonRewardList", m_table.transform, true);
			var drag = grid.GetComponent<UIDragScrollView>();
			drag.scrollView = m_scrollView;
			if(null != parent)
			{
				var w = grid.OwnWidget;
				var p = parent.BottomWidget;
				w.SetAnchor(p.gameObject, 0, -113, 0, 0);
			}
			int end = 10;
			int start = end - mod + 1;
			grid.Initialize(0, start, end, OnTapItem);
			parent = grid;
			yield return null;
		}

		// 2層目以降
		for(int i = 1; i < page + 1 ; ++i)
		{
			var grid = RsGUIManager.CreateUI<UIPartsFullMoonRewardList>("FullMoon/UIPartsFullMoonRewardList", m_table.transform, true);
			var drag = grid.GetComponent<UIDragScrollView>();
			drag.scrollView = m_scrollView;
			if(null != parent)
			{
				var w = grid.OwnWidget;
				var p = parent.BottomWidget;
				// Anchors the new group to the previous group's bottom widget with an offset of
				// -113, chaining groups downward.
				w.SetAnchor(p.gameObject, 0, -113, 0, 0);
			}
			// Group i covers floors i*10+1 to (i+1)*10; for example, i=3 gives floors 31–40.
			int start = (i * 10) + 1;
			int end = (i + 1)* 10;
			grid.Initialize(i, start, end, OnTapItem);
			parent = grid;
			yield return null;
		}

		RepositionScrollView();
		m_scrollView.ResetPosition();
		canvas.CanvasIn();
		this.StartCoroutineSafe(canvas.FadeIn(false));
	}

	/// <summary>
	/// アイテムタップ時
	/// </summary>
	private void OnTapItem(UIPartsFullMoonRewardList uiparts)
	{
		// An already open group returns here, skipping both item creation and focus.
		if((uiparts.IsOpen))
		{
			return;
		}

		// Items are built only while the child grid is empty, so each group's items are created
		// once and reused on later taps.
		var uiChildGridList = uiparts.GetChildGridList();

		// 子アイテムが未作成なら作る
		if(uiChildGridList.GetChildList().Count == 0)
		{
			// 階層初期化
			for(int i = uiparts.StartFloor;i <= uiparts.EndFloor; ++i)
			{
				// アイテム作成
				var item = RsGUIManager.CreateUI<UIPartsFullMoonRewardItem>("FullMoon/UIPartsFullMoonRewardItem", uiparts.GetChildGridList(), true);
				// DragScrollView置き換え
				var drag = item.GetComponent<UIDragScrollView>();
				drag.scrollView = m_scrollView;

				// Floors 101 and up get an ITEM with id 0 and count 0, and their last flag comes
				// from IsExtraStage alone.
				if(i >= 101)
				{
					// 初期化
					item.Initialize(i, masterDataManager.eAssetCategory.ITEM, 0, 0, UIFullMoon.IsExtraStage());
				}
				else
				{
					// Floor n reads rewardList[n-2], so floor 12 reads index 10; floor 1 and null
					// entries fall back to ITEM, id 0, count 0. The last Initialize argument is
					// true for floors up to FloorCount, or for every floor in the extra stage.
					var rewardData = (i >= 2 && rewardList[i-2]!=null) ? rewardList[i-2] : null;

					// 報酬データがなければ0
					masterDataManager.eAssetCategory id  = masterDataManager.eAssetCategory.ITEM;
					if(rewardData != null )
					{ id= rewardData.AssetCategoryId; }

					int assetId  = rewardData == null ? 0 : rewardData.AssetValue;
					int assetnum = rewardData == null ? 0 : rewardData.AssetNum;

					// 初期化
					item.Initialize(
						i,
						id,
						assetId,
						assetnum,
						i <= UIFullMoon.FloorCount || UIFullMoon.IsExtraStage()
						);

					// 石のアイコンもらえるの特別処理
					if(id == masterDataManager.eAssetCategory.ITEM && assetId == 13)
					{
						item.itemIconTexture.mainTexture = texR;
					}
					else if(assetId == 14)
					{
						item.itemIconTexture.mainTexture = texRR;
					}
					else if(assetId == 15)
					{
						item.itemIconTexture.mainTexture = texS;
					}
					else if(assetId == 16)
					{
						item.itemIconTexture.mainTexture = texSS;
					}
					else
					{
						// Ids other than 13 to 16 load their icon asynchronously into the item's
						// texture; those four reuse the textures loaded in Init.
						AssetSupport.LoadTextureAsync(item.itemIconTexture, id, assetId, assetnum,true,true);
					}
				}
			}
			// Lays out the child grid once, after all of its items are added.
			uiparts.GetChildGridList().Reposition();
		}

		// Runs on every tap of a group that isn't open, whether or not its items were just
		// created.
		this.StartCoroutineSafe(co_Focus(uiparts.transform, focusDelay, focusFactor));
	}

	/// <summary>
	/// 中心にフォーカスするコルーチン
	/// </summary>
	private IEnumerator co_Focus(Transform tgt, float delay, float focus)
	{
		// Without a UICenterOnChild, the coroutine ends without centering.
		if(centerOnChild == null)
		{
			yield break;
		}
		yield return new WaitForSeconds(focusDelay);
		centerOnChild.CenterOn(tgt, focus);
	}

	/// <summary>
	/// ScrollViewをリポジションする
	/// </summary>
	private void RepositionScrollView()
	{
	}

	//==============================================================
	// ボタン通知用コールバック
	//==============================================================

	/// <summary>
	/// [X]ボタン押下通知.
	/// </summary>
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	/// <summary>
	/// 終了.
	/// </summary>
	void OnDestroy()
	{
		// Releases the same two pools that Init opened.
		RsGUIManager.ReleasePrefabUI("FullMoon/UIPartsFullMoonRewardList");
		RsGUIManager.ReleasePrefabUI("FullMoon/UIPartsFullMoonRewardItem");
	}
}

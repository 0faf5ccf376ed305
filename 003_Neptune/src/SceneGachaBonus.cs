/*
 * Runs the bonus gacha presentation, started by a timeline activating this object. The Start
 * coroutine wires the skip button to SkipLast, configures the screen-skip controller with two skip
 * frames and three callbacks, then fills each bonus slot with an asynchronously loaded card,
 * currency, item or star-piece image, a level material and an optional label. Timeline events call
 * CheckPoint_01 and CheckPoint_02 to advance the screen-skip count, and End turns both skip
 * controls off, stops the timeline and raises the animator event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// SceneGachaBonusのスクリプト.
/// ボーナスガチャシーンを制御します。Timeline上でGameObject activeによって呼ばれます。
/// </summary>	
public class SceneGachaBonus : AnimatorTakeBase
{
	// ピリオド & スキップフレーム
	[SerializeField]
	private int frame_Skip_1st;

	[SerializeField]
	private int frame_Skip_2nd;

	// root
	[SerializeField]
	private Transform root;

	// データ
	[SerializeField]			
	private AnimatorData animatorData;

	// FX
	[SerializeField]			
	private GameObject fx;

	// 結果カード
	[SerializeField]
	private GameObject resultCard;

	// カードレリーフ
	[SerializeField]			
	private MeshRenderer[] cards;

	// ボーナスレベルテクスチャ
	[SerializeField]
    private MeshRenderer[] bonusLevels;

	// ボーナスレベルテクスチャキャッシュ
	[SerializeField]
	private MeshRenderer[] cacheBonusLevels;

    //ボーナス上限到達によるラベル（Object）
    [SerializeField]
    private GameObject[] labels;

	void OnDestroy()
	{
		// Clears the skip button's click handler so the shared controller keeps no delegate
		// pointing at this destroyed object.
		if (SkipController.Instance != null)
		{
			SkipController.Instance.ResetClickEvent();
		}	
	}

    void Start()
	{
		RsUtil.StartCoroutineSafe(this, SetView());
	}

	IEnumerator SetView()
	{
		// Root取得
		root = transform.parent;

		// SkipController取得
        SkipController buttonSkipController = SkipController.Instance;

		if (buttonSkipController != null){
			// The skip button calls SkipLast by method name.
			EventDelegate skipClickEvent = new EventDelegate(this, "SkipLast");	
			buttonSkipController.ResetClickEvent();
			buttonSkipController.SetClickEvent(skipClickEvent);
			buttonSkipController.SkipOn (SkipController.SkipSizeType.Default);

            // depthを下げないようにここで設定
            UIBarrier barrier = RsGUIManager.GetFadeBarrier();
            // Places the skip button above the fade barrier, e.g. barrier depth 500 gives 1500, or
            // uses 10000 when there is no barrier.
            int depth = (barrier == null) ? 10000 : barrier.depth + 1000;
            buttonSkipController.SetDepth(depth);
		}

		// ScreenSkipController取得
		ScreenSkipController screenSkipController = ScreenSkipController.Instance;

		if (screenSkipController != null)
		{
			screenSkipController.skipTakeName = "START";
			screenSkipController.skipLimit = 3;

			// Skip targets in the "START" take, in order: frame_Skip_1st then frame_Skip_2nd.
			screenSkipController.skipFrameList = new List<int>();
			screenSkipController.skipFrameList.Add (frame_Skip_1st);
			screenSkipController.skipFrameList.Add (frame_Skip_2nd);

			if (screenSkipController.skipCallbackList == null) {
				screenSkipController.skipCallbackList = new List<System.Action> ();
			}
			// Clearing before adding keeps exactly three callbacks even when the list object is
			// reused from an earlier scene; the first entry is null.
			screenSkipController.skipCallbackList.Clear ();
			screenSkipController.skipCallbackList.Add (null);
			screenSkipController.skipCallbackList.Add (() => ButtonSkip_OFF());
			screenSkipController.skipCallbackList.Add (End);

			screenSkipController.SkipOn();
		}

		// カードレリーフ取得
		int times = masterDataManager.AnimationGachaData.BonusTimes;
		// Each index i reads the same position in the bonus card, category, level and decide
		// arrays, so all of them, plus cards and non-empty labels, must hold at least BonusTimes
		// entries.
		for(int i=0; i<times; i++)
		{
			int cardId = masterDataManager.AnimationGachaData.OutBonusCardID[i];
			masterDataManager.eAssetCategory categoryId = masterDataManager.AnimationGachaData.BonusAssetCategoryArray[i];
			LogHelper.Log(" ################# i : " + i + " categoryId : " + categoryId.ToString() + " , cardId : " + cardId);
			// A single bonus shows the full image; two or more show icons, e.g. BonusTimes 3 loads
			// three icons.
			bool icon = (times == 1) ? false : true;
			SetBonusTexture(cards[i].gameObject, categoryId, cardId, icon, false);

			// ボーナスレベルテクスチャ取得
			int bonusLevel = masterDataManager.AnimationGachaData.OutBonusLevel[i];
			// The bonus level is used as an index into the cache, e.g. level 2 copies the material
			// of cacheBonusLevels[2] onto slot i.
			if(bonusLevels != null && cacheBonusLevels != null &&
			   bonusLevels[i] != null && cacheBonusLevels[bonusLevel] != null)
			{
				bonusLevels[i].material = cacheBonusLevels[bonusLevel].material;
			}

            //埋まったかラベル文字(上限到達によるボーナス配布は埋まってないラベルを非表示にする)
            if(0 < labels.Length)
            {
				//上限到達時はtrueが入る
                bool bonusDecide = masterDataManager.AnimationGachaData.IsOutBonusDecide[i];
				
                // The label is shown only when IsOutBonusDecide is true for that slot; an empty
                // labels array skips this step entirely.
                if (labels[i] != null)
                {
                    labels[i].SetActive(bonusDecide);
                }
			}
		}

		// Contains no wait, so all setup completes in the coroutine's first step during Start.
		yield break;
	}

	/// <summary>
	/// Starts an asynchronous load chosen by category and icon flag; the callback later applies the
	/// result to go, and a category with no case loads nothing.
	/// </summary>
	private void SetBonusTexture(GameObject go, masterDataManager.eAssetCategory categoryId, int assetValue, bool icon = true, bool isEffect = true)
	{
		if(go == null)
		{
			return;
		}

		switch(categoryId)
		{
		// カード
		case masterDataManager.eAssetCategory.CARD:
			if(icon)
			{
				// isEffect is passed only to the card loaders; the other categories ignore it.
				RsSingleton<RsAssetManager>.Instance.LoadCardIconMaterialAsync(assetValue, null, (x) => { SetMaterial(go, x, assetValue, false); }, isEffect);
			}
			else
			{
				RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(assetValue, null, (x) => { SetMaterial(go, x, assetValue, false); }, isEffect);
			}
			break;
		// 通貨
		case masterDataManager.eAssetCategory.MONEY:
			if(icon)
			{
				RsSingleton<RsAssetManager>.Instance.LoadMoneyIconAsync((x) => { SetTexture(go, x); });
			}
			else
			{
				RsSingleton<RsAssetManager>.Instance.LoadMoneyImageAsync((x) => { SetMaterial(go, x, assetValue, false); });
			}
			break;
		// アイテム
		case masterDataManager.eAssetCategory.ITEM:
			if(icon)
			{
				RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync((int)assetValue, (x) => { SetTexture(go, x); });
			}
			else
			{
				RsSingleton<RsAssetManager>.Instance.LoadItemImageAsync((int)assetValue, (x) => { SetMaterial(go, x, assetValue, false); });
			}
			break;
			// 星くず
		case masterDataManager.eAssetCategory.STAR_PIECE:
			if(icon)
			{
				// Star pieces apply a texture for both icon and full image, unlike cards, currency
				// and items, whose full images go through SetMaterial.
				RsSingleton<RsAssetManager>.Instance.LoadCristalIconAsync((int)assetValue, (x) => { SetTexture(go, x); });
			}
			else
			{
				RsSingleton<RsAssetManager>.Instance.LoadCristalImageAsync((int)assetValue, (x) => { SetTexture(go, x); });
			}
			break;
		}
	}

	/// <summary>
	///チェックポイント1
	/// </summary>
	public void CheckPoint_01()
	{
		LogHelper.Log("ScreenSkip : CheckPoint_01");

		if (ScreenSkipController.Instance != null)
		{
			// Each checkpoint reached on the timeline advances the screen-skip controller by one
			// step.
			ScreenSkipController.Instance.CountUp();
		}
	} 

	/// <summary>
	///チェックポイント2
	/// </summary>
	public void CheckPoint_02()
	{
		LogHelper.Log("ScreenSkip : CheckPoint_02");

		if (ScreenSkipController.Instance != null)
		{
			ScreenSkipController.Instance.CountUp();
		}	
	}

	/// <summary>
	///アニメーションを破棄
	/// </summary>
	private void PauseAndStop()
	{
		AnimatorTimeline.Pause();
		AnimatorTimeline.Stop();
	}

	private void ButtonSkip_OFF()
	{
		if (SkipController.Instance != null)
		{
			SkipController.Instance.SkipOff();
			// Drops the skip button back to depth 1000 after hiding it.
			SkipController.Instance.SetDepth(1000);
		}	
	} 

	private void ScreenSkip_OFF()
	{
		if (ScreenSkipController.Instance != null)
		{
			ScreenSkipController.Instance.SkipOff();
		}	
	}

	/// <summary>
	/// 既存機能との干渉を避けるためここでタップガードを張る
	/// </summary>
	public void ShowTouch()
	{	
		ScreenSkipController scs = ScreenSkipController.Instance;
		if (scs != null)
		{
			scs.ShowTouch();
		}
	}

	/// <summary>
	/// enableするためのScreenSkipController倒置を行う
	/// </summary>
	private void SkipLast()
	{
		LogHelper.Log("ScreenSkip : SkipLast");

		// Skipping to the end is requested only once; later presses do nothing after IsSkipLast
		// becomes true.
		if (ScreenSkipController.Instance != null && ScreenSkipController.Instance.IsSkipLast() == false)
		{
			ScreenSkipController.Instance.SkipLast();
		}
	}

	/// <summary>
	/// 最後
	/// </summary>
	private void End()
	{
		LogHelper.Log("ScreenSkip : End");

		// Both skip controls are turned off and the timeline stopped before the animator event is
		// raised.
		ButtonSkip_OFF();
		ScreenSkip_OFF();

		// アニメーション停止
		PauseAndStop();	

		// タイムラインから来る信号
		_AnimatorEvent();
	}
}

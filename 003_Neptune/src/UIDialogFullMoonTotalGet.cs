/*
 * Shows counts for four items, ids 13 to 16. Normal-quest counts come from
 * FullMoonNormalQuestRewardCount, extra counts come from FullMoonRewardStatus shown against their
 * maximum, and their sum is shown as the owned total. Init starts each icon load into three
 * textures, waits a frame, reads both master-data sources and writes every label through
 * SetLabelFullMoon or SetLabelFullMoonSingle, which skip null labels and colour only the count.
 * OnShown starts the canvas fade-in separately from Init, and CloseDialog offers a fade-out before
 * the base close.
 */
using System.Collections;
using UnityEngine;

using MasterDataTable;

/// <summary>
/// イベント限定-アイテム所持個数表示画面
/// </summary>
public class UIDialogFullMoonTotalGet : UIDialog
{
	/// <summary>
	/// Canvas for CanvasIn in Init and for the fade-in and fade-out coroutines.
	/// </summary>
	[SerializeField]
	private UICanvasWidgetBase canvas;

	/// <summary>
	/// Counts from normal quests, shown without a maximum.
	/// </summary>
	[Header("通常")]
	[SerializeField]
	private UILabel				mLabelNormal_R = null;

	[SerializeField]
	private UILabel				mLabelNormal_RR = null;

	[SerializeField]
	private UILabel				mLabelNormal_S = null;

	[SerializeField]
	private UILabel				mLabelNormal_SS = null;

	/// <summary>
	/// Extra counts, shown as count/max.
	/// </summary>
	[Header("エクストラ")]
	[SerializeField]
	private UILabel				mLabelExtra_R = null;

	[SerializeField]
	private UILabel				mLabelExtra_RR = null;

	[SerializeField]
	private UILabel				mLabelExtra_S = null;

	[SerializeField]
	private UILabel				mLabelExtra_SS = null;

	/// <summary>
	/// Sum of the normal and extra counts for each id.
	/// </summary>
	[SerializeField]
	private UILabel				mLabelTotal_R = null;

	[SerializeField]
	private UILabel				mLabelTotal_RR = null;

	[SerializeField]
	private UILabel				mLabelTotal_S = null;

	[SerializeField]
	private UILabel				mLabelTotal_SS = null;

	/// <summary>
	/// Each id's icon is assigned to its plain, N and Ex textures in one callback; the load starts
	/// only if all three are assigned.
	/// </summary>
	[SerializeField]
	private UITexture				textureIcon_R = null;

	[SerializeField]
	private UITexture				textureIcon_RR = null;

	[SerializeField]
	private UITexture				textureIcon_S = null;

	[SerializeField]
	private UITexture				textureIcon_SS = null;

	[SerializeField]
	private UITexture				textureIconN_R = null;

	[SerializeField]
	private UITexture				textureIconN_RR = null;

	[SerializeField]
	private UITexture				textureIconN_S = null;

	[SerializeField]
	private UITexture				textureIconN_SS = null;

	[SerializeField]
	private UITexture				textureIconEx_R = null;

	[SerializeField]
	private UITexture				textureIconEx_RR = null;

	[SerializeField]
	private UITexture				textureIconEx_S = null;

	[SerializeField]
	private UITexture				textureIconEx_SS = null;

	/// <summary>
	/// 初期化
	/// </summary>
	protected override IEnumerator Init()
	{
		// データダンプ
		if( masterDataManager.Instance.FullMoonRewardStatus != null )
			masterDataManager.Instance.FullMoonRewardStatus.DumpLog();

		// アイテムアイコン取得
		if( textureIcon_R != null && textureIconN_R != null && textureIconEx_R != null )
			RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(13, x=>{ textureIcon_R.mainTexture = x; textureIconN_R.mainTexture = x; textureIconEx_R.mainTexture = x; });
		if( textureIcon_RR != null && textureIconN_RR != null && textureIconEx_RR != null )
			RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(14, x=>{ textureIcon_RR.mainTexture = x; textureIconN_RR.mainTexture = x; textureIconEx_RR.mainTexture = x; });
		if( textureIcon_S != null && textureIconN_S != null && textureIconEx_S != null )
			RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(15, x=>{ textureIcon_S.mainTexture = x; textureIconN_S.mainTexture = x; textureIconEx_S.mainTexture = x; });
		if( textureIcon_SS != null && textureIconN_SS != null && textureIconEx_SS != null )
			RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(16, x=>{ textureIcon_SS.mainTexture = x; textureIconN_SS.mainTexture = x; textureIconEx_SS.mainTexture = x; });

		yield return null;

		// 通常報酬数値格納
		int countNormal_R  = masterDataManager.Instance.FullMoonNormalQuestRewardCount.rCount;
		int countNormal_RR = masterDataManager.Instance.FullMoonNormalQuestRewardCount.rrCount;
		int countNormal_S  = masterDataManager.Instance.FullMoonNormalQuestRewardCount.sCount;
		int countNormal_SS = masterDataManager.Instance.FullMoonNormalQuestRewardCount.ssCount;

		// 全体の報酬取得状況
		uFullMoonRewardStatus reward = masterDataManager.Instance.FullMoonRewardStatus;

		// Without a reward status, the normal counts still show, the extra labels read 0/0 and the
		// totals read 0, and Init returns before CanvasIn.
		if( reward == null )
		{
			LogHelper.LogWarning("reward null!");

			// 通常の欠片
			SetLabelFullMoonSingle(mLabelNormal_R , countNormal_R);
			SetLabelFullMoonSingle(mLabelNormal_RR, countNormal_RR);
			SetLabelFullMoonSingle(mLabelNormal_S , countNormal_S);
			SetLabelFullMoonSingle(mLabelNormal_SS, countNormal_SS);

			// エクストラの欠片
			SetLabelFullMoon(mLabelExtra_R , 0, 0);
			SetLabelFullMoon(mLabelExtra_RR, 0, 0);
			SetLabelFullMoon(mLabelExtra_S , 0, 0);
			SetLabelFullMoon(mLabelExtra_SS, 0, 0);

			// 所持数
			SetLabelFullMoonSingle(mLabelTotal_R , 0);
			SetLabelFullMoonSingle(mLabelTotal_RR, 0);
			SetLabelFullMoonSingle(mLabelTotal_S , 0);
			SetLabelFullMoonSingle(mLabelTotal_SS, 0);
			yield break;
		}

		// Find returns the first entry whose assetValue matches; a missing id yields null and is
		// shown as 0.
		uFullMoonRewardItemData rewardR  = reward.rewardStatus.Find( x => x.assetValue == 13 );
		uFullMoonRewardItemData rewardRR = reward.rewardStatus.Find( x => x.assetValue == 14 );
		uFullMoonRewardItemData rewardS  = reward.rewardStatus.Find( x => x.assetValue == 15 );
		uFullMoonRewardItemData rewardSS = reward.rewardStatus.Find( x => x.assetValue == 16 );

		int rMax  = rewardR  == null ? 0 : rewardR.numMax;
		int rrMax = rewardRR == null ? 0 : rewardRR.numMax;
		int sMax  = rewardS  == null ? 0 : rewardS.numMax;
		int ssMax = rewardSS == null ? 0 : rewardSS.numMax;

		int r  = rewardR  == null ? 0 : rewardR.num;
		int rr = rewardRR == null ? 0 : rewardRR.num;
		int s  = rewardS  == null ? 0 : rewardS.num;
		int ss = rewardSS == null ? 0 : rewardSS.num;

		//---------------------------
		// 欠片所持状況、ラベルに設定
		//---------------------------
		// 通常の欠片
		SetLabelFullMoonSingle(mLabelNormal_R, countNormal_R);
		SetLabelFullMoonSingle(mLabelNormal_RR, countNormal_RR);
		SetLabelFullMoonSingle(mLabelNormal_S, countNormal_S);
		SetLabelFullMoonSingle(mLabelNormal_SS, countNormal_SS);

		// エクストラの欠片
		SetLabelFullMoon(mLabelExtra_R , r, rMax);
		SetLabelFullMoon(mLabelExtra_RR, rr, rrMax);
		SetLabelFullMoon(mLabelExtra_S , s, sMax);
		SetLabelFullMoon(mLabelExtra_SS, ss, ssMax);

		// 所持数
		// 両方足して表示
		SetLabelFullMoonSingle(mLabelTotal_R , r + countNormal_R);
		SetLabelFullMoonSingle(mLabelTotal_RR, rr + countNormal_RR);
		SetLabelFullMoonSingle(mLabelTotal_S , s + countNormal_S);
		SetLabelFullMoonSingle(mLabelTotal_SS, ss + countNormal_SS);

		// イン開始
		canvas.CanvasIn();

		yield break;
	}

	/// <summary>
	/// The fade-in starts after base.OnShown, not inside Init.
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();
		this.StartCoroutineSafe(StartInitAnim());
	}

	/// <summary>
	/// Wraps FadeIn so that its completion can be awaited as one coroutine.
	/// </summary>
	private IEnumerator StartInitAnim()
	{
		yield return this.StartCoroutineSafe(canvas.FadeIn(false));
	}

	// アウトアニメーションが必要な場合使う
	private void CloseDialog()
	{
		// Starts co_CloseDialog by its name string, which must match the method below.
		this.StartCoroutineSafe("co_CloseDialog");
	}
	private IEnumerator co_CloseDialog()
	{
		// The base close runs only after FadeOut finishes, and it calls base directly, so this
		// class's logging override is not run.
		yield return this.StartCoroutineSafe(canvas.FadeOut(false, false));
		base.OnClick_BackButton();
	}

	protected override void OnShow()
	{
		base.OnShow();
	}

	/// <summary>
	/// 閉じるボタンが押されたとき
	/// </summary>
	public override void OnClick_BackButton()
	{
		LogHelper.Log("UIDialogFullMoonGetFullMoonList");

		base.OnClick_BackButton();
	}

	/// <summary>ラベル設定</summary>
	private void SetLabelFullMoon( UILabel label, int count, int max )
	{
		if( label == null )
			return;

		// Example: count 2 and max 5 give "[ffd800]2[-]/5", colouring only the count.
		label.text = "[ffd800]" + count.ToString() + "[-]/" + max.ToString();
	}

	/// <summary>シングルラベル設定</summary>
	private void SetLabelFullMoonSingle( UILabel label, int count )
	{
		if( label == null )
			return;

		// Same colour tag as SetLabelFullMoon, but with no maximum: count 7 gives "[ffd800]7[-]".
		label.text = "[ffd800]" + count.ToString() + "[-]";

	}
}

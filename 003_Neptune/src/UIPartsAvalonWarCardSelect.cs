/*
 * Panel for choosing free or paid holy water for a purification, showing the enemy's name and rank
 * and the point and gacha stone rewards for each result grade. Init collects the child button
 * tweens, stores the parameters, fills the labels and returns the coroutine that loads the
 * animator controller. A free or paid tap locks the buttons through isClick and sends a save
 * request, built from BattleManager's quest data, together with reload requests. It then calls the
 * select callback, and IsSelectPay tells the caller which side was picked. PlayResult shows the
 * rewards for a grade and fires the result animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsAvalonWarCardSelect : MonoBehaviour
{

	#region SerializeField

	[SerializeField]
	Animator animator;

	// header ---------------------------

	[Header("header")]

	[SerializeField]
	List<UICompositeToggle> toggleRareList;

	[SerializeField]
	UILabel labelEnemyName;

	[SerializeField]
	UILabel labelPointPerfect;

	[SerializeField]
	UILabel labelPointSuccess;

	[SerializeField]
	UILabel labelPointFault;

	[SerializeField]
	UILabel labelGachaStonePerfect;

	[SerializeField]
	UILabel labelGachaStoneSuccess;

	[SerializeField]
	UILabel labelGachaStoneFault;

	// button ---------------------------

	List<UIButtonTween> buttonList;

	[Header("button")]

	[SerializeField]
	UILabel labelHolyWaterPayNum;

	[SerializeField]
	UITexture textureHolyWaterFree;

	[SerializeField]
	UITexture textureHolyWaterPay;

	// result ---------------------------
	
	[Header("result")]

	[SerializeField]
	UILabel labelResultPoint;

	[SerializeField]
	UILabel labelResultGachaStone;

	[SerializeField]
	UITexture textureGreatSuccess;

	[SerializeField]
	UITexture textureSuccess;

	[SerializeField]
	UITexture textureFailure;

	#endregion


	#region private member

	bool isSelectPay;
	System.Action selectCallback;

	/// <summary>
	/// Backing field of isClick; setting isClick enables or disables every collected button tween.
	/// An empty or unset list logs a warning and calls Debug.Break, which pauses the Unity editor.
	/// </summary>
	bool _isClick;

	int holyWaterPayNum;

	string enemyName;
	int enemyRank;
	int enemyNum;

	uAvalonWarResultCntx resultPoint;
	uAvalonWarResultCntx resultGachaStone;

	public bool IsSelectPay
	{
		get { return isSelectPay; }
	}

	bool isClick
	{
		get { return _isClick; }
		set
		{
			_isClick = value;
			if ((buttonList == null) || (buttonList.Count <= 0))
			{
				Debug.LogWarning("@@@@@@ buttonList is null");
				Debug.Break();
				return;
			}
			foreach (var button in buttonList)
			{
				UISupporter.SetEnableButtonTween(button, !_isClick);
			}
		}
	}

	/// <summary>
	/// セットアップ タップ時エフェクトボタンリスト
	/// </summary>
	void SetupButtonList()
	{
		// SetupButtonList must run before isClick is set, or the setter finds no buttons.
		buttonList = new List<UIButtonTween>();;

		UIButtonTween[] Components = GetComponentsInChildren<UIButtonTween>();
		foreach (var button in Components)
		{
			buttonList.Add(button);
		}
	}

	#endregion


	#region public function and coroutine

	/// <summary>
	/// 初期化
	/// </summary>
	public Coroutine Init(int enemyId, int enemyRank, int enemyNum, uAvalonWarResultCntx resultPoint, uAvalonWarResultCntx resultGachaStone)
	{
		SetupButtonList();

		isClick = false;

		SetParam(enemyId, enemyRank, enemyNum, resultPoint, resultGachaStone);

		RefreashUI();

		isClick = false;

		// Only the animator controller load is returned, so yielding Init waits for it but not for
		// the three material loads started before it.
		return SetupTexture();
	}

	Coroutine SetupTexture()
	{
		RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync("Event_AvalonRaid_Result_GreatSuccess", (x) => { textureGreatSuccess.material = x; });
		RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync("Event_AvalonRaid_Result_Success", (x) => { textureSuccess.material = x; });
		RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync("Event_AvalonRaid_Result_Failure", (x) => { textureFailure.material = x; });
		return RsSingleton<RsAssetManager>.Instance.LoadAsync<RuntimeAnimatorController>("UIPartsAvalonRaidOrbSelect", (x) => { animator.runtimeAnimatorController = x; });
	}

	/// <summary>
	/// パラメータセット
	/// </summary>
	void SetParam(int enemyId, int enemyRank, int enemyNum, uAvalonWarResultCntx resultPoint, uAvalonWarResultCntx resultGachaStone)
	{
		// The name stays empty when no enemy data is found for the id.
		enemyName = string.Empty;
		EnemyData enemyData = masterDataManager.Instance.GetEnemyData(enemyId);
		if (enemyData)
		{
			enemyName = enemyData.EnemyName;
		}

		this.resultPoint = resultPoint;
		this.resultGachaStone = resultGachaStone;

		this.enemyRank = enemyRank;
		this.enemyNum = enemyNum;
	}

	/// <summary>
	/// 表示を更新
	/// </summary>
	void RefreashUI()
	{
		if (labelEnemyName) labelEnemyName.text = enemyName;
		if (labelPointPerfect) labelPointPerfect.text = resultPoint.perfect.ToString();
		if (labelPointSuccess) labelPointSuccess.text = resultPoint.success.ToString();
		if (labelPointFault) labelPointFault.text = resultPoint.fault.ToString();
		if (labelGachaStonePerfect) labelGachaStonePerfect.text = resultGachaStone.perfect.ToString();
		if (labelGachaStoneSuccess) labelGachaStoneSuccess.text = resultGachaStone.success.ToString();
		if (labelGachaStoneFault) labelGachaStoneFault.text = resultGachaStone.fault.ToString();

		foreach (var toggle in toggleRareList)
		{
			// Rank is 1-based and the toggle index 0-based, so rank 3 selects index 2.
			toggle.indexValue = (enemyRank - 1);
		}

		UIAvalonWar.SetUIHolyWaterPay(textureHolyWaterPay);
		UIAvalonWar.SetUIHolyWaterFree(textureHolyWaterFree);

		RefreashHolyWaterPayNum();
	}

	/// <summary>
	/// 所持聖水数更新
	/// </summary>
	public void RefreashHolyWaterPayNum()
	{
		if (labelHolyWaterPayNum) labelHolyWaterPayNum.text = UIAvalonWar.HolyWaterNumString;
	}

	/// <summary>
	/// 選択コールバックセッツ
	/// </summary>
	public void SetSelectCallback(System.Action callback)
	{
		selectCallback = callback;
	}

	/// <summary>
	/// 無料側選択
	/// </summary>
	public void OnClick_Free()
	{
		// The first tap sets isClick and locks the buttons, so later taps return here while the
		// save runs.
		if (isClick) return;
		isClick = true;

		RsUtil.StartCoroutineSafe(this, AccessSave(false, () =>
		{
			// 終了コールバック呼ぶ
			selectCallback();
		}));
	}

	/// <summary>
	/// 聖水ガラスゴ側選択
	/// </summary>
	public void OnClick_Pay()
	{
		if (isClick) return;

		// 聖水数で分岐
		if (UIAvalonWar.HolyWaterNum <= 0)
		{
			// With no paid holy water, this hands off to UIAvalonWar.OnClick_HolyWaterPay and
			// leaves the buttons unlocked.
			UIAvalonWar.OnClick_HolyWaterPay();
			return;
		}

		isClick = true;

		// The callback invokes selectCallback directly, so SetSelectCallback must have been called
		// before a tap.
		RsUtil.StartCoroutineSafe(this, AccessSave(true, () =>
		{
			// 終了コールバック呼ぶ
			selectCallback();
		}));
	}

	/// <summary>
	/// 保存
	/// </summary>
	IEnumerator AccessSave(bool isPay, System.Action postProc)
	{
		// Recorded before any request, so IsSelectPay reflects the choice even when the debug flag
		// skips the save.
		isSelectPay = isPay;

		// With IsDebugForceWar set, no request is sent, but postProc still runs.
		if (!UISupporter.Instance.IsDebugForceWar)
		{
			var requestList = new System.Collections.Generic.List<APIRequestBase>();

			// 保存リクエスト
			var request = new APIRequestAvalonWarSavePurification();
			// The save carries the quest execution data and current turn, the holy water type, the
			// rank and the enemy count. The war top and item list are reloaded in the same call,
			// and errors are ignored, so postProc runs either way.
			BattleManagerApi.SetRequestSaveBase(request, BattleManager.Instance.QuestExecutionData, BattleManagerApi.ACTION_TYPE.AVALON_WAR, BattleManager.Instance.CurrentTurn);
			request.SetHolywaterType(isPay);
			request.SetRare(enemyRank);
			request.SetEnemyNum(enemyNum);
			requestList.Add(request);

			// 他情報リロードリクエスト
			requestList.Add(new APIRequestAvalonWarTop());
			requestList.Add(new APIRequestItemList());

			// resultは見ない
			yield return APIAgent.Instance.Access<APIResponseAvalonWarSavePurification>(requestList,
				(res) =>
				{
				},
				(error) =>
				{
				});
		}

		// 終了コールバック呼ぶ
		if (postProc != null) postProc();

		yield break;
	}

	/// <summary>
	///アニメーションでワイプのやつ再生
	/// </summary>
	public void StartPlay()
	{
		// Clears UIend and Result so triggers left from an earlier PlayResult do not fire at the
		// start of a new play.
		animator.ResetTrigger("UIend");
		animator.ResetTrigger("Result");
	}

	/// <summary>
	/// アニメーションでワイプのやつ再生
	/// </summary>
	public void PlayResult(UIAvalonWar.RESUlT result)
	{
		if (labelResultPoint)
		{
			// The grade picks the matching reward; a value outside the three grades shows 0.
			int point = 0;
			switch (result)
			{
				case UIAvalonWar.RESUlT.PERFECT: point = resultPoint.perfect; break;
				case UIAvalonWar.RESUlT.SUCCESS: point = resultPoint.success; break;
				case UIAvalonWar.RESUlT.FAULT: point = resultPoint.fault; break;
				default: break;
			}

			labelResultPoint.text = point.ToString();
		}

		if (labelResultGachaStone)
		{
			int stone = 0;
			switch (result)
			{
				case UIAvalonWar.RESUlT.PERFECT: stone = resultGachaStone.perfect; break;
				case UIAvalonWar.RESUlT.SUCCESS: stone = resultGachaStone.success; break;
				case UIAvalonWar.RESUlT.FAULT: stone = resultGachaStone.fault; break;
				default: break;
			}

			labelResultGachaStone.text = stone.ToString();
		}

		// WinLose is set before the triggers, so the result state can read the grade.
		animator.SetInteger("WinLose", (int)result);
		animator.SetTrigger("UIend");
		animator.SetTrigger("Result");
	}

	#endregion

}

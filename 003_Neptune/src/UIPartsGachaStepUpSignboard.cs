using UnityEngine;
using System.Collections;

/// <summary>
/// UIPartsGachaStepUpSignboard.
/// </summary>
public class UIPartsGachaStepUpSignboard : UIParts 
{
	/// <summary>
	/// アニメ開始
	/// </summary>
	[SerializeField]
	private AnimationTransformController AnimationStart;
	/// <summary>
	/// アニメ終了
	/// </summary>
	[SerializeField]
	private AnimationTransformController AnimationEnd;

	/// <summary>
	/// 看板
	/// </summary>
	[SerializeField]
	private UICompositeToggle toggleBoard;

	/// <summary>
	/// ステップラベル.
	/// </summary>
	[SerializeField]
	private UILabel LabelStep;

	/// <summary>
	/// 表示設定.
	/// </summary>
	public void SetView(int stepId, int maxRarity)
	{
		// Logged under the SceneGacha2 tag.
		LogHelper.Log ("SceneGacha2 : stepId : " + stepId);
		LogHelper.Log ("SceneGacha2 : maxRarity : " + maxRarity);

		// ステップ
		this.LabelStep.text = "ステップ" + (stepId + 1);
		// 看板
		this.toggleBoard.SetIndexValue(maxRarity);

		// Moves the signboard up to its grandparent. This throws unless the object has a parent
		// and a grandparent.
		this.transform.parent = transform.parent.transform.parent.transform;
		// アニメーション
		RsUtil.StartCoroutineSafe(this, this.StartAnimation());
	}

	/// <summary>
	/// 内部関数.開始アニメ
	/// </summary>
	/// <returns></returns>
	private IEnumerator StartAnimation()
	{
		// The start animation begins half a second after SetView.
		yield return new WaitForSeconds(0.5f);
		this.AnimationStart.AnimationSequence();
	}

	/// <summary>
	/// 終了アニメ
	/// </summary>
	public void EndAnimation()
	{
		this.AnimationEnd.AnimationSequence();
		RsUtil.StartCoroutineSafe(this, this.DestroyObject());
	}

	/// <summary>
	/// 内部関数.オブジェクト破棄.
	/// </summary>
	/// <returns></returns>
	private IEnumerator DestroyObject()
	{
		// Gives the end animation 2 seconds to play before the object is destroyed.
		yield return new WaitForSeconds(2.0f);
		Destroy(gameObject);
	}
}

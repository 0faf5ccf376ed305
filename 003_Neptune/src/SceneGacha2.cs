using UnityEngine;

/// <summary>
/// ガチャ演出のシーン: the rare gacha's take, played from its start frame once the player drags,
/// with a step-up gacha's signboard set from the draw.
/// </summary>
public class SceneGacha2 : AnimatorBase
{
	private const string TakeName = "START";

	[SerializeField]
	private int _Frame_StartAnimation;

	[SerializeField]
	private GameObject CancelGameObject;

	/// <summary>
	/// Startアニメーションから始める
	/// </summary>
	public void StartAnimation()
	{
		if (CancelGameObject)
		{
			AnimatorBase.CancelAMTweens(CancelGameObject);
		}
		AnimatorTimeline.PlayFromFrame(TakeName, _Frame_StartAnimation, false);
	}

	/// <summary>
	/// 表示設定: a step-up signboard in the scene shows the step and the draw's best rarity.
	/// </summary>
	public void SetView()
	{
		UIPartsGachaStepUpSignboard signboard = GetComponentInChildren<UIPartsGachaStepUpSignboard>();
		if (signboard != null && masterDataManager.Instance.GachaStepUp != null)
		{
			signboard.SetView(masterDataManager.Instance.GachaStepUp.status.stepNum, (int)masterDataManager.AnimationGachaData.MaxCardRare);
		}
	}
}

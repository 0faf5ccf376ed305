/*
 * Holds a card's particle components and sizing rules. Awake switches on the ParticleActivation
 * start flags. GetStartSize turns a card width into a particle start size, scaled by card type and
 * by whether the card appears on the timeline.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// カード用のパーティクルや色々を制御するクラス
/// </summary>
public class UIPartsCardEffect : MonoBehaviour{
	// カード選択時に表示されるタイムラインのカードに合わせたスケール調整用
	private const float TIMELINE_CARD_SCALE = 3.12f;

	// パーティクルの制御用のスクリプト
	[SerializeField]
	private ParticleActivation particleActivation;
	//エフェクトのトグルスクリプト
	[SerializeField]
	private UICompositeToggle toggleParticle;
	// パーティクルの実態  0 noraml不味い感じの文字通常 1 normalキラキラ 2 kiraキラキラ
	[SerializeField]
	private List<ParticleSystem> particleSystemList;
	// パーティクルの深度を制御するクラス
	[SerializeField]
	private List<NGUIDepth> nguiDepthList;

	// パーティクルを取得する
	private ParticleSystem GetParticleSystem(int index) { return particleSystemList[index]; }

	// パーティクルの深さ制御をするスクリプトを取得する
	private NGUIDepth GetNguiDepth(int index) { return nguiDepthList[index]; }

	private void Awake()
	{
		// enableEmissionとenableRendererはデフォルトではfalseなのでここでtrueにする
		particleActivation.enableEmissionOnStart = true;
		particleActivation.enableRendererOnStart = true;
	}

	/// <summary>
	/// 起動
	/// </summary>
	/// <param name="type"></param>
	public void Boot(TOGGLE_TYPE type, float width, int depth, int sortingLayer = -1, float scale = 1f) {
	}

	/// <summary>
	/// 再生時のスケールを取得する
	/// </summary>
	/// <param name="type"></param>
	/// <param name="scale"></param>
	/// <returns></returns>
	private float GetStartSize(TOGGLE_TYPE type, float width, bool isTimeline) {
		// クエストカード
		float timelineScale = isTimeline ? TIMELINE_CARD_SCALE : 1.0f;

		// Coming from quest card select replaces the timeline factor whether or not isTimeline is
		// set.
		if( masterDataManager.Instance.IsFromQuestCardSelect) {
			timelineScale = 2.42105f;
		}

		// Each type divides the width by its base width and applies its own factor. For example,
		// KIRA_ICON at width 500 gives 1.025 off the timeline and 1.025 × 3.12 ≈ 3.2 on it.
		switch (type) {
		case TOGGLE_TYPE.KIRA_ICON:
			return (width / 500.0f * 1.025f) * timelineScale;
		case TOGGLE_TYPE.KIRA_IMAGE:
			return (width / 170.0f * 0.29f) * timelineScale; 
		case TOGGLE_TYPE.NORMAL_IMAGE:
			return (width / 170.0f * 0.58f) * timelineScale; 
		}

		return (width / 402.0f * 0.71f) * timelineScale;
	}
	public enum TOGGLE_TYPE {
		KIRA_ICON,		// キラアイコン
		NORMAL_IMAGE,	// ノーマルイメージ
		KIRA_IMAGE,		// キライメージ
	}
}

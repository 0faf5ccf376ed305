/*
 * Sets up one world button on the quest world map. SetUpWorldIcons tags the button tween with the
 * world id and loads the world's icon material asynchronously; a click is forwarded to the
 * callback. Normal and another-dimension worlds load different icon paths into different textures,
 * and the another-dimension icon and effect are shown only for the latter.
 */
using UnityEngine;

using System;

using System.Collections;
using System.Collections.Generic;

public class UIPartsQuestWorldIcon : MonoBehaviour {

	// ダンジョンアイコン
	[SerializeField] public UITexture textureWorldIcon;
	// ダンジョンに対するトグル
	[SerializeField] public UICompositeToggle toggleWorldCount;

	// クリア可能数.非マテダンジョン用
	[SerializeField] public UILabel labelJobCountNonMat;
	// クリア可能数.通常ダンジョン用
	[SerializeField] public UILabel labelJobCount;
	// 高難易度クリア可能数.非マテダンジョン用
	[SerializeField] public UILabel labelRaidCountNonMat;
	// 高難易度クリア可能数.通常ダンジョン用
	[SerializeField] public UILabel labelRaidCount;
	// マテリアル発掘数
	[SerializeField] public UILabel labelMaterialCount;

	// ワールドのクリア状況マーク
	[SerializeField] public UISprite worldClearIconSprite;

	// 新規記念マーク
	[SerializeField] public UISprite newWorldIconSprite;
	// 初回クリア演出
	[SerializeField] public AnimationTransformController clearAnimationController;

	// イカイディメンジョン
	[SerializeField] public UITexture anotherDimmensionIcon;
	[SerializeField] public GameObject anotherDimmensionEffect;

	[HideInInspector]
	public System.Action <int> callback;

	[SerializeField]
	UIButtonTween buttonTween;

	/// <summary>
	/// Sets up the world icon.
	/// </summary>
	/// <param name="isAnotherDim"> If set to <c>true</c> is another dim.</param>
	/// <param name="worldId"> World id.</param>
	public IEnumerator SetUpWorldIcons(bool isAnotherDim, int worldId) {

		// ワールドボタンのworldid対応付け
		buttonTween.commandValue = worldId;

		// 異界じゃないときはFalse
		if(isAnotherDim == false) {
			/**
			 * 通常モード
			 */

			// 異界アイコンはOffる
			anotherDimmensionIcon.gameObject.SetActive(false);
			// Normal mode hides the another-dimension parts before loading, so they stay hidden
			// whatever an earlier call set.
			anotherDimmensionEffect.SetActive(false);

			// D2 pads the id to two digits: world 7 loads quest01_map_icon_07.
			string path = "quest01_map_icon_" + string.Format("{0:D2}", worldId);

			// Material化
			yield return RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync(path, (x) => {
				// A failed load leaves the previous material in place.
				if (x != null) {
					textureWorldIcon.material = x;
				}
			});

		} else {

			/**
			 * 異界モード
			 */
			string path = "quest01_map_icon_ikai_" + string.Format("{0:D2}", worldId % 500);
			// Another-dimension ids are reduced modulo 500, so world 503 loads
			// quest01_map_icon_ikai_03; the icon and effect are switched on only after the load
			// finishes.
			yield return RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync(path, (x) => {
				if (x != null) {
					anotherDimmensionIcon.material = x;
				}
			});
			// 異界のアイコンはオン
			anotherDimmensionIcon.gameObject.SetActive(true);
			anotherDimmensionEffect.SetActive(true);

		} // if end

		yield return null;
	}

	/// <summary>
	/// ワールドアイコン押下時
	/// </summary>
	/// <param name="val">Value.</param>
	private void OnClick_WorldIcon(int val) {
		// If no callback is assigned, a click does nothing.
		if (callback != null) {
			callback (val);
		}
	}

}

/*
 * Plays the grand-prix GvG opening effect. It takes the current event type from the user's
 * grand-prix base info, falling back to 0. For each assigned texture it starts an asynchronous
 * load of that type's material. It then sets the open-date label and starts the animation,
 * returning its Coroutine so a caller can yield until it ends. The materials can arrive after the
 * animation has begun, and both deco textures use the same material key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// グランプリのGVG開幕演出
/// </summary>
public class UIPartsGVGStart_GPX : MonoBehaviour {

	[SerializeField]
	UITexture Texture_Shield;
	[SerializeField]
	UITexture Texture_Dragon;
	[SerializeField]
	UITexture Texture_DecoA;
	[SerializeField]
	UITexture Texture_DecoB;
	[SerializeField]
	UITexture Texture_Word;
	[SerializeField]
	UITexture Texture_WordBattle;
	[SerializeField]
	UITexture Texture_Description;
		
	[SerializeField]
	UILabel Label_OpenDate;

    [SerializeField]
    AnimationTransformController controller;

    /// <summary>
    /// _info is read only for the open-date label, but it must be non-null whenever that label is
    /// assigned.
    /// </summary>
    public Coroutine Anim(APIResponseGrandPrixInfo _info)
	{
		// Event type 0 is the fallback key when no grand-prix base info is loaded.
		int raidEventType = 0;
		APIResponseGrandPrixBaseInfo userInfo = masterDataManager.Instance.UserGrandPrixBaseInfo;
		if(userInfo != null){
			raidEventType = userInfo.CurrentEventType;
		}

		if (Texture_Shield) {
				RsSingleton<RsAssetManager>.
					Instance.LoadAssetAsync<Material>(GVGEventResources.OpeningShield(raidEventType), x =>
				{
					Texture_Shield.material = x;
				});
		}

		if (Texture_Dragon) {
				RsSingleton<RsAssetManager>.
					Instance.LoadAssetAsync<Material>(GVGEventResources.OpeningDragon(raidEventType), x =>
				{
					Texture_Dragon.material = x;
				});
		}

		if (Texture_DecoA) {
				RsSingleton<RsAssetManager>.
					Instance.LoadAssetAsync<Material>(GVGEventResources.OpeningDeco(raidEventType), x =>
				{
					Texture_DecoA.material = x;
				});
		}

		if (Texture_DecoB) {
				RsSingleton<RsAssetManager>.
					Instance.LoadAssetAsync<Material>(GVGEventResources.OpeningDeco(raidEventType), x =>
				{
					Texture_DecoB.material = x;
				});
		}

		if (Texture_Word) {
				RsSingleton<RsAssetManager>.
					Instance.LoadAssetAsync<Material>(GVGEventResources.OpeningWord(raidEventType), x =>
				{
					Texture_Word.material = x;
				});
		}

		if (Texture_WordBattle) {
				RsSingleton<RsAssetManager>.
					Instance.LoadAssetAsync<Material>(GVGEventResources.OpeningWordBattle(raidEventType), x =>
				{
					Texture_WordBattle.material = x;
				});
		}

		if (Texture_Description) {
				RsSingleton<RsAssetManager>.
					Instance.LoadAssetAsync<Material>(GVGEventResources.OpeningDescription(raidEventType), x =>
				{
					Texture_Description.material = x;
				});
		}

		if(Label_OpenDate) {
			// The label shows the start time formatted by UISupporter without the year, followed
			// by a fixed suffix.
			Label_OpenDate.text = string.Format("{0} 開幕", UISupporter.GetDateStringNoYear(_info.ExecStartTime));
		}

		// The returned coroutine completes controller.Time seconds after the animation sequence
		// starts.
		return RsUtil.StartCoroutineSafe(this, AnimCoroutine());
	}

	IEnumerator AnimCoroutine()
	{
        controller.AnimationSequence();
        yield return new WaitForSeconds(controller.Time);
	}

}

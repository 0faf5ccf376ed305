/*
 * Plays the grand-prix time-over effect. It picks the event type the same way as the opening
 * effect, defaulting to 0, and loads the same per-type Opening materials into each assigned
 * texture asynchronously. Then it runs the animation sequence. Unlike the opening effect it
 * returns nothing, so completion is reported only through the optional callback after
 * Anim.CallBackTime seconds. A button handler sends the player back through the guild-top reset
 * screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// グランプリのタイムオーバー演出（ダイアログ）
/// </summary>
public class UIPartsGVGTimeOver : MonoBehaviour
{
	[SerializeField]
	AnimationTransformController Anim;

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

	/// <summary>
	/// _endCallback may be null; the animation then plays with no completion notice.
	/// </summary>
	public void StartAnim(Action _endCallback = null)
	{
		// Event type 0 keys the materials when no grand-prix base info exists.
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

		// The animation starts without waiting for the material loads, so textures may change
		// while it is playing.
		RsUtil.StartCoroutineSafe(this, AnimCoroutine(_endCallback));
	}

	IEnumerator AnimCoroutine(Action _endCallback = null)
	{
		Anim.AnimationSequence();
		// The wait uses CallBackTime, which may differ from the controller's full duration.
		yield return new WaitForSeconds(Anim.CallBackTime);

		if(_endCallback != null)
		{
			_endCallback();
		}
	}

	/// <summary>
	/// 戻る
	/// </summary>
	void OnClick_GuildTop()
	{
		RsGUIManager.ReqScreen("UIScreenResetGuildTop", true);
	}
}

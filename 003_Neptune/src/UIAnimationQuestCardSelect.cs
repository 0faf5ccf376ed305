/*
 * Drives the card-pick stage. Enabling and disabling both reset it to a hidden state.
 * StartAnimation shows the silver or gold card entry, StartSelectAnimationGold enlarges the chosen
 * gold card, fades the others and then shows the result, and EndAnimation schedules a callback
 * after which the object deactivates itself. The start calls store the reward type index, which is
 * read later when the result toggle is shown.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIAnimationQuestCardSelect : AnimatorBase {
	/// <summary>
	/// These debug fields feed the "Debug Start Animation" context-menu entry.
	/// </summary>
	public bool m_Debug_IsGold;
	public int m_Debug_CardIndex;
	public int m_Debug_ResultIndex;

	[SerializeField] private GameObject animSilverCardIn;
	[SerializeField] private UILabel textSilver_0;
	[SerializeField] private UILabel textSilver_1;
	[SerializeField] private UILabel textSilver_2;

	[SerializeField] private AnimationTransformController animGoldCardIn;
	[SerializeField] private ParticleActivation fxGoldCard;
	[SerializeField] private UIWidget goGoldCard_0;
	[SerializeField] private UIWidget goGoldCard_1;
	[SerializeField] private UIWidget goGoldCard_2;
	[SerializeField] private UIWidget goInfoText;
	[SerializeField] private UICompositeToggle toggleResult;

	[SerializeField] private GameObject touchObject;

	private int m_selectedCardId = 3;
	private int m_selectedResultId = 4;
	private int m_rewardTypeIndex = 4;
	private int m_selectedCardIndex = 4;
	private int m_temporarySelectedCard;
	private int m_temporarySelectedResult;

	/// <summary>
	/// Written by EndAnimation and read by ExecuteCallback once the delay has passed; a later
	/// EndAnimation with a callback replaces it.
	/// </summary>
	private System.Action _callback = null;

	/// <summary>
	/// Resetting on both enable and disable means each showing starts hidden, even if it was left
	/// mid-animation. ExecuteCallback's SetActive(false) triggers the disable-side reset.
	/// </summary>
	private void OnEnable() {
		LogHelper.Log("CardSelect : OnEnable");
		this.InitializeAnimation();
	}

	private void OnDisable() {
		LogHelper.Log("CardSelect : OnDisable");
		this.InitializeAnimation();
	}
	
	private void InitializeAnimation() {
		LogHelper.Log("CardSelect : InitializeAnimation");
		// Every reference is null-checked here, so a partly assigned setup still resets.
		if (this.animSilverCardIn != null) {
			this.animSilverCardIn.SetActive(false);
		}
		if (this.textSilver_0 != null) {
			((Component)this.textSilver_0).gameObject.SetActive(false);
		}
		if (this.textSilver_1 != null) {
			((Component)this.textSilver_1).gameObject.SetActive(false);
		}
		if (this.textSilver_2 != null) {
			((Component)this.textSilver_2).gameObject.SetActive(false);
		}
		if (this.fxGoldCard != null) {
			// Counterpart of the PlayOneShot(true) that StartSelectAnimation issues.
			this.fxGoldCard.PlayOneShot(false);
		}

		if (this.goGoldCard_0 != null) {
			// Gold cards return to a row at y -154 (x -188, -0.7 and 188.8) with scale 0.9 and
			// alpha 0. StartSelectAnimation reads position and scale from here as its tween start
			// values.
			this.goGoldCard_0.transform.localPosition = new Vector3(-188f, -154f, 0f);
		}
		if (this.goGoldCard_1 != null) {
			this.goGoldCard_1.transform.localPosition = new Vector3(-0.7f, -154f, 0f);
		}
		if (this.goGoldCard_2 != null) {
			this.goGoldCard_2.transform.localPosition = new Vector3(188.8f, -154f, 0f);
		}
		if (this.goGoldCard_0 != null) {
			this.goGoldCard_0.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
		}
		if (this.goGoldCard_1 != null) {
			this.goGoldCard_1.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
		}
		if (this.goGoldCard_2 != null) {
			this.goGoldCard_2.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
		}
		if (this.goGoldCard_0 != null) {
			this.goGoldCard_0.alpha = 0f;
		}
		if (this.goGoldCard_1 != null) {
			this.goGoldCard_1.alpha = 0f;
		}
		if (this.goGoldCard_2 != null) {
			this.goGoldCard_2.alpha = 0f;
		}
		if (this.goInfoText != null) {
			this.goInfoText.alpha = 0f;
		}
		if (this.toggleResult != null) {
			((Component)this.toggleResult).gameObject.SetActive(false);
		}
		if (this.touchObject != null) {
			this.touchObject.gameObject.SetActive(false);
		}
	}

	[ContextMenu("Initialize")]
	private void DebugInitializeAnimation() {
		this.InitializeAnimation();
	}
	
	[ContextMenu("Debug Start Animation")]
	private void DebugStartAnimation() {
		this.StartAnimation(this.m_Debug_IsGold, this.m_Debug_CardIndex);
	}

	/// <summary>
	/// typeIndex is kept in m_rewardTypeIndex for the result toggle. The gold branch returns after
	/// starting its coroutine, so only one branch runs.
	/// </summary>
	public void StartAnimation(bool isGold = false, int typeIndex = 0) {
		LogHelper.Log("CardSelect : StartAnimation : isGold : " + isGold + " : index : " + typeIndex);
		this.m_rewardTypeIndex = typeIndex;
		if (isGold) {
			RsUtil.StartCoroutineSafe(this, this.StartCardAnimationGold());
			return;
		}
		RsUtil.StartCoroutineSafe(this, this.StartCardAnimationSilver());
	}

	private IEnumerator StartCardAnimationSilver() {
		LogHelper.Log("CardSelect : StartCardAnimationSilver");
		// The silver entry stops before showing anything if textSilver_0 is missing.
		if (this.textSilver_0 == null || this.textSilver_0.gameObject == null) {
			yield break;
		}
		this.textSilver_0.gameObject.SetActive(true);
		this.textSilver_1.gameObject.SetActive(true);
		this.textSilver_2.gameObject.SetActive(true);
		this.animSilverCardIn.SetActive(true);
		// The result appears 0.5 s after the silver card entry is activated.
		yield return new WaitForSeconds(0.5f);
		this.toggleResult.SetIndexValue(this.m_rewardTypeIndex);
		((Component)this.toggleResult).gameObject.SetActive(true);
	}

	private IEnumerator StartCardAnimationGold() {
		LogHelper.Log("CardSelect : StartCardAnimationGold");
		// The gold entry is handed to AnimationTransformController, and the coroutine ends at
		// once.
		this.animGoldCardIn.AnimationSequence();
		yield break;
	}

	public void StartSelectAnimationGold(int selectedIndex, int typeIndex) {
		LogHelper.Log("CardSelect : StartSelectAnimationGold : " + selectedIndex);
		this.m_selectedCardIndex = selectedIndex;
		this.m_rewardTypeIndex = typeIndex;
		RsUtil.StartCoroutineSafe(this, this.StartSelectAnimation());
	}

	private IEnumerator StartSelectAnimation() {
		GameObject selectedCard;
		UIWidget otherCard_0;
		UIWidget otherCard_1;
		// Indexes 0 and 2 select their own slot. Any other value, including out-of-range ones,
		// falls through to default and selects slot 1, so each case leaves the other two cards to
		// fade.
		switch (this.m_selectedCardIndex) {
		case 0:
			selectedCard = this.goGoldCard_0.gameObject;
			otherCard_0 = this.goGoldCard_1;
			otherCard_1 = this.goGoldCard_2;
			break;
		default:
			selectedCard = this.goGoldCard_1.gameObject;
			otherCard_0 = this.goGoldCard_0;
			otherCard_1 = this.goGoldCard_2;
			break;
		case 2:
			selectedCard = this.goGoldCard_2.gameObject;
			otherCard_0 = this.goGoldCard_0;
			otherCard_1 = this.goGoldCard_1;
			break;
		}
		float delayTime = 0f;
		float moveTime = 0.4f;
		// Start values are read from the current transform, so the tween begins wherever the card
		// is, for example (-188, -154) for slot 0 after a reset. It ends centred at (0, 200) with
		// scale 1.82 after 0.4 s.
		Vector3 startVal = selectedCard.transform.localPosition;
		Vector3 targetVal = new Vector3(0f, 200f, 0f);

		AMTween.PropertyTo(
			selectedCard.GetComponent("Transform"),
			AMTween.Hash(
				"delay",		delayTime,
				"time",			moveTime,
				"propertyinfo",	selectedCard.GetComponent("Transform").GetType().GetProperty("localPosition"),
				"from",			startVal,
				"to",			targetVal,
				"easetype",		"easeInQuad"
			)
		);
		startVal = selectedCard.transform.localScale;
		targetVal = new Vector3(1.82f, 1.82f, 1f);
		
		AMTween.PropertyTo(
			selectedCard.GetComponent("Transform"),
			AMTween.Hash(
				"delay",		delayTime,
				"time",			moveTime,
				"propertyinfo",	selectedCard.GetComponent("Transform").GetType().GetProperty("localScale"),
				"from",			startVal,
				"to",			targetVal,
				"easetype",		"easeInQuad"
			)
		);

		// The unpicked cards and the info text fade 1 → 0 over the same 0.4 s.
		AMTween.PropertyTo(
			otherCard_0,
			AMTween.Hash(
				"delay",		delayTime,
				"time",			moveTime,
				"propertyinfo",	otherCard_0.GetType().GetProperty("alpha"),
				"from",			1,
				"to",			0,
				"easetype",		"easeInQuad"
			)
		);
		AMTween.PropertyTo(
			otherCard_1,
			AMTween.Hash(
				"delay",		delayTime,
				"time",			moveTime,
				"propertyinfo",	otherCard_1.GetType().GetProperty("alpha"),
				"from",			1,
				"to",			0,
				"easetype",		"easeInQuad"
			)
		);

		AMTween.PropertyTo(
			this.goInfoText,
			AMTween.Hash(
				"delay",		delayTime,
				"time",			moveTime,
				"propertyinfo",	this.goInfoText.GetType().GetProperty("alpha"),
				"from",			1,
				"to",			0,
				"easetype",		"easeInQuad"
			)
		);
		
		// Waiting 0.5 s leaves 0.1 s after the 0.4 s tweens end before the effect and the result
		// appear.
		yield return new WaitForSeconds(0.5f);
		this.fxGoldCard.PlayOneShot(true);
		this.toggleResult.SetIndexValue(this.m_rewardTypeIndex);
		((Component)this.toggleResult).gameObject.SetActive(true);

		yield break;
	}

	public void ProcFinish() {
	}

	private void PlaySeResultLight() {
		SoundManager.SeStagingPlay("gacha_item", 1f, false);
	}
	
	/// <summary>
	/// Delay is 0 + 0.6 + 0 = 0.6 s. Without a callback nothing is scheduled and the object stays
	/// active.
	/// </summary>
	public void EndAnimation(System.Action callback = null) {
		// 処理終了までの時間を求める
		float	delayTime	= 0.0f;
		float	moveTime	= 0.6f;
		float	callTime	= 0;
		
		// call OK button
		if (callback != null) {
			this._callback = callback;
			this.AMInvoke(this.ExecuteCallback , delayTime + moveTime + callTime);
		}
	}
	
	// Barrierを非表示にする
	private void HideBarrier(float delayTime, float moveTime) {
	}
	
	private void ExecuteCallback() {
		// コールバックを呼び出し、ガチャペイン内に入っているNGUIのSetActive(false)を呼び出す
		// (注意:コールバック内に入っているSetActive(false)はParticleSystemを非表示にしてしまうので、
		//       必ずgachaPaneのSetActive(false)に時間を起点にした処理を入れなければならない)
		//       ※その為、gachaAnimPanelのSetActive(false)の前に大元のガチャペインを非表示に入れる事で、
		//         遅延させる
		
		if (_callback != null) {
			_callback();
		}
		
		// The ParticleActivation on this object is fetched at this point and deactivated before
		// the object itself.
		ParticleActivation p = this.gameObject.GetComponent<ParticleActivation>();
		p.SetActivate(false);

		this.gameObject.transform.localPosition = new Vector3(0, 0, 0);	// 座標をリセットしないとタップ座標が狂う
		// Deactivation fires OnDisable, which resets the stage for its next use.
		this.gameObject.SetActive(false);
	}
}

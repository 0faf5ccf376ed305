/*
 * Shows a card detail panel in one of three boot modes: a draw result, a plain view, or a tutorial
 * draw. Each mode sets the card id, the NEW icon and the main texture, then fades the canvas in.
 * In gacha mode the button stays disabled until the intro animation or a timer ends. A back press
 * may first load an avatar-get panel, then reaches callBackAnimation. That method runs the stored
 * callback once, going through an auto-decompose or present-box alert first when Times is 1.
 */
using UnityEngine;
using System.Collections;
using System;
using RO;

public class UIPartsCardDetailStatus10 : MonoBehaviour
{
	[SerializeField] private UIViewCardSummary gacha= null;						//!< 表示するカードビュー全般
	[SerializeField] private GameObject _AnimControllerIn= null;				//!< イン演出コントロール
	[SerializeField] private GameObject _AnimControllerOut= null;				//!< アウト演出コントロール
	[SerializeField] private GameObject newIconGacha = null;					//!< NEW ICON
	[SerializeField] private GameObject[] CardShineEffects = null;				//!< カード演出
	[SerializeField] private UIPartsAutoDecompObi PartsAutoDecompo = null;
	[SerializeField] private UIPartsGachaPresentBoxAlert PartsPresentBoxAlert = null;
	[SerializeField] private UITexture texMainTexture= null;					//!< テクスチャ
	[SerializeField] private GameObject tutorialGachaConfirm;
	[SerializeField] private Transform transMainTexture;
	[SerializeField] private Transform transMainTextureGlow;
	[SerializeField] private Transform transTitle;
	[SerializeField] private Transform transDetail;
	[SerializeField] private GameObject touchObject;

	[SerializeField] private UIButtonTween button;
	[SerializeField] private UICanvasWidgetBase canvas;
	
	/// <summary>
	/// Copied from the BootAsGacha arguments; callBackAnimation reads these when Times is 1 to
	/// choose its branch, and Decompo wins when both flags are set.
	/// </summary>
	private bool Decompo = false;
	private bool isPresentBox = false;
	/// <summary>
	/// Passed unchanged to PartsAutoDecompo.Boot.
	/// </summary>
	private int BeforeMana;
	private int AfterMana;
	/// <summary>
	/// Only a value above zero makes OnClick_BackButton load the avatar-get panel.
	/// </summary>
	private int BonusAvatarId;
	private int CardId;
	/// <summary>
	/// Set by BootAsGacha and cleared by BootAsNormal; BootAsTutorialGacha leaves it as it was.
	/// </summary>
	private bool BootedAsGacha;
	
	/// <summary>
	/// Once true, callBackAnimation does nothing; this class sets it but never clears it.
	/// </summary>
	private bool button_called = false;

	/// <summary>
	/// Write-only; stores into the callback field used by callBackAnimation and
	/// OnClick_TutorialGachaOK.
	/// </summary>
	public System.Action Callback
	{
		set
		{
			callback = value;
		}
	}
	
	void OnDestroy() 
	{
		if (texMainTexture != null) 
		{
			texMainTexture.material = null;
			texMainTexture = null;
		}
	}

	/// <summary>
	/// The card id comes from AnimationGachaData.newCardId, not from a parameter; _cardIndex only
	/// picks the texture entry. The button is enabled again after the in-animation's CallBackTime,
	/// or after 1 second in simple mode.
	/// </summary>
	public void BootAsGacha(System.Action _Callback,bool _decompo, int _beforeMana, int _afterMana, int _avatarId, int _cardIndex = 0, bool isSimpleMode = false, bool _isPresentBox = false)
	{
		LogHelper.Log("GachaStatus : BootAsGacha : _cardIndex : " + _cardIndex);
		UISupporter.SetEnableButtonTween(button, false);
		touchObject.SetActive(true);
		BootedAsGacha = true;
		Decompo = _decompo;
		isPresentBox = _isPresentBox;
		BeforeMana = _beforeMana;
		AfterMana = _afterMana;
		BonusAvatarId = _avatarId;
		CardId = masterDataManager.AnimationGachaData.newCardId;
        gacha.gameObject.SetActive(true);
		gacha.CardId = CardId;
		tutorialGachaConfirm.SetActive(false);

		if (masterDataManager.AnimationGachaData.useNewIcon) {
			newIconGacha.SetActive(true);
		} else {
			newIconGacha.SetActive(false);
		}
		
		Callback = _Callback;

		if(!isSimpleMode) {
			AnimationTransformController animationTransformController = _AnimControllerIn.GetComponent<AnimationTransformController>();
			animationTransformController.AnimationSequence();
			RsUtil.StartCoroutineSafe(this, ControllAnimFinish (animationTransformController.CallBackTime));
		} else {
			RsUtil.StartCoroutineSafe(this, TouchTimer(1.0f) );
		}

		UILayoutOrder.StartAdjustLayoutCoroutine(gameObject);

		SetMainTexture(_cardIndex);

		canvas.CanvasIn();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}
	
	private IEnumerator TouchTimer (float _time = 0.0f)
	{
		yield return new WaitForSeconds( _time );
		UISupporter.SetEnableButtonTween(button, true);
	}
	
	/// <summary>
	/// Unlike BootAsGacha, there is no intro animation and the button is enabled at once, with
	/// touchObject hidden.
	/// </summary>
	public void BootAsNormal(System.Action _Callback, int _cardIndex = 0)
	{ 
		touchObject.SetActive(false);
		BootedAsGacha = false;
		CardId = masterDataManager.AnimationGachaData.newCardId;
		gacha.gameObject.SetActive(true);
		gacha.CardId = CardId;
		tutorialGachaConfirm.SetActive(false);
		
		if (masterDataManager.AnimationGachaData.useNewIcon) {
			newIconGacha.SetActive(true);
		} else {
			newIconGacha.SetActive(false);
		}
		
		UISupporter.SetEnableButtonTween(button, true);
		Callback = _Callback;
        
		UILayoutOrder.StartAdjustLayoutCoroutine(gameObject);

		SetMainTexture(_cardIndex);

		canvas.CanvasIn();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}
	
	/// <summary>
	/// Shrinks the texture and glow to 0.9 and moves the title and detail. The button is disabled
	/// and touchObject hidden, so progress comes only through the tutorial confirm handlers.
	/// </summary>
	public void BootAsTutorialGacha(int cardId, System.Action _callback = null)
	{
		if (transMainTexture) {
			transMainTexture.localScale = new Vector3(0.9f, 0.9f, 1f);
		}
		if (transMainTextureGlow) {
			transMainTextureGlow.localScale = new Vector3(0.9f, 0.9f, 1f);
		}
		if (transTitle) {
			transTitle.localPosition = new Vector3(0f, -36f, 0f);
		}
		if (transDetail) {
			transDetail.localPosition = new Vector3(0f, 45f, 0f);
		}
		
		gacha.gameObject.SetActive(true);
		gacha.CardId = cardId;
		tutorialGachaConfirm.SetActive(true);
		LogHelper.Log("TutorialGacha : _callback : " + _callback);
		Callback = _callback;

		if (masterDataManager.AnimationGachaData.useNewIcon) {
			newIconGacha.SetActive(true);
		} else {
			newIconGacha.SetActive(false);
		}
		
		UISupporter.SetEnableButtonTween(button, false);
		touchObject.SetActive(false);
		
		UILayoutOrder.StartAdjustLayoutCoroutine(gameObject);

		// Uses AnimationOpeningData instead of the per-index gacha arrays.
		SetTutorialMainTexture();

		canvas.CanvasIn();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}
	
	private IEnumerator ControllAnimFinish(float callbackTime) {
		yield return new WaitForSeconds (callbackTime);
		UISupporter.SetEnableButtonTween(button, true);
	}	
	
	/// <summary>
	/// The parameter shadows the Callback property, so it goes to the out-animation controller and
	/// leaves the callback field unchanged.
	/// </summary>
	public void BootOut(System.Action Callback = null)
	{
		LogHelper.Log("TutorialGacha : BootOut");

		foreach (GameObject go in CardShineEffects) {
			go.SetActive(false);
		}

		AnimationTransformController animationTransformController = _AnimControllerOut.GetComponent<AnimationTransformController>();
		animationTransformController.Callback = Callback;
		animationTransformController.AnimationSequence();
        
		UISupporter.SetEnableButtonTween(button, false);
		
		// Re-enables the button once the out-animation's CallBackTime has passed.
		RsUtil.StartCoroutineSafe(this, ControllAnimFinish (animationTransformController.CallBackTime));
	}
	
	/// <summary>
	/// A material is preferred over a texture. For example, index 2 with a null material and a set
	/// texture goes to SetTexture. _cardIndex must be in range of both arrays.
	/// </summary>
	private void SetMainTexture(int _cardIndex)
	{	
		if(masterDataManager.AnimationGachaData.OutCardMaterial[_cardIndex] != null)
		{
			LogHelper.Log("GachaStatus : BootAsGacha : OutCardMaterial");
			SetMaterial( texMainTexture.gameObject, masterDataManager.AnimationGachaData.OutCardMaterial[_cardIndex] );
		}
		else if( masterDataManager.AnimationGachaData.OutCardTexture[_cardIndex] != null )
		{
			LogHelper.Log("GachaStatus : BootAsGacha : OutCardTexture");
			SetTexture( texMainTexture.gameObject, masterDataManager.AnimationGachaData.OutCardTexture[_cardIndex] );
		}
		else
		{
			LogHelper.Log("GachaStatus : BootAsGacha : マテリアルをセットしない");
		}
	}
	
	private void SetTutorialMainTexture()
	{
		if (texMainTexture == null) {
			return;
		}

		Material tempMaterial = texMainTexture.material;

		// Unity's bool conversion treats a null or destroyed material as false; the current
		// material is then kept.
		if (masterDataManager.AnimationOpeningData.OutCardMaterial)
		{
			texMainTexture.material = masterDataManager.AnimationOpeningData.OutCardMaterial;
		}
		else
		{
			LogHelper.Log("GachaStatus : SetTutorialMainTexture : マテリアルをセットしない");
		}
	}

	/// <summary>
	/// Copies the material's mainTexture into the UITexture as well, so both stay in step.
	/// </summary>
	private void SetMaterial(GameObject go, Material material)
	{
		LogHelper.Log("GachaStatus : go : " + go);
		LogHelper.Log("GachaStatus : material : " + material);

		if (material == null) {
			return;
		}
		UITexture uiTexture = go.GetComponent<UITexture>();
		if (uiTexture == null) {
			return;
		}
		uiTexture.material = material;
		uiTexture.mainTexture = material.mainTexture;
	}

	private void SetTexture(GameObject go, Texture2D texture) 
	{
		if(texture == null) 
		{
			return;
		}

		UITexture uiTexture = go.GetComponent<UITexture>();
		if(uiTexture == null) 
		{
			return;
		}
		uiTexture.mainTexture = texture;
	}

	private UIPartsGachaAvatarGet m_UiPartsGachaAvatarGet;

	/// <summary>
	/// Forwards a back press to the loaded avatar-get panel when this panel is disabled.
	/// </summary>
	public void OnDisable() 
	{
		if( m_UiPartsGachaAvatarGet != null ) 
		{
			m_UiPartsGachaAvatarGet.OnClick_BackButton();
		}
	}

	/// <summary>
	/// Makes the avatar-get load happen at most once; a later back press falls to the else branch.
	/// </summary>
	private bool ShownAvatarGet = false;
	private void OnClick_BackButton() 
	{
		LogHelper.Log("AvatarGacha : BonusAvatarId : " + BonusAvatarId);
		if( BootedAsGacha && 0 < BonusAvatarId && !ShownAvatarGet ) {
			ShownAvatarGet = true;
			LogHelper.Log("AvatarGacha : this.CardId : " + CardId);
			LogHelper.Log("AvatarGacha : BonusAvatarId : " + BonusAvatarId);
			// The load is asynchronous and the prefab is placed under the parent of the current
			// screen. If the prefab lacks the component, the flow goes straight to
			// callBackAnimation.
			RsSingleton<RsAssetManager>.Instance.LoadUIAsync("Prefab/Gacha/UIPartsGachaAvatarGet", delegate (GameObject x) { 
				x.name = "Gacha/UIPartsGachaAvatarGet"; 
				m_UiPartsGachaAvatarGet = x.GetComponent<UIPartsGachaAvatarGet>();
				if (m_UiPartsGachaAvatarGet == null) {
					UISupporter.SetEnableButtonTween(button, false);
					callBackAnimation();
					return;
				} else {
					m_UiPartsGachaAvatarGet.CardId = CardId;
					m_UiPartsGachaAvatarGet.avatarId = BonusAvatarId;
					// The panel's own close leads back into callBackAnimation, disabling the
					// button first.
					m_UiPartsGachaAvatarGet.Callback = () => {
						UISupporter.SetEnableButtonTween(button, false);
						callBackAnimation();
					};
					RsUtil.StartCoroutineSafe(this, m_UiPartsGachaAvatarGet.SetView() );
				}
			}, RsGUIManager.currentScreen2.transform.parent, true);
			// Hides touchObject while the load is pending so it cannot take further taps.
			touchObject.SetActive(false);			
		} else {
			UISupporter.SetEnableButtonTween(button, false);
			callBackAnimation();			
		}
	}		

	//コールバック周りで問題がありそうなので独立させておきます。
	private System.Action callback;
	/// <summary>
	/// Only the last branch fades the canvas out. The decompose and alert branches set
	/// button_called only when their part calls back.
	/// </summary>
	private void callBackAnimation() {
		LogHelper.Log("GachaPresentBox : Status10 : callBackAnimation");
		if( !button_called && callback != null ) {
			LogHelper.Log("GachaPresentBox : Status10 : callBackAnimation : 2");
			if (masterDataManager.AnimationGachaData.Times == 1 && Decompo) {
				touchObject.SetActive(false);
				PartsAutoDecompo.gameObject.SetActive(true);
				PartsAutoDecompo.Boot(BeforeMana, AfterMana, () => {
					callback();
					button_called = true;
				});
			} else if (masterDataManager.AnimationGachaData.Times == 1 && isPresentBox)
			{
				LogHelper.Log("GachaPresentBox : Status10 : callBackAnimation");
				touchObject.SetActive(false);
				// Stays empty if the message key has no entry, and the alert boots with that empty
				// text.
				string message = string.Empty;
				SimpleMessageData simpleMessageData = masterDataManager.Instance.GetSimpleMessageForKey("GACHA_LIMIT_EXCEEDED_CARD");
				if (simpleMessageData != null)
				{
					message = simpleMessageData.Message;
				}
				PartsPresentBoxAlert.gameObject.SetActive(true);
				PartsPresentBoxAlert.Boot(message, () => {
					callback();
					button_called = true;
				});
			} else {
				callback();
				button_called = true;
				RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
			}
		}
	}
	
	/// <summary>
	/// Invokes only the external delegate; the panel state is unchanged.
	/// </summary>
	private void OnClick_TutorialGachaAgain()
	{
		if (tutorialGachaAgain != null) {
			tutorialGachaAgain();
		}
	}
	
	public System.Action tutorialGachaAgain;
	
	/// <summary>
	/// The stored callback runs only when tutorialGachaOK is set, and it is nulled after one call
	/// so a repeat tap does not run it again.
	/// </summary>
	private void OnClick_TutorialGachaOK()
	{
		if (tutorialGachaOK != null) {
			tutorialGachaOK();
			LogHelper.Log("TutorialGacha : _callback : " + callback);
			if (callback != null) {
				callback();
				callback = null;
			}
		}
	}
	
	public System.Action tutorialGachaOK;
}

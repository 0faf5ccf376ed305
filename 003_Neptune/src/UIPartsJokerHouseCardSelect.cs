/*
 * Runs the card-pick step of a Joker House quest. Boot stores the offered cards and callbacks,
 * records them with BattleManager, blocks input and starts the thrown-card particles. Init waits
 * for Boot, picks the room suit from the selected area, and lays out the cards, waiting until they
 * load before it calls OnShown. OnShown fades in a barrier and starts the card entry animation,
 * after which the card buttons are enabled. A tapped card is matched to its reward and animated,
 * and after autoTouchSecond the screen closes either through the room-clear animation and end
 * callback for the joker, or through a fade-out that stores the reward id and calls the normal
 * callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Reflection;
using System.Threading;

public class UIPartsJokerHouseCardSelect : UIBase
{
	[SerializeField] private UIAnimationJokerHouseCardSelect animCardSelect;
	
	[SerializeField] private GameObject throwCardAnimation;

	[SerializeField] private GameObject buttonSet;
	[SerializeField] private List<BoxCollider> buttonList;
	
	/// <summary>
	/// Seconds after the selection animation ends before the screen closes without a tap.
	/// </summary>
	[SerializeField] private float autoTouchSecond = 3.0f;

	[SerializeField] private GameObject TouchObject;
	[SerializeField] private GameObject Barrier;
	
	[SerializeField] private UICompositeToggle toggleClearAnim;
	[SerializeField] private AnimationTransformController roomClearAnimationController;

	private List<uQuestActionData> m_cardListData;
	/// <summary>
	/// Set when a card is tapped; its extendRewardId is copied to questWork on the non-joker close
	/// path.
	/// </summary>
	public uQuestActionData ResultCard = null;

	private System.Action m_callback;
	private System.Action m_endCallback;
	public bool IsBoot = false;
	public int ActionId;

	private bool m_isInput;
	/// <summary>
	/// Blocks OnClick_BackButton from Boot until the selection animation ends, and again once
	/// closing starts, so the screen closes only once.
	/// </summary>
	private bool m_isResult;
	/// <summary>
	/// Chooses the close path: the room-clear animation and end callback for the joker, or the
	/// fade-out and normal callback otherwise.
	/// </summary>
	private bool m_isJoker;

	private int m_roomType;

	/// <summary>
	/// Zero-based slot of the tapped card.
	/// </summary>
	private int m_selectIndex = 0;
    
	public void Boot(List<uQuestActionData> cardListData, System.Action _callback = null, System.Action _endCallback = null)
	{
		LogHelper.Log("UIPartsJokerHouseCardSelect >>>>> >>>>> >>>>> >>>>> >>>>> Boot");

		m_cardListData = cardListData;
		RsSingleton<BattleManager>.Instance.SetAlreadyPickedCardList(m_cardListData);

		m_callback = _callback;

		m_endCallback = _endCallback;

		m_isInput = true;
		m_isResult = true;
		m_isJoker = false;

		// Card buttons stay disabled until the entry animation ends.
		buttonList.ForEach (x => x.enabled = false);
		TouchObject.SetActive(false);

		IsBoot = true;

		throwCardAnimation.SetActive(true);
		ParticleActivation particleActivation = throwCardAnimation.gameObject.GetComponent<ParticleActivation> ();
		// Turns emission on for the throw effect and for each of its child particle systems.
		if( particleActivation != null )
		{
			particleActivation.enableEmissionOnStart = true;
			UnityEngine.ParticleSystem[] childParticles = particleActivation.gameObject.GetComponentsInChildren<UnityEngine.ParticleSystem>();
			foreach( UnityEngine.ParticleSystem childParticle in childParticles )
			{
				childParticle.enableEmission = true;
			}
		}

	}

	protected override IEnumerator Init()
	{
		while(!IsBoot)
		{
			yield return null;
		}

		// Stays DIAMOND when the selected area matches none of the four cases.
		m_roomType = (int)UIDialogJokerHouseRoom.ROOM_TYPE.DIAMOND;
		if (masterDataManager.questWork.SelectedJokerAreaIndex == UIScreenJokerHouseTop.JokerAreaIndex.Spade)
		{
			m_roomType = (int)UIDialogJokerHouseRoom.ROOM_TYPE.SPADE;
		}
		else if (masterDataManager.questWork.SelectedJokerAreaIndex == UIScreenJokerHouseTop.JokerAreaIndex.Heart)
		{
			m_roomType = (int)UIDialogJokerHouseRoom.ROOM_TYPE.HEART;
		}
		else if (masterDataManager.questWork.SelectedJokerAreaIndex == UIScreenJokerHouseTop.JokerAreaIndex.Diamond)
		{
			m_roomType = (int)UIDialogJokerHouseRoom.ROOM_TYPE.DIAMOND;
		}
		else if (masterDataManager.questWork.SelectedJokerAreaIndex == UIScreenJokerHouseTop.JokerAreaIndex.Clover)
		{
			m_roomType = (int)UIDialogJokerHouseRoom.ROOM_TYPE.CLOVER;
		}

		// ROOM_TYPE starts at 1, so subtracting one gives the zero-based toggle index.
		toggleClearAnim.SetIndexValue(m_roomType - 1);

		animCardSelect.Start();
		yield return null;
		animCardSelect.SetCard(m_cardListData, m_roomType, false);

		// 一枚裏返しながら出現アニメーション演出はカード生成後、終了時点で通過している
		// UIの入力受付が遅れる可能性があると考えられるため、
		// カードが生成できたかどうかを判定する
		while(!animCardSelect.IsLoading)
		{
			yield return null;
		}
		// The barrier is hidden at zero alpha here; ShowBarrier later fades it from 0 to 0.9.
		Barrier.GetComponent<UIPanel>().alpha = 0.0f;
		Barrier.SetActive(false);

		yield return null;

		// Init calls OnShown itself once the cards are laid out.
		OnShown();
	}

	protected override void OnUpdate()
	{

	}

	protected override void OnAwake()
	{

	}

	protected override void OnStart()
	{

	}

	protected override void OnLateUpdate()
	{

	}

	protected override void OnShow()
	{
	}

	protected override void OnHidden()
	{

	}

	protected override void OnHide()
	{

	}

	protected override void OnFocusIn()
	{

	}

	protected override void OnFocusOut()
	{

	}

	protected override void OnReload()
	{

	}

	protected override void OnShown()
	{
		m_isInput = false;

		ShowBarrier();

		//枚数かソートされ、カードが全て見えてから、カードを裏返し画面出現アニメーションを開始する
		RsUtil.StartCoroutineSafe(this, "co_WaitInAnimation", null);
	}

	private void ShowBarrier()
	{
		LogHelper.LogWarning("@@@ Joker Show Barrir...");
		Barrier.SetActive(true);
		
		float delay = 0.0f;
		float time = 0.6f;
		Component target = Barrier.GetComponent("UIPanel");
		System.Reflection.PropertyInfo pi = target.GetType().GetProperty("alpha");
		// Tweens the barrier panel's alpha from 0 to 0.9 over 0.6 seconds, setting the alpha
		// property through reflection.
		AMTween.PropertyTo(target, AMTween.Hash(
			"delay", delay,
			"time", time,
			"propertyinfo", pi,
			"from",0.0f,
			"to", 0.9f,
			"easetype", "easeInQuad"
			));
	}

	/// <summary>
	/// Waits the same 0.6 seconds as the barrier fade before starting the entry animation.
	/// </summary>
	private IEnumerator co_WaitInAnimation()
	{
		yield return new WaitForSeconds(0.6f); //ブラー後5番～7番目のイベント(0.08725,0.1675,0.24775)の間に画面出現アニメーションを開始する
		animCardSelect.StartCardEnterAnimation(cb_EndCardEnterAnimation);
	}

	private void cb_EndCardEnterAnimation()
	{
		LogHelper.Log(">@>@>@>@> UIPartsJokerHouseCardSelect >>>>> cb_EndCardEnterAnimation");

		// Cards become tappable only after all of them have entered.
		buttonList.ForEach (x => x.enabled = true);

		m_isInput = false;
	}

	public void OnClick_BackButton()
	{
		// Ignored until the selection animation has finished, and after the first close.
		if(m_isResult)
		{
			return;
		}

		m_isResult = true;

		if(animCardSelect != null)
		{
			animCardSelect.EndAnimation (null);
		}
		
		RsUtil.StartCoroutineSafe (this, "co_CloseCardSelect", null);
	}

	private IEnumerator co_CloseCardSelect()
	{
		yield return null;

		// The joker clears the room: the clear animation plays for 2 seconds before the end
		// callback, and nothing happens on this path when m_endCallback is null.
		if (m_isJoker)
		{
			if(m_endCallback != null)
			{
				roomClearAnimationController.AnimationSequence();
				yield return new WaitForSeconds(2.0f);
				TouchObject.gameObject.SetActive(false);
				m_endCallback();
			}
		}
		else
		{

			Component CardComponent = gameObject.GetComponent("UIPanel");      //どかす
			System.Reflection.PropertyInfo CardProperty = CardComponent.GetType().GetProperty("alpha");
			// Fades this panel's alpha from 1 to 0 over 0.6 seconds, matching the wait below.
			AMTween.PropertyTo(CardComponent, AMTween.Hash(
				"delay", 0f,
				"time", 0.6f,
				"propertyinfo", CardProperty,
				"from", 1,
				"to", 0,
				"easetype", "easeInQuad"
				));

			yield return new WaitForSeconds(0.6f);

			yield return null;
			// The chosen card's reward id is handed on through questWork before the callback runs.
			masterDataManager.questWork.SelectExtendRewardId = ResultCard.extendRewardId;
			
			if (m_callback != null)
			{
				m_callback();
			}
		}
	}

	private void OnClick_Card(UIButtonTween _v)
	{
		if(m_isInput)
		{
			return;
		}

		m_isInput = true;

		buttonList.ForEach (x => x.enabled = false);

		LogHelper.Log(">@>@>@>@> UIPartsJokerHouseCardSelect >>>>> commandValue : " + _v.commandValue);

		// Button command values start at 11, so command 11 is slot 0 and command 12 is slot 1.
		m_selectIndex = _v.commandValue - 11;

		RsUtil.StartCoroutineSafe(this, "co_WaitCardSelectAnimation", null);
	}

	private IEnumerator co_WaitCardSelectAnimation()
	{
		// The slot maps to a card value through BattleManager's pattern, and the offered card with
		// that assetValue becomes the result, e.g. a pattern value of 14 for the slot picks the
		// joker.
		ResultCard = m_cardListData.Find(x => x.assetValue == RsSingleton<BattleManager>.Instance.choicedCardPattern[m_selectIndex]);

		int _cardNo = ResultCard.assetValue;
		int _categoryId = ResultCard.assetCategoryId;
		int _value = ResultCard.assetValue;
		int _num = ResultCard.assetNum;

		// Value 14 marks the joker, as in the card parts.
		m_isJoker = (_cardNo == 14);

		// カード決定演出
		animCardSelect.SetResultCard(_cardNo, _categoryId, _value, _num);

		yield return null;

		animCardSelect.StartCardSelectAnimation(m_selectIndex, cb_EndCardSelectAnimation);
	}

	private void cb_EndCardSelectAnimation()
	{
		RsUtil.StartCoroutineSafe(this, "PlayEndCardSelectAnimation", null);
	}

	private IEnumerator PlayEndCardSelectAnimation()
	{
		// The back button becomes usable from here, both for a tap and for the automatic close
		// below.
		m_isResult = false;

		// After autoTouchSecond the screen closes by itself, through the back button's guard, so a
		// back tap during the wait closes it only once.
		yield return new WaitForSeconds(autoTouchSecond);

		//パネルをフェードアウトして戻る
		OnClick_BackButton();

		yield return 0;
	}
}

/*
 * Shows the gacha result cards. Initialize reads the shared masterDataManager.AnimationGachaData
 * (draw count Times, card ids, materials, rarities, new flags) and writes it into the scene's
 * per-slot arrays of texture, toggle, collider and controller objects. Slots at index Times and
 * beyond are hidden and their animation sound is muted. The widget stays transparent until
 * AnimTextureCard makes it visible, shows New icons and starts the reveal sequence, whose end
 * fires the base touch event and a sound. A static Instance exposes the object, and the _1st/_2nd
 * methods let callers pause, snap, query and reactivate the reveal and outro controllers while a
 * card detail screen is open.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SceneResultTextureCardGacha2 : AnimatorBase
{
	// ガチャの種類
	[SerializeField]
	public GachaType gachaType = GachaType.RareGacha;
	public enum GachaType
	{
		RareGacha = 0,
		MonsterGacha = 1,
		Recipe = 2,
	}

	/// <summary>
	/// Parallel per-slot arrays indexed by draw position: element i of each array is filled from
	/// element i of the AnimationGachaData arrays, and slots at Times or beyond are treated as not
	/// drawn.
	/// </summary>
	public GameObject[] ObjTextures;
	public GameObject[] ObjNewIcons; 		// Newアイコンのスプライト
	public GameObject[] ObjToggleLists;
	public GameObject[] ObjButtonCollider;
	/// <summary>
	/// Each entry must carry a SceneResultTextureCardGacha2NewController, and this array must not
	/// be longer than the AnimationGachaData arrays, since SetNewController uses each index
	/// directly.
	/// </summary>
	public GameObject[] ObjNewController;
	/// <summary>
	/// Optional shared effect toggle; SetToggle sets it from the rarity only when a single card is
	/// drawn (Times == 1).
	/// </summary>
	public UICompositeToggle toggleEffectBall;
	[SerializeField]
	private GameObject TouchObject; // カードの詳細ボタンの制御に使うため
	[SerializeField]
	private List<GameObject> Fx_LineRootList;
	[SerializeField]
	private List<GameObject> Fx_ResultList;
	/// <summary>
	/// Holds the outro AnimationTransformController used by the _2nd methods; when null they do
	/// nothing or report -1.
	/// </summary>
	public GameObject ControllerOUT;
	public GameObject ObjSkip;
	/// <summary>
	/// Optional; SetTouchObject gives its AnimationTransform the same start delay as the touch
	/// area.
	/// </summary>
	public GameObject ObjCardDetailActive;

	// 最後の１枚だけ、コールバックさせる
	public Action CallBackInstance = null;
	
	////////////////////////////////////////////////////////////////////////////////////////////
	///
	///	インスタンスを返す
	/// 
	private static SceneResultTextureCardGacha2 instance;
	/// <summary>
	/// Returns the instance stored in Awake; while that is null (not yet awake or destroyed), it
	/// searches the scene again on each access and stays null if no such object exists.
	/// </summary>
	public static SceneResultTextureCardGacha2 Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (SceneResultTextureCardGacha2)FindObjectOfType(typeof(SceneResultTextureCardGacha2));
			}
			return instance;
		}
	}
	
	private void Awake()
	{
		// The first object to wake keeps the slot; a later one does not replace it.
		if (instance == null)
		{
			instance = this;
		}
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	void OnDestroy()
	{
		// カードの詳細表示の情報を消す
		CallBackInstance = null;

		foreach (GameObject controllerObject in ObjNewController)
		{
			if (controllerObject == null)
			{
				continue;
			}
			SceneResultTextureCardGacha2NewController animCon = controllerObject.GetComponent<SceneResultTextureCardGacha2NewController>();
			if (animCon != null)
			{
				animCon = null;
			}
		}

		// Drops the material reference that SetMaterial placed on each slot's UITexture.
		foreach (GameObject textureObject in ObjTextures)
		{
			if (textureObject == null)
			{
				continue;
			}
			UITexture uiTexture = textureObject.GetComponent<UITexture>();
			if (uiTexture == null)
			{
				return;
			}
			uiTexture.material = null;
		}
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	public void Initialize()
	{
		// Each Set* step reads AnimationGachaData on its own, but SetTouchObject indexes
		// ObjToggleLists[Times - 1], so Times must be at least 1 before this runs.
		masterDataManager.Instance.DumpTimer("Gacha Start : OK6");
		LogHelper.Log("GachaResult : Initialize");
		SetNewController();
		SetCollider();
		SetCard();
		SetToggle();
		SetTouchObject();
		SetSound();
		LogHelper.Log("GachaResult : SceneResultTextureCardGacha2 : Initialize : 2");
		// Starts fully transparent; AnimTextureCard sets alpha back to 1 when the reveal begins.
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		widget.alpha = 0.0f;
		masterDataManager.Instance.DumpTimer("Gacha Start : OK7");

		masterDataManager.Instance.stopwatch.Stop ();
	}

	/// <summary>
	/// Turns off enableSound on every AnimationTransform of an undrawn slot (index &gt;= Times),
	/// both on the texture object itself and on each object listed in its
	/// AnimationTransformControllers, so hidden slots stay silent. Example: Times = 1 with 10
	/// texture slots mutes slots 1 to 9.
	/// </summary>
	void SetSound()
	{
		for (int i = 0 ; i < ObjTextures.Length ; i++)
		{
			if(i >= masterDataManager.AnimationGachaData.Times)
			{
				GameObject textureObject = ObjTextures[i];
				if(!textureObject)
				{
					continue;
				}

				AnimationTransform[] ATs = textureObject.GetComponents<AnimationTransform>();
				foreach(AnimationTransform AT in ATs)
				{
					if(!AT) continue;
					if(AT.data.enableSound)
					{
						AT.data.enableSound = false;
					}
				}

				AnimationTransformController[] ATCs = textureObject.GetComponents<AnimationTransformController>();
				foreach(AnimationTransformController ATC in ATCs)
				{
					foreach(GameObject animObject in ATC.objList)
					{
						AnimationTransform AT = animObject.GetComponent<AnimationTransform>();
						if(!AT) continue;
						if(AT.data.enableSound)
						{
							AT.data.enableSound = false;
						}
					}
				}
			}
		}

		// For toggles, only the objects listed by their controllers are muted, not the toggle's
		// own AnimationTransform components.
		for ( int i = 0 ; i < ObjToggleLists.Length ; i++ )
		{
			if(i >= masterDataManager.AnimationGachaData.Times)
			{
				GameObject toggleObject = ObjToggleLists[i];
				if(!toggleObject)
				{
					continue;
				}

				AnimationTransformController[] ATCs = toggleObject.GetComponents<AnimationTransformController>();
				foreach(AnimationTransformController ATC in ATCs)
				{
					foreach(GameObject animObject in ATC.objList)
					{
						AnimationTransform AT = animObject.GetComponent<AnimationTransform>();
						if(!AT) continue;
						if(AT.data.enableSound)
						{
							AT.data.enableSound = false;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Copies slot i's card id, asset category, bonus avatar id and card flag into each controller
	/// and stores i, so the controller can later read GachaPlay.hitCard[i].
	/// </summary>
	void SetNewController()
	{
		LogHelper.Log("GachaResult : SceneResultTextureCardGacha2 : SetNewController");
		for (int i = 0; i < ObjNewController.Length; i++)
		{
			SceneResultTextureCardGacha2NewController newController = ObjNewController[i].GetComponent<SceneResultTextureCardGacha2NewController>();
			newController.CardId = masterDataManager.AnimationGachaData.OutCardID[i];
			newController.AssetCategory = masterDataManager.AnimationGachaData.AssetCategoryArray[i];
			newController.cardIndex = i;
			// コールバックの設定をする
			if (CallBackInstance != null && masterDataManager.AnimationGachaData.Times == 1)
			{
				// Only a single draw passes the callback on; with several draws no controller
				// receives it.
				newController.CallBackInstance = CallBackInstance;
			}
			newController.bonusAvatarId = masterDataManager.AnimationGachaData.BonusAvatarIdList[i];
			
			newController.isCard = masterDataManager.AnimationGachaData.IsCardArray[i];
			LogHelper.Log("GachaResult : SceneResultTextureCardGacha2 : ObjNewController : CardId : " + newController.CardId);

			// The new flag is forced false for slots at or beyond Times, even when IsOutCardNew is
			// set there.
			newController.isCardNew = masterDataManager.AnimationGachaData.IsOutCardNew[i] && i < masterDataManager.AnimationGachaData.Times;
		}
	}

	// カードの詳細を出すためのコライダー
	void SetCollider()
	{
		// Fills every detail-button collider, including slots beyond Times, with slot i's data;
		// IsCardNew is copied without the Times filter used in SetNewController.
		LogHelper.Log("GachaResult : ObjButtonCollider.Length : " + ObjButtonCollider.Length);
		for (int i = 0; i < ObjButtonCollider.Length; i++)
		{
			UIAnimationCardDetailButton detailButton = ObjButtonCollider[i].GetComponent<UIAnimationCardDetailButton>();
			detailButton.CardId = masterDataManager.AnimationGachaData.OutCardID[i];
			detailButton.AssetCategory = masterDataManager.AnimationGachaData.AssetCategoryArray[i];
			LogHelper.Log("GachaResult : ObjButtonCollider : CardId : " + detailButton.CardId);
			detailButton.IsCard = masterDataManager.AnimationGachaData.IsCardArray[i];
			detailButton.IsCardNew = masterDataManager.AnimationGachaData.IsOutCardNew[i];
		}
	}
	
	/// <summary>
	/// An icon shows when the card is flagged new and is the first occurrence of its id in this
	/// draw, or when the slot has a bonus avatar. Example: ids [7, 7] both flagged new: slot 0
	/// shows the icon, while slot 1 is a repeat and shows it only if it carries a bonus avatar.
	/// </summary>
	void SetNewIcon()
	{
		for (int i = 0; i < ObjNewIcons.Length; i++)
		{
			bool isNewCard = masterDataManager.AnimationGachaData.IsOutCardNew[i] && CheckIsNewCard(i);
			bool hasNewAvatar = IsNewAvatar(i);
			ObjNewIcons[i].SetActive(isNewCard || hasNewAvatar);
			if (ObjNewIcons[i].activeSelf)
			{
				if (isNewCard)
				{
					ParticleSystem particleSystem = ObjNewIcons[i].GetComponentInChildren<ParticleSystem>();
					if (particleSystem != null)
					{
						if (particleSystem.gameObject.activeSelf)
						{
							// Delays the new-card particles by 3 seconds, and only when their
							// object is already active.
							particleSystem.startDelay = 3;
						}
					}
				}
				else if (hasNewAvatar)
				{
					// For an icon shown only because of a bonus avatar, the child named newIcon is
					// hidden and the rest of the icon stays visible.
					Transform trans = ObjNewIcons[i].transform.FindChild("newIcon");
					if (trans != null)
					{
						trans.gameObject.SetActive(false);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Any id above zero counts as a bonus avatar.
	/// </summary>
	bool IsNewAvatar(int index)
	{
		int avatarId = masterDataManager.AnimationGachaData.BonusAvatarIdList[index];
		return avatarId > 0 ? true : false;
	}

	// 重複していないカードかを判定する
	public bool CheckIsNewCard(int _cardIndex)
	{
		// Compares only with earlier slots, so the first occurrence of an id is new and later
		// repeats are not; index 0 is always new.
		bool isNew = true;
		for(int i = 0 ; i < _cardIndex ; i++)
		{
			if(masterDataManager.AnimationGachaData.OutCardID[i] == masterDataManager.AnimationGachaData.OutCardID[_cardIndex])
			{
				isNew = false;
				break;
			}
		}

		return isNew;
	}

	/// <summary>
	/// For drawn slots a material takes priority over a plain texture, and with neither the
	/// UITexture keeps its current content. Undrawn slots are deactivated.
	/// </summary>
	private void SetCard()
	{
		for (int i = 0; i < ObjTextures.Length; i++)
		{
			GameObject textureObject = ObjTextures[i];
			// 回数分のカードだけ生成する
			if (i < masterDataManager.AnimationGachaData.Times)
			{
				// Unity's implicit bool conversion treats missing or destroyed assets as absent.
				if (masterDataManager.AnimationGachaData.OutCardMaterial[i])
				{
					LogHelper.Log("GachaStatus : SetCard : OutCardMaterial : i : " + i);
					SetMaterial(textureObject, masterDataManager.AnimationGachaData.OutCardMaterial[i]);
				}
				else if (masterDataManager.AnimationGachaData.OutCardTexture[i])
				{
					LogHelper.Log("GachaStatus : SetCard : OutCardTexture : i : " + i);
					SetTexture(textureObject, masterDataManager.AnimationGachaData.OutCardTexture[i]);
				}
				else
				{
					LogHelper.Log("GachaStatus : SetCard : マテリアルをセットしない : i : " + i);
				}
			}
			else
			{
				textureObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Maps rarity to the toggle index: STAR5 or above gives 4, STAR4 gives 3, STAR3 gives 2, STAR2
	/// gives 1, and anything else gives 0. For a single draw the effect ball gets one less, floored
	/// at 0, so STAR2 and lower share ball index 0.
	/// </summary>
	void SetToggle()
	{
		for (int i = 0; i < ObjToggleLists.Length; i++)
		{
			UICompositeToggle uiCompositeToggle = ObjToggleLists[i].GetComponent<UICompositeToggle>();
			if (uiCompositeToggle)
			{
				if(i < masterDataManager.AnimationGachaData.Times)
				{
					// Compared as int, so any rarity above STAR5 also takes the top index.
					if ((int)masterDataManager.AnimationGachaData.CardRarelityType[i] >= (int)CardData.eCardRare.STAR5)
					{
						uiCompositeToggle.indexValue = 4;
						if (toggleEffectBall)
						{
							if (masterDataManager.AnimationGachaData.Times == 1)
							{
								toggleEffectBall.SetIndexValue(3);
							}
						}
					}
					else if (masterDataManager.AnimationGachaData.CardRarelityType[i] == CardData.eCardRare.STAR4)
					{
						uiCompositeToggle.indexValue = 3;
						if (toggleEffectBall)
						{
							if (masterDataManager.AnimationGachaData.Times == 1)
							{
								toggleEffectBall.SetIndexValue(2);
							}
						}
					}
					else if (masterDataManager.AnimationGachaData.CardRarelityType[i] == CardData.eCardRare.STAR3)
					{
						uiCompositeToggle.indexValue = 2;
						if (toggleEffectBall)
						{
							if (masterDataManager.AnimationGachaData.Times == 1)
							{
								toggleEffectBall.SetIndexValue(1);
							}
						}
					}
					else if(masterDataManager.AnimationGachaData.CardRarelityType[i] == CardData.eCardRare.STAR2)
					{
						uiCompositeToggle.indexValue = 1;
						if (toggleEffectBall)
						{
							if (masterDataManager.AnimationGachaData.Times == 1)
							{
								toggleEffectBall.SetIndexValue(0);
							}
						}
					}
					else
					{
						uiCompositeToggle.indexValue = 0;
						if (toggleEffectBall)
						{
							if (masterDataManager.AnimationGachaData.Times == 1)
							{
								toggleEffectBall.SetIndexValue(0);
							}
						}
					}
				}
				else
				{
					// Undrawn slots lose their toggle and, where present, both effect objects.
					uiCompositeToggle.gameObject.SetActive(false);
					if (i < Fx_LineRootList.Count)
					{
						Fx_LineRootList[i].SetActive(false);
						Fx_ResultList[i].SetActive(false);
					}
				}
			}
		}
	}

	// タッチエリアの設定
	void SetTouchObject()
	{
		// Works out when the last card's exit finishes: this object's own delay and time, plus
		// those of each StartAnimationOut transform on the last drawn toggle. The touch area and
		// detail trigger then start 0.5 s later. Example: own 1.0 + 2.0 and last toggle 0.5 + 1.0
		// give 4.5, so the delay becomes 5.0.
		AnimationTransform data = GetComponent<AnimationTransform>();
		float delay = data.data.dalay;
		float time = data.data.time;

		// 最後に出力されるのはTimes - 1のIndexに格納されている
		int OutCountIndex = masterDataManager.AnimationGachaData.Times - 1;
		// The last card shown sits at index Times - 1, so ObjToggleLists must reach that index.
		GameObject toggleObject = ObjToggleLists[OutCountIndex];
		AnimationTransform[] dataList = toggleObject.GetComponents<AnimationTransform>();
		foreach(AnimationTransform _data in dataList)
		{
			if(_data.data.animationProcessType == AnimationData.AnimationProcessType.StartAnimationOut)
			{
				delay += _data.data.dalay;
				time += _data.data.time;
			}
		}

		AnimationTransform touchAT = TouchObject.GetComponent<AnimationTransform>();
		// A single draw turns the touch area off rather than delaying it.
		if(masterDataManager.AnimationGachaData.Times <= 1)
		{
			touchAT.data.enableActive = false;
		}
		else
		{
			touchAT.data.dalay = delay + time + 0.5f;
		}

		if(ObjCardDetailActive != null)
		{
			AnimationTransform obj1CAT = ObjCardDetailActive.GetComponent<AnimationTransform>();
			if(obj1CAT != null)
			{
				obj1CAT.data.dalay = delay + time + 0.5f;
			}
		}

	}

	/// <summary>
	/// Sets both the material and its main texture; a null material or a missing UITexture leaves
	/// the object unchanged.
	/// </summary>
	void SetMaterial(GameObject go, Material material)
	{
		if (material == null)
		{
			return;
		}
		
		UITexture uiTex = go.GetComponent<UITexture>();
		if (uiTex == null)
		{
			return;
		}
		
		uiTex.material = material;
		uiTex.mainTexture = material.mainTexture;
	}

	/// <summary>
	/// Replaces only mainTexture and leaves any existing material in place.
	/// </summary>
	void SetTexture(GameObject go, Texture2D texture )
	{
		if (texture == null)
		{
			return;
		}
		
		UITexture uiTex = go.GetComponent<UITexture>();
		if (uiTex == null)
		{
			return;
		}
		
		uiTex.mainTexture = texture;
	}


	////////////////////////////////////////////////////////////////////////////////////////////
	/// 各トグルが呼び出す場所
	public void AnimTextureCard()
	{
		// Makes visible the widget that Initialize hid, shows the New icons, then registers
		// EndCallback before starting the reveal sequence.
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		widget.alpha = 1.0f;

		LogHelper.Log(" ##################### SetNewIcon ");
		LogHelper.Log(" ##################### SetNewIcon ");
		LogHelper.Log(" ##################### SetNewIcon ");

		SetNewIcon();
		AnimationTransformController anim = gameObject.GetComponent<AnimationTransformController>();
		anim.Callback = EndCallback;
		anim.AnimationSequence();
	}
	
	/// <summary>
	/// Runs when the reveal sequence ends: fires the base touch animator event, then plays the
	/// gacha_item sound effect.
	/// </summary>
	void EndCallback()
	{
		_TouchAnimatorEvent();
		PlayStagingSE("gacha_item");
	}
	
	public void EndTouchEvent()
	{
		LogHelper.Log("EndTouchEvent");
		_AnimatorEvent();
	}

	/// <summary>
	/// Turns skipping off through SkipController.
	/// </summary>
	public void CallBackTouch()
	{
		SkipController.Instance.SkipOff();
	}


	// ガチャのアニメーションを一時停止をするため
	public void PauseAnimationController_1st()
	{
		// Pauses this object's own reveal sequence; does nothing if it has no controller.
		AnimationTransformController anim = this.GetComponent<AnimationTransformController>();
		if(anim != null)
		{
			anim.PauseAnimationSequence();
		}
	}

	// カードが動いている状態を移動先の位置にリセットする
	public void SkipAnimationController_1st(AnimationTransform ATResult, AnimationTransform ATToggle)
	{
		// Snaps the toggle's target and then the result's target to their transformTo positions,
		// using this object when no target is set; it moves objects only and does not stop the
		// animation.
		GameObject objTransform = ATToggle.data.TransformGameObject == null ? gameObject : ATToggle.data.TransformGameObject;
		Vector3 pos = ATToggle.data.transformTo;
		RsUtil.SetLocalPos(objTransform.transform, pos.x, pos.y, pos.z);

		objTransform = ATResult.data.TransformGameObject == null ? gameObject : ATResult.data.TransformGameObject;
		pos = ATResult.data.transformTo;
		RsUtil.SetLocalPos(objTransform.transform, pos.x, pos.y, pos.z);
	}

	// カードの詳細を見る画面から、ガチャ結果の出力が合った場所に戻る場合に、停止をかける
	public void PauseAnimationController_2nd()
	{
		if (ControllerOUT == null)
		{
			return;
		}

		AnimationTransformController anim = ControllerOUT.GetComponent<AnimationTransformController>();
		if (anim != null)
		{
			anim.PauseAnimationSequence();
		}
	}

	// アニメーションが動いている状態かをチェックする
	public int StateAnimationController_2nd()
	{
		// Returns -1 without ControllerOUT, 1 while its controller is active and enabled, and 0
		// otherwise. The GetComponent result is used directly, so ControllerOUT must carry the
		// controller.
		if (ControllerOUT == null)
		{
			return -1;
		}
		
		AnimationTransformController anim = ControllerOUT.GetComponent<AnimationTransformController>();
		if (anim.isActiveAndEnabled)
		{
			return 1;
		}
		return 0;
	}

	// アニメーションを開始する前に、一旦 true でアクティブにする
	public void StartAnimationController_2nd()
	{
		// While ControllerOUT is inactive, StateAnimationController_2nd reports 0.
		if (ControllerOUT != null)
		{
			ControllerOUT.SetActive(true);
		}
	}
}

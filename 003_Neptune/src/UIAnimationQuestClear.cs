/*
 * Drives an animated clear-result screen. InitializedAnimation must run first. It hides the panels
 * and buttons, sets the title and name, chooses the button toggle from the clear type and quest
 * type, and fills the cost labels from the four public cost fields, which must already be set.
 * StartAnimation slides both panels in. A cost gain then waits for a touch, and no gain goes
 * straight to NextController2, which enables the buttons after either the rank-up dialog or
 * controller2. OnClick_TopButton routes to a reward dialog or the stored callback. EndAnimation
 * slides the panels out, fades to black and destroys the object.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using System.Collections.Generic;

public class UIAnimationQuestClear : AnimatorBase {


	//********************************************************
	//フィールド構成.
	//********************************************************

	[SerializeField] GameObject		_QuestClear;
	[SerializeField] GameObject		_QuestClearArea;
	[SerializeField] TMPro.TextMeshPro		_TMProClearTitle;
	[SerializeField] TMPro.TextMeshPro		_TMProQuestName;
	[SerializeField] UILabel		_labelClearTitle;	//クリアタイトル
	[SerializeField] UILabel		_labelQuestName;	//クエスト名
	[SerializeField] UICompositeToggle buttonToggle;
	[SerializeField] private BoxCollider jobButtonCollider;
	[SerializeField] private BoxCollider listButtonCollider;
	[SerializeField] private UILabel labelClearButton;
	[SerializeField] UICanvasWidgetBase	canvasInner;
	/// <summary>
	/// Set by InitializedAnimation and may be null. OnClick_TopButton either calls it or passes it
	/// to a reward dialog coroutine.
	/// </summary>
	private Action m_callback;

	[SerializeField] UISprite spriteOverBlack;

	[SerializeField] UILabel labelCostMessage;
	[SerializeField] UILabel labelWeaponCostBefore;
	[SerializeField] UILabel labelArmorCostBefore;
	[SerializeField] UILabel labelWeaponCostAfter;
	[SerializeField] UILabel labelArmorCostAfter;
	[SerializeField] TMPro.TextMeshPro labelWeaponCostAfter2;
	[SerializeField] TMPro.TextMeshPro labelArmorCostAfter2;
	[SerializeField] UITexture textureReward;
	[SerializeField] AnimationTransformController controller1;
	[SerializeField] AnimationTransformController controller2;
	[SerializeField] AnimationTransformController controller2_1;
	[SerializeField] AnimationTransformController controller2_2;
	[SerializeField] UIButtonTween buttonTouch;

	[SerializeField] List<UIButtonTween> buttonTouchList;
	[SerializeField] List<GameObject> goHideNoCost;

	[HideInInspector]
	bool m_isStageClear;

	//! InitializedAnimation の _clear_type
	public enum CLEAR_TYPE
	{
		QUEST = 0,		//! クエストCLEAR
		BOSS = 1,		//! 指揮官戦つきのクエスト (stage clear)
		GET_BOSS = 2,	//! エリアボス戦つき (area clear)
		AREA = 3,		//! 次へ / 満月
	}

	/// <summary>
	/// These numeric values are written directly into buttonToggle.indexValue.
	/// </summary>
	public enum BUTTON_TOGGLE
	{
		JOB_GET = 0,
		BACK_TO_LIST = 1,
		BUTTON_NEXT = 2,
		MATERIAL_GET = 3,
		FULLMOON = 4,
	}

	//********************************************************

	[HideInInspector]
	public int WeaponBeforeCost;

	[HideInInspector]
	public int ArmorBeforeCost;

	[HideInInspector]
	public int WeaponAfterCost;

	[HideInInspector]
	public int ArmorAfterCost;

	/// <summary>
	/// Chosen in InitializedAnimation and read by CoAnimation, to decide between waiting for a
	/// touch and continuing at once.
	/// </summary>
	bool isNoCost;


	private bool m_isInput;


	//********************************************************
	//コールバック用関数.
	//********************************************************
	//アニメーション終了後呼ばれます.
	void endCallBackMethod()
	{
		LogHelper.Log("[anim:y]UIAnimationQuestClear : endCallBackMethod");
	}

	//********************************************************
	//下記関数はアニメーションマネージャーから実行されます.
	//********************************************************
	public void InitializedAnimation( int _clear_type, string _quest_name, Action _callback = null, int addCost = 1)
	{
		// Every button starts disabled, and only NextController2's completion paths enable them
		// again.
		foreach (var item in buttonTouchList) {
			UISupporter.SetEnableButtonTween (item, false);
		}
		UISupporter.SetEnableButtonTweenShowHide (this.buttonTouch, false);

		this._QuestClear.SetActive (false);
		this._QuestClearArea.SetActive (false);
		AssetSupport.LoadTextureAsync(this.textureReward, masterDataManager.eAssetCategory.DECK_COST, 1,addCost ,true, true);

		this.m_callback = _callback;
		string _str_left = string.Empty;
        string _str_right = string.Empty;

		this.m_isStageClear = false;

		// A type outside 0–3 leaves both labels as they were. Type 2 splits the name before its
		// last character and joins it again, so the text equals _quest_name. An empty name makes
		// Substring throw.
		if (_clear_type == 0) {
            this._labelClearTitle.text = "クエストCLEAR";
            this._labelQuestName.text = _quest_name;
        } else if(_clear_type==1) {
            this._labelClearTitle.text = "クエストCLEAR";
            this._labelQuestName.text = _quest_name;
			this.m_isStageClear = true;
        } else if(_clear_type==2) {
            this._labelClearTitle.text = "エリアCLEAR";
            _str_left = _quest_name.Substring(0, _quest_name.Length - 1);
            _str_right = _quest_name.Substring(_quest_name.Length - 1);
            this._labelQuestName.text = _str_left + _str_right;//1行表示にする
        }
		else if (_clear_type == 3)
		{
			this._labelClearTitle.text = "クエストCLEAR";
			this._labelQuestName.text = _quest_name;
			this.m_isStageClear = true;
		}

		// Types 0, 1 and any unknown type keep BACK_TO_LIST. Type 2 uses JOB_GET, or MATERIAL_GET
		// when the area reward's category is ABILITY. Type 3 uses FULLMOON for full-moon quests
		// and BUTTON_NEXT otherwise.
		UIAnimationQuestClear.BUTTON_TOGGLE button_toggle = BUTTON_TOGGLE.BACK_TO_LIST;
		if (_clear_type == 2) {
			button_toggle = BUTTON_TOGGLE.JOB_GET;
			this.labelClearButton.text = "ジョブ獲得";
			ExtendRewardData reward = UISupporter.GetWorldAreaClearReward (masterDataManager.questWork.SelectAreaId);
			if (reward != null) {
				if (reward.AssetCategoryId == masterDataManager.eAssetCategory.ABILITY) {
					this.labelClearButton.text = "マテリアル獲得";
					button_toggle = BUTTON_TOGGLE.MATERIAL_GET;
				}
			}
		}else if (_clear_type == 3) {
			if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.FULLMOON)
			{
				button_toggle = BUTTON_TOGGLE.FULLMOON;
			}
			else
			{
				button_toggle = BUTTON_TOGGLE.BUTTON_NEXT;
			}
		}
		
		this.buttonToggle.indexValue = (int) button_toggle;
		this.buttonToggle.gameObject.SetActive(false);

		this._QuestClear.SetActive(false);

		// ★ 武具コスト変更アニメーション

		int costSum = (this.WeaponAfterCost - this.WeaponBeforeCost) + (this.ArmorAfterCost - this.ArmorBeforeCost);
		if( costSum > 0 ) {
			if( labelCostMessage != null ) {
				labelCostMessage.text = "武具コスト " + costSum + " 獲得" ;
			}
			if( labelWeaponCostBefore != null ) {
				labelWeaponCostBefore.text = this.WeaponBeforeCost.ToString();
			}
			if( labelArmorCostBefore != null ) {
				labelArmorCostBefore.text = this.ArmorBeforeCost.ToString();
			}
			if( labelWeaponCostAfter != null ) {
				// The TextMeshPro copy is written only when the UILabel exists, and it takes the
				// formatted string, not the raw number.
				labelWeaponCostAfter.text = UISupporter.GetCostString(this.WeaponAfterCost); 
				labelWeaponCostAfter2.text = labelWeaponCostAfter.text;
			}
			if( labelArmorCostAfter != null ) {
				labelArmorCostAfter.text = UISupporter.GetCostString(this.ArmorAfterCost); 
				labelArmorCostAfter2.text = labelArmorCostAfter.text;
			}
			this.isNoCost = false;
		} else {
			// 武器コストの増減がなかった場合は、演出したくない
			foreach( var go in this.goHideNoCost ) {
				go.gameObject.SetActive( false );
			}
			this.isNoCost = true;
		}
	}

	//********************************************************
	//TEST.
	//********************************************************
	//アニメーション開始関数
	[ContextMenu("StartAnimation")]
	public void StartAnimation()
	{
		LogHelper.Log("[anim:y]UIAnimationQuestClear : StartAnimation");

		RsUtil.StartCoroutineSafe( this, this.CoAnimation() );
	}
	
	//********************************************************
	//Animation Callback function.
	//********************************************************
	private IEnumerator CoAnimation()
	{
		yield return null;
		this._QuestClear.SetActive( true );
		Component QC =  _QuestClear.GetComponent ("Transform");
		PropertyInfo QCProperty = QC.GetType ().GetProperty ("localPosition");
		QCProperty.SetValue (QC, new Vector3 (600.0f, 348.0f, 0.0f), null);
		// The two panels enter from opposite sides (x 600 and x -600) and both reach x 0 between
		// about 0.967 and 1.633 s.
		AMTween.PropertyTo(QC, AMTween.Hash("delay", 0.9666666f, "time", 0.6666667f, "propertyinfo", QCProperty, "from", new Vector3(600.0f, 348.0f, 0.0f), "to", new Vector3(0.0f, 348.0f, 0.0f), "easetype", "easeOutExpo"));

		this._QuestClearArea.SetActive( true );
		Component QCA =  _QuestClearArea.GetComponent ("Transform");
		PropertyInfo QCAProperty = QCA.GetType ().GetProperty ("localPosition");
		QCAProperty.SetValue (QCA, new Vector3 (-600.0f, 404.0f, 0.0f), null);
		AMTween.PropertyTo(QCA, AMTween.Hash("delay", 0.9666666f, "time", 0.6666667f, "propertyinfo", QCAProperty, "from", new Vector3(-600.0f, 404.0f, 0.0f), "to", new Vector3(0.0f, 404.0f, 0.0f), "easetype", "easeOutExpo"));

		if (this.isNoCost == false) {
			this.controller1.AnimationSequence ();
			// Waits for controller1's length, then shows the touch button. OnClick_Touch hides it
			// again and moves on.
			yield return new WaitForSeconds (this.controller1.Time);
			UISupporter.SetEnableButtonTweenShowHide (this.buttonTouch, true);
		} else {
			// コスト増減がない場合は、タッチしてもらわずに、アニメーション終了して良いというのが企画の意図
			this.NextController2 ();
		}
	}
	public void DispTouch( bool _is )
	{
		if (_is) {
			if (this.gameObject.activeInHierarchy) {

			}
		}
		else
		{
			if (this.gameObject.activeInHierarchy) {

			}
		}
	}
	private void OnClick_Touch()
	{
		UISupporter.SetEnableButtonTweenShowHide (this.buttonTouch, false);
		this.NextController2 ();
	}

	private void NextController2 ()
	{
		uUserStatusData oldUserStatus = RsSingleton<BattleManager>.Instance.OldUserStatusData;
		// A stored old status selects the rank-up path. There, controller2_2 and the buttons start
		// only in the dialog's close callback. Otherwise the buttons are enabled from
		// controller2's Callback.
		if (oldUserStatus != null) {
			this.controller2_1.AnimationSequence ();
			UIDialogQuestRankUp dialog = RsGUIManager.ReqDialog<UIDialogQuestRankUp> ("QuestUI/UIDialogQuestRankUp", true);
			dialog.Boot (oldUserStatus, () => {
				this.controller2_2.AnimationSequence ();
				foreach (var item in buttonTouchList) {
					UISupporter.SetEnableButtonTween (item, true);
				}
			});
		} else {
			this.controller2.AnimationSequence ();
			this.controller2.Callback = () => {
				foreach (var item in buttonTouchList) {
					UISupporter.SetEnableButtonTween (item, true);
				}
			};
		}
	}

	//********************************************************
	// TEST.
	//********************************************************
	//アニメーション終了関数
	[ContextMenu("EndAnimation")]
	public void EndAnimation()
	{
		LogHelper.Log("[anim:y]UIAnimationQuestClear : EndAnimation");


		Component QC1 =  _QuestClear.GetComponent ("Transform");
		PropertyInfo QC1Property = QC1.GetType ().GetProperty ("localPosition");
		// Each panel leaves toward the side opposite the one it entered from, between 0.1 s and
		// about 0.767 s.
		QC1Property.SetValue (QC1, new Vector3 (0.0f, 348.0f, 0.0f), null);
		AMTween.PropertyTo(QC1, AMTween.Hash("delay", 0.1f, "time", 0.6666667f, "propertyinfo", QC1Property, "from", new Vector3(0.0f, 348.0f, 0.0f), "to", new Vector3(-600.0f, 348.0f, 0), "easetype", "easeInExpo"));
	
		Component QC2 =  _QuestClearArea.GetComponent ("Transform");
		PropertyInfo QC2Property = QC2.GetType ().GetProperty ("localPosition");
		QC2Property.SetValue (QC2, new Vector3 (0.0f, 404.0f, 0.0f), null);
		AMTween.PropertyTo(QC2, AMTween.Hash("delay", 0.1f, "time", 0.6666667f, "propertyinfo", QC2Property, "from", new Vector3(0.0f, 404.0f, 0.0f), "to", new Vector3(600.0f, 404.0f, 0.0f), "easetype", "easeInExpo"));

		RsUtil.StartCoroutineSafe(this, this.co_WaitExit ());
	}

	IEnumerator co_WaitExit()
	{
		// Total wait is 0.667 + 1.333 = 2.0 s, then a 0.3 s black fade, so the object is destroyed
		// about 2.3 s after EndAnimation.
		yield return new WaitForSeconds (0.6666667f);
		LogHelper.Log("[anim:y]UIAnimationQuestClear : co_WaitExit 1");
		yield return new WaitForSeconds (1.3333333f);
		LogHelper.Log("[anim:y]UIAnimationQuestClear : co_WaitExit 2");
		this.InitBlackFill ();
		this.StartBlackFill (0.3f);
		yield return new WaitForSeconds (0.3f);

		Destroy (this.gameObject);
	}


	private void OnClick_TopButton()
	{
		// Hiding the buttons first means a second press cannot start another dialog or callback.
		foreach (var item in buttonTouchList) {
			UISupporter.SetEnableButtonTweenShowHide (item, false);
		}
		// Errand quests go to the clear reward dialog once the current floor reaches the max
		// floor, or to the extra reward dialog at the extra stage. Full-moon extra stages and
		// metal-rush rewards also get a dialog. Every other case calls the callback directly.
		if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.ERRAND) {
			if (RsSingleton<BattleManager>.Instance.errand_AtExtraStage == false) {
				if (RsSingleton<BattleManager>.Instance.errandCurrentFloar >= RsSingleton<BattleManager>.Instance.errandMaxFloar) {
					StartCoroutine(RsSingleton<BattleManager>.Instance.ShowRuinsCrearRewardDialog(this.m_callback));
				} else {
					if (this.m_callback != null) {
						this.m_callback ();
					}
				}
			} else {
				StartCoroutine(RsSingleton<BattleManager>.Instance.ShowRuinsExtraClearRewardDialog(this.m_callback));
			}
		}else if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.FULLMOON)
		{
			if (UIFullMoon.IsExtraStage())
			{
				StartCoroutine(RsSingleton<BattleManager>.Instance.ShowFullmoonExtraClearRewardDialog(this.m_callback));
			}
			else
			{
				if (this.m_callback != null)
				{
					this.m_callback();
				}
			}	
		}else if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.METAL_RUSH) {
			if (RsSingleton<BattleManager>.Instance.IsMetalReward) {
				StartCoroutine (RsSingleton<BattleManager>.Instance.co_ShowGetQuestReward (this.m_callback));
			} else {
				if (this.m_callback != null) {
					this.m_callback ();
				}
			}
		} else {
			if (this.m_callback != null) {
				this.m_callback ();
			}
		}
	}

	public void InitBlackFill()
	{
		if (this.spriteOverBlack != null) {
			// Alpha is reset before activation, so the overlay never shows at a leftover alpha.
			this.spriteOverBlack.alpha = 0;
			this.spriteOverBlack.gameObject.SetActive (true);
		}
	}

	public void StartBlackFill(float _time)
	{
		// Stopping the named tween first keeps two fades from fighting if this is called again.
		iTween.StopByName (this.gameObject, "Update__Black");
		// iTween calls updateBlackEffect by name with a value going from 0 to 1 over _time. For
		// example, co_WaitExit passes 0.3 s.
		iTween.ValueTo (this.gameObject, 
			iTween.Hash ("name", "Update__Black",
				"from", (float)0,
				"to", (float)1,
				"time", _time,
				"onupdate", "updateBlackEffect"));
	}

	private void updateBlackEffect(float _a)
	{
		// Called every tween update, and it does nothing when no overlay sprite is assigned.
		if (this.spriteOverBlack != null) {
			this.spriteOverBlack.alpha = _a;
		}
	}
}

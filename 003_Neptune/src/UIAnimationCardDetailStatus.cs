/*
 * Drives the card detail result animation. Awake runs Initialize, which hides the in and out
 * controllers, the headers and the result sprites, destroys leftover FX children and, unless
 * isDebug is set, maps masterDataManager's current card inventory type to sceneType.
 * StartAnimation re-runs Initialize, spawns scene FX through LoadFX, turns on the header and
 * sprite that sceneType calls for and activates _AnimControllerIn. BootOut later hides the card
 * shine, schedules EndAnimation to activate _AnimControllerOut and stop tagged FX emission, then
 * fires the stored callback.
 */
using System;
using UnityEngine;

public class UIAnimationCardDetailStatus : AnimatorTakeBase
{
	public enum SceneType
	{
		Non = 0,
		RaidOpCardDetailStatus,
		Enhance,
		SkillEnhance,
		LimitBreak,
		RainbowOrb,
		ExchangeTicket
	}

	[SerializeField]
	private GameObject _AnimControllerIn;
	[SerializeField]
	private GameObject _AnimControllerOut;
	[SerializeField]
	private GameObject spriteLvlup;
	[SerializeField]
	private GameObject spriteSkillUp;
	[SerializeField]
	private GameObject spriteLimitBreak;
	[SerializeField]
	private GameObject _AnimatorHeaderSmith;
	[SerializeField]
	private GameObject _AnimatorHeaderOP;
	[SerializeField]
	private GameObject _AnimatorMainArms;
	[SerializeField]
	private GameObject _Touch;
	[SerializeField]
	private GameObject[] _CardShine;

	/// <summary>
	/// Gate for LoadFX, which clears it after spawning, so a repeated LoadFX call adds no more FX.
	/// </summary>
	[HideInInspector]
	private Boolean OneceFlg = true;

	public bool isDebug;
	public SceneType sceneType;

	private Action _callback;

	private void Awake()
	{
		Initialize();
	}

	private void OnDestroy()
	{
		DestroyFXChild(this.gameObject);
	}

	public void Initialize()
	{
		// anim_controller_in / anim_controller_out
		_AnimControllerIn.SetActive(false);
		_AnimControllerOut.SetActive(false);

		// anim_smith_skill_up / header_op
		this._AnimatorHeaderSmith.SetActive(false);
		this._AnimatorHeaderOP.SetActive(false);

		// combining
		this.spriteLvlup.gameObject.SetActive(false);
		this.spriteSkillUp.gameObject.SetActive(false);
		this.spriteLimitBreak.gameObject.SetActive(false);

		// Debug cahce Destroy
		DestroyFXChild(this.gameObject);

		// In debug mode the sceneType chosen in the Inspector is kept as is.
		if (this.isDebug)
		{
			LogHelper.Log("-----Debug " + this.sceneType);
		}
		else
		{
			// 画面判別
			switch (masterDataManager.Instance.CurrentCardInventoryType)
			{
				case masterDataManager.ProcessType.None:
					sceneType = SceneType.Non;
					break;
				case masterDataManager.ProcessType.RaidOpCardDetailStatus:
					sceneType = SceneType.RaidOpCardDetailStatus;
					break;
				case masterDataManager.ProcessType.Enhance:
					sceneType = SceneType.Enhance;
					break;
				case masterDataManager.ProcessType.SkillEnhance:
					sceneType = SceneType.SkillEnhance;
					break;
				// LimitBreakMaterial shares this branch, so both limit-break process types show
				// the limit-break sprite.
				case masterDataManager.ProcessType.LimitBreak:
				case masterDataManager.ProcessType.LimitBreakMaterial:
					sceneType = SceneType.LimitBreak;
					break;
				case masterDataManager.ProcessType.RainbowOrbExchange:
					sceneType = SceneType.RainbowOrb;
					break;
				case masterDataManager.ProcessType.TicketExchange:
					sceneType = SceneType.ExchangeTicket;
					break;
			}

			// A ProcessType with no case above leaves sceneType at its previous value.
			LogHelper.Log(sceneType);
		}
	}

	private void LoadFX()
	{
		if (this.OneceFlg)
		{
			switch (sceneType)
			{
				// default covers Enhance, SkillEnhance and LimitBreak, which spawn the result
				// light and the login-bonus item effect at (240, 480).
				default:
					// combining_materials
					UnityEngine.GameObject tmpLight = GetCacheInstance(this.gameObject, AnimatorTakeBase.FX_UI_COMMON_RESULT_LIGHT_ARMS, AnimatorBase.FX_BY_YOURSELF, true, 0f);
					AnimatorBase.PlayOneShotParticle(tmpLight, 0.7f, true);

					UnityEngine.GameObject tmpLogin = GetCacheInstance(this.gameObject, AnimatorTakeBase.FX_UI_SCREEN_LOGINBONUS_NEXTITEM, new Vector3(240f, 480f, 0f), true, 0f);
					AnimatorBase.PlayOneShotParticle(tmpLogin, 1f, true);
					break;
				case SceneType.RaidOpCardDetailStatus:
					// raid_op
					UnityEngine.GameObject op_light = GetCacheInstance(this.gameObject, AnimatorTakeBase.FX_UI_JOB_MASTER_LIGHT, new Vector3(0f, 280f, 0f), true, 0f);
					AnimatorBase.PlayOneShotParticle(op_light, 0.5f, true);
					break;
				// These two scenes spawn no FX.
				case SceneType.RainbowOrb:
				case SceneType.ExchangeTicket:
					break;
				case SceneType.Non:
					UnityEngine.GameObject tmpLight2 = GetCacheInstance(this.gameObject, AnimatorTakeBase.FX_UI_GACHA_RESULT_LIGHT, AnimatorBase.FX_BY_YOURSELF, true, 0f);
					AnimatorBase.PlayOneShotParticle(tmpLight2, 0.5f, true);
					break;
			}
			this.OneceFlg = false;
		}
	}

	/// <summary>
	/// 強化後一覧のアニメーション.
	/// 画面：Card強化詳細.
	/// </summary>
	[ContextMenu("StartAnimation")]
	public void StartAnimation()
	{
		// reset
		Initialize();

		// Initialize has already hidden every header, sprite and controller and cleared old FX,
		// and re-arming OneceFlg lets LoadFX spawn this run's FX once, so the switch below only
		// has to turn on what the scene needs.
		this.OneceFlg = true;

		// FXインスタンス.
		LoadFX();

		//	画面分岐
		switch (sceneType)
		{
			case SceneType.RaidOpCardDetailStatus:

				this._AnimatorHeaderSmith.SetActive(false);
				this._AnimatorHeaderOP.SetActive(true);

				break;

			case SceneType.Enhance:

				this._AnimatorHeaderSmith.SetActive(true);
				this.spriteLvlup.gameObject.SetActive(true);
				break;

			case SceneType.SkillEnhance:

				this._AnimatorHeaderSmith.SetActive(true);
				this.spriteSkillUp.gameObject.SetActive(true);
				break;

			case SceneType.LimitBreak:

				this._AnimatorHeaderSmith.SetActive(true);
				this.spriteLimitBreak.gameObject.SetActive(true);
				break;

			case SceneType.RainbowOrb:
			case SceneType.ExchangeTicket:
				this._Touch.SetActive(false);

				break;

			case SceneType.Non:
				this._AnimatorHeaderSmith.SetActive(false);
				break;
		}

		// Start
		this._AnimControllerIn.SetActive(true);
	}

	/// <summary>
	/// 強化後一覧のアニメーションのアウト.
	/// </summary>
	[ContextMenu("EndAnimation")]
	public void EndAnimation()
	{
		// animController_Out
		this._AnimControllerOut.SetActive(true);
		// Only direct children are visited, and each one tagged AnimFX has its ParticleActivation
		// emission turned off.
		foreach (Transform t in this.gameObject.transform)
		{
			if (t.tag == "AnimFX")
			{
				ParticleActivation tmp = t.GetComponent<ParticleActivation>();
				AnimatorBase.SetEnableEmittion(tmp.gameObject, 0, false);
			}
		}
	}

	public void Boot()
	{
		AMInvoke(StartAnimation, 0.1f);
	}

	/// <summary>
	/// Hides the card shine at once, runs EndAnimation 0.1 s later and the callback at 0.6 s,
	/// leaving 0.5 s for the out animation.
	/// </summary>
	public void BootOut()
	{
		foreach (GameObject go in this._CardShine)
		{
			go.SetActive(false);
		}
		AMInvoke(EndAnimation, 0.1f);
		AMInvoke(callBackAnimation, 0.6f);
	}

	/// <summary>
	/// Write-only; the action is consumed by callBackAnimation after BootOut.
	/// </summary>
	public Action Callback
	{
		set
		{
			this._callback = value;
		}
	}

	/// <summary>
	/// コールバック
	/// skillEnhance_resultScreenのCallbackに行きます.
	/// </summary>
	private void callBackAnimation()
	{
		// With no callback set, nothing happens and the object stays active.
		if (this._callback != null)
		{
			this._callback();
			this.gameObject.SetActive(false);
		}
	}
}

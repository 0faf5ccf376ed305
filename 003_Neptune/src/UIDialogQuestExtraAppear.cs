/*
 * Shows the dialog for a recovery item dropped during a quest: AP when the asset value is 1, BP
 * when it is 2. Boot stores the drop, the user status from before the drop and a callback. Init
 * waits for IsBoot, selects the AP or BP panel through statusToggle, and fills the recovery
 * message and gauges from the old values. For BP it briefly swaps the old status into the shared
 * player info so gaugeBP reads it, then restores it a frame later. OnShown starts a timed sequence
 * of animation, particles and voice, then raises the gauge: AP block by block from OnUpdate, BP by
 * rereading the gauge.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// クエストの回復アイテム獲得ダイアログを表示します.
/// </summary>
public class UIDialogQuestExtraAppear : UIDialog
{
	[SerializeField]
	private AnimationTransformController animTrans = null;
	[SerializeField]
	private ParticleActivation ptclSakura = null;

	[SerializeField]
	private UICompositeToggle statusToggle = null;

	[SerializeField]
	private UILabel labelRankNum = null;
	[SerializeField]
	private UISprite spriteBarExp = null;

	[SerializeField]
	private UISprite[] apBlockList = null;
	[SerializeField]
	private GameObject[] apEffectList = null;

	[SerializeField]
	private UILabel labelAPRecovery = null;
	[SerializeField]
	private UILabel labelAPNum = null;

	[SerializeField]
	public UIPartsBPBar gaugeBP = null;
	[SerializeField]
	private UILabel labelBPRecovery = null;
	[SerializeField]
	private GameObject objectLabelTime = null;

	private uQuestRewardData m_dropItem = null;
	private uUserStatusData m_beforeUserStatus = null;

	private System.Action m_callback = null;
	private bool m_isInput = false;
	/// <summary>
	/// AP shown on the gauge; it starts at the pre-drop stamina and is incremented by each step of
	/// the fill animation.
	/// </summary>
	private int m_preAP = 0;
	private int m_maxAP = 0;
	private int m_apRecoveryVal = 0;
	/// <summary>
	/// While true, OnUpdate advances the AP fill one step at a time.
	/// </summary>
	private bool m_isAPRecovery = false;
	private int m_apRecoveryMax = 0;
	/// <summary>
	/// Number of AP steps still to animate.
	/// </summary>
	private int m_apRecoveryCnt = 0;
	/// <summary>
	/// Index in apBlockList recoloured by the next step; it wraps to 0 past the end of the list.
	/// </summary>
	private int m_apRecoveryIdx = 0;
	/// <summary>
	/// Time accumulated since the last AP step.
	/// </summary>
	private float m_timeInterval = 0f;
	private int m_preBP = 0;
	private int m_maxBP = 0;
	private int m_bpRecoveryVal = 0;
   
	private bool m_isCompAPI = false;
	private uUserProfile m_ownProfile = null;
	private uUserProfile m_userProfile = null;

	private int m_jobAvatarId = 0;

	public bool IsBoot = false;


	/// <summary>
	/// ダイアログ起動.
	/// </summary>
	public void Boot(uQuestRewardData _dropItem, uUserStatusData _before_status, System.Action _callback = null)
	{
		this.m_dropItem = _dropItem;
		this.m_beforeUserStatus = _before_status;
		this.m_callback = _callback;
		this.IsBoot = true;
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override IEnumerator Init()
	{
		this.m_isInput = true;

		while (!this.IsBoot)
		{
			yield return null;
		}

		// ステータス計算
		uUserStatusData _status = masterDataManager.Instance.UserStatus == null ? null : masterDataManager.Instance.UserStatus.playerInfo;

		// 加算された回復アイテム.
		int _index_status = 0;

		// The asset value selects the panel: 1 gives index 0 (AP) and 2 gives index 1 (BP); any
		// other value leaves index 0.
		switch (this.m_dropItem.assetValue)
		{
		case 1:
				// AP回復.
			_index_status = 0;
			break;
		case 2:
				// BP回復.
			_index_status = 1;
			break;
		}

		statusToggle.indexValue = _index_status;
		// Waits one frame after switching the toggle, before the panel's contents are written.
		yield return null;

		switch (this.m_dropItem.assetValue)
		{
		case 1:
				// AP回復.
				this.m_preAP = (int)this.m_beforeUserStatus.stamina;
				this.m_maxAP = masterDataManager.Instance.UserStatus.playerInfo.staminaMax;
				LogHelper.Log (">>>>> UIDialogQuestRankUp >>>>> Init >>>>> m_preAP : " + m_preAP);
				LogHelper.Log (">>>>> UIDialogQuestRankUp >>>>> Init >>>>> m_maxAP : " + m_maxAP);

				this.m_apRecoveryVal = (int)this.m_dropItem.assetNum;

				if (this.labelAPRecovery != null)
				{
					// An amount at or above max AP is reported as a full recovery: with max 30, an
					// amount of 30 gives the full message and 12 gives the numeric one.
					if (this.m_apRecoveryVal >= this.m_maxAP)
					{
						this.labelAPRecovery.text = "APが全回復しました";
					}
					else
					{
						this.labelAPRecovery.text = "APが" + this.m_apRecoveryVal.ToString() + "回復しました";
					}
				}

				// Draws the gauge at the pre-drop AP; the rise to the new value happens later in
				// OnUpdateRecoveryAP.
				SetAP ();
				int _rank = _status.level;
				labelRankNum.text = _rank.ToString();
			
				float _exp = _status.exp;
				UserExperienceData nowExperienceData = masterDataManager.Instance.GetUserExperienceData(_rank);
				UserExperienceData nextExperienceData = masterDataManager.Instance.GetUserExperienceData(_rank + 1);
				// Progress within the current rank. With thresholds 100 and 250 and exp 175, this
				// gives 75/150 = 0.5, so the bar becomes 130 of 260 wide.
				_exp -= nowExperienceData.ExperienceNum;
				int _maxExp = nextExperienceData.ExperienceNum - nowExperienceData.ExperienceNum;

				float befPer = this.spriteBarExp.width / 260f;
				float aftPer = _exp / _maxExp;
				// Clamps the ratio so the bar never exceeds the full 260 width.
				if (aftPer > 1f)
				{
					aftPer = 1f;
				}
				this.spriteBarExp.width = (int)(260f * aftPer);

				break;

        	case 2:
				// BP回復.
				uUserStatusData _data = masterDataManager.Instance.UserStatus.playerInfo;
				// Puts the pre-drop status into the shared player info so that gaugeBP.ReRead
				// draws the old BP. The current status is held in _data.
				masterDataManager.Instance.UserStatus.playerInfo = this.m_beforeUserStatus;
				this.m_preBP = (int)this.m_beforeUserStatus.Bp;
				this.m_maxBP = masterDataManager.Instance.UserStatus.playerInfo.bpMax;

				this.m_bpRecoveryVal = (int)this.m_dropItem.assetNum;

				if (this.labelBPRecovery != null)
				{
					if (this.m_bpRecoveryVal >= this.m_maxBP)
					{
						this.labelBPRecovery.text = "BPが全回復しました";
					}
					else
					{
						this.labelBPRecovery.text = "BPが" + this.m_bpRecoveryVal.ToString() + "回復しました";
					}
				}

				this.gaugeBP.ReRead();
				yield return null;
				
				// Restores the current status after one frame, so the later ReRead in
				// co_WaitStartAnimation shows the recovered BP.
				masterDataManager.Instance.UserStatus.playerInfo = _data;

				break;
		}
        // Avatar id passed to the voice playback in co_WaitStartAnimation.
        this.m_jobAvatarId = 42;
	}


	/// <summary>
	/// 更新.
	/// </summary>
	protected override void OnUpdate()
	{
		// Runs the AP fill only after SetAPRecovery has started it and while steps remain.
		if (this.m_isAPRecovery)
		{
			OnUpdateRecoveryAP ();
		}
	}


	/// <summary>
	/// アクティブになった時.
	/// </summary>
	protected override void OnEnable()
	{
		base.OnEnable();
	}

	/// <summary>
	/// 非アクティブになった時.
	/// </summary>
	protected override void OnDisable()
	{
		base.OnDisable();
	}

	/// <summary>
	/// ダイアログが表示された時.
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();

		// Input is accepted only from here on; the back and home buttons return early before this.
		this.m_isInput = false;

		RsUtil.StartCoroutineSafe(this, "co_WaitStartAnimation", null);
	}

	/// <summary>
	/// ダイアログが隠れた時.
	/// </summary>
	protected override void OnHidden()
	{
		base.OnHidden();
	}

	/// <summary>
	/// Timing: animation, then 0.5 s, particles, then 0.5 s, voice, then the gauge rise for the
	/// dropped item type.
	/// </summary>
	private IEnumerator co_WaitStartAnimation()
	{
		animTrans.AnimationSequence ();
		yield return new WaitForSeconds (0.5f);

		ptclSakura.PlayOneShot (true);
		yield return new WaitForSeconds (0.5f);

		SoundManager.SeAvatarKindPlay (this.m_jobAvatarId, "vo_appier_00");
		switch (this.m_dropItem.assetValue)
		{
		case 1:
			// AP回復.
			if (this.m_apRecoveryVal > 0 && this.m_preAP < this.m_maxAP)
			{
				RsUtil.StartCoroutineSafe(this, "co_StartUIAnimation", null);
			}
			break;
		case 2:
			// BP回復.
			if (this.m_bpRecoveryVal > 0 && this.m_preBP < this.m_maxBP)
			{
                // Waits 0.3 s and plays the BP sound; ReRead now picks up the restored current
                // status and shows the new BP.
                yield return new WaitForSeconds(0.3f);
                SoundManager.SePlay(SoundManager.SE_ID._bp_recover, 1f, false);
				this.gaugeBP.ReRead();
			}
			break;
		}
	}


	/// <summary>
	/// 戻るボタンが押された時.
	/// </summary>
	public override void OnClick_BackButton ()
	{
		// The first press sets the latch, so the callback runs at most once.
		if (this.m_isInput)
		{
			return;
		}
		this.m_isInput = true;

		if (this.m_callback != null)
			this.m_callback ();

		base.OnClick_BackButton ();
	}

	/// <summary>
	/// ホームボタンが押された時.
	/// </summary>
	private void OnClick_HomeButton()
	{
		if (this.m_isInput)
		{
			return;
		}
		this.m_isInput = true;

		// Shares the latch with the back button, so after either press the other is ignored.
		RsSingleton<BattleManager>.Instance.OnClick_GoHome();
	}


	/// <summary>
	/// 演出スタート.
	/// </summary>
	private IEnumerator co_StartUIAnimation()
	{
		yield return new WaitForSeconds (1f);
		int _rcv = 0;
		// The target is the old AP plus the amount, capped at max: 25 + 10 with max 30 gives 30,
		// so SetAPRecovery plans 5 steps.
		_rcv = m_preAP + m_apRecoveryVal;

		if (_rcv > this.m_maxAP)
			_rcv = this.m_maxAP;

		SetAPRecovery (_rcv);
	}

	/// <summary>
	/// Blocks are drawn in layers of ten. Above 20 AP, the first (AP-20) blocks are orange and the
	/// rest green. Above 10 AP, the first (AP-10) are green and the rest on. Otherwise the first AP
	/// blocks are on and the rest off. For example, 23 AP gives blocks 0-2 orange and the others
	/// green.
	/// </summary>
	private void SetAP()
	{

		for(int a = 0; a < this.apBlockList.Length; a++)
		{
			if(m_preAP > 20){
				if(a+20 < m_preAP) {
					this.apBlockList[a].spriteName = "CommonUI01_AP_Gauge_Orange";
				} else {
					this.apBlockList[a].spriteName = "CommonUI01_AP_Gauge_Green";
				}
			} else if(m_preAP > 10){
				if(a+10 < m_preAP) {
					this.apBlockList[a].spriteName = "CommonUI01_AP_Gauge_Green";
				} else {
					this.apBlockList[a].spriteName = "CommonUI01_AP_Gauge_On";
				}
			} else {
				if(a < m_preAP) {
					this.apBlockList[a].spriteName = "CommonUI01_AP_Gauge_On";
				} else {
					this.apBlockList[a].spriteName = "CommonUI01_AP_Gauge_Off";
				}
			}
		}

		if (this.labelAPNum != null) this.labelAPNum.text = m_preAP.ToString() + "/" + m_maxAP.ToString ();
	}

	private void OnUpdateRecoveryAP ()
	{

		this.m_timeInterval += Time.deltaTime;

		// Advances at most one AP per frame once 0.01 s has passed, so the fill speed is also
		// bounded by the frame rate.
		if (this.m_timeInterval >= 0.01f)
		{
			this.m_timeInterval = 0f;

			this.m_preAP = this.m_preAP + 1;
			LogHelper.Log ("OnUpdateRecoveryAP : " + this.m_preAP);

			if (this.labelAPNum != null)
			{
				this.labelAPNum.text = this.m_preAP.ToString() + "/" + this.m_maxAP.ToString ();
				
			}

			// Recolours only the block at m_apRecoveryIdx, using the same layer rule as SetAP with
			// the new AP.
			if(m_preAP > 20){
				if(m_apRecoveryIdx+20 < m_preAP) {
					this.apBlockList[this.m_apRecoveryIdx].spriteName = "CommonUI01_AP_Gauge_Orange";
				} else {
					this.apBlockList[this.m_apRecoveryIdx].spriteName = "CommonUI01_AP_Gauge_Green";
				}
			} else if(m_preAP > 10){
				if(m_apRecoveryIdx+10 < m_preAP) {
					this.apBlockList[this.m_apRecoveryIdx].spriteName = "CommonUI01_AP_Gauge_Green";
				} else {
					this.apBlockList[this.m_apRecoveryIdx].spriteName = "CommonUI01_AP_Gauge_On";
				}
			} else {
				if(m_apRecoveryIdx < m_preAP) {
					this.apBlockList[this.m_apRecoveryIdx].spriteName = "CommonUI01_AP_Gauge_On";
				} else {
					this.apBlockList[this.m_apRecoveryIdx].spriteName = "CommonUI01_AP_Gauge_Off";
				}
			}
			// Per-block effects are switched on step by step only when the amount is below max; an
			// amount equal to max turns them all on in SetAPRecovery.
			if (this.m_apRecoveryVal < this.m_maxAP)
				this.apEffectList[this.m_apRecoveryIdx].SetActive (true);

			this.m_apRecoveryIdx++;
			if (this.m_apRecoveryIdx >= this.apBlockList.Length)
				this.m_apRecoveryIdx = 0;

			this.m_apRecoveryCnt--;

			// The count is at least 1 on entry, because co_StartUIAnimation runs only when AP was
			// below max and the amount was positive.
			if (this.m_apRecoveryCnt == 0)
				this.m_isAPRecovery = false;
		}
	}

	private void SetAPRecovery ( int _val )
	{
		SoundManager.SeStagingPlay ("ap_recovery03");

		this.m_timeInterval = 0f;

		// The step count is the AP to add, and the first block is old AP mod 10: going from 23 to
		// 30 gives 7 steps starting at block 3.
		this.m_apRecoveryCnt = _val - this.m_preAP;
		this.m_apRecoveryIdx = this.m_preAP % 10;

		this.m_isAPRecovery = true;

		if (this.m_apRecoveryVal == this.m_maxAP)
		{
			for (int a = 0; a < this.apEffectList.Length; a++)
			{
				this.apEffectList[a].SetActive (true);
			}
		}
	}
}

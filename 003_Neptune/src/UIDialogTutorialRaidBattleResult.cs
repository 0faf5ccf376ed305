/*
 * Plays the tutorial raid battle result screen from the user's raid attack data held by
 * masterDataManager. Init fills the labels, rank toggles, chain, reward and job experience parts,
 * loads the card icons, then hides the staged elements. OnShown starts UIAnimation, which reveals
 * them in stages tracked by AnimSequence. Skip stops the running stage, forces its end state and
 * restarts UIAnimation, which resumes at the next stage because every stage is gated on
 * AnimSequence. It ends with a job level-up dialog and a tutorial talk, and the back button may
 * first offer a friend application.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using TMPro;
using UnityEngine;

public class UIDialogTutorialRaidBattleResult : UIDialog
{
	[SerializeField]
	private ParticleSystem ParticleObj;

	[SerializeField]
	[Header("Damange")]
	private TextMeshPro Label_Damage;

	[SerializeField]
	private GameObject Obj_Chain;

	[SerializeField]
	private TextMeshPro Label_Chain;

	[SerializeField]
	private GameObject Obj_DamageRankingNewRecord;

	[SerializeField]
	private AMUIManager Label_SkillCnt;

	[SerializeField]
	private AMUIManager Label_WeakCnt;

	[SerializeField]
	private AMUIManager Label_SkillPlus;

	[SerializeField]
	private AMUIManager Label_WeakPlus;

	[SerializeField]
	private UICompositeToggle Toggle_SkillRank;

	[SerializeField]
	private UICompositeToggle Toggle_WeakRank;

	[SerializeField]
	[Header("Raid")]
	private UIViewRaidBattleResultRaidItem m_Raid;

	[SerializeField]
	[Header("JobExp")]
	private UIPartsPVPResultJobExp Parts_JobExp;

	[Header("Reward")]
	[SerializeField]
	private UIViewRaidBattleResultMessageItem m_Reward;

	[SerializeField]
	[Header("Anim")]
	private UIButtonTween touchTween;

	[SerializeField]
	private AnimationTransformController anim1;

	[SerializeField]
	private AnimationTransformController anim2;

	[SerializeField]
	private AnimationTransformController anim3;

	[SerializeField]
	private AnimationTransformController anim4;

	[SerializeField]
	private AnimationTransformController anim5;

	[SerializeField]
	private AnimationTransformSkipController animSkip;

	[SerializeField]
	private GameObject Obj_SkipBtn;

	[SerializeField]
	private GameObject SkillLabelObj;

	[SerializeField]
	private GameObject WeakLabelObj;

	[SerializeField]
	private GameObject DetailBtnObj;

	[SerializeField]
	private GameObject ItemAreaObj;

	/// <summary>
	/// Indexed by position in mergeDeck, so it needs at least as many entries as the merged deck
	/// has cards; the 30 is only the list's starting capacity.
	/// </summary>
	[SerializeField]
	private List<UITexture> SkillCards = new List<UITexture>(30);

	/// <summary>
	/// Uses the same positional mapping as SkillCards and serves the weakness stage.
	/// </summary>
	[SerializeField]
	private List<UITexture> WeakCards = new List<UITexture>(30);

	[Header("Cards")]
	[SerializeField]
	private GameObject SkillCardsObj;

	[SerializeField]
	private GameObject WeakCardsObj;

	/// <summary>
	/// When set, the back button runs this instead of removing all dialogs, unless a friend
	/// application is offered first.
	/// </summary>
	public Action _callback;

	/// <summary>
	/// Stage counter: 0 is the skill stage, 1 the weakness stage, 2 the detail and item stage, 3
	/// job experience and 4 done. UIAnimation runs only the stages at or after it, and
	/// SkipCoroutine advances it by one.
	/// </summary>
	private int AnimSequence;

	private uRaidbossAttack attackData;

	/// <summary>
	/// Handle of the running UIAnimation, kept so SkipCoroutine can stop it.
	/// </summary>
	private Coroutine animCoroutine;

	/// <summary>
	/// Set once the friend application dialog has been offered, so the next back press goes on to
	/// close.
	/// </summary>
	private bool friendApplicationFin;

	public UIDialogTutorialRaidBattleResult()
	{
	}

	protected override IEnumerator Init()
	{
		// All later steps read the battle result from this object held by masterDataManager.
		this.attackData = masterDataManager.Instance.UserRaidbossAttack;
		
		///////ダミー////////
		this.attackData.battleResult.addJobExp = 40;
		// Job experience and levels are set to fixed values here, so the job experience part and
		// the level-up dialog at the end show 0 to 40 experience and level 1 to 2.
		this.attackData.battleResult.beforeJExp = 0;
		this.attackData.battleResult.afterJExp = 40;
		this.attackData.battleResult.beforeJLv = 1;
		this.attackData.battleResult.afterJLv = 2;
		int _skillCnt = this.attackData.battleResult.userDeck.SkillExecCount;
		int _weakCnt = this.attackData.battleResult.userDeck.WeakExecCount;
		if (this.Label_Damage)
		{
			// The format groups thousands, so a damage of 1234567 shows as 1,234,567.
			this.Label_Damage.text = string.Format("{0:#,0}", this.attackData.battleResult.damage);
		}
		if (this.Label_SkillCnt)
		{
			// Reset runs while the target is 0, and only then is the real target stored.
			// UIAnimation later starts counting toward it, and SkipCoroutine calls Reset again
			// with the target in place.
			this.Label_SkillCnt.numAfter = 0;
			this.Label_SkillCnt.Reset(true, false);
			this.Label_SkillCnt.numAfter = _skillCnt;
		}
		if (this.Label_WeakCnt)
		{
			this.Label_WeakCnt.numAfter = 0;
			this.Label_WeakCnt.Reset(true, false);
			this.Label_WeakCnt.numAfter = _weakCnt;
		}
		if (this.Label_SkillPlus)
		{
			this.Label_SkillPlus.numAfter = 0;
			this.Label_SkillPlus.Reset(true, false);
			this.Label_SkillPlus.numAfter = this.attackData.battleResult.userDeck.mergeValues.skillBonus;
		}
		if (this.Label_WeakPlus)
		{
			this.Label_WeakPlus.numAfter = 0;
			this.Label_WeakPlus.Reset(true, false);
			this.Label_WeakPlus.numAfter = this.attackData.battleResult.userDeck.mergeValues.weakBonus;
		}
		if (this.Toggle_SkillRank)
		{
			// Thresholds come from master data and are checked from highest to lowest, so the
			// first one met wins. With thresholds of 3, 5, 8 and 10 for GOOD to EXCELLENT, a count
			// of 6 gives rank 2 and a count below 3 gives 0.
			int _rank = 0;
			if (_skillCnt >= masterDataManager.Instance.NumberForKey("RAID_ATTACK_GRADE_SKILL_EXCELLENT"))
			{
				_rank = 4;
			}
			else if (_skillCnt >= masterDataManager.Instance.NumberForKey("RAID_ATTACK_GRADE_SKILL_GREAT"))
			{
				_rank = 3;
			}
			else if (_skillCnt >= masterDataManager.Instance.NumberForKey("RAID_ATTACK_GRADE_SKILL_VERY_GOOD"))
			{
				_rank = 2;
			}
			else if (_skillCnt >= masterDataManager.Instance.NumberForKey("RAID_ATTACK_GRADE_SKILL_GOOD"))
			{
				_rank = 1;
			}
			this.Toggle_SkillRank.indexValue = _rank;
			// Hidden here; the end of its stage or a skip turns it on.
			this.Toggle_SkillRank.gameObject.SetActive(false);
		}
		if (this.Toggle_WeakRank)
		{
			// Uses the same grading as the skill rank, with the weakness hit count and the WEAK
			// thresholds.
			int _rank = 0;
			if (_weakCnt >= masterDataManager.Instance.NumberForKey("RAID_ATTACK_GRADE_WEAK_EXCELLENT"))
			{
				_rank = 4;
			}
			else if (_weakCnt >= masterDataManager.Instance.NumberForKey("RAID_ATTACK_GRADE_WEAK_GREAT"))
			{
				_rank = 3;
			}
			else if (_weakCnt >= masterDataManager.Instance.NumberForKey("RAID_ATTACK_GRADE_WEAK_VERY_GOOD"))
			{
				_rank = 2;
			}
			else if (_weakCnt >= masterDataManager.Instance.NumberForKey("RAID_ATTACK_GRADE_WEAK_GOOD"))
			{
				_rank = 1;
			}
			this.Toggle_WeakRank.indexValue = _rank;
			this.Toggle_WeakRank.gameObject.SetActive(false);
		}
		// A chain count of zero or less hides the chain display; the label text is set in both
		// branches.
		if (this.attackData.battleResult.chainCount <= 0)
		{
			if (this.Obj_Chain)
			{
				this.Obj_Chain.SetActive(false);
			}
			if (this.Label_Chain)
			{
				this.Label_Chain.text = this.attackData.battleResult.chainCount.ToString();
			}
		}
		else
		{
			if (this.Obj_Chain)
			{
				this.Obj_Chain.SetActive(true);
			}
			if (this.Label_Chain)
			{
				this.Label_Chain.text = this.attackData.battleResult.chainCount.ToString();
			}
		}
		if (this.Obj_DamageRankingNewRecord)
		{
			// Shown only when rare raid data exists and reports a renewed point ranking.
			this.Obj_DamageRankingNewRecord.gameObject.SetActive(this.attackData.rareRaidData != null && this.attackData.rareRaidData.pointRankRenew);
		}
		if (this.m_Raid)
		{
			this.m_Raid.RaidAttackData = this.attackData;
		}
		// The reward view gets the attack data and is shown only when winFlg is false.
		if (this.m_Reward && !this.attackData.battleResult.winFlg)
		{
			this.m_Reward.gameObject.SetActive(true);
			this.m_Reward.RaidAttackData = this.attackData;
		}
		else
		{
			this.m_Reward.RaidAttackData = null;
			this.m_Reward.gameObject.SetActive(false);
		}
		if (this.Parts_JobExp)
		{
			// Fills the job experience part up front; its animated fill runs later through
			// ApplyParam in the job experience stage.
			this.Parts_JobExp.ApplyInfo(this.attackData);
		}
		int _cnt = 0;
		// Loads each merged-deck card icon in turn, waiting for one load before starting the next;
		// the callback puts the texture into SkillCards and WeakCards at index _cnt.
		foreach (uBattleDeckData _card in this.attackData.battleResult.userDeck.mergeDeck)
		{
			yield return RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(_card.cardId, this.SkillCards[_cnt], delegate(Texture2D x)
			{
				this.SkillCards[_cnt].mainTexture = x;
				this.WeakCards[_cnt].mainTexture = x;
			}, true);
			_cnt++;
		}
		yield return null;
		// Layout is adjusted while the staged elements are still active; they are hidden only
		// afterwards, for UIAnimation to reveal.
		UILayoutOrder.AdjustLayout(base.gameObject);
		yield return null;
		this.SkillLabelObj.SetActive(false);
		this.WeakLabelObj.SetActive(false);
		this.DetailBtnObj.SetActive(false);
		this.ItemAreaObj.SetActive(false);
		this.SkillCardsObj.SetActive(false);
		this.WeakCardsObj.SetActive(false);
		if (this.touchTween)
		{
			this.touchTween.gameObject.SetActive(false);
		}
		// The skip button starts visible; SkipCoroutine ignores presses while it is hidden.
		this.Obj_SkipBtn.SetActive(true);
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		// Stored so that a skip can stop this run.
		this.animCoroutine = RsUtil.StartCoroutineSafe(this, this.UIAnimation());
	}

	private void OnClick_Skip()
	{
		RsUtil.StartCoroutineSafe(this, this.SkipCoroutine());
	}

	private IEnumerator SkipCoroutine()
	{
		// Acts as a guard: the button is hidden during a skip and after the last stage, so
		// repeated or late presses do nothing.
		if (!this.Obj_SkipBtn.activeSelf)
		{
			yield break;
		}
		this.Obj_SkipBtn.SetActive(false);
		// Stops the running stage and, a frame later, cancels AM tweens under this dialog so
		// nothing half-played overwrites the forced end state.
		if (this.animCoroutine != null)
		{
			RsUtil.StopCoroutineSafe(this, this.animCoroutine);
			yield return null;
		}
		AnimatorBase.CancelAMTweens(base.gameObject);
		yield return null;
		if (this.AnimSequence == 0)
		{
			// Sequence 0 ends the skill stage: the skill label, cards, counters and rank are
			// shown, and skill-hit cards are lit without spawning new particles. animSkip.Skip is
			// then called with 2.
			this.SkillLabelObj.SetActive(true);
			this.SkillCardsObj.SetActive(true);
			this.Label_SkillCnt.Reset(true, true);
			this.Label_SkillPlus.Reset(true, true);
			this.Toggle_SkillRank.gameObject.SetActive(true);
			this.SetCardSkill(false);
			this.animSkip.Skip(2);
			yield return new WaitForSeconds(0.3f);
		}
		else if (this.AnimSequence == 1)
		{
			// Sequence 1 ends both card stages: the weakness label and cards stay visible, the
			// skill ones are hidden, and all counters and ranks are set.
			this.SkillLabelObj.SetActive(false);
			this.WeakLabelObj.SetActive(true);
			this.SkillCardsObj.SetActive(false);
			this.WeakCardsObj.SetActive(true);
			this.Label_SkillCnt.Reset(true, true);
			this.Label_WeakCnt.Reset(true, true);
			this.Label_SkillPlus.Reset(true, true);
			this.Label_WeakPlus.Reset(true, true);
			this.Toggle_SkillRank.gameObject.SetActive(true);
			this.Toggle_WeakRank.gameObject.SetActive(true);
			this.SetCardWeak(false);
			this.animSkip.Skip(4);
			yield return new WaitForSeconds(0.3f);
		}
		else
		{
			// Sequence 2 or later leaves no label or cards visible. It shows the detail button,
			// sets every counter and rank, and lights no cards.
			this.SkillLabelObj.SetActive(false);
			this.WeakLabelObj.SetActive(false);
			this.DetailBtnObj.SetActive(true);
			this.SkillCardsObj.SetActive(false);
			this.WeakCardsObj.SetActive(false);
			this.Label_SkillCnt.Reset(true, true);
			this.Label_WeakCnt.Reset(true, true);
			this.Label_SkillPlus.Reset(true, true);
			this.Label_WeakPlus.Reset(true, true);
			this.Toggle_SkillRank.gameObject.SetActive(true);
			this.Toggle_WeakRank.gameObject.SetActive(true);
			this.animSkip.Skip(0);
		}
		// The button returns for any further stage; UIAnimation hides it again before the level-up
		// dialog.
		if (this.AnimSequence <= 3)
		{
			this.Obj_SkipBtn.SetActive(true);
		}
		// Advancing the counter and restarting UIAnimation resumes at the next stage. A skip
		// during the skill stage sets it to 1, so the weakness stage plays next; a skip at 3 sets
		// 4, and the restart goes straight to the level-up dialog and talk.
		this.AnimSequence++;
		this.animCoroutine = RsUtil.StartCoroutineSafe(this, this.UIAnimation());
	}

	/// <summary>
	/// Lights every card whose skill activated by setting its skill texture to white. With _effect
	/// it spawns a new particle on the card; otherwise it calls PlayOneShot(false) on a particle
	/// already under the card, if one exists. Other cards keep their color.
	/// </summary>
	public void SetCardSkill(bool _effect)
	{
		List<uBattleDeckData> mergeDeck = this.attackData.battleResult.userDeck.mergeDeck;
		int cardIndex = 0;
		foreach (uBattleDeckData card in mergeDeck)
		{
			UITexture cardTexture = this.SkillCards[cardIndex];
			if (card.skillActivateFlg)
			{
				if (_effect)
				{
					GameObject particle = UnityEngine.Object.Instantiate<GameObject>(this.ParticleObj.gameObject);
					particle.transform.parent = cardTexture.transform;
					particle.transform.position = cardTexture.transform.position;
					particle.GetComponent<ParticleActivation>().PlayOneShot(true);
				}
				else
				{
					ParticleActivation activation = cardTexture.GetComponentInChildren<ParticleActivation>();
					if (activation)
					{
						activation.PlayOneShot(false);
					}
				}
				cardTexture.color = Color.white;
			}
			cardIndex++;
		}
	}

	/// <summary>
	/// Works like SetCardSkill for cards with weakFlg, using WeakCards. The texture is looked up
	/// only for flagged cards, but the index advances for every card so positions stay aligned with
	/// mergeDeck.
	/// </summary>
	public void SetCardWeak(bool _effect)
	{
		List<uBattleDeckData> mergeDeck = this.attackData.battleResult.userDeck.mergeDeck;
		int cardIndex = 0;
		foreach (uBattleDeckData card in mergeDeck)
		{
			if (card.weakFlg)
			{
				UITexture cardTexture = this.WeakCards[cardIndex];
				if (_effect)
				{
					GameObject particle = UnityEngine.Object.Instantiate<GameObject>(this.ParticleObj.gameObject);
					particle.transform.parent = cardTexture.transform;
					particle.transform.position = cardTexture.transform.position;
					particle.GetComponent<ParticleActivation>().PlayOneShot(true);
				}
				else
				{
					ParticleActivation activation = cardTexture.GetComponentInChildren<ParticleActivation>();
					if (activation)
					{
						activation.PlayOneShot(false);
					}
				}
				cardTexture.color = Color.white;
			}
			cardIndex++;
		}
	}

	private IEnumerator UIAnimation()
	{
		// Each stage below runs only when AnimSequence has not passed it and sets AnimSequence to
		// the next stage when done, so a restart after a skip continues from there.
		List<uBattleDeckData> _deck = this.attackData.battleResult.userDeck.mergeDeck;
		int _skillCnt = this.attackData.battleResult.userDeck.SkillExecCount;
		int _weakCnt = this.attackData.battleResult.userDeck.WeakExecCount;
		if (this.AnimSequence <= 0)
		{
			this.SkillLabelObj.SetActive(true);
			// Each transform animation is awaited by polling a local flag that its Callback
			// clears; the callback is assigned before AnimationSequence starts, so an immediate
			// finish is not missed.
			bool _anim1 = true;
			this.anim1.gameObject.SetActive(true);
			this.anim1.Callback = delegate()
			{
				_anim1 = false;
			};
			this.anim1.AnimationSequence();
			while (_anim1)
			{
				yield return null;
			}
			this.SkillCardsObj.SetActive(true);
			// Cards fade in one after another: each tween lasts 0.15s and starts 0.03s after the
			// previous one.
			int _cnt = 0;
			foreach (uBattleDeckData _card in _deck)
			{
				UITexture _tex = this.SkillCards[_cnt];
				_tex.alpha = 0f;
				TweenAlpha _tween = TweenAlpha.Begin(_tex.gameObject, 0.15f, 1f);
				_tween.delay = (float)_cnt * 0.03f;
				_cnt++;
			}
			// The wait covers the last fade: with 10 cards the last tween starts at 0.27s and ends
			// at 0.42s, inside the 0.5s wait.
			yield return new WaitForSeconds(0.2f + 0.03f * (float)_deck.Count);
			// With no skill activations, no particle, lighting or counter plays, and the stage
			// moves on after the 0.4s pause.
			if (_skillCnt > 0)
			{
				_cnt = 0;
				foreach (uBattleDeckData _card in _deck)
				{
					UITexture _tex = this.SkillCards[_cnt];
					if (_card.skillActivateFlg)
					{
						GameObject _particleObj = UnityEngine.Object.Instantiate<GameObject>(this.ParticleObj.gameObject);
						_particleObj.transform.parent = _tex.transform;
						_particleObj.transform.position = _tex.transform.position;
						_particleObj.GetComponent<ParticleActivation>().PlayOneShot(true);
						_tex.color = Color.white;
					}
					_cnt++;
				}
				yield return new WaitForSeconds(0.3f);
				// Counting starts only for a positive target, so a zero counter stays as Init left
				// it.
				if (this.Label_SkillCnt && this.Label_SkillCnt.numAfter > 0)
				{
					this.Label_SkillCnt.StartUICount(0f);
				}
				if (this.Label_SkillPlus && this.Label_SkillPlus.numAfter > 0)
				{
					this.Label_SkillPlus.StartUICount(0f);
				}
			}
			yield return new WaitForSeconds(0.4f);
			this.Toggle_SkillRank.gameObject.SetActive(true);
			bool _anim2 = true;
			this.anim2.gameObject.SetActive(true);
			this.anim2.Callback = delegate()
			{
				_anim2 = false;
			};
			this.anim2.AnimationSequence();
			while (_anim2)
			{
				yield return null;
			}
			yield return new WaitForSeconds(0.2f);
			this.AnimSequence = 1;
		}
		if (this.AnimSequence <= 1)
		{
			// The weakness stage mirrors the skill stage, using the weakness label, WeakCards,
			// weakFlg and the weakness counters.
			this.WeakLabelObj.SetActive(true);
			bool _anim3 = true;
			this.anim3.gameObject.SetActive(true);
			this.anim3.Callback = delegate()
			{
				_anim3 = false;
			};
			this.anim3.AnimationSequence();
			while (_anim3)
			{
				yield return null;
			}
			this.WeakCardsObj.SetActive(true);
			int _cnt = 0;
			foreach (uBattleDeckData _card in _deck)
			{
				UITexture _tex = this.WeakCards[_cnt];
				_tex.alpha = 0f;
				TweenAlpha _tween = TweenAlpha.Begin(_tex.gameObject, 0.15f, 1f);
				_tween.delay = (float)_cnt * 0.03f;
				_cnt++;
			}
			yield return new WaitForSeconds(0.2f + 0.03f * (float)_deck.Count);
			if (_weakCnt > 0)
			{
				_cnt = 0;
				foreach (uBattleDeckData _card in _deck)
				{
					if (_card.weakFlg)
					{
						UITexture _tex = this.WeakCards[_cnt];
						GameObject _particleObj = UnityEngine.Object.Instantiate<GameObject>(this.ParticleObj.gameObject);
						_particleObj.transform.parent = _tex.transform;
						_particleObj.transform.position = _tex.transform.position;
						_particleObj.GetComponent<ParticleActivation>().PlayOneShot(true);
						_tex.color = Color.white;
					}
					_cnt++;
				}
				yield return new WaitForSeconds(0.3f);
				if (this.Label_WeakCnt && this.Label_WeakCnt.numAfter > 0)
				{
					this.Label_WeakCnt.StartUICount(0f);
				}
				if (this.Label_WeakPlus && this.Label_WeakPlus.numAfter > 0)
				{
					this.Label_WeakPlus.StartUICount(0f);
				}
			}
			yield return new WaitForSeconds(0.4f);
			this.Toggle_WeakRank.gameObject.SetActive(true);
			bool _anim4 = true;
			this.anim4.gameObject.SetActive(true);
			this.anim4.Callback = delegate()
			{
				_anim4 = false;
			};
			this.anim4.AnimationSequence();
			while (_anim4)
			{
				yield return null;
			}
			yield return new WaitForSeconds(0.2f);
			this.AnimSequence = 2;
		}
		if (this.AnimSequence <= 2)
		{
			// The detail and item stage shows the detail button and item area, then waits for
			// anim5.
			this.DetailBtnObj.SetActive(true);
			this.ItemAreaObj.SetActive(true);
			bool _anim5 = true;
			this.anim5.gameObject.SetActive(true);
			this.anim5.Callback = delegate()
			{
				_anim5 = false;
			};
			this.anim5.AnimationSequence();
			while (_anim5)
			{
				yield return null;
			}
			this.AnimSequence = 3;
		}
		if (this.AnimSequence <= 3)
		{
			// The job experience fill is awaited only when the part is active in the hierarchy;
			// otherwise a fixed 1s pause takes its place.
			if (this.Parts_JobExp && this.Parts_JobExp.gameObject.activeInHierarchy)
			{
				yield return new WaitForSeconds(0.5f);
				yield return this.Parts_JobExp.ApplyParam(this.attackData, 0f);
			}
			else
			{
				yield return new WaitForSeconds(1f);
			}
			this.AnimSequence = 4;
		}
		// No skip is possible from here: the hidden button makes SkipCoroutine return at once.
		this.Obj_SkipBtn.SetActive(false);
		bool _wait = true;
		// The level-up dialog is requested with the before and after levels from the battle result
		// and the user's current job; its close callback clears _wait.
		UIDialogJobLvUp dialog = RsGUIManager.ReqDialog<UIDialogJobLvUp>("Job/UIDialogJobLvUp", false, delegate(int x)
		{
			_wait = false;
		}, null);
		uJobListData uJob = masterDataManager.Instance.UserJob;
		dialog.Initialize(uJob.jobId, uJob.jobAvatarId, this.attackData.battleResult.beforeJLv, this.attackData.battleResult.afterJLv);
		bool _talkWait = true;
		// The talk's callback saves tutorial step 39 through the API and sets the
		// RAID_FIRST_RESULT main tutorial flag before clearing _talkWait.
		TutorialManager.PlaySceneTalk(base.gameObject.transform, "TALK_RAID_SECOND_RESULT", delegate(int x)
		{
			TutorialManager.SaveStepByAPI(39);
			RsSingleton<TutorialManager>.Instance.SetMainTutorialFlag(TutorialManager.MAIN_TUTORIAL_FLAG.RAID_FIRST_RESULT, true);
			_talkWait = false;
		}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, 0f);
		// The talk is awaited first, then the level-up dialog; the touch prompt appears only after
		// both.
		while (_talkWait)
		{
			yield return null;
		}
		while (_wait)
		{
			yield return null;
		}
		if (this.touchTween)
		{
			this.touchTween.gameObject.SetActive(true);
		}
		yield break;
	}

	private void OnFinishTalk()
	{
		if (this.touchTween)
		{
			this.touchTween.gameObject.SetActive(true);
		}
	}

	public override void OnClick_BackButton()
	{
		// Offered once: when friend application is flagged and at least one chain user exists, the
		// last user in chainUserList becomes the target.
		if (!this.friendApplicationFin && this.attackData.battleResult.isFriendApplication && this.attackData.battleResult.chainUserList != null && this.attackData.battleResult.chainUserList.Count > 0)
		{
			uRaidbossUserData targetUser = this.attackData.battleResult.chainUserList[this.attackData.battleResult.chainUserList.Count - 1];
			UIDialogRaidFriendApply uidialogRaidFriendApply = RsGUIManager.ReqDialog<UIDialogRaidFriendApply>("QuestUI/UIDialogRaidFriendApply", true, null, null);
			uidialogRaidFriendApply.TargetUser = targetUser;
			// Closing the friend dialog calls this method again; friendApplicationFin now skips
			// this branch, so that call reaches the callback or closes all dialogs.
			uidialogRaidFriendApply.CloseAction = new Action(this.OnClick_BackButton);
			this.friendApplicationFin = true;
		}
		else if (this._callback != null)
		{
			this._callback();
		}
		else
		{
			// Without a callback, every dialog is removed.
			RsGUIManager.RemoveDialogAll(true, null, false);
		}
	}

	public void OnClick_DamageDetailButton()
	{
		// Opens the damage breakdown dialog by its resource path.
		RsGUIManager.ReqDialog("QuestUI/UIDialogRaidBattleResultDamageDetail", true, null, null, false);
	}
}

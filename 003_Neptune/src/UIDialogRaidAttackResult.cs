/*
 * Shows the result of one raid attack in stages, reading everything from the user's raid attack
 * data in master data. Init fills in several things: the damage, the skill and weak-hit counters,
 * the rank toggles, the chain count, and a ranking panel chosen by raid type. It then loads the
 * card icons and hides every section, so the staged animation can reveal them. AnimSequence moves
 * from 0 to 4 through five stages: skill cards, weak cards, the middle details, job experience,
 * and done. UIAnimation runs every stage that has not yet passed, so a skip stops it, jumps to the
 * end state of the current stage, advances AnimSequence and restarts it from the next stage. The
 * back button can first offer one friend request to a chain user, then uses _callback or closes
 * all dialogs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UIDialogRaidAttackResult : UIDialog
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

	[Header("Raid")]
	[SerializeField]
	private UIViewRaidBattleResultRaidItem m_Raid;

	[Header("JobExp")]
	[SerializeField]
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
	private GameObject Obj_AllSkipBtn;

	[SerializeField]
	private GameObject SkillLabelObj;

	[SerializeField]
	private GameObject WeakLabelObj;

	[SerializeField]
	private GameObject DetailBtnObj;

	[SerializeField]
	private GameObject ItemAreaObj;

	/// <summary>
	/// Indexed by deck position in Init and the card methods, so the deck must not have more cards
	/// than this list holds. The same applies to WeakCards.
	/// </summary>
	[SerializeField]
	private List<UITexture> SkillCards = new List<UITexture>(30);

	[SerializeField]
	private List<UITexture> WeakCards = new List<UITexture>(30);

	[Header("Middle")]
	[SerializeField]
	private UITable Table_MiddleMain;

	[SerializeField]
	private GameObject RareRaidRanking;

	[SerializeField]
	private GameObject KingEggRanking;

	[SerializeField]
	private GameObject Go_DamageRanking_NewRecord;

	[SerializeField]
	private UILabel Label_DamageRanking_Damage;

	[SerializeField]
	private UILabel Label_DamageRanking_Rank;

	[SerializeField]
	private GameObject Go_PointRanking_NewRecord;

	[SerializeField]
	private UILabel Label_PointRanking_Point;

	[SerializeField]
	private UILabel Label_PointRanking_Rank;

	[SerializeField]
	private GameObject Go_GuildRanking_NewRecord;

	[SerializeField]
	private UILabel Label_GuildRanking_Damage;

	[SerializeField]
	private UILabel Label_GuildRanking_Rank;

	[SerializeField]
	private GameObject Go_DamageRanking_NewRecord_event;

	[SerializeField]
	private UILabel Label_DamageRanking_Damage_event;

	[SerializeField]
	private UILabel Label_DamageRanking_Rank_event;

	[SerializeField]
	private UITable Table_DropItem;

	[SerializeField]
	private GameObject RareRaidSubjuPt;

	[SerializeField]
	private UILabel Label_GetSubjugationPt;

	[SerializeField]
	private UILabel Label_GetSubjugationPt_Glow;

	[Header("Cards")]
	[SerializeField]
	private GameObject SkillCardsObj;

	[SerializeField]
	private GameObject WeakCardsObj;

	public Action _callback;

	private uRaidbossAttack attackData;

	private List<uBattleDeckData> _deck;

	private int _skillCnt;

	private int _weakCnt;

	/// <summary>
	/// Stage index that UIAnimation and SkipCoroutine share: 0 skill, 1 weak, 2 middle details, 3
	/// job experience, 4 finished.
	/// </summary>
	private int AnimSequence;

	/// <summary>
	/// Handle of the running UIAnimation, kept so SkipCoroutine can stop it before it jumps ahead.
	/// </summary>
	private Coroutine animCoroutine;

	/// <summary>
	/// Set once the friend-request step has been handled, so the next back press goes on to close
	/// the dialog.
	/// </summary>
	private bool friendApplicationFin;

	protected override IEnumerator Init()
	{
		attackData = masterDataManager.Instance.UserRaidbossAttack;
		_deck = attackData.battleResult.userDeck.mergeDeck;
		_skillCnt = attackData.battleResult.userDeck.SkillExecCount;
		_weakCnt = attackData.battleResult.userDeck.WeakExecCount;
		Table_MiddleMain.gameObject.SetActive(true);
		if ((bool)Label_Damage)
		{
			Label_Damage.text = $"{attackData.battleResult.damage:#,0}";
		}
		if ((bool)Label_SkillCnt)
		{
			// numAfter is set to 0 before Reset and given the real count only afterwards. The
			// target value is left for StartUICount in UIAnimation, or for Reset(true, true) when
			// the stage is skipped. The same pattern repeats for the other three counters.
			Label_SkillCnt.numAfter = 0;
			Label_SkillCnt.Reset();
			Label_SkillCnt.numAfter = _skillCnt;
		}
		if ((bool)Label_WeakCnt)
		{
			Label_WeakCnt.numAfter = 0;
			Label_WeakCnt.Reset();
			Label_WeakCnt.numAfter = _weakCnt;
		}
		if ((bool)Label_SkillPlus)
		{
			Label_SkillPlus.numAfter = 0;
			Label_SkillPlus.Reset();
			Label_SkillPlus.numAfter = attackData.battleResult.userDeck.mergeValues.skillBonus;
		}
		if ((bool)Label_WeakPlus)
		{
			Label_WeakPlus.numAfter = 0;
			Label_WeakPlus.Reset();
			Label_WeakPlus.numAfter = attackData.battleResult.userDeck.mergeValues.weakBonus;
		}
		if ((bool)Toggle_SkillRank)
		{
			int _rank = 0;
			// Thresholds are checked from the highest down and the first match wins. For example,
			// if GOOD were 3, VERY_GOOD 6, GREAT 9 and EXCELLENT 12, a count of 7 would give rank
			// 2, and a count below 3 would stay at 0. The toggle stays hidden until its stage
			// shows it.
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
			Toggle_SkillRank.indexValue = _rank;
			Toggle_SkillRank.gameObject.SetActive(false);
		}
		if ((bool)Toggle_WeakRank)
		{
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
			Toggle_WeakRank.indexValue = _rank;
			Toggle_WeakRank.gameObject.SetActive(false);
		}
		// The chain text is written in both branches; only the chain object's visibility depends
		// on chainCount being positive.
		if (attackData.battleResult.chainCount > 0)
		{
			if ((bool)Obj_Chain)
			{
				Obj_Chain.SetActive(true);
			}
			if ((bool)Label_Chain)
			{
				Label_Chain.text = attackData.battleResult.chainCount.ToString();
			}
		}
		else
		{
			if ((bool)Obj_Chain)
			{
				Obj_Chain.SetActive(false);
			}
			if ((bool)Label_Chain)
			{
				Label_Chain.text = attackData.battleResult.chainCount.ToString();
			}
		}
		if ((bool)Obj_DamageRankingNewRecord)
		{
			// A missing rare or event block counts as no new record, so the marker shows if either
			// block reports a renewed damage record.
			bool sw0 = attackData.rareRaidData?.firstDamageRenew ?? false;
			bool sw1 = attackData.eventRaidData?.firstDamageRenew ?? false;
			Obj_DamageRankingNewRecord.gameObject.SetActive(sw0 || sw1);
		}
		if ((bool)m_Raid)
		{
			m_Raid.RaidAttackData = attackData;
		}
		m_Reward.gameObject.SetActive(true);
		m_Reward.RaidAttackData = attackData;
		if ((bool)Parts_JobExp)
		{
			Parts_JobExp.ApplyInfo(attackData);
		}
		// An event raid takes precedence over a rare raid when both blocks exist. With neither
		// block present, both ranking panels are hidden.
		if (attackData.eventRaidData != null)
		{
			RareRaidRanking.SetActive(false);
			if ((bool)KingEggRanking)
			{
				KingEggRanking.SetActive(true);
			}
			// A max damage or a ranking of 0 or less is treated as not entered, which shows the
			// fixed text and a dash for the rank.
			if (attackData.eventRaidData.maxFirstDamage <= 0 || attackData.eventRaidData.firstDamageRanking <= 0)
			{
				Go_DamageRanking_NewRecord_event.SetActive(false);
				Label_DamageRanking_Damage_event.text = "ランキング未エントリー";
				Label_DamageRanking_Rank_event.text = $"[ffd200]-[-]位";
			}
			else
			{
				Go_DamageRanking_NewRecord_event.SetActive(attackData.eventRaidData.firstDamageRenew);
				Label_DamageRanking_Damage_event.text = $"[ffd200]{attackData.eventRaidData.maxFirstDamage:#,0}[-]ダメージ";
				Label_DamageRanking_Rank_event.text = $"[ffd200]{attackData.eventRaidData.firstDamageRanking:#,0}[-]位";
			}
			RareRaidSubjuPt.SetActive(false);
			// Waits a frame after toggling sections, then repositions the drop table and, one
			// frame later, the middle table.
			yield return null;
			Table_DropItem.Reposition();
			yield return null;
			Table_MiddleMain.Reposition();
		}
		else if (attackData.rareRaidData != null)
		{
			RareRaidRanking.SetActive(true);
			if ((bool)KingEggRanking)
			{
				KingEggRanking.SetActive(false);
			}
			if (attackData.rareRaidData.maxFirstDamage <= 0 || attackData.rareRaidData.firstDamageRanking <= 0)
			{
				Go_DamageRanking_NewRecord.SetActive(false);
				Label_DamageRanking_Damage.text = "ランキング未エントリー";
				Label_DamageRanking_Rank.text = $"[ffd200]-[-]位";
			}
			else
			{
				Go_DamageRanking_NewRecord.SetActive(attackData.rareRaidData.firstDamageRenew);
				Label_DamageRanking_Damage.text = $"[ffd200]{attackData.rareRaidData.maxFirstDamage:#,0}[-]ダメージ";
				Label_DamageRanking_Rank.text = $"[ffd200]{attackData.rareRaidData.firstDamageRanking:#,0}[-]位";
			}
			Label_PointRanking_Point.text = $"[ffd200]{attackData.rareRaidData.raidPointTotal:#,0}[-]Pt";
			// A point ranking of 0 or less shows a dash instead of a number.
			if (attackData.rareRaidData.raidPointRanking <= 0)
			{
				Label_PointRanking_Rank.text = $"[ffd200]-[-]位";
			}
			else
			{
				Label_PointRanking_Rank.text = $"[ffd200]{attackData.rareRaidData.raidPointRanking:#,0}[-]位";
			}
			// Both values at -1 mark a player without a guild. Both at 0 or less otherwise mark a
			// guild that has no ranking entry. Any other pair prints the team damage and rank.
			if (attackData.rareRaidData.teamFirstDamageRanking == -1 && attackData.rareRaidData.teamMaxFirstDamage == -1)
			{
				Go_GuildRanking_NewRecord.SetActive(false);
				Label_GuildRanking_Damage.text = "ギルド未所属";
				Label_GuildRanking_Rank.text = "[ffd200]-[-]位";
			}
			else if (attackData.rareRaidData.teamFirstDamageRanking <= 0 && attackData.rareRaidData.teamMaxFirstDamage <= 0)
			{
				Label_GuildRanking_Damage.text = "ランキング未エントリー";
				Label_GuildRanking_Rank.text = "[ffd200]-[-]位";
			}
			else
			{
				Label_GuildRanking_Damage.text = $"[ffd200]{attackData.rareRaidData.teamMaxFirstDamage:#,0}[-]ダメージ";
				Label_GuildRanking_Rank.text = $"[ffd200]{attackData.rareRaidData.teamFirstDamageRanking:#,0}[-]位";
			}
			// The subjugation points come from raidPointAttack, and the same text goes to both the
			// normal label and the glow label.
			int _subjugationPt = 0;
			_subjugationPt = attackData.rareRaidData.raidPointAttack;
			Label_GetSubjugationPt.text = $"討伐Pt {_subjugationPt:#,0}Pt獲得しました";
			Label_GetSubjugationPt_Glow.text = $"討伐Pt {_subjugationPt:#,0}Pt獲得しました";
			yield return null;
			Table_DropItem.Reposition();
			yield return null;
			Table_MiddleMain.Reposition();
		}
		else
		{
			RareRaidSubjuPt.SetActive(false);
			yield return null;
			Table_DropItem.Reposition();
			RareRaidRanking.SetActive(false);
			if ((bool)KingEggRanking)
			{
				KingEggRanking.SetActive(false);
			}
			yield return null;
			Table_MiddleMain.Reposition();
		}
		// Loads icons one at a time in deck order, so card n's texture is requested into
		// SkillCards[n]. The callback sets the same texture on both the skill card and the weak
		// card.
		int _cnt = 0;
		foreach (uBattleDeckData _card in attackData.battleResult.userDeck.mergeDeck)
		{
			yield return RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(_card.cardId, SkillCards[_cnt], delegate (Texture2D x)
			{
				SkillCards[_cnt].mainTexture = x;
				WeakCards[_cnt].mainTexture = x;
			}, true);
			_cnt++;
		}
		yield return null;
		UILayoutOrder.AdjustLayout(base.gameObject);
		yield return null;
		// With the layout settled, the sections the animation reveals are hidden and the two skip
		// buttons are shown.
		SkillLabelObj.SetActive(false);
		WeakLabelObj.SetActive(false);
		DetailBtnObj.SetActive(false);
		SkillCardsObj.SetActive(false);
		WeakCardsObj.SetActive(false);
		Table_MiddleMain.gameObject.SetActive(false);
		if ((bool)touchTween)
		{
			touchTween.gameObject.SetActive(false);
		}
		Obj_SkipBtn.SetActive(true);
		Obj_AllSkipBtn.SetActive(true);
	}

	protected override void OnShown()
	{
		base.OnShown();
		animCoroutine = RsUtil.StartCoroutineSafe(this, UIAnimation());
	}

	private void OnClick_Skip()
	{
		RsUtil.StartCoroutineSafe(this, SkipCoroutine());
	}

	/// <summary>
	/// Does nothing while a skip is running, because the skip button is hidden then. Otherwise it
	/// sets stage 2 so SkipCoroutine jumps straight to the final layout, and hides itself.
	/// </summary>
	private void OnClick_SkipAll()
	{
		if (!Obj_SkipBtn.activeSelf)
		{
			return;
		}
		Obj_AllSkipBtn.SetActive(false);
		AnimSequence = 2;
		RsUtil.StartCoroutineSafe(this, SkipCoroutine());
	}

	private IEnumerator SkipCoroutine()
	{
		// The skip button doubles as a lock: it stays hidden while a skip is in progress, so
		// repeated taps are ignored.
		if (!Obj_SkipBtn.activeSelf)
		{
			yield break;
		}
		Obj_SkipBtn.SetActive(false);
		if (animCoroutine != null)
		{
			// The running animation is stopped and its tweens are cancelled, one frame apart,
			// before the end state is applied.
			RsUtil.StopCoroutineSafe(this, animCoroutine);
			yield return null;
		}
		AnimatorBase.CancelAMTweens(base.gameObject);
		yield return null;
		// Example: at stage 0, the skill results appear without the new particle burst and
		// animSkip.Skip(2) runs. AnimSequence then becomes 1 and UIAnimation resumes at the weak
		// stage. Stage 2 or later jumps straight to the full final layout.
		if (AnimSequence == 0)
		{
			SkillLabelObj.SetActive(true);
			SkillCardsObj.SetActive(true);
			Label_SkillCnt.Reset(true, true);
			Label_SkillPlus.Reset(true, true);
			Toggle_SkillRank.gameObject.SetActive(true);
			SetCardSkill(_effect: false);
			animSkip.Skip(2);
			yield return new WaitForSeconds(0.3f);
		}
		else if (AnimSequence == 1)
		{
			SkillLabelObj.SetActive(false);
			WeakLabelObj.SetActive(true);
			SkillCardsObj.SetActive(false);
			WeakCardsObj.SetActive(true);
			Label_SkillCnt.Reset(true, true);
			Label_WeakCnt.Reset(true, true);
			Label_SkillPlus.Reset(true, true);
			Label_WeakPlus.Reset(true, true);
			Toggle_SkillRank.gameObject.SetActive(true);
			Toggle_WeakRank.gameObject.SetActive(true);
			SetCardWeak(_effect: false);
			animSkip.Skip(4);
			yield return new WaitForSeconds(0.3f);
		}
		else
		{
			SkillLabelObj.SetActive(false);
			WeakLabelObj.SetActive(false);
			DetailBtnObj.SetActive(true);
			SkillCardsObj.SetActive(false);
			WeakCardsObj.SetActive(false);
			Table_MiddleMain.gameObject.SetActive(true);
			Label_SkillCnt.Reset(true, true);
			Label_WeakCnt.Reset(true, true);
			Label_SkillPlus.Reset(true, true);
			Label_WeakPlus.Reset(true, true);
			Toggle_SkillRank.gameObject.SetActive(true);
			Toggle_WeakRank.gameObject.SetActive(true);
			animSkip.Skip();
		}
		// The button comes back for the next stage; UIAnimation hides both skip buttons once it
		// reaches the end.
		if (AnimSequence <= 3)
		{
			Obj_SkipBtn.SetActive(true);
		}
		AnimSequence++;
		animCoroutine = RsUtil.StartCoroutineSafe(this, UIAnimation());
	}

	/// <summary>
	/// Marks each deck card whose skill activated, indexing SkillCards by deck position. With
	/// _effect true, a copy of ParticleObj is placed under the icon and played. With false,
	/// PlayOneShot(false) is called on a particle already under the icon, if any. Either way, the
	/// icon is tinted white.
	/// </summary>
	public void SetCardSkill(bool _effect)
	{
		int _cnt = 0;
		foreach (uBattleDeckData _deckData in _deck)
		{
			UITexture _icon = SkillCards[_cnt];
			if (_deckData.skillActivateFlg)
			{
				if (_effect)
				{
					GameObject _fxObj = UnityEngine.Object.Instantiate(ParticleObj.gameObject);
					_fxObj.transform.parent = _icon.transform;
					_fxObj.transform.position = _icon.transform.position;
					_fxObj.GetComponent<ParticleActivation>().PlayOneShot(true);
				}
				else
				{
					ParticleActivation _childParticle = _icon.GetComponentInChildren<ParticleActivation>();
					if ((bool)_childParticle)
					{
						_childParticle.PlayOneShot(false);
					}
				}
				_icon.color = Color.white;
			}
			_cnt++;
		}
	}

	/// <summary>
	/// Same pattern as SetCardSkill, but it checks weakFlg and uses WeakCards. Here the icon is
	/// looked up only for flagged cards.
	/// </summary>
	public void SetCardWeak(bool _effect)
	{
		int _cnt = 0;
		foreach (uBattleDeckData _deckData in _deck)
		{
			if (_deckData.weakFlg)
			{
				UITexture _icon = WeakCards[_cnt];
				if (_effect)
				{
					GameObject _fxObj = UnityEngine.Object.Instantiate(ParticleObj.gameObject);
					_fxObj.transform.parent = _icon.transform;
					_fxObj.transform.position = _icon.transform.position;
					_fxObj.GetComponent<ParticleActivation>().PlayOneShot(true);
				}
				else
				{
					ParticleActivation _childParticle = _icon.GetComponentInChildren<ParticleActivation>();
					if ((bool)_childParticle)
					{
						_childParticle.PlayOneShot(false);
					}
				}
				_icon.color = Color.white;
			}
			_cnt++;
		}
	}

	/// <summary>
	/// Each block runs only while AnimSequence is at or below its stage and sets the next stage
	/// when done, so a restart after a skip resumes where the skip left off. Each controller's
	/// Callback clears a local flag that the loop polls every frame.
	/// </summary>
	private IEnumerator UIAnimation()
	{
		if (AnimSequence <= 0)
		{
			SkillLabelObj.SetActive(true);
			bool _anim = true;
			anim1.gameObject.SetActive(true);
			anim1.Callback = delegate
			{
				_anim = false;
			};
			anim1.AnimationSequence();
			while (_anim)
			{
				yield return null;
			}
			SkillCardsObj.SetActive(true);
			int _cnt = 0;
			foreach (uBattleDeckData _card in _deck)
			{
				UITexture _tex = SkillCards[_cnt];
				_tex.alpha = 0f;
				// Cards fade in over 0.15 seconds, each starting 0.03 seconds after the previous
				// one.
				TweenAlpha _tween = TweenAlpha.Begin(_tex.gameObject, 0.15f, 1f);
				_tween.delay = (float)_cnt * 0.03f;
				_cnt++;
			}
			// Example: with 10 cards this waits 0.5 seconds; the last fade starts at 0.27 seconds
			// and ends at 0.42.
			yield return new WaitForSeconds(0.2f + 0.03f * (float)_deck.Count);
			// The particle burst and the counters run only if at least one skill fired; each
			// counter starts only when its target is above zero.
			if (_skillCnt > 0)
			{
				SetCardSkill(_effect: true);
				yield return new WaitForSeconds(0.3f);
				if ((bool)Label_SkillCnt && Label_SkillCnt.numAfter > 0)
				{
					Label_SkillCnt.StartUICount();
				}
				if ((bool)Label_SkillPlus && Label_SkillPlus.numAfter > 0)
				{
					Label_SkillPlus.StartUICount();
				}
			}
			yield return new WaitForSeconds(0.4f);
			Toggle_SkillRank.gameObject.SetActive(true);
			_anim = true;
			anim2.gameObject.SetActive(true);
			anim2.Callback = delegate
			{
				_anim = false;
			};
			anim2.AnimationSequence();
			while (_anim)
			{
				yield return null;
			}
			yield return new WaitForSeconds(0.2f);
			AnimSequence = 1;
		}
		if (AnimSequence <= 1)
		{
			WeakLabelObj.SetActive(true);
			bool _anim = true;
			anim3.gameObject.SetActive(true);
			anim3.Callback = delegate
			{
				_anim = false;
			};
			anim3.AnimationSequence();
			while (_anim)
			{
				yield return null;
			}
			WeakCardsObj.SetActive(true);
			int _cnt = 0;
			foreach (uBattleDeckData _card in _deck)
			{
				UITexture _tex = WeakCards[_cnt];
				_tex.alpha = 0f;
				TweenAlpha _tween = TweenAlpha.Begin(_tex.gameObject, 0.15f, 1f);
				_tween.delay = (float)_cnt * 0.03f;
				_cnt++;
			}
			yield return new WaitForSeconds(0.2f + 0.03f * (float)_deck.Count);
			// Same as the skill stage: burst and counters only when at least one weak hit
			// occurred.
			if (_weakCnt > 0)
			{
				SetCardWeak(_effect: true);
				yield return new WaitForSeconds(0.3f);
				if ((bool)Label_WeakCnt && Label_WeakCnt.numAfter > 0)
				{
					Label_WeakCnt.StartUICount();
				}
				if ((bool)Label_WeakPlus && Label_WeakPlus.numAfter > 0)
				{
					Label_WeakPlus.StartUICount();
				}
			}
			yield return new WaitForSeconds(0.4f);
			Toggle_WeakRank.gameObject.SetActive(true);
			_anim = true;
			anim4.gameObject.SetActive(true);
			anim4.Callback = delegate
			{
				_anim = false;
			};
			anim4.AnimationSequence();
			while (_anim)
			{
				yield return null;
			}
			yield return new WaitForSeconds(0.2f);
			AnimSequence = 2;
		}
		if (AnimSequence <= 2)
		{
			DetailBtnObj.SetActive(true);
			Table_MiddleMain.gameObject.SetActive(true);
			bool _anim = true;
			anim5.gameObject.SetActive(true);
			anim5.Callback = delegate
			{
				_anim = false;
			};
			anim5.AnimationSequence();
			while (_anim)
			{
				yield return null;
			}
			AnimSequence = 3;
		}
		if (AnimSequence <= 3)
		{
			// Job experience is animated only if its panel is active in the scene. An extra second
			// is added when the job level rose.
			if ((bool)Parts_JobExp && Parts_JobExp.gameObject.activeInHierarchy)
			{
				yield return Parts_JobExp.ApplyParam(attackData);
			}
			if (attackData.battleResult.afterJLv > attackData.battleResult.beforeJLv)
			{
				yield return new WaitForSeconds(1f);
			}
			AnimSequence = 4;
		}
		// Both skip buttons are hidden once the last stage is finished.
		Obj_SkipBtn.SetActive(false);
		Obj_AllSkipBtn.SetActive(false);
		// When the job level rose, the level-up dialog opens and the sequence waits until it is
		// closed.
		if (attackData.battleResult.afterJLv > attackData.battleResult.beforeJLv)
		{
			bool _wait = true;
			UIDialogJobLvUp dialog = RsGUIManager.ReqDialog<UIDialogJobLvUp>("Job/UIDialogJobLvUp", true, delegate
			{
				_wait = false;
			});
			uJobListData uJob = masterDataManager.Instance.UserJob;
			dialog.Initialize(uJob.jobId, uJob.jobAvatarId, attackData.battleResult.beforeJLv, attackData.battleResult.afterJLv);
			while (_wait)
			{
				yield return null;
			}
			yield return new WaitForSeconds(0.5f);
		}
		yield return new WaitForSeconds(0.5f);
		// The touch prompt appears last, after the fixed half-second wait.
		if ((bool)touchTween)
		{
			touchTween.gameObject.SetActive(true);
		}
	}

	public override void OnClick_BackButton()
	{
		// A friend request is offered only when several conditions all hold: the saved setting
		// allows it, it has not been handled yet, the result flags it, and the chain user list is
		// not empty.
		if (RsSingleton<SaveDataManager>.Instance.GetRaidFriendApplyConfig().isRaidFriendApply && !friendApplicationFin && attackData.battleResult.isFriendApplication && attackData.battleResult.chainUserList != null && attackData.battleResult.chainUserList.Count > 0)
		{
			int _idx = 0;
			// Picks the first chain user who is not the player. If every entry is the player, no
			// request is shown and the normal close runs.
			foreach (uRaidbossUserData _user in attackData.battleResult.chainUserList)
			{
				LogHelper.Log("dev_log ::::: ChainUser [" + _idx + "] : " + _user.nickname);
				if (_user.userId != masterDataManager.Instance.UserStatus.playerInfo.userId)
				{
					break;
				}
				_idx++;
			}
			// _idx equals the list count only when every entry is the player. The flag is set
			// first, so the repeated call skips this branch.
			if (_idx >= attackData.battleResult.chainUserList.Count)
			{
				friendApplicationFin = true;
				OnClick_BackButton();
				return;
			}
			uRaidbossUserData _targetUser = attackData.battleResult.chainUserList[_idx];
			UIDialogRaidFriendApply _dialog = RsGUIManager.ReqDialog<UIDialogRaidFriendApply>("QuestUI/UIDialogRaidFriendApply");
			_dialog.TargetUser = _targetUser;
			// When the request dialog closes, the back handling runs again; friendApplicationFin
			// is already true, so it goes to _callback or closes all dialogs.
			_dialog.CloseAction = delegate
			{
				OnClick_BackButton();
			};
			friendApplicationFin = true;
		}
		else if (_callback != null)
		{
			_callback();
		}
		else
		{
			RsGUIManager.RemoveDialogAll();
		}
	}

	public void OnClick_DamageDetailButton()
	{
		RsGUIManager.ReqDialog("QuestUI/UIDialogRaidBattleResultDamageDetail");
	}
}

/*
 * Fills a raid boss summary screen from the user's raid boss data and master data, then keeps a
 * countdown timer and a scrolling text strip moving. Callers assign UserRaidbossData and
 * UserRaidbossInfo and then call ApplyParam. ApplyParam pushes each value through a property
 * setter that stores the number and refreshes its bound labels, gauges or toggles, skipping any
 * that are unassigned. It also sets paramSetFlg, which lets Update count escapeTime down once per
 * whole second, including time lost while the app was paused, as measured by OnApplicationPause
 * through pauseTime. WaitFlg decides whether the exit dialogs may appear and is forwarded to the
 * chain part.
 */
using System;
using UnityEngine;
using Spine;
using TMPro;

public class UIViewRaidSummary : MonoBehaviour
{
	[SerializeField]
	public UITexture EnemyImage;
	[SerializeField]
	protected UIToggleGroup toggleAttribute;
	[SerializeField]
	public UILabel EnemyName;
	[SerializeField]
	public UILabel EnemyLv;
	[SerializeField]
	public UIPartsGauge EnemyGauge;
	/// <summary>
	/// Current and maximum boss HP, kept as floats so they can be handed straight to EnemyGauge.
	/// </summary>
	float enemyHP = 0;
	float enemyMaxHP = 0;
	[SerializeField]
	public UILabel EnemyKill;
	int enemyKillNum = 0;
	[SerializeField]
	public UILabel EnemyKillMax;
	int enemyKillMaxNum = 0;
	[SerializeField]
	public UILabel Participant;
	[SerializeField]
	public UILabel AttackHistoryParticipant;
	int participantNum = 0;
	[SerializeField]
	public UILabel ParticipantMax;
	[SerializeField]
	public UILabel AttackHistoryParticipantMax;
	int participantMaxNum = 0;
	[SerializeField]
	public UILabel EscapeTime;
	/// <summary>
	/// Remaining battle time in whole seconds. Update lowers it and keeps counting only while it is
	/// zero or more.
	/// </summary>
	int escapeTime = 0;
	/// <summary>
	/// Whole-second value of Time.time at the last countdown step; Update subtracts the time
	/// elapsed since this mark.
	/// </summary>
	int startTime = 0;
	/// <summary>
	/// Zero or a negative number of seconds the app spent paused; Update adds it to escapeTime once
	/// and then clears it.
	/// </summary>
	int pauseTime = 0;
	/// <summary>
	/// Whole-second realtimeSinceStartup value taken when the app pauses; zero means no pause is
	/// pending.
	/// </summary>
	int pauseKeepTime = 0;

	[SerializeField]
	public UITexture DiscovererThumbneil;
	[SerializeField]
	public UILabel DiscovererName;

	[SerializeField]
	public Transform parentChain;
	/// <summary>
	/// Created on demand by SetChainData under parentChain when it is not already assigned.
	/// </summary>
	public UIPartsRaidChain partsChain;

	[SerializeField]
	public UITexture UserAvatarThumbneil;
	[SerializeField]
	public UIPartsBPBar BPGauge;
	int bpNum = 0;
	int bpMaxNum = 0;
	[SerializeField]
	UICompositeToggle toggleFirstAttack;
	[SerializeField]
	public UISprite SpriteBPAttackText;
	[SerializeField]
	public UILabel BPAttackTitle;
	[SerializeField]
	public UILabel BPAttack;
	[SerializeField]
	public UILabel BPAttackPoint;
	int firstAttackFlag = 0;
	[SerializeField]
	public UISprite SpriteBPSkillText;
	[SerializeField]
	public UILabel BPSkill;
	[SerializeField]
	public UILabel BPSkillPoint;
	/// <summary>
	/// Default BP costs of the normal and strong attacks; FirstAttackFlag compares the player's BP
	/// against these to enable the buttons.
	/// </summary>
	int bpAttackNum = 20;
	int bpSkillNum = 50;
	[SerializeField]
	public UIPartsGauge JobGauge;
	[SerializeField]
	public UILabel JobRestExp;
	int exp = 0;
	int expMax = 0;
	[SerializeField]
	public UILabel JobLevel;
	int jobLevelNum = 0;
	[SerializeField]
	public UILabel JobLevelMax;
	int jobLevelMaxNum = 0;
	[SerializeField]
	public UILabel labelBattleDeckName;
	[SerializeField]
	public UILabel BattlePower;
	[SerializeField]
	public TextMeshPro BattlePowerTextMesh;
	int battlePowerNum = 0;
	[SerializeField]
	public UILabel AttackPower;
	int prAttackNum = 0;
	[SerializeField]
	public UILabel SkillPower;
	int prSkillNum = 0;

	[SerializeField]
	public UISprite NormalAtBtn;
	[SerializeField]
	public UICompositeToggle ToggleNormalAtBtn;
	[SerializeField]
	public UISprite StrongAtBtn;
	[SerializeField]
	public UICompositeToggle ToggleStrongAtBtn;
	[SerializeField]
	public EffectRaidBoss AttackTarget;
	[SerializeField]
	public UIButtonTween uiButton_Action;

	[SerializeField]
	public UIWidget WeaponList;

	[SerializeField]
	public UILabel LabelSkillOpen;

	[SerializeField]
	public UILabel LabelRareRaidLeagueName;
	[SerializeField]
	public UILabel LabelFirstDamageRank;
	[SerializeField]
	public UILabel LabelFirstDamageRankText;
	[SerializeField]
	public UILabel LabelFirstDamageRankSlash;
	int firstDamageRank = 0;

	[SerializeField]
	public UILabel LabelFirstDamage;
	int firstDamage = 0;

	[SerializeField]
	public UILabel LabelAllKillPointRank;
	[SerializeField]
	public UILabel LabelAllKillPointRankText;
	[SerializeField]
	public UILabel LabelAllKillPointRankSlash;
	int allKillPointRank = 0;

	[SerializeField]
	public UILabel LabelAllKillPoint;
	int allKillPoint = 0;

	[SerializeField]
	public UILabel LabelTeamFirstDamageRank;
	[SerializeField]
	public UILabel LabelTeamFirstDamageRankText;
	[SerializeField]
	public UILabel LabelTeamFirstDamageRankSlash;
	int teamFirstDamageRank = 0;

	[SerializeField]
	public UILabel LabelTeamFirstDamage;
	int teamFirstDamage = 0;

	[SerializeField]
	public UILabel LabelFirstDamageRank_event;
	[SerializeField]
	public UILabel LabelFirstDamageRankText_event;
	[SerializeField]
	public UILabel LabelFirstDamageRankSlash_event;
	int firstDamageRank_event = 0;

	[SerializeField]
	public UILabel LabelFirstDamage_event;
	int firstDamage_event = 0;

	[SerializeField]
	public UILabel LabelEventStartToEndTime;
	[SerializeField]
	public UILabel LabelEventStartToEndTime_event;

	[SerializeField]
	public UILabel labelBossWeakAttribute;
	[SerializeField]
	public UILabel labelBossWeakType;
	[SerializeField]
	public UICompositeToggle toggleBossWeakAttribute;
	[SerializeField]
	public UICompositeToggle toggleBossWeakType;

	[SerializeField]
	public SkeletonAnimation RaidSkeleton;

	[SerializeField]
	public UILabel labelTalk;

	[SerializeField]
	public UILabel labelBattleTowerRankName;

	[SerializeField]
	public UILabel labelBattleTowerRankBonus;

	#region Opne. Events
	#endregion  // Opne. Events

	#region Public Properties
	/// <summary>
	/// Both must be assigned before ApplyParam runs, because it reads them without checking and
	/// SetChainData passes the info object on to the chain part.
	/// </summary>
	public uRaidbossData UserRaidbossData;
	public uRaidbossInfo UserRaidbossInfo;
	#endregion  // Public Properties

	#region Public Properties (setter per methods)
	public float EnemyHp
	{

		get { return enemyHP; }
		// Sets the gauge value and starts its HP animation; the animation receives the HP cut down
		// to a whole number.
		set
		{
			enemyHP = value;
			if (EnemyGauge != null)
			{
				EnemyGauge.GaugeNum = enemyHP;
				EnemyGauge.SetHpAnim((int)enemyHP);
			}
		}
	}
	public float EnemyMaxHp
	{
		get { return enemyMaxHP; }
		set
		{
			enemyMaxHP = value;
			if (EnemyGauge != null)
			{
				EnemyGauge.GaugeMax = enemyMaxHP;
			}
		}
	}
	public int EnemyKillNum
	{
		get { return enemyKillNum; }
		set
		{
			LogHelper.Log(">@>@>@>@> enemyKillNum : " + value);
			enemyKillNum = value;
			if (EnemyKill != null)
			{
				// The "#,0" format adds thousands separators and prints zero as "0", for example
				// 1234567 becomes "1,234,567".
				EnemyKill.text = string.Format("{0:#,0}", enemyKillNum);
			}
		}
	}

	public int EnemyKillMaxNum
	{
		get { return enemyKillMaxNum; }
		set
		{
			enemyKillMaxNum = value;
			if (EnemyKillMax != null)
			{
				EnemyKillMax.text = string.Format("{0:#,0}", enemyKillMaxNum);
			}
		}
	}
	public int ParticipantNum
	{
		get { return participantNum; }
		set
		{
			// One value fills two labels, the summary label and the attack-history label, so the
			// two always match.
			participantNum = value;
			if (Participant != null)
			{
				Participant.text = string.Format("{0:#,0}", participantNum);
			}
			if (AttackHistoryParticipant != null)
			{
				AttackHistoryParticipant.text = string.Format("{0:#,0}", participantNum);
			}
		}
	}
	public int ParticipantMaxNum
	{
		get { return participantMaxNum; }
		set
		{
			participantMaxNum = value;
			if (ParticipantMax != null)
			{
				ParticipantMax.text = string.Format("{0:#,0}", participantMaxNum);
			}
			if (AttackHistoryParticipantMax != null)
			{
				AttackHistoryParticipantMax.text = string.Format("{0:#,0}", participantMaxNum);
			}
		}
	}
	public int BPNum
	{
		get { return bpNum; }
		set
		{
			// Both BP setters only ask BPGauge to re-read after the number has been stored.
			bpNum = value;
			if (BPGauge != null)
			{
				BPGauge.ReRead();
			}
		}
	}
	public int BPMaxNum
	{
		get { return bpMaxNum; }
		set
		{
			bpMaxNum = value;
			if (BPGauge != null)
			{
				BPGauge.ReRead();
			}
		}
	}

	public int BPAttackNum
	{
		get { return bpAttackNum; }
		set
		{
			bpAttackNum = value;
		}
	}

	public int FirstAttackFlag
	{
		get { return firstAttackFlag; }
		// Writes toggleFirstAttack with no null check, unlike the labels below. Set BPAttackNum
		// and BPSkillNum before this, because the zero branch reads both to show the cost and to
		// enable the buttons.
		set
		{
			firstAttackFlag = value;
			toggleFirstAttack.indexValue = firstAttackFlag;

			//1:初回フラグの表示をだす	0:BPを消費して攻撃することを表示する
			if (firstAttackFlag > 0)
			{
				if(BPAttackTitle != null)
				{
					BPAttackTitle.text = "初回攻撃";
				}
				if (BPAttack != null)
				{
					BPAttack.text = "BP消費なし";
				}
				if (BPAttackPoint != null)
				{
					BPAttackPoint.text = string.Empty;
				}
			}
			else
			{
				if(BPAttackTitle != null)
				{
					BPAttackTitle.text = "通常攻撃";
				}
				if (BPAttack != null)
				{
					BPAttack.text = "BP消費";
				}
				if (BPAttackPoint != null)
				{
					BPAttackPoint.text = bpAttackNum.ToString();
				}

				// Removes any running iTween from the normal attack button and resets its alpha to
				// 1, so the button starts from a fixed, fully visible state.
				if (NormalAtBtn != null)
				{
					if (NormalAtBtn.gameObject.GetComponent<iTween>())
					{
						Destroy(NormalAtBtn.gameObject.GetComponent<iTween>());
					}
					NormalAtBtn.alpha = 1;
				}
				// Each attack button is enabled only when the player's current BP is at least that
				// attack's cost. With the defaults and 30 BP, normal (20) is on and strong (50) is
				// off.
				if (masterDataManager.Instance.UserStatus.playerInfo.Bp < BPAttackNum)
				{
					ToggleNormalAtBtn.booleanValue = false;
				}
				else
				{
					ToggleNormalAtBtn.booleanValue = true;
				}
				if (masterDataManager.Instance.UserStatus.playerInfo.Bp < BPSkillNum)
				{
					ToggleStrongAtBtn.booleanValue = false;
				}
				else
				{
					ToggleStrongAtBtn.booleanValue = true;
				}
			}
		}
	}

	public int BPSkillNum
	{
		get { return bpSkillNum; }
		set
		{
			bpSkillNum = value;
		}
	}

	public int Exp
	{
		get { return exp; }
		set
		{
			// The remaining-experience label is expMax minus exp, and either setter recomputes it.
			// The value shown is only right after both are set; ApplyParam sets ExpMax second.
			exp = value;
			if (JobGauge != null)
			{
				JobGauge.GaugeNum = exp;
			}
			if (JobRestExp != null)
			{
				JobRestExp.text = string.Format("{0:#,0}", expMax - exp);
			}
		}
	}

	public int ExpMax
	{
		get { return expMax; }
		set
		{
			expMax = value;
			if (JobGauge != null)
			{
				JobGauge.GaugeMax = expMax;
			}
			if (JobRestExp != null)
			{
				JobRestExp.text = string.Format("{0:#,0}", expMax - exp);
			}
		}
	}

	public int JobLevelNum
	{
		get { return jobLevelNum; }
		set
		{
			jobLevelNum = value;
			if (JobLevel != null)
			{
				JobLevel.text = string.Format("{0:#,0}", jobLevelNum);
			}
		}
	}
	public int JobLevelMaxNum
	{
		get { return jobLevelMaxNum; }
		set
		{
			jobLevelMaxNum = value;
			if (JobLevelMax != null)
			{
				JobLevelMax.text = string.Format("{0:#,0}", jobLevelMaxNum);
			}
		}
	}

	public int BattlePowerNum
	{
		get { return battlePowerNum; }
		set
		{
			battlePowerNum = value;
			if (BattlePower != null)
			{
				BattlePower.text = string.Format("{0:#,0}", battlePowerNum);
			}
			if (BattlePowerTextMesh != null)
			{
				BattlePowerTextMesh.text = string.Format("{0:#,0}", battlePowerNum);
			}
		}
	}
	public int AttackPowerNum
	{
		get { return prAttackNum; }
		set
		{
			prAttackNum = value;
			if (AttackPower != null)
			{
				AttackPower.text = string.Format("{0:#,0}", prAttackNum);
			}
		}
	}
	public int SkillPowerNum
	{
		get { return prSkillNum; }
		set
		{
			prSkillNum = value;
			if (SkillPower != null)
			{
				SkillPower.text = string.Format("{0:#,0}", prSkillNum);
			}
		}
	}

	public int FirstDamageRank
	{
		get { return firstDamageRank; }
		set
		{
			// A rank of zero or less counts as not taking part. The number and the slash are
			// hidden and the text label shows 未参加; otherwise the number is shown followed by 位.
			firstDamageRank = value;
			if (LabelFirstDamageRank != null)
			{
				if (firstDamageRank <= 0)
				{
					LabelFirstDamageRank.gameObject.SetActive(false);

					LabelFirstDamageRank.text = string.Empty;
					LabelFirstDamageRankText.text = "未参加";

					LabelFirstDamageRankSlash.gameObject.SetActive(false);
				}
				else
				{
					LabelFirstDamageRank.gameObject.SetActive(true);

					LabelFirstDamageRank.text = string.Format("{0:#,0}", firstDamageRank);
					LabelFirstDamageRankText.text = "位";

					LabelFirstDamageRankSlash.gameObject.SetActive(true);
				
				}
			}
		}
	}

	public int FirstDamage
	{
		get { return firstDamage; }
		set
		{
			// Reads FirstDamageRank, so set the rank first. Damage of zero or less with no rank
			// leaves the label empty, because the rank text already says 未参加. With a rank but zero
			// damage it shows 未参加. Otherwise it shows, for example, "1,500ダメージ".
			firstDamage = value;
			if (LabelFirstDamage != null)
			{
				LabelFirstDamage.gameObject.SetActive(true);

				if (firstDamage <= 0)
				{
					if (FirstDamageRank <= 0)
					{
						LabelFirstDamage.text = string.Empty;
					}
					else
					{
						LabelFirstDamage.text = "未参加";
					}
				}
				else
				{
					LabelFirstDamage.text = string.Format("{0:#,0}ダメージ", firstDamage);
				}
			}
		}
	}

	public int AllKillPointRank
	{
		get { return allKillPointRank; }
		set
		{
			allKillPointRank = value;
			if (LabelAllKillPointRank != null)
			{
				if (allKillPointRank <= 0)
				{
					LabelAllKillPointRank.gameObject.SetActive(false);

					// Unlike the other rank setters, the text label is checked before it is
					// written here, but the slash label is not.
					if (LabelAllKillPointRankText)
					{
						LabelAllKillPointRankText.text = "未参加";
					}

					LabelAllKillPointRankSlash.gameObject.SetActive(false);
				}
				else
				{
					LabelAllKillPointRank.gameObject.SetActive(true);

					LabelAllKillPointRank.text = string.Format("{0:#,0}", allKillPointRank);

					if (LabelAllKillPointRankText)
					{
						LabelAllKillPointRankText.text = "位";
					}

					LabelAllKillPointRankSlash.gameObject.SetActive(true);
				}
			}
		}
	}

	public int AllKillPoint
	{
		get { return allKillPoint; }
		set
		{
			// Works like FirstDamage but depends on AllKillPointRank and adds "Pt", so 2500 shows
			// "2,500Pt".
			allKillPoint = value;
			if (LabelAllKillPoint != null)
			{
				LabelAllKillPoint.gameObject.SetActive(true);

				if (allKillPoint <= 0)
				{
					if (AllKillPointRank <= 0)
					{
						LabelAllKillPoint.text = string.Empty;
					}
					else
					{
						LabelAllKillPoint.text = "未参加";
					}
				}
				else
				{
					LabelAllKillPoint.text = string.Format("{0:#,0}", allKillPoint) + "Pt";
				}
			}
		}
	}

	public int TeamFirstDamageRank
	{
		get { return teamFirstDamageRank; }
		set
		{
			teamFirstDamageRank = value;
			if (LabelTeamFirstDamageRank != null)
			{
				if (teamFirstDamageRank <= 0)
				{
					LabelTeamFirstDamageRank.gameObject.SetActive(false);

					LabelTeamFirstDamageRank.text = string.Empty;
					LabelTeamFirstDamageRankText.text = "未参加";

					LabelTeamFirstDamageRankSlash.gameObject.SetActive(false);
				}
				else
				{
					LabelTeamFirstDamageRank.gameObject.SetActive(true);

					LabelTeamFirstDamageRank.text = string.Format("{0:#,0}", teamFirstDamageRank);
					LabelTeamFirstDamageRankText.text = "位";

					LabelTeamFirstDamageRankSlash.gameObject.SetActive(true);

				}
			}
		}
	}

	public int TeamFirstDamage
	{
		get { return teamFirstDamage; }
		set
		{
			teamFirstDamage = value;
			if (LabelTeamFirstDamage != null)
			{
				LabelTeamFirstDamage.gameObject.SetActive(true);

				if (teamFirstDamage <= 0)
				{
					if (TeamFirstDamageRank <= 0)
					{
						LabelTeamFirstDamage.text = string.Empty;
					}
					else
					{
						LabelTeamFirstDamage.text = "未参加";
					}
				}
				else
				{
					LabelTeamFirstDamage.text = string.Format("{0:#,0}ダメージ", teamFirstDamage);
				}
				
			}
		}
	}

	public int FirstDamageRank_Event
	{
		get { return firstDamageRank_event; }
		set
		{
			firstDamageRank_event = value;
			if (LabelFirstDamageRank_event != null)
			{
				if (firstDamageRank_event <= 0)
				{
					LabelFirstDamageRank_event.gameObject.SetActive(false);
					
					LabelFirstDamageRank_event.text = string.Empty;
					LabelFirstDamageRankText_event.text = "未参加";
					
					LabelFirstDamageRankSlash_event.gameObject.SetActive(false);
				}
				else
				{
					LabelFirstDamageRank_event.gameObject.SetActive(true);
					
					LabelFirstDamageRank_event.text = string.Format("{0:#,0}", firstDamageRank_event);
					LabelFirstDamageRankText_event.text = "位";
					
					LabelFirstDamageRankSlash_event.gameObject.SetActive(true);
					
				}
			}
		}
	}
	
	public int FirstDamage_Event
	{
		get { return firstDamage_event; }
		set
		{
			firstDamage_event = value;
			if (LabelFirstDamage_event != null)
			{
				LabelFirstDamage_event.gameObject.SetActive(true);
				
				if (firstDamage_event <= 0)
				{
					if (FirstDamageRank_Event <= 0)
					{
						LabelFirstDamage_event.text = string.Empty;
					}
					else
					{
						LabelFirstDamage_event.text = "未参加";
					}
				}
				else
				{
					LabelFirstDamage_event.text = string.Format("{0:#,0}ダメージ", firstDamage_event);
				}
			}
		}
	}
	#endregion  // Public Properties (setter per methods)

	#region Private Attributes

	/// <summary>
	/// False until ApplyParam runs; Update returns early while it is false, so the countdown never
	/// uses unset times.
	/// </summary>
	bool paramSetFlg = false;
	#endregion  // Private Attributes
	#region Public Properties

	/// <summary>
	/// Optional scrolling text. ApplyParam places it at x = 625 and Update moves it left each frame
	/// while its parent is active.
	/// </summary>
	public Transform MarqueeTrans;
	Vector3 MarqueePos;

	
	private uRareRaidbossEvent rareEventData;
	private DateTime event_start_time;
	private DateTime event_end_time;
	private DateTime event_close_time;
	#endregion  // Public Properties
	/// <summary>
	/// League master record looked up in the rare raid branch of ApplyParam and used there for the
	/// league name label.
	/// </summary>
	RareRaidbossLeagueData _leagueData;

	#region Public Methods
	/// <summary>
	/// Must be called after UserRaidbossData and UserRaidbossInfo are assigned. Image, name, level
	/// and kill counts come first; then exactly one of three branches fills the ranking labels;
	/// then attributes, chain, BP, job experience, decks, battle power, skeleton, talk text, the
	/// defeated check and battle tower rank follow.
	/// </summary>
	public void ApplyParam()
	{
		paramSetFlg = true;

		uJobListData jobData = masterDataManager.Instance.UserJob;
		JobData job = masterDataManager.Instance.GetJobData(jobData.jobId);
		JobAvatarData jobAvatar = masterDataManager.Instance.GetJobAvatarData(jobData.jobAvatarId);
		RaidbossData rb = RsSingleton<masterDataManager>.Instance.GetRaidbossData(UserRaidbossData.raidbossId);
		
		
		// 画像
		if (EnemyImage != null)
		{		
			// The texture arrives later through the callback, so the image may stay empty for a
			// few frames after this method returns.
			RsSingleton<RsAssetManager>.Instance.LoadRaidbossImageIconAsync(rb.RaidbossId, (Texture2D x)=>{ EnemyImage.mainTexture = x; });
		}
		if (EnemyName != null)
		{
			EnemyName.text = rb.RaidbossName;
		}
		if (EnemyLv != null)
		{
			EnemyLv.text = "Lv." + UserRaidbossData.raidbossLevel;
		}
		EnemyHp = UserRaidbossData.raidbossHp;
		EnemyMaxHp = UserRaidbossData.raidbossMaxHp;
		EnemyKillNum = UserRaidbossInfo.raidbossProgressData.winCount;
		EnemyKillMaxNum = rb.RaidbossMaxLevel;

		ParticipantNum = UserRaidbossData.joinUserCount;
		// The participant maximum is fixed at 30 here rather than read from data.
		ParticipantMaxNum = 30;

		if (UserRaidbossInfo != null)
		{
			escapeTime = UserRaidbossInfo.limitSecond;
		}
		else
		{
			escapeTime = 0;
		}
		
		// Takes the countdown start mark at the moment the limit is read, so Update measures
		// elapsed time from here.
		startTime = (int)Time.time;
		if (EscapeTime != null)
		{
			// Formats seconds as HH:MM:SS. For 3725 seconds: 3725/3600 = 1, (3725/60)%60 = 2,
			// 3725%60 = 5, giving "01:02:05".
			EscapeTime.text
				= string.Format("{0:D2}", escapeTime / 3600)
				+ ":"
				+ string.Format("{0:D2}", (escapeTime / 60) % 60)
				+ ":"
				+ string.Format("{0:D2}", escapeTime % 60);
		}

		if (DiscovererThumbneil != null)
		{
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(UserRaidbossInfo.ownerUserData.jobData.jobAvatarId, (Texture2D x)=>{ DiscovererThumbneil.mainTexture = x; });
		}

		if (DiscovererName != null)
		{
			DiscovererName.text = UserRaidbossInfo.ownerUserData.nickname;
		}

		// レイドボスリセマラ対応
		if( UserRaidbossInfo.eventRaidData != null )
		{
			// Event raid data is checked before rare raid data. Each branch sets the other
			// branch's ranking fields to zero so those labels show their not-participated state.
			// Within a pair, each rank is set before its damage.
			FirstDamageRank = 0;
			FirstDamage = 0;
			AllKillPointRank = 0;
			AllKillPoint = 0;
			TeamFirstDamageRank = 0;
			TeamFirstDamage = 0;

			FirstDamageRank_Event = UserRaidbossInfo.eventRaidData.firstDamageRanking;
			FirstDamage_Event = UserRaidbossInfo.eventRaidData.maxFirstDamage;
			if( LabelEventStartToEndTime_event != null )
			{
				int worldId = UserRaidbossInfo.eventRaidData.worldId;
				ExtendStartEndTimeData temp_worldeventMaster =  UISupporter.GetMaster(worldId);

				if (temp_worldeventMaster)
				{
					// DateTime.Parse throws if the master's time strings cannot be parsed. The
					// label joins a start date with year and an end date without year using "〜".
					DateTime start_time = DateTime.Parse(temp_worldeventMaster.ExecStartTime);
					DateTime end_time   = DateTime.Parse(temp_worldeventMaster.ExecEndTime);
		
					LabelEventStartToEndTime_event.text = UISupporter.GetDateString(start_time) + "〜" + UISupporter.GetDateStringNoYear(end_time);	
				}
			}
		}
		else if( UserRaidbossInfo.rareRaidData != null )
		{
			// リーグマスターデータの取得
			_leagueData = masterDataManager.Instance.GetRaidbossLeagueDataLeagueId( UserRaidbossInfo.rareRaidData.rareRaidbossLeagueId );


			FirstDamageRank = UserRaidbossInfo.rareRaidData.firstDamageRanking;
			FirstDamage = UserRaidbossInfo.rareRaidData.maxFirstDamage;
			AllKillPointRank = UserRaidbossInfo.rareRaidData.raidPointRanking;
			AllKillPoint = UserRaidbossInfo.rareRaidData.raidPointTotal;
			TeamFirstDamageRank = UserRaidbossInfo.rareRaidData.teamFirstDamageRanking;
			TeamFirstDamage = UserRaidbossInfo.rareRaidData.teamMaxFirstDamage;
			FirstDamageRank_Event = 0;
			FirstDamage_Event = 0;

			if (MarqueeTrans != null )
				MarqueeTrans.gameObject.SetActive(true);

			if( LabelEventStartToEndTime != null )
			{
				int rareRaidbossEventId = UserRaidbossInfo.rareRaidData.rareRaidbossProgressData.rareRaidbossEventId;
				RareRaidbossEventData temp_worldeventMaster = masterDataManager.Instance.GetRaidbossEventData(rareRaidbossEventId);
				
				if (temp_worldeventMaster != null)
				{
					DateTime start_time = DateTime.Parse(temp_worldeventMaster.StartTime);
					DateTime end_time   = DateTime.Parse(temp_worldeventMaster.EndTime);
					
					LabelEventStartToEndTime.text = UISupporter.GetDateString(start_time) + "〜" + UISupporter.GetDateStringNoYear(end_time);	
				}
			}

			if( LabelRareRaidLeagueName != null )
			{
				// After the league name changes, the table is repositioned so the neighbouring
				// widgets line up with the new text width.
				LabelRareRaidLeagueName.text = _leagueData.RareRaidbossLeagueName;
				
				if (tableLeagueName){
					tableLeagueName.Reposition();
				}
			}
		}
		else
		{
			FirstDamageRank = 0;
			FirstDamage = 0;
			AllKillPointRank = 0;
			AllKillPoint = 0;
			TeamFirstDamageRank = 0;
			TeamFirstDamage = 0;
		}

		// 属性、武器タイプ、特効属性
		if (toggleAttribute)
		{			
			// Checks attribute bits in a fixed order, and the first match wins, so a boss with
			// both FIRE and DARK bits gets index 1. No matching bit gives index 0.
			if ((rb.RaidbossAttribute & (int)CardData.eCardAttribute.FIRE) != 0) {
				toggleAttribute.indexValue = 1;
			} else if ((rb.RaidbossAttribute & (int)CardData.eCardAttribute.ICE) != 0) {
				toggleAttribute.indexValue = 2;
			} else if ((rb.RaidbossAttribute & (int)CardData.eCardAttribute.THUNDER) != 0) {
				toggleAttribute.indexValue = 3;
			} else if ((rb.RaidbossAttribute & (int)CardData.eCardAttribute.LIGHT) != 0) {
				toggleAttribute.indexValue = 4;
			} else if ((rb.RaidbossAttribute & (int)CardData.eCardAttribute.DARK) != 0) {
				toggleAttribute.indexValue = 5;
			} else {
				toggleAttribute.indexValue = 0;
			}
		}

		if(labelBossWeakAttribute)
		{
			labelBossWeakAttribute.text = string.Empty;
			// Joins the weak attribute aliases with "・"; an empty list leaves the label empty.
			for(int i=0; i<rb.WeakAttributeList.Count; i++)
			{
				if(i > 0)
				{
					labelBossWeakAttribute.text += "・";
				}
				labelBossWeakAttribute.text += ((CardData.eCardAttribute)rb.WeakAttributeList[i]).GetAlias();
			}
		}
		if (toggleBossWeakAttribute) {
			// Adds up the list entries to build the bit mask. This equals the combined flags only
			// when each entry is a distinct single-bit attribute.
			int weakAttributeBit = 0;
			rb.WeakAttributeList.ForEach (x => {
				weakAttributeBit += x;
			});
			toggleBossWeakAttribute.SetBitMaskValue (weakAttributeBit);
		}

		if(labelBossWeakType) labelBossWeakType.text = ((CardData.eCardType)rb.WeakType).GetAlias();
		// The toggle index is the weak type minus one, so type 1 selects index 0.
		if (toggleBossWeakType) toggleBossWeakType.SetIndexValue(rb.WeakType - 1);

		// Only the chain part's presence and UserRaidbossInfo are used; the count and time
		// arguments are not read inside SetChainData.
		SetChainData(UserRaidbossData.chainCount, UserRaidbossData.chainLimitTime);

		if (UserAvatarThumbneil != null)
		{
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(jobData.jobAvatarId, (Texture2D x)=>{ UserAvatarThumbneil.mainTexture = x; });
		}

		if (Obj_SparkIcon) {
			Obj_SparkIcon.SetActive (UserRaidbossData.sparkFlg);
		}
		
		// BP cap is fixed at 100 and the costs are reset to 20 and 50 on every call, overriding
		// any earlier assignment.
		BPMaxNum = 100;
		BPNum = UserRaidbossInfo.battlePoint;
		BPAttackNum = 20;
		BPSkillNum = 50;

		// Experience is shown relative to the current level. For example, a level base of 1000, a
		// total of 1250 and a range of 500 give Exp 250, ExpMax 500 and 250 remaining.
		JobExperienceData experience = masterDataManager.Instance.GetJobExperience(job.ExperienceType, jobData.level);
		Exp = jobData.exp - experience.ExperienceNum;
		ExpMax = experience.ExperienceRange;
		JobLevelNum = jobData.level;
		JobLevelMaxNum = job.MaxLevel;

		uUserCardDeck attackdeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(masterDataManager.Instance.UserCardDeckInfo.attackDeckNum, uUserCardDeck.DECK_KIND.ATTACK);
		if (labelBattleDeckName != null)
		{
			labelBattleDeckName.text = attackdeck.DeckName;
		}
		uUserCardDeck defensedeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum, uUserCardDeck.DECK_KIND.DEFENSE);

		SetBattlePower();
		
		// Raid スケルトン表示
		if(RaidSkeleton != null)
		{
			// Spineリソースがあるかチェック
			int raidId = rb.RaidbossId;
			// "D3" pads the id to three digits, so id 7 loads
			// "Spine/Raid/Raid_007/Raid_007_SkeletonData". When nothing is found Resources.Load
			// gives null and the current skeleton is kept.
			string path = string.Format("Spine/Raid/Raid_{0:D3}/Raid_{0:D3}_SkeletonData", raidId);
			SkeletonDataAsset skeletonData = Resources.Load(path) as SkeletonDataAsset;
			if(skeletonData != null)
			{
				RaidSkeleton.skeletonDataAsset = skeletonData;
				RaidSkeleton.Reset ();
			}
		}

		if(labelTalk)
		{
			string weakAttribute = string.Empty;
			for(int i=0; i<rb.WeakAttributeList.Count; i++)
			{
				if(i > 0)
				{
					weakAttribute += "・";
				}
				weakAttribute += ((CardData.eCardAttribute)rb.WeakAttributeList[i]).GetAlias();
			}
			string weakType = ((CardData.eCardType)rb.WeakType).GetAlias();
			// The text uses the label's colour markup ([ff0000] ... [-]). The remaining kill count
			// is EnemyKillMaxNum minus EnemyKillNum, so 10 and 7 show 3.
			labelTalk.text = "「このモンスターは[ff0000]" + weakAttribute + "属性[-]と[ff0000]" + weakType + "タイプ[-]の武具に\r\n" + "弱いみたいですね。\n" + "あと[ffff00]" + (EnemyKillMaxNum - EnemyKillNum) + "体討伐[-]で完全撃退報酬が獲得できます」";
		}
		
		// 討伐済みにもどってくたら知らせて戻る
		if(UserRaidbossInfo.userRaidbossData.winFlg == true &&  WaitFlg)
		{
			// When the boss is already defeated and WaitFlg allows it, pressing OK leaves the raid
			// and asks for the my-page screen.
			UIDialogMsg.ShowDialog(string.Empty, "すでに討伐されています\nホームに戻ります", UIDialog.CommandType.OK, 
			                       delegate(int _no) 
			                       {
										RaidBattleManager.ExitRaid(true);
										UISupporter.ReqScreenMyPage();
									});
		}

		if (masterDataManager.Instance.BattleTowerUserStatus && masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus) {
			BattleTowerRankData battleTowerRank = masterDataManager.Instance.GetBattleTowerRankData(masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus.rank);
			if (battleTowerRank) {
				if (labelBattleTowerRankName) {
					labelBattleTowerRankName.text = battleTowerRank.RankName;
				}
				if (labelBattleTowerRankBonus) {
					// The bonus is stored in hundredths of a percent, so 250 shows "+2.5%". When
					// no rank record is found, the labels fall back to 未参加 and "+0%".
					labelBattleTowerRankBonus.text = "+" + battleTowerRank.RaidbossStatusBonus/100f + "%";
				}
			} else {
				if (labelBattleTowerRankName) {
					labelBattleTowerRankName.text = "未参加";
				}
				if (labelBattleTowerRankBonus) {
					labelBattleTowerRankBonus.text = "+0%";
				}
			}
		}

		if (MarqueeTrans != null && MarqueeTrans.parent.gameObject.activeSelf == true)
		{
			MarqueePos = MarqueeTrans.localPosition;
			// Starts the scrolling text at the right-hand start point that Update also wraps back
			// to.
			MarqueePos.x = 625;
			MarqueeTrans.localPosition = MarqueePos;
		}
	}
	
	/// <summary>
	/// Computes the total power of the current job, avatar, attack and defense decks and regular
	/// ability deck through ValueMisc. All three labels derive from that one total, with skill
	/// power set to three times it; a total of 1200 shows 1,200, 1,200 and 3,600.
	/// </summary>
	public void SetBattlePower()
	{
		uJobListData jobData = masterDataManager.Instance.UserJob;
		JobAvatarData jobAvatar = masterDataManager.Instance.GetJobAvatarData(jobData.jobAvatarId);
		uUserCardDeckSet.DECK_NUM attackDeckNum = masterDataManager.Instance.UserCardDeckInfo.attackDeckNum;
		uUserCardDeckSet.DECK_NUM defenseDeckNum = masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum;
		uAbilityDeck.eDeckCategory abilityDeckCategory = uAbilityDeck.eDeckCategory.Regular;
		ValueMisc valueMisc = APIResponseBase.CreateInstance<ValueMisc>();
		valueMisc.SetValue(ValueMisc.ValueType.Total
		                   , jobData
		                   , jobAvatar
		                   , masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(attackDeckNum, uUserCardDeck.DECK_KIND.ATTACK)
		                   , masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(defenseDeckNum, uUserCardDeck.DECK_KIND.DEFENSE)
		                   , masterDataManager.Instance.getCurrentUserAbility( abilityDeckCategory )
		                   );
		BattlePowerNum = valueMisc.totalValue;
		AttackPowerNum = valueMisc.totalValue;
		SkillPowerNum = valueMisc.totalValue * 3;
	}
	#endregion  // Public Methods

	#region Unity Events
	void Update()
	{

		// Nothing moves during the tutorial or before ApplyParam has set paramSetFlg.
		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			return;
		}

		if (paramSetFlg == false)
		{
			return;
		}

		if (escapeTime >= 0)
		{
			// Runs once Time.time passes a new whole second or a pause duration is waiting. For
			// example, startTime 100, time 101.4 and pauseTime -30 lower escapeTime by 31 and move
			// the mark to 101.
			if (startTime < (int)Time.time || pauseTime < 0)
			{
				escapeTime += startTime - (int)Time.time + pauseTime;
				pauseTime = 0;
				startTime = (int)Time.time;

				//残り勝負時間が0より小さくなったら撤退し、ロードからマイページへ遷移
				if (escapeTime < 0 && UserRaidbossInfo.userRaidbossData.winFlg == false &&  WaitFlg)
				{
					UIDialogMsg.ShowDialog(string.Empty, "討伐時間が過ぎました\nホームに戻ります", UIDialog.CommandType.OK, 
					                       delegate (int _no) 
					                       {
													//クエストを終了
													RsSingleton<BattleManager>.Instance.questType = BattleManager.QUEST_TYPE.NONE;
													RaidBattleManager.ExitRaid(true);
													UISupporter.ReqScreenMyPage();
												});
				}
				else
				{
					// Clamping to zero keeps the display at 00:00:00 instead of showing negative
					// parts.
					escapeTime = (escapeTime < 0) ? 0 : escapeTime;

					if (EscapeTime)
					{
						EscapeTime.text = string.Format("{0:D2}", escapeTime / 3600)
										+ ":" + string.Format("{0:D2}", (escapeTime / 60) % 60)
										+ ":" + string.Format("{0:D2}", escapeTime % 60);
					}
				}
				
			}
		}

		// 流れテキストの処理
		if (MarqueeTrans != null && MarqueeTrans.parent.gameObject.activeSelf == true)
		{
			MarqueePos = MarqueeTrans.localPosition;
			// Moves 4 units per frame, and once x falls below -1050 it jumps back to 625, so the
			// text loops.
			MarqueePos.x -= 4;
			if( MarqueePos.x < -1050 )
				MarqueePos.x = 625;
			
			MarqueeTrans.localPosition = MarqueePos;
		}
	}

	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			//止める
			pauseKeepTime = (int)Time.realtimeSinceStartup;
		}
		else
		{
			// On resume, pauseTime becomes the paused duration as a negative number, for example
			// paused at 500 and resumed at 530 gives -30, which Update then subtracts. A pause
			// recorded while the whole-second clock still read 0 is ignored because of the > 0
			// check.
			if (pauseKeepTime > 0 && pauseKeepTime < (int)Time.realtimeSinceStartup)
			{
				//止めてた時間を求める＝アプリ起動中の時間ーアプリを起動時間
				pauseTime = pauseKeepTime - (int)Time.realtimeSinceStartup;
				pauseKeepTime = 0;
			}
		}
	}
	#endregion  // Unity Events
	
	#region Private Methods
	
	#endregion  // Private Methods

	#region Datas
	#endregion  // Datas


	#region Interface Implementations
	#endregion  // Interface Implementations

	#region Events and Delegates
	#endregion  // Events and Delegates


	// チェイン用のメソッド
	public void SetChainData(int num, int time)
	{
		// Without a parent transform no chain part is created or updated.
		if (null == parentChain)
		{
			return;
		}

		if (null == partsChain)
		{
			// The chain part is created only once and reused on later calls; each call passes the
			// info again and calls Boot.
			partsChain = RsGUIManager.CreateUI<UIPartsRaidChain>("Quest/UIPartsRaidChain", parentChain);
		}
		
		if (partsChain != null)
		{
			partsChain.UserRaidbossInfo = UserRaidbossInfo;
			partsChain.Boot();
		}
	}

	[SerializeField]
	UITable tableLeagueName;

	[SerializeField]
	GameObject Obj_SparkIcon;

	/// <summary>
	/// Defaults to true, so the defeated and time-out dialogs can appear unless a caller turns this
	/// off.
	/// </summary>
	private bool _waitFlg = true;
	public bool WaitFlg{
		get{ return _waitFlg; }
		set{ 
			_waitFlg = value;
			// Forwarded only to a chain part that already exists; SetChainData does not pass this
			// value to a part it creates later.
			if(partsChain)
			{
				partsChain.WaitFlg = value;
			}
		}
	}
}

/*
 * Plays the battle cutscene for raid, guild (GvG) and PvP fights. GetMasterDataParameter reads the
 * current battle process type from masterDataManager and fills the shared mode fields
 * (m_battleMode, m_PlayerNum, m_IsCommand, job change, damage); almost every later lookup branches
 * on them, so it must run first. PreLoadInit then loads avatars, textures and the ability skill
 * scene, and InitializeAnimationLoaded places the actors and starts a per-mode coroutine or a
 * scripted raid sequence. Each coroutine drives the shared Animator and polls AnimationEnd (and
 * AbilityStart for command attacks). Meanwhile animation events call the public methods here for
 * sounds, card flashes, power count-ups, auras, shadows and knock-back. Skipping is armed by
 * SkipOn, gated each frame in Update, and fired by SkipPlay through the stored callback.
 */
using Chopin;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class AnimatorTakeBattle : AnimatorTakeBase
{
	/// <summary>
	/// Selects which battle data source every lookup in this class reads. Only Raid, GvG and PvP
	/// are assigned, all in GetMasterDataParameter.
	/// </summary>
	private enum BattleMode
	{
		Raid,
		GvG,
		PvP,
		GvR
	}

	/// <summary>
	/// The declaration order matches the background ids 0 to 4 that GetBackgroundType reads from
	/// raid boss data. SetBackground3D turns the chosen value into one 3D field prefab.
	/// </summary>
	public enum BackgroundType
	{
		Arena,
		RaidBoss,
		DimensionBoss,
		SubjugationBattle,
		SubspeciesFestival
	}

	/// <summary>
	/// Signature of the callback that SkipOn stores and SkipPlay invokes when the player skips.
	/// </summary>
	private delegate void SkipCallback();

	/// <summary>
	/// Actor slots. PLAYER is the main character, PLAYER2 and PLAYER3 are raid chain partners, and
	/// PLAYER_SP is the job-change or skill-scene character. PLAYER_GUY always resolves to the
	/// constant GUY_AvatarId.
	/// </summary>
	private enum PLAYER_TYPE
	{
		PLAYER,
		PLAYER2,
		PLAYER3,
		PLAYER_SP,
		PLAYER_GUY
	}

	/// <summary>
	/// One side's three aura particle sets. FinishAura stops emission on the skill and weak auras
	/// and plays the finish burst; ResetAura turns all three off.
	/// </summary>
	[Serializable]
	private class AuraEffect
	{
		public ParticleActivation AuraSkill;

		public ParticleActivation AuraWeak;

		public ParticleActivation AuraFinish;
	}

	public enum OwnerType
	{
		Player,
		Enemy
	}

	public enum CardType
	{
		Weapon,
		Guard
	}

	/// <summary>
	/// Each member carries an alias spelled exactly like one of the string constants below, and
	/// those strings are the keys SoundPlayType switches on.
	/// </summary>
	public enum SE_ID
	{
		_NONE,
		[RsSoundEnumAlias("SE_ATTACK0", false)]
		SE_ATTACK0,
		[RsSoundEnumAlias("SE_ATTACK1", false)]
		SE_ATTACK1,
		[RsSoundEnumAlias("SE_ATTACK2", false)]
		SE_ATTACK2,
		[RsSoundEnumAlias("SE_HIT", false)]
		SE_HIT,
		[RsSoundEnumAlias("SE_HIT2", false)]
		SE_HIT2,
		[RsSoundEnumAlias("SE_CHAIN", false)]
		SE_CHAIN,
		[RsSoundEnumAlias("SE_CHARGE", false)]
		SE_CHARGE,
		[RsSoundEnumAlias("SE_DASH", false)]
		SE_DASH,
		[RsSoundEnumAlias("SE_GUARD", false)]
		SE_GUARD,
		[RsSoundEnumAlias("SE_WIN", false)]
		SE_WIN,
		[RsSoundEnumAlias("SE_LOSE", false)]
		SE_LOSE,
		[RsSoundEnumAlias("SE_JOBCHANGE_BEFORE", false)]
		SE_JOBCHANGE_BEFORE,
		[RsSoundEnumAlias("SE_JOBCHANGE_AFTER", false)]
		SE_JOBCHANGE_AFTER,
		[RsSoundEnumAlias("SE_SKILL_START", false)]
		SE_SKILL_START,
		[RsSoundEnumAlias("SE_SKILL_POSE", false)]
		SE_SKILL_POSE,
		[RsSoundEnumAlias("SE_TOTAL_SKILL_POINT", false)]
		SE_TOTAL_SKILL_POINT,
		[RsSoundEnumAlias("SE_ENEMY_ATTACK", false)]
		SE_ENEMY_ATTACK,
		[RsSoundEnumAlias("SE_ENEMY_CHARGE", false)]
		SE_ENEMY_CHARGE,
		[RsSoundEnumAlias("SE_ENEMY_DASH", false)]
		SE_ENEMY_DASH,
		[RsSoundEnumAlias("SE_ENEMY_GUARD", false)]
		SE_ENEMY_GUARD,
		[RsSoundEnumAlias("SE_ENEMY_WIN", false)]
		SE_ENEMY_WIN,
		[RsSoundEnumAlias("SE_ENEMY_LOSE", false)]
		SE_ENEMY_LOSE,
		[RsSoundEnumAlias("SE_ENEMY_SKILL_START", false)]
		SE_ENEMY_SKILL_START,
		[RsSoundEnumAlias("SE_ENEMY_SKILL_POSE", false)]
		SE_ENEMY_SKILL_POSE,
		[RsSoundEnumAlias("SE_RAID_ENEMY_APPEAR", false)]
		SE_RAID_ENEMY_APPEAR,
		[RsSoundEnumAlias("SE_RAID_ENEMY_THREAT", false)]
		SE_RAID_ENEMY_THREAT,
		[RsSoundEnumAlias("SE_RAID_ENEMY_LOSE", false)]
		SE_RAID_ENEMY_LOSE,
		[RsSoundEnumAlias("SE_RAID_ATTACK", false)]
		SE_RAID_ATTACK,
		[RsSoundEnumAlias("SE_CARD_FLASH", false)]
		SE_CARD_FLASH,
		[RsSoundEnumAlias("SE_PANEL_IN", false)]
		SE_PANEL_IN,
		[RsSoundEnumAlias("SE_FIRE_ATTACK", false)]
		SE_FIRE_ATTACK,
		[RsSoundEnumAlias("SE_AURA_START", false)]
		SE_AURA_START,
		[RsSoundEnumAlias("SE_AURA_END", false)]
		SE_AURA_END,
		[RsSoundEnumAlias("SE_AURA_SURGE", false)]
		SE_AURA_SURGE,
		[RsSoundEnumAlias("SE_CUTIN", false)]
		SE_CUTIN,
		[RsSoundEnumAlias("SE_JOB_CHANGE", false)]
		SE_JOB_CHANGE,
		[RsSoundEnumAlias("SE_BATTLE_UI_TEXT_EQUIPMENT", false)]
		SE_BATTLE_UI_TEXT_EQUIPMENT,
		[RsSoundEnumAlias("SE_BATTLE_UI_CARD_APPEAR", false)]
		SE_BATTLE_UI_CARD_APPEAR,
		[RsSoundEnumAlias("SE_BATTLE_UI_TEXT_CUTIN", false)]
		SE_BATTLE_UI_TEXT_CUTIN,
		[RsSoundEnumAlias("SE_BATTLE_UI_TEXT_DIGIT", false)]
		SE_BATTLE_UI_TEXT_DIGIT
	}

	private const int GUY_jobId = 23;

	/// <summary>
	/// Returned by GetPlayerAvatarId for the PLAYER_GUY slot, whatever the battle mode.
	/// </summary>
	private const int GUY_AvatarId = 41;

	/// <summary>
	/// These strings are the keys matched by SoundPlayType. Renaming one without changing its case
	/// there silences that sound.
	/// </summary>
	private const string SE_ATTACK0 = "SE_ATTACK0";

	private const string SE_ATTACK1 = "SE_ATTACK1";

	private const string SE_ATTACK2 = "SE_ATTACK2";

	private const string SE_HIT = "SE_HIT";

	private const string SE_HIT2 = "SE_HIT2";

	private const string SE_CHAIN = "SE_CHAIN";

	private const string SE_CHARGE = "SE_CHARGE";

	private const string SE_DASH = "SE_DASH";

	private const string SE_GUARD = "SE_GUARD";

	private const string SE_WIN = "SE_WIN";

	private const string SE_LOSE = "SE_LOSE";

	private const string SE_JOBCHANGE_BEFORE = "SE_JOBCHANGE_BEFORE";

	private const string SE_JOBCHANGE_AFTER = "SE_JOBCHANGE_AFTER";

	private const string SE_SKILL_START = "SE_SKILL_START";

	private const string SE_SKILL_POSE = "SE_SKILL_POSE";

	private const string SE_TOTAL_SKILL_POINT = "SE_TOTAL_SKILL_POINT";

	private const string SE_ENEMY_ATTACK = "SE_ENEMY_ATTACK";

	private const string SE_ENEMY_CHARGE = "SE_ENEMY_CHARGE";

	private const string SE_ENEMY_DASH = "SE_ENEMY_DASH";

	private const string SE_ENEMY_GUARD = "SE_ENEMY_GUARD";

	private const string SE_ENEMY_WIN = "SE_ENEMY_WIN";

	private const string SE_ENEMY_LOSE = "SE_ENEMY_LOSE";

	private const string SE_ENEMY_SKILL_START = "SE_ENEMY_SKILL_START";

	private const string SE_ENEMY_SKILL_POSE = "SE_ENEMY_SKILL_POSE";

	private const string SE_RAID_ENEMY_APPEAR = "SE_RAID_ENEMY_APPEAR";

	private const string SE_RAID_ENEMY_THREAT = "SE_RAID_ENEMY_THREAT";

	private const string SE_RAID_ENEMY_LOSE = "SE_RAID_ENEMY_LOSE";

	private const string SE_RAID_ATTACK = "SE_RAID_ATTACK";

	private const string SE_CARD_FLASH = "SE_CARD_FLASH";

	private const string SE_PANEL_IN = "SE_PANEL_IN";

	private const string SE_FIRE_ATTACK = "SE_FIRE_ATTACK";

	private const string SE_AURA_START = "SE_AURA_START";

	private const string SE_AURA_END = "SE_AURA_END";

	private const string SE_AURA_SURGE = "SE_AURA_SURGE";

	private const string SE_CUTIN = "SE_CUTIN";

	private const string SE_JOB_CHANGE = "SE_JOB_CHANGE";

	private const string SE_BATTLE_UI_TEXT_EQUIPMENT = "SE_BATTLE_UI_TEXT_EQUIPMENT";

	private const string SE_BATTLE_UI_CARD_APPEAR = "SE_BATTLE_UI_CARD_APPEAR";

	private const string SE_BATTLE_UI_TEXT_CUTIN = "SE_BATTLE_UI_TEXT_CUTIN";

	private const string SE_BATTLE_UI_TEXT_DIGIT = "SE_BATTLE_UI_TEXT_DIGIT";

	/// <summary>
	/// Skill-scene prefab loaded in PreLoadInit. The attack coroutines clone it into CurrentSp once
	/// the animator reports AbilityStart.
	/// </summary>
	public GameObject PreloadedSp;

	/// <summary>
	/// Animator controller loaded together with PreloadedSp. It replaces the generic controller for
	/// the skill phase of a command attack.
	/// </summary>
	public RuntimeAnimatorController PreloadedASM;

	/// <summary>
	/// Live instance of PreloadedSp, parented under the shared Animator. AttackAfter destroys it.
	/// </summary>
	private GameObject CurrentSp;

	/// <summary>
	/// Maps child names under CurrentSp's "_characters" node to their skeletons. It exists only
	/// during a skill phase and is set back to null afterwards, so SetAnimBySpineName does nothing
	/// outside one.
	/// </summary>
	private Dictionary<string, SkeletonAnimation> SpSpines;

	/// <summary>
	/// When set, GetBackgroundType keeps whatever bgType already holds instead of reading it from
	/// raid boss data.
	/// </summary>
	[HideInInspector]
	public bool _DBGBackground = false;

	[HideInInspector]
	public BackgroundType bgType;

	[SerializeField]
	public AnimatorTakeBattleSerializedUI m_battleUI;

	/// <summary>
	/// Scene name LoadScene uses in debug mode, or in ability-debug mode when the string is not
	/// empty.
	/// </summary>
	[HideInInspector]
	public string _DBGAbilitySceneName = string.Empty;

	/// <summary>
	/// Player-side auras, started through CountUpPower when a skill or weakness bonus is positive.
	/// </summary>
	[SerializeField]
	[Header("Effects")]
	private AuraEffect PlayerAura;

	[SerializeField]
	private AuraEffect EnemyAura;

	/// <summary>
	/// Makes cb_nextEvent fire _AnimatorEvent only once after the raid-complete sequence, whether
	/// the touch handler or the delayed invoke reaches it first.
	/// </summary>
	private bool isEnd;

	/// <summary>
	/// Random.Range(0, 3) with int arguments excludes 3, so skill-pose voices are picked from
	/// indexes 0 to 2 of this table.
	/// </summary>
	private readonly string[] m_VoiceNameTable = new string[3]
	{
		"vo_attack_00",
		"vo_attack_01",
		"vo_attack_02"
	};

	/// <summary>
	/// Nine long-range attack effects: magic, gun and bomb for the main player and for the two
	/// chain slots. SetLongEffect turns all nine off and then enables at most one per slot.
	/// </summary>
	[SerializeField]
	private GameObject PlayerLongEffectMagic;

	[SerializeField]
	private GameObject PlayerLongEffectGun;

	[SerializeField]
	private GameObject PlayerLongEffectBomb;

	[SerializeField]
	private GameObject Chain2LongEffectMagic;

	[SerializeField]
	private GameObject Chain2LongEffectGun;

	[SerializeField]
	private GameObject Chain2LongEffectBomb;

	[SerializeField]
	private GameObject Chain3LongEffectMagic;

	[SerializeField]
	private GameObject Chain3LongEffectGun;

	[SerializeField]
	private GameObject Chain3LongEffectBomb;

	/// <summary>
	/// Chain count currently shown by the UI. Zero means counting has not started in this run, and
	/// CountUpChain then seeds it from the raid chain number.
	/// </summary>
	private int currentDisplayingChainNum;

	[SerializeField]
	private bool EnableLog = false;

	/// <summary>
	/// Skeleton slots driven by animation. Index 0 is the acting character, and indexes 6, 7 and 8
	/// are filled with the skill scene's SP2, SP3 and unique skeletons only during a skill phase.
	/// </summary>
	[SerializeField]
	public AnimationControllerForLegacyAnimation SpineHolder;

	/// <summary>
	/// Avatar debug replaces the player, partner, enemy and job-change avatar ids and the player
	/// count with the _DBG values below.
	/// </summary>
	[HideInInspector]
	public bool _IsAvatarDebug = false;

	/// <summary>
	/// Ability debug replaces the ability id with _DBGAbilityId and can replace the loaded scene
	/// name.
	/// </summary>
	[HideInInspector]
	public bool _IsAbilityDebug = false;

	/// <summary>
	/// Full debug forces the DimensionBoss background, skips raid boss scaling and loads
	/// _DBGAbilitySceneName directly.
	/// </summary>
	[HideInInspector]
	public bool _IsDebug = false;

	[HideInInspector]
	public int _DBGPlayerNum;

	[HideInInspector]
	public int _DBGPlayerAvatarId;

	[HideInInspector]
	public int _DBGPlayer2AvatarId;

	[HideInInspector]
	public int _DBGPlayer3AvatarId;

	[HideInInspector]
	public int _DBGEnemyAvatarId;

	[HideInInspector]
	public int _DBGAbilityId;

	[HideInInspector]
	public bool _DBGIsJobChange = false;

	[HideInInspector]
	public int _DBGJobChangeAvatarId;

	[SerializeField]
	private GameObject _EnemySet;

	[SerializeField]
	private GameObject _Character;

	[SerializeField]
	private GameObject _CharacterChain1;

	[SerializeField]
	private GameObject _CharacterChain2;

	[SerializeField]
	private GameObject _CharacterJobChange;

	[SerializeField]
	private GameObject _RaidEnemy;

	[SerializeField]
	private GameObject _PVPEnemy;

	/// <summary>
	/// Guild battle slots filled in target-list order: element i shows the avatar at the i-th
	/// target place number, not at place number i.
	/// </summary>
	[SerializeField]
	private GameObject[] _GVGPlayers;

	[SerializeField]
	private GameObject[] _GVGEnemies;

	[SerializeField]
	private GameObject _RaidBlackBack;

	[SerializeField]
	private GameObject _LoadedEnemyFX_RAID;

	[SerializeField]
	private GameObject _LoadedFieldRoot;

	[SerializeField]
	private SpriteRenderer PvpOpeningBg;

	[SerializeField]
	private SpriteRenderer PvpOpeningRedBlue;

	/// <summary>
	/// Set by SetPLayerNearFlag from JobAvatarData.IsNear, and false when no data exists. It drives
	/// the animator's "CharacterType" bool, and a near player shows no long-range effect.
	/// </summary>
	private bool m_isNear = false;

	/// <summary>
	/// True only for guild battles whose data reports a job change, or in avatar debug. It makes
	/// PreLoadInit load the PLAYER_SP avatar and lets JobChange swap the main avatar.
	/// </summary>
	private bool m_isJobChange = false;

	private int m_jobChangeAvatarId;

	private bool m_isEnemyNear = false;

	private bool m_isMagic = false;

	private bool m_isEnemyMagic = false;

	/// <summary>
	/// Records that StartScene was requested before the additive scene finished loading.
	/// </summary>
	private bool m_isSceneStart = false;

	/// <summary>
	/// Set by LoadScene. While true, Update withholds skip delivery from the skip controller.
	/// </summary>
	private bool m_isSceneLoading = false;

	private GameObject[] m_animationSceneRoots;

	private SkipController m_skipController;

	/// <summary>
	/// Kept so OnDisable can remove the same delegate it registered with the skip controller.
	/// </summary>
	private EventDelegate m_skipClickEvent;

	private bool m_isSupport;

	private BattleMode m_battleMode;

	/// <summary>
	/// Number of attacking characters, 1 to 3. Chain partners are shown and loaded only when it is
	/// 2 or more.
	/// </summary>
	private int m_PlayerNum = 1;

	/// <summary>
	/// Damage shown by AMUIDialog_StartDmg_Scale. PvP always uses 999999, and RaidComplete leaves
	/// the previous value.
	/// </summary>
	private int m_damage;

	private int m_JEXP;

	/// <summary>
	/// True for command (ability) attacks, which add a second phase that runs the preloaded skill
	/// scene after AbilityStart.
	/// </summary>
	private bool m_IsCommand = true;

	private List<MeshRenderer> m_meshRendererList = new List<MeshRenderer>();

	/// <summary>
	/// Track name and frame that _SkipScene resumes the timeline from.
	/// </summary>
	private string m_skipTarckName;

	private int m_skipFrame;

	private bool m_isSkipOn;

	/// <summary>
	/// Seconds left before skipping is allowed. Update counts it down to zero, and
	/// InitializeAnimationLoaded sets it to 1 for non-attack processes.
	/// </summary>
	private float m_skipWaitTime;

	private SkipCallback m_skipCallbackMethod;

	private Camera m_targetCamera;

	/// <summary>
	/// Time scale that AnimatorTimelineResume restores after its two-frame wait.
	/// </summary>
	private float m_keppTimeScale;

	/// <summary>
	/// Rest position of the raid enemy captured in Awake. SetRaidBossScale adds each boss's offset
	/// to this value, so repeated calls never accumulate offsets.
	/// </summary>
	private Vector3 m_raidEnemyPosition;

	private GameObject m_Sprite_SkillName;

	private GameObject m_Label_SkillName;

	private bool m_isGvRTop = false;

	private bool m_isGameBattle = false;

	/// <summary>
	/// Copied from raid data. It selects the extra raid aura in _InitializeAnimationData and the
	/// dedicated appear effect in _GetBossAppearEffectPath.
	/// </summary>
	private bool m_isPatiPatiRaid;

	private float m_animationEndTime;

	/// <summary>
	/// Set by animation when the take finishes. Each attack coroutine polls it once per frame
	/// before tearing down.
	/// </summary>
	public bool AnimationEnd { get; set; }

	/// <summary>
	/// Set by animation when a command attack reaches its ability. The coroutine then swaps in the
	/// skill scene.
	/// </summary>
	public bool AbilityStart { get; set; }

	/// <summary>
	/// Clears the end and ability flags and the chain counter before each run, so values left from
	/// a previous take cannot end the new coroutine on its first frame.
	/// </summary>
	private void InitLocalParameters()
	{
		AnimationEnd = false;
		AbilityStart = false;
		currentDisplayingChainNum = 0;
	}

	/// <summary>
	/// Skip callback for the attack coroutines. It fires the "Skip" trigger on the shared Animator;
	/// the bool conversion guards against a destroyed or missing animator.
	/// </summary>
	private void SkipAnimator()
	{
		LogHelper.LogWarning("SkipAnimator");
		Animator animator = RsSingleton<AnimatorManager>.Instance.m_Animator;
		if ((bool)animator)
		{
			animator.SetTrigger("Skip");
		}
	}

	public void SetSkipOff()
	{
		Animator animator = RsSingleton<AnimatorManager>.Instance.m_Animator;
		if ((bool)animator)
		{
			animator.SetBool("SkipEnd", true);
		}
	}

	public void SetTriggerWhiteOut()
	{
		Animator animator = RsSingleton<AnimatorManager>.Instance.m_Animator;
		if ((bool)animator)
		{
			animator.SetTrigger("WhiteOut");
		}
	}

	/// <summary>
	/// Lets animation events change a named skill-scene skeleton's animation. Unknown names, a
	/// missing map or a null entry return quietly, and a name the skeleton rejects is logged
	/// instead of thrown.
	/// </summary>
	public void SetAnimBySpineName(string _spineName, string _animName)
	{
		if (SpSpines == null)
		{
			return;
		}
		if (!SpSpines.ContainsKey(_spineName))
		{
			return;
		}
		if (SpSpines[_spineName] == null)
		{
			return;
		}
		try
		{
			SpSpines[_spineName].AnimationName = _animName;
		}
		catch
		{
			LogHelper.LogWarning("Animation name is invalid.");
		}
	}

	/// <summary>
	/// Stops the shared Animator, detaches its controller and destroys the skill-scene instance.
	/// ExitStage calls this through the AnimatorManager singleton.
	/// </summary>
	public void AttackAfter()
	{
		Animator animator = RsSingleton<AnimatorManager>.Instance.m_Animator;
		animator.Stop();
		animator.runtimeAnimatorController = null;
		if (CurrentSp != null)
		{
			UnityEngine.Object.Destroy(CurrentSp);
		}
	}

	/// <summary>
	/// Effect ids are AttackEffectId + 1000 (see GetPlayerAttackEffectID). An attack effect of 4
	/// gives 1004, the gun; 5 gives 1005, the bomb; any other value, including the 1002 default
	/// when no job data exists, gives magic.
	/// </summary>
	public void SetLongEffect()
	{
		PlayerLongEffectMagic.SetActive(false);
		PlayerLongEffectGun.SetActive(false);
		PlayerLongEffectBomb.SetActive(false);
		Chain2LongEffectMagic.SetActive(false);
		Chain2LongEffectGun.SetActive(false);
		Chain2LongEffectBomb.SetActive(false);
		Chain3LongEffectMagic.SetActive(false);
		Chain3LongEffectGun.SetActive(false);
		Chain3LongEffectBomb.SetActive(false);
		// Near (melee) attackers show no long-range effect.
		if (!m_isNear)
		{
			switch (GetPlayerAttackEffectID(PLAYER_TYPE.PLAYER))
			{
			case 1004:
				PlayerLongEffectGun.SetActive(true);
				break;
			case 1005:
				PlayerLongEffectBomb.SetActive(true);
				break;
			default:
				PlayerLongEffectMagic.SetActive(true);
				break;
			}
		}
		// Chain partners exist only in raids, so the other modes stop after the main player.
		if (m_battleMode != BattleMode.Raid)
		{
			return;
		}
		// A missing partner counts as near, so an empty slot never shows a long-range effect.
		bool isChain2Near = true;
		if (m_PlayerNum >= 2)
		{
			int playerAvatarId = GetPlayerAvatarId(PLAYER_TYPE.PLAYER2);
			JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(playerAvatarId);
			isChain2Near = jobAvatarData.IsNear;
		}
		bool isChain3Near = true;
		if (m_PlayerNum >= 3)
		{
			int playerAvatarId2 = GetPlayerAvatarId(PLAYER_TYPE.PLAYER3);
			JobAvatarData jobAvatarData2 = masterDataManager.Instance.GetJobAvatarData(playerAvatarId2);
			isChain3Near = jobAvatarData2.IsNear;
		}
		if (m_PlayerNum >= 2 && !isChain2Near)
		{
			switch (GetPlayerAttackEffectID(PLAYER_TYPE.PLAYER2))
			{
			case 1004:
				Chain2LongEffectGun.SetActive(true);
				break;
			case 1005:
				Chain2LongEffectBomb.SetActive(true);
				break;
			default:
				Chain2LongEffectMagic.SetActive(true);
				break;
			}
		}
		if (m_PlayerNum >= 3 && !isChain3Near)
		{
			switch (GetPlayerAttackEffectID(PLAYER_TYPE.PLAYER3))
			{
			case 1004:
				Chain3LongEffectGun.SetActive(true);
				break;
			case 1005:
				Chain3LongEffectBomb.SetActive(true);
				break;
			default:
				Chain3LongEffectMagic.SetActive(true);
				break;
			}
		}
	}

	/// <summary>
	/// Shared end of every attack take. SkipOff comes first so a late tap cannot fire the skip
	/// callback during teardown. The chain partners are reset and the footer and labels hidden
	/// before _AnimatorEvent is raised last.
	/// </summary>
	private void _CommonAnimationEndSequence()
	{
		if (EnableLog)
		{
			LogHelper.Log("[" + Time.frameCount + "] AnimatorTakeBattle.CommonData._CommonAnimationEndSequence() process:" + masterDataManager.Instance.CurrentBattleProcessType);
		}
		SkipOff();
		AnimatorBase.ResetAvatar(_CharacterChain1);
		AnimatorBase.ResetAvatar(_CharacterChain2);
		m_battleUI.HideAnim_Footer(0f, 0.2f);
		AMUIDialog_HideLabels();
		_AnimatorEvent();
	}

	/// <summary>
	/// Job change, support and job-change avatar are cleared on every call. A process type with no
	/// case here, such as GvGBackwardCheer, leaves the mode, player count and damage from the
	/// previous call.
	/// </summary>
	private void GetMasterDataParameter()
	{
		m_isJobChange = false;
		m_isSupport = false;
		m_jobChangeAvatarId = 0;
		switch (masterDataManager.Instance.CurrentBattleProcessType)
		{
		// The raid appear and update processes are non-command raids. They carry player count,
		// damage and the raid flag but no job experience.
		case masterDataManager.ProcessType.RaidAppear1st:
			m_PlayerNum = masterDataManager.AnimationRaidBattleData.PlayerNum;
			m_damage = masterDataManager.AnimationRaidBattleData.Damage;
			m_battleMode = BattleMode.Raid;
			m_IsCommand = false;
			m_isPatiPatiRaid = masterDataManager.AnimationRaidBattleData.IsPatiPatiRaid;
			break;
		case masterDataManager.ProcessType.RaidAppear2nd:
			m_PlayerNum = masterDataManager.AnimationRaidBattleData.PlayerNum;
			m_damage = masterDataManager.AnimationRaidBattleData.Damage;
			m_battleMode = BattleMode.Raid;
			m_IsCommand = false;
			m_isPatiPatiRaid = masterDataManager.AnimationRaidBattleData.IsPatiPatiRaid;
			break;
		case masterDataManager.ProcessType.RaidUpdate:
			m_PlayerNum = masterDataManager.AnimationRaidBattleData.PlayerNum;
			m_damage = masterDataManager.AnimationRaidBattleData.Damage;
			m_battleMode = BattleMode.Raid;
			m_IsCommand = false;
			m_isPatiPatiRaid = masterDataManager.AnimationRaidBattleData.IsPatiPatiRaid;
			break;
		case masterDataManager.ProcessType.RaidNormalAttack:
			m_PlayerNum = masterDataManager.AnimationRaidBattleData.PlayerNum;
			m_damage = masterDataManager.AnimationRaidBattleData.Damage;
			m_JEXP = masterDataManager.AnimationRaidBattleData.JEXP;
			m_battleMode = BattleMode.Raid;
			m_IsCommand = false;
			m_isPatiPatiRaid = masterDataManager.AnimationRaidBattleData.IsPatiPatiRaid;
			break;
		// The tutorial command process shares the raid command settings;
		// SetAnimatorParameters_Raid later marks it as a support ability.
		case masterDataManager.ProcessType.RaidCommandAttack:
		case masterDataManager.ProcessType.RaidCommandAttackTutorialGuy:
			m_PlayerNum = masterDataManager.AnimationRaidBattleData.PlayerNum;
			m_damage = masterDataManager.AnimationRaidBattleData.Damage;
			m_JEXP = masterDataManager.AnimationRaidBattleData.JEXP;
			m_battleMode = BattleMode.Raid;
			m_IsCommand = true;
			m_isPatiPatiRaid = masterDataManager.AnimationRaidBattleData.IsPatiPatiRaid;
			break;
		// RaidComplete updates only player count and mode, so m_damage and m_isPatiPatiRaid keep
		// their previous values.
		case masterDataManager.ProcessType.RaidComplete:
			m_PlayerNum = masterDataManager.AnimationRaidBattleData.PlayerNum;
			m_battleMode = BattleMode.Raid;
			m_IsCommand = false;
			break;
		// PvP always has a single attacker and a fixed damage figure.
		case masterDataManager.ProcessType.PvPNormalAttack:
			m_PlayerNum = 1;
			m_damage = 999999;
			m_battleMode = BattleMode.PvP;
			m_IsCommand = false;
			break;
		case masterDataManager.ProcessType.GvGNormalAttack:
			m_PlayerNum = 1;
			m_isJobChange = masterDataManager.AnimationGVGBattleData.IsMyJobChange;
			m_jobChangeAvatarId = masterDataManager.AnimationGVGBattleData.MyJobChangeAvatarId;
			m_damage = masterDataManager.AnimationGVGBattleData.Damage;
			m_battleMode = BattleMode.GvG;
			m_IsCommand = false;
			break;
		case masterDataManager.ProcessType.GvGCommandAttack:
			m_PlayerNum = 1;
			m_isJobChange = masterDataManager.AnimationGVGBattleData.IsMyJobChange;
			m_jobChangeAvatarId = masterDataManager.AnimationGVGBattleData.MyJobChangeAvatarId;
			m_damage = masterDataManager.AnimationGVGBattleData.Damage;
			m_battleMode = BattleMode.GvG;
			m_IsCommand = true;
			m_isSupport = masterDataManager.AnimationGVGBattleData.IsSupportAbility;
			break;
		}
		// Debug overrides are applied last so they win over every process type.
		if (_IsAvatarDebug)
		{
			m_PlayerNum = _DBGPlayerNum;
			m_isJobChange = _DBGIsJobChange;
			m_jobChangeAvatarId = _DBGJobChangeAvatarId;
		}
	}

	/// <summary>
	/// Raid enemy avatar ids are boss ids plus 10000, so subtracting 10000 recovers the boss id.
	/// For example, a boss id of 7 gives avatar id 10007 and looks up raid boss 7.
	/// </summary>
	private BackgroundType GetBackgroundType()
	{
		if (_IsDebug)
		{
			bgType = BackgroundType.DimensionBoss;
			return bgType;
		}
		if (!_DBGBackground)
		{
			int id = GetEnemyAvatarId() - 10000;
			RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(id);
			int backgroundId;
			// With no raid boss data the background id is 0, which selects Arena.
			if (raidbossData != null)
			{
				backgroundId = raidbossData.raidBossJson.bg;
			}
			else
			{
				backgroundId = 0;
			}
			// Ids outside 0 to 4 leave bgType at its previous value.
			switch (backgroundId)
			{
			case 0:
				bgType = BackgroundType.Arena;
				break;
			case 1:
				bgType = BackgroundType.RaidBoss;
				break;
			case 2:
				bgType = BackgroundType.DimensionBoss;
				break;
			case 3:
				bgType = BackgroundType.SubjugationBattle;
				break;
			case 4:
				bgType = BackgroundType.SubspeciesFestival;
				break;
			}
		}
		return bgType;
	}

	/// <summary>
	/// Destroys the previous field, then instantiates the one named by bgType under
	/// _LoadedFieldRoot. bgType must already be set, normally by GetBackgroundType in PreLoadInit.
	/// </summary>
	private void SetBackground3D()
	{
		AnimatorBase.DestroyFXChild(_LoadedFieldRoot);
		switch (bgType)
		{
		case BackgroundType.Arena:
			GetCacheInstance(_LoadedFieldRoot, BATTLEFIELD_ARENA, AnimatorBase.FX_BY_YOURSELF, false, 0f);
			break;
		case BackgroundType.RaidBoss:
			GetCacheInstance(_LoadedFieldRoot, BATTLEFIELD_RAID_BOSS, AnimatorBase.FX_BY_YOURSELF, false, 0f);
			break;
		case BackgroundType.DimensionBoss:
			GetCacheInstance(_LoadedFieldRoot, BATTLEFIELD_DIMENSION_BOSS, AnimatorBase.FX_BY_YOURSELF, false, 0f);
			break;
		case BackgroundType.SubjugationBattle:
			GetCacheInstance(_LoadedFieldRoot, BATTLEFIELD_SUBJUGATION_BOSS, AnimatorBase.FX_BY_YOURSELF, false, 0f);
			break;
		case BackgroundType.SubspeciesFestival:
			GetCacheInstance(_LoadedFieldRoot, BATTLEFIELD_SUBSPECIES_FESTIVAL, AnimatorBase.FX_BY_YOURSELF, false, 0f);
			break;
		}
		// Only guild grand-prix battles retexture the field; every other case ends with the plain
		// prefab.
		if (m_battleMode != BattleMode.GvG || !masterDataManager.TopGVGBattleParamData.IsGrandPrix)
		{
			return;
		}
		MeshRenderer[] componentsInChildren = _LoadedFieldRoot.transform.GetComponentsInChildren<MeshRenderer>();
		if (componentsInChildren == null)
		{
			return;
		}
		// Child meshes are matched by exact object name. Each match gets its own captured local so
		// every async callback writes to the renderer it was started for.
		foreach (MeshRenderer meshRenderer in componentsInChildren)
		{
			if (meshRenderer.gameObject.name == "a10_03_floor")
			{
				MeshRenderer mrf = meshRenderer;
				RsSingleton<RsAssetManager>.Instance.LoadAssetAsync(GVGEventResources.GvgBg3dFloor(-1), delegate(Texture2D x)
				{
					// The renderer may be destroyed before the texture arrives, so the callback
					// checks it first.
					if ((bool)mrf)
					{
						mrf.material.mainTexture = x;
					}
				});
			}
			else if (meshRenderer.gameObject.name == "a10_03_obj")
			{
				MeshRenderer mro = meshRenderer;
				RsSingleton<RsAssetManager>.Instance.LoadAssetAsync(GVGEventResources.GvgBg3dWall(-1), delegate(Texture2D x)
				{
					if ((bool)mro)
					{
						mro.material.mainTexture = x;
					}
				});
			}
		}
	}

	/// <summary>
	/// Preloads everything the chosen mode needs before the animation starts, once
	/// GetMasterDataParameter has set m_battleMode and m_PlayerNum from the process type. The take
	/// may still be off, so the guild battle's loads run on the given behaviour.
	/// </summary>
	public override IEnumerator PreLoadInit(MonoBehaviour monoBehaviour)
	{
		AbilitySceneData data;
		int j;
		int currentSceneId;
		// Must run first: every branch below depends on the m_battleMode and m_PlayerNum it sets.
		GetMasterDataParameter();
		if (m_battleMode == BattleMode.GvG)
		{
			// Guild battles load every targeted avatar on both sides plus the skill scene and its
			// animator. They skip the single-enemy load and background lookup of the raid branch.
			yield return monoBehaviour.StartCoroutine(LoadGvGAvatarsForYield(monoBehaviour));
			yield return monoBehaviour.StartCoroutine(RsResourceManager.LoadFromAssetBundle(GetAbilitySceneData(out data), delegate(GameObject x)
			{
				// The callback writes through AnimatorManager's registered TakeBattle, the
				// instance whose PreloadedSp the attack coroutines read.
				RsSingleton<AnimatorManager>.Instance.TakeBattle.PreloadedSp = x;
			}));
			yield return monoBehaviour.StartCoroutine(RsResourceManager.LoadFromAssetBundle(GetAbilityAnimatorData(out data), delegate(RuntimeAnimatorController x)
			{
				RsSingleton<AnimatorManager>.Instance.TakeBattle.PreloadedASM = x;
			}));
		}
		else if (m_battleMode == BattleMode.PvP)
		{
			// PvP has no ability scene. It loads both avatars and two opening textures; the
			// sprites made from them use a centred pivot and are destroyed in ExitStage.
			yield return LoadPLayerAvatar(this, PLAYER_TYPE.PLAYER);
			yield return LoadEnemyAvatar(this);
			yield return StartCoroutine(RsResourceManager.LoadFromAssetBundle(masterDataManager.AnimationPVPBattleData.OpeningBgAssetBundlePath, delegate(Texture2D x)
			{
				PvpOpeningBg.sprite = Sprite.Create(x, new Rect(0f, 0f, (float)x.width, (float)x.height), new Vector2(0.5f, 0.5f));
			}));
			yield return StartCoroutine(RsResourceManager.LoadFromAssetBundle(masterDataManager.AnimationPVPBattleData.RedBlueAssetBundlePath, delegate(Texture2D x)
			{
				PvpOpeningRedBlue.sprite = Sprite.Create(x, new Rect(0f, 0f, (float)x.width, (float)x.height), new Vector2(0.5f, 0.5f));
			}));
		}
		else
		{
			// Loads one avatar per attacker. With m_PlayerNum of 3 it loads PLAYER, PLAYER2 and
			// PLAYER3, and indexes past 2 load nothing.
			for (j = 0; j < m_PlayerNum; j++)
			{
				if (j == 0)
				{
					yield return LoadPLayerAvatar(this, PLAYER_TYPE.PLAYER);
				}
				if (j == 1)
				{
					yield return LoadPLayerAvatar(this, PLAYER_TYPE.PLAYER2);
				}
				if (j == 2)
				{
					yield return LoadPLayerAvatar(this, PLAYER_TYPE.PLAYER3);
				}
			}
			// The job-change avatar is loaded only when a job change is pending.
			if (m_isJobChange)
			{
				yield return LoadPLayerAvatar(this, PLAYER_TYPE.PLAYER_SP);
			}
			// RaidAppear2nd does not load the enemy avatar here.
			if (masterDataManager.Instance.CurrentBattleProcessType != masterDataManager.ProcessType.RaidAppear2nd)
			{
				yield return LoadEnemyAvatar(this);
			}
			// With no ability scene data, both paths are empty strings.
			yield return StartCoroutine(RsResourceManager.LoadFromAssetBundle(GetAbilitySceneData(out data), delegate(GameObject x)
			{
				RsSingleton<AnimatorManager>.Instance.TakeBattle.PreloadedSp = x;
			}));
			yield return StartCoroutine(RsResourceManager.LoadFromAssetBundle(GetAbilityAnimatorData(out data), delegate(RuntimeAnimatorController x)
			{
				RsSingleton<AnimatorManager>.Instance.TakeBattle.PreloadedASM = x;
			}));
			// Stores the background choice in bgType for SetBackground3D, which runs later from
			// _InitializeAnimationData.
			GetBackgroundType();
			currentSceneId = masterDataManager.Instance.CurrentSceneId;
			// Scenes 9 and 73 keep their current music; every other scene crossfades to battle BGM
			// 003.
			if (currentSceneId != 9 && currentSceneId != 73)
			{
				SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM003, 0.2f);
			}
		}
		// Every mode ends by showing the battle UI and clearing its cards.
		_GetCardGameObject();
	}

	/// <summary>
	/// Loads both sides' targeted avatars one after another on the given behaviour. A count or
	/// place number of 15 or more, or a negative place number, is logged as an error.
	/// </summary>
	private IEnumerator LoadGvGAvatarsForYield(MonoBehaviour monoBehaviour)
	{
		if (masterDataManager.AnimationGVGBattleData.MyTargetPlaceNoCount >= 15)
		{
			LogHelper.LogError("MyPlaceNoCount is Over!!  " + masterDataManager.AnimationGVGBattleData.MyTargetPlaceNoCount);
		}
		if (masterDataManager.AnimationGVGBattleData.EnemyTargetPlaceNoCount >= 15)
		{
			LogHelper.LogError("EnemyPlaceNoCount is Over!!  " + masterDataManager.AnimationGVGBattleData.EnemyTargetPlaceNoCount);
		}
		LogHelper.Log("TargetPlaceNoCount = " + masterDataManager.AnimationGVGBattleData.MyTargetPlaceNoCount + "  " + masterDataManager.AnimationGVGBattleData.EnemyTargetPlaceNoCount);
		for (int i = 0; i < masterDataManager.AnimationGVGBattleData.MyTargetPlaceNoCount; i++)
		{
			int myPlaceNo = masterDataManager.AnimationGVGBattleData.MyTargetPlaceNo[i];
			if (myPlaceNo >= 15 || myPlaceNo < 0)
			{
				LogHelper.LogError("MyPlaceNo[" + i + "]  = " + masterDataManager.AnimationGVGBattleData.MyTargetPlaceNo[i]);
			}
			int avatarId = masterDataManager.AnimationGVGBattleData.MyAvatarId[myPlaceNo];
			yield return RsUtil.StartCoroutineSafe(monoBehaviour, LoadAvatarForYield(avatarId));
		}
		for (int j = 0; j < masterDataManager.AnimationGVGBattleData.EnemyTargetPlaceNoCount; j++)
		{
			int enemyPlaceNo = masterDataManager.AnimationGVGBattleData.EnemyTargetPlaceNo[j];
			if (enemyPlaceNo >= 15 || enemyPlaceNo < 0)
			{
				LogHelper.LogError("EnemyPlaceNo[" + j + "]  = " + masterDataManager.AnimationGVGBattleData.EnemyTargetPlaceNo[j]);
			}
			int avatarId2 = masterDataManager.AnimationGVGBattleData.EnemyAvatarId[enemyPlaceNo];
			yield return RsUtil.StartCoroutineSafe(monoBehaviour, LoadAvatarForYield(avatarId2));
		}
	}

	/// <summary>
	/// Activates the battle UI with labels and footer hidden, then clears the cards.
	/// </summary>
	private void _GetCardGameObject()
	{
		if ((bool)m_battleUI)
		{
			m_battleUI.gameObject.SetActive(true);
			m_battleUI.HideLabels();
			m_battleUI.HideAnim_Footer(0f, 0f);
		}
		_ResetCard();
	}

	private void _ResetCard()
	{
		m_battleUI.ResetCard();
	}

	/// <summary>
	/// Shows the deck for one side and card type, with the skill and weakness readouts hidden until
	/// SetCardFlash and CountUpPower reveal them.
	/// </summary>
	public void SetCard(OwnerType owner, CardType cardType)
	{
		m_battleUI.SetCard(_GetUserCards(owner, cardType));
		m_battleUI.HideSkillPower();
		m_battleUI.HideWeakPower();
	}

	/// <summary>
	/// Step 0 flashes every card, step 1 the skill cards and step 2 the weak cards; any other step
	/// only logs.
	/// </summary>
	public void SetCardFlash(OwnerType _ownerType, CardType _cardType, int step)
	{
		LogHelper.LogWarning("SetCardFlash(" + _ownerType + ", " + _cardType + ", " + step + ")");
		if (step == 0)
		{
			m_battleUI.SetCardFlashAll();
		}
		if (step == 1)
		{
			m_battleUI.SetCardFlashSkill();
		}
		if (step == 2)
		{
			m_battleUI.SetCardFlashWeak();
		}
	}

	/// <summary>
	/// Raids return the player's attack or defense deck. GvG and PvP return the player's attack
	/// deck or the enemy's defense deck. Every other owner and card pairing returns null.
	/// </summary>
	private List<uBattleDeckData> _GetUserCards(OwnerType owner, CardType cardType)
	{
		if (m_battleMode == BattleMode.Raid)
		{
			if (owner == OwnerType.Player && cardType == CardType.Weapon)
			{
				return masterDataManager.AnimationRaidBattleData.attackDeck;
			}
			if (owner == OwnerType.Player && cardType == CardType.Guard)
			{
				return masterDataManager.AnimationRaidBattleData.defenseDeck;
			}
		}
		else if (m_battleMode == BattleMode.GvG)
		{
			if (owner == OwnerType.Player && cardType == CardType.Weapon)
			{
				return masterDataManager.AnimationGVGBattleData.attackDeck;
			}
			if (owner == OwnerType.Enemy && cardType == CardType.Guard)
			{
				return masterDataManager.AnimationGVGBattleData.enemyDefenseDeck;
			}
		}
		else if (m_battleMode == BattleMode.PvP)
		{
			if (owner == OwnerType.Player && cardType == CardType.Weapon)
			{
				return masterDataManager.AnimationPVPBattleData.attackDeck;
			}
			if (owner == OwnerType.Enemy && cardType == CardType.Guard)
			{
				return masterDataManager.AnimationPVPBattleData.enemyDefenseDeck;
			}
		}
		else if (m_battleMode == BattleMode.GvR)
		{
			if (cardType == CardType.Weapon)
			{
				return null;
			}
			if (cardType == CardType.Guard)
			{
				return null;
			}
		}
		return null;
	}

	/// <summary>
	/// Hides the main character so the skill scene's own characters are the ones seen.
	/// </summary>
	public void _InitializeTimelineEditorData()
	{
		_Character.SetActive(false);
	}

	/// <summary>
	/// Resets a take to its start pose: cards cleared, shadows and enemy skeletons reinitialised,
	/// field rebuilt, and camera and actors moved to fixed positions. Raids also rebuild their boss
	/// effects.
	/// </summary>
	public void _InitializeAnimationData()
	{
		_ResetCard();
		InitPlayBattleSendMessage();
		SetBackground3D();
		_CameraMAIN.transform.position = new Vector3(0f, 0f, 0f);
		_CameraMAIN.transform.eulerAngles = new Vector3(30f, 0f, 0f);
		_Character.SetActive(true);
		_EnemySet.transform.position = new Vector3(0f, 0f, 0f);
		_Character.transform.position = new Vector3(0f, 0f, -10f);
		_PVPEnemy.transform.position = new Vector3(50f, 0f, 0f);
		_RaidBlackBack.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
		switch (m_battleMode)
		{
		case BattleMode.GvG:
			_AnimatorDirectionalLight.GetComponent<Light>().intensity = 1f;
			break;
		case BattleMode.PvP:
			_AnimatorDirectionalLight.GetComponent<Light>().intensity = 1f;
			break;
		case BattleMode.Raid:
			_AnimatorDirectionalLight.GetComponent<Light>().intensity = 1f;
			// Old aura and appear instances are destroyed on every run, while the charge effect is
			// created once and reused.
			if (_AnimatorBattle_RaidAura != null)
			{
				UnityEngine.Object.Destroy(_AnimatorBattle_RaidAura);
			}
			if (_AnimatorBattle_RaidAppear != null)
			{
				UnityEngine.Object.Destroy(_AnimatorBattle_RaidAppear);
			}
			// The dead effect is created only for RaidComplete, and only if none exists yet.
			if (masterDataManager.Instance.CurrentBattleProcessType == masterDataManager.ProcessType.RaidComplete && _AnimatorBattle_RaidDead == null)
			{
				_AnimatorBattle_RaidDead = GetCacheInstance(_LoadedEnemyFX_RAID, FX_BATTLE_RAID_DEAD, AnimatorBase.FX_BY_YOURSELF, true, 0f);
			}
			if (m_isPatiPatiRaid && _AnimatorBattle_RaidAura == null)
			{
				_AnimatorBattle_RaidAura = GetCacheInstance(_LoadedEnemyFX_RAID, FX_BATTLE_RAID_AURA, AnimatorBase.FX_BY_YOURSELF, true, 0f);
			}
			if (_AnimatorBattle_RaidCharge == null)
			{
				_AnimatorBattle_RaidCharge = GetCacheInstance(_LoadedEnemyFX_RAID, FX_BATTLE_RAID_CHARGE, AnimatorBase.FX_BY_YOURSELF, true, 0f);
			}
			// The appear effect is created only for the first appearance. Its path also schedules
			// the appear sound (see _GetBossAppearEffectPath).
			if (masterDataManager.Instance.CurrentBattleProcessType == masterDataManager.ProcessType.RaidAppear1st)
			{
				_AnimatorBattle_RaidAppear = GetCacheInstance(_LoadedEnemyFX_RAID, _GetBossAppearEffectPath(), AnimatorBase.FX_BY_YOURSELF, true, 0f);
			}
			// Both appear processes pass the aura and charge through PlayOneShotParticle with a
			// false flag here. The appear sequences later pass the same effects with true.
			if (masterDataManager.Instance.CurrentBattleProcessType == masterDataManager.ProcessType.RaidAppear1st || masterDataManager.Instance.CurrentBattleProcessType == masterDataManager.ProcessType.RaidAppear2nd)
			{
				AnimatorBase.PlayOneShotParticle(_AnimatorBattle_RaidAura, 0f, false);
				AnimatorBase.PlayOneShotParticle(_AnimatorBattle_RaidCharge, 0f, false);
			}
			break;
		}
	}

	/// <summary>
	/// Looks up CameraMAIN by name on each call and adds a new shake component each time. With the
	/// defaults it passes (4, 4, 0), time 0.5 and delay 0.3 to SetVibration. SkipPlay removes one
	/// shake component if a skip happens mid-shake.
	/// </summary>
	public void CommonShakeCamera_Attack(int amount = 4, float delay = 0.3f, float time = 0.5f)
	{
		_CameraMAIN = GameObject.Find("CameraMAIN");
		CameraShakeScript cameraShakeScript = _CameraMAIN.AddComponent<CameraShakeScript>();
		Vector3 to2 = new Vector3(amount, amount);
		cameraShakeScript.SetVibration(to2, time, delay);
	}

	public void InitAura()
	{
	}

	/// <summary>
	/// Stops emission of the skill and weak auras and plays the finish burst, skipping any particle
	/// set that is not assigned.
	/// </summary>
	private void FinishAura(AuraEffect _aura)
	{
		if ((bool)_aura.AuraSkill)
		{
			_aura.AuraSkill.SetEnableEmittion(false);
		}
		if ((bool)_aura.AuraWeak)
		{
			_aura.AuraWeak.SetEnableEmittion(false);
		}
		if ((bool)_aura.AuraFinish)
		{
			_aura.AuraFinish.PlayOneShot(true);
		}
	}

	/// <summary>
	/// Turns off all three of a side's auras; null sets or unassigned particles are skipped.
	/// </summary>
	private void ResetAura(AuraEffect _aura)
	{
		if (_aura == null)
		{
			return;
		}
		if ((bool)_aura.AuraSkill)
		{
			_aura.AuraSkill.PlayOneShot(false);
		}
		if ((bool)_aura.AuraWeak)
		{
			_aura.AuraWeak.PlayOneShot(false);
		}
		if ((bool)_aura.AuraFinish)
		{
			_aura.AuraFinish.PlayOneShot(false);
		}
	}

	/// <summary>
	/// Public wrappers let animation events reach the private aura helpers for the player and enemy
	/// sides.
	/// </summary>
	public void PlayerAuraFinish()
	{
		FinishAura(PlayerAura);
	}

	public void PlayerAuraReset()
	{
		ResetAura(PlayerAura);
	}

	public void EnemyAuraFinish()
	{
		FinishAura(EnemyAura);
	}

	public void EnemyAuraReset()
	{
		ResetAura(EnemyAura);
	}

	public void PlayPlayerSkillAura()
	{
		PlaySkillAura(PlayerAura);
	}

	public void PlayPlayerWeakAura()
	{
		PlayWeakAura(PlayerAura);
	}

	public void PlayEnemySkillAura()
	{
		PlaySkillAura(EnemyAura);
	}

	public void PlayEnemyWeakAura()
	{
		PlayWeakAura(EnemyAura);
	}

	/// <summary>
	/// Starts one side's skill aura if it is assigned; CountUpPower calls this for a step 1 bonus
	/// above zero.
	/// </summary>
	private void PlaySkillAura(AuraEffect _aura)
	{
		if (_aura != null && (bool)_aura.AuraSkill)
		{
			_aura.AuraSkill.PlayOneShot(true);
		}
	}

	private void PlayWeakAura(AuraEffect _aura)
	{
		if (_aura != null && (bool)_aura.AuraWeak)
		{
			_aura.AuraWeak.PlayOneShot(true);
		}
	}

	private void GvGBattleStart()
	{
		RsUtil.StartCoroutineSafe(this, GvgAttackCoroutine());
	}

	/// <summary>
	/// Guild battle take. A normal attack plays the generic controller once. A command attack plays
	/// it until AbilityStart, then swaps in the preloaded skill scene and controller, and plays
	/// until AnimationEnd.
	/// </summary>
	private IEnumerator GvgAttackCoroutine()
	{
		InitLocalParameters();
		SetLongEffect();
		InitAura();
		m_battleUI.InitializeUI();
		SpineHolder.SkeletonAnimation[0] = _Character.GetComponent<SkeletonAnimation>();
		// Normal attacks borrow the PvP enemy slot: the first guild enemy is hidden and _PVPEnemy
		// gets its skeleton data. This matches GetEnemyGameObject, which returns _PVPEnemy for
		// GvG.
		if (!m_IsCommand)
		{
			_GVGEnemies[0].SetActive(false);
			_PVPEnemy.SetActive(true);
			_PVPEnemy.GetComponent<SkeletonAnimation>().skeletonDataAsset = _GVGEnemies[0].GetComponent<SkeletonAnimation>().skeletonDataAsset;
			_PVPEnemy.GetComponent<SkeletonAnimation>().Reset();
		}
		Animator animator = RsSingleton<AnimatorManager>.Instance.m_Animator;
		// Instantiating the controller gives this run its own copy, so parameter changes stay off
		// the loaded asset.
		animator.runtimeAnimatorController = UnityEngine.Object.Instantiate(Resources.Load("animation/AnimationObject", typeof(RuntimeAnimatorController))) as RuntimeAnimatorController;
		SetAnimatorParameters_Gvg(animator);
		SkipOn(SkipAnimator);
		if (m_IsCommand)
		{
			while (!AbilityStart)
			{
				yield return null;
			}
			// The first phase's skip is disarmed before the swap and re-armed once the skill scene
			// is in place.
			SkipOff();
			animator.Stop();
			animator.runtimeAnimatorController = null;
			if (PreloadedSp != null)
			{
				CurrentSp = UnityEngine.Object.Instantiate(PreloadedSp);
				CurrentSp.transform.parent = RsSingleton<AnimatorManager>.Instance.m_Animator.transform;
				// Strips Unity's "(Clone)" suffix so name lookups in the scene see the prefab's
				// own name.
				CurrentSp.name = CurrentSp.name.Replace("(Clone)", string.Empty);
			}
			if (PreloadedASM != null)
			{
				animator.runtimeAnimatorController = PreloadedASM;
			}
			SpSpines = new Dictionary<string, SkeletonAnimation>();
			SetAnimatorParameters_GvgSkill(animator);
			SkeletonAnimation _chara = _Character.GetComponent<SkeletonAnimation>();
			// Found scene-wide by name, so the skill scene must contain exactly this object name.
			SkeletonAnimation _charaSp = GameObject.Find("SkelCharacterSP1").GetComponent<SkeletonAnimation>();
			List<SkeletonAnimation> _charaList = new List<SkeletonAnimation>();
			Transform _characters = CurrentSp.transform.FindChild("_characters");
			if (_characters != null)
			{
				for (int i = 0; i < _characters.childCount; i++)
				{
					Transform _child = _characters.GetChild(i);
					SkeletonAnimation _spine = _child.GetComponent<SkeletonAnimation>();
					// With duplicate child names, the first child keeps the map entry.
					if (_spine != null && !SpSpines.ContainsKey(_child.name))
					{
						SpSpines.Add(_child.name, _spine);
					}
					// Every other "SkelCharacter" child becomes a copy of the acting character.
					// SP1 is excluded because it takes the main character's skeleton data directly
					// below.
					if (_child.name.StartsWith("SkelCharacter") && _child.name != "SkelCharacterSP1")
					{
						_charaList.Add(_spine);
					}
				}
			}
			SkeletonAnimation _charaSp2 = (SpSpines.ContainsKey("SkelCharacterSP2") ? SpSpines["SkelCharacterSP2"] : null);
			SkeletonAnimation _charaSp3 = (SpSpines.ContainsKey("SkelCharacterSP3") ? SpSpines["SkelCharacterSP3"] : null);
			// Skins are chosen before the Reset below, so SP1 rebuilds with the trump skin in
			// place.
			SetSpecialSkin(_charaSp, _charaSp2, _charaSp3);
			if (_charaSp != null)
			{
				_charaSp.skeletonDataAsset = _chara.skeletonDataAsset;
				_chara.gameObject.SetActive(false);
				_charaSp.Reset();
			}
			foreach (SkeletonAnimation _skel in _charaList)
			{
				// Each extra character gets its own instantiated copy of the skeleton data asset
				// rather than sharing SP1's.
				_skel.skeletonDataAsset = (SkeletonDataAsset)UnityEngine.Object.Instantiate(_charaSp.skeletonDataAsset);
				_skel.Reset();
			}
			// Slots 6 to 8 are filled only when the skill scene has those children; slot 0
			// switches to SP1.
			if (SpSpines.ContainsKey("SkelCharacterSP2"))
			{
				SpineHolder.SkeletonAnimation[6] = SpSpines["SkelCharacterSP2"];
			}
			if (SpSpines.ContainsKey("SkelCharacterSP3"))
			{
				SpineHolder.SkeletonAnimation[7] = SpSpines["SkelCharacterSP3"];
			}
			if (SpSpines.ContainsKey("SkelUnique"))
			{
				SpineHolder.SkeletonAnimation[8] = SpSpines["SkelUnique"];
			}
			SpineHolder.SkeletonAnimation[0] = _charaSp;
			SkipOn(SkipAnimator);
			while (!AnimationEnd)
			{
				yield return null;
			}
			SkipOff();
			animator.Stop();
			animator.runtimeAnimatorController = null;
			// Restores the main character to slot 0 and clears the skill slots so nothing points
			// into the destroyed scene.
			SpineHolder.SkeletonAnimation[0] = _chara;
			SpineHolder.SkeletonAnimation[6] = null;
			SpineHolder.SkeletonAnimation[7] = null;
			SpineHolder.SkeletonAnimation[8] = null;
			SpSpines = null;
			_CommonAnimationEndSequence();
			// Command attacks finish here; the code below runs only for normal attacks.
			yield break;
		}
		while (!AnimationEnd)
		{
			yield return null;
		}
		SkipOff();
		animator.Stop();
		animator.runtimeAnimatorController = null;
		_CommonAnimationEndSequence();
		// Undoes the borrowing of the PvP enemy slot done at the start.
		if (!m_IsCommand)
		{
			_GVGEnemies[0].SetActive(true);
			_PVPEnemy.SetActive(false);
		}
	}

	/// <summary>
	/// Resetting "Skip" first clears a trigger left over from an earlier run. BattleType is true
	/// for GvG and PvP and false for raids; absent decks count as 0 cards.
	/// </summary>
	private void SetAnimatorParameters_Gvg(Animator animator)
	{
		AnimationGVGBattle animationGVGBattleData = masterDataManager.AnimationGVGBattleData;
		animator.ResetTrigger("Skip");
		animator.SetBool("BattleType", true);
		animator.SetBool("PvPOpening", false);
		animator.SetBool("AbilityType", m_IsCommand);
		animator.SetBool("SupportAbility", m_isSupport);
		animator.SetBool("JobChange", m_isJobChange);
		animator.SetBool("CharacterType", m_isNear);
		animator.SetInteger("ChainNum", 0);
		animator.SetInteger("ChainCharacter", 0);
		animator.SetInteger("AttackCardNum", (animationGVGBattleData.attackDeck != null) ? animationGVGBattleData.attackDeck.Count : 0);
		animator.SetInteger("DefenceCardNum", (animationGVGBattleData.enemyDefenseDeck != null) ? animationGVGBattleData.enemyDefenseDeck.Count : 0);
		animator.SetBool("CardSkill_Attack", animationGVGBattleData.MyWeaponSkillCount > 0);
		animator.SetBool("CardWeakness_Attack", false);
		animator.SetBool("CardPower_Defense", false);
		animator.SetBool("CardSkill_Defense", false);
		animator.SetBool("CardWeakness_Defense", false);
		animator.SetBool("EnemyCardPower_Defense", false);
		animator.SetBool("EnemyCardSkill_Defense", animationGVGBattleData.EnemyGuardSkillCount > 0);
		animator.SetBool("EnemyCardWeakness_Defense", false);
	}

	/// <summary>
	/// Clears any pending "WhiteOut" trigger before the skill controller starts.
	/// </summary>
	private void SetAnimatorParameters_GvgSkill(Animator animator)
	{
		animator.ResetTrigger("WhiteOut");
		animator.SetBool("BattleType", true);
	}

	/// <summary>
	/// Animation event that swaps the main character to the job-change avatar, only when one is
	/// pending.
	/// </summary>
	public void JobChange()
	{
		if (m_isJobChange)
		{
			SetAvatar(_Character, m_jobChangeAvatarId, false);
		}
	}

	/// <summary>
	/// Starts from 1 and overrides it by slot and mode. In GvG and PvP, PLAYER2 and PLAYER3 resolve
	/// to the same attacker as PLAYER. PLAYER_SP is the job-change avatar when one is pending, and
	/// otherwise the main player.
	/// </summary>
	private int GetPlayerAvatarId(PLAYER_TYPE playerType)
	{
		int avatarId = 1;
		if (playerType == PLAYER_TYPE.PLAYER)
		{
			if (m_battleMode == BattleMode.Raid)
			{
				avatarId = masterDataManager.AnimationRaidBattleData.AvatarId1;
			}
			else if (m_battleMode == BattleMode.GvG)
			{
				// The attacker's place number indexes the guild's avatar array.
				int myAttackerPlaceNo = masterDataManager.AnimationGVGBattleData.MyAttackerPlaceNo;
				avatarId = masterDataManager.AnimationGVGBattleData.MyAvatarId[myAttackerPlaceNo];
			}
			else if (m_battleMode == BattleMode.PvP)
			{
				avatarId = masterDataManager.AnimationPVPBattleData.MyAvatarId;
			}
			if (_IsAvatarDebug)
			{
				avatarId = _DBGPlayerAvatarId;
			}
		}
		else if (playerType == PLAYER_TYPE.PLAYER2)
		{
			if (m_battleMode == BattleMode.Raid)
			{
				avatarId = masterDataManager.AnimationRaidBattleData.AvatarId2;
			}
			else if (m_battleMode == BattleMode.GvG)
			{
				int myAttackerPlaceNo = masterDataManager.AnimationGVGBattleData.MyAttackerPlaceNo;
				avatarId = masterDataManager.AnimationGVGBattleData.MyAvatarId[myAttackerPlaceNo];
			}
			else if (m_battleMode == BattleMode.PvP)
			{
				avatarId = masterDataManager.AnimationPVPBattleData.MyAvatarId;
			}
			if (_IsAvatarDebug)
			{
				avatarId = _DBGPlayer2AvatarId;
			}
		}
		else if (playerType == PLAYER_TYPE.PLAYER3)
		{
			if (m_battleMode == BattleMode.Raid)
			{
				avatarId = masterDataManager.AnimationRaidBattleData.AvatarId3;
			}
			else if (m_battleMode == BattleMode.GvG)
			{
				int myAttackerPlaceNo = masterDataManager.AnimationGVGBattleData.MyAttackerPlaceNo;
				avatarId = masterDataManager.AnimationGVGBattleData.MyAvatarId[myAttackerPlaceNo];
			}
			else if (m_battleMode == BattleMode.PvP)
			{
				avatarId = masterDataManager.AnimationPVPBattleData.MyAvatarId;
			}
			if (_IsAvatarDebug)
			{
				avatarId = _DBGPlayer3AvatarId;
			}
		}
		else if (playerType == PLAYER_TYPE.PLAYER_SP)
		{
			if (m_isJobChange)
			{
				avatarId = m_jobChangeAvatarId;
				if (_IsAvatarDebug)
				{
					avatarId = _DBGJobChangeAvatarId;
				}
			}
			else
			{
				if (m_battleMode == BattleMode.Raid)
				{
					avatarId = masterDataManager.AnimationRaidBattleData.AvatarId1;
				}
				else if (m_battleMode == BattleMode.GvG)
				{
					int myAttackerPlaceNo = masterDataManager.AnimationGVGBattleData.MyAttackerPlaceNo;
					avatarId = masterDataManager.AnimationGVGBattleData.MyAvatarId[myAttackerPlaceNo];
				}
				else if (m_battleMode == BattleMode.PvP)
				{
					avatarId = masterDataManager.AnimationPVPBattleData.MyAvatarId;
				}
				if (_IsAvatarDebug)
				{
					avatarId = _DBGPlayerAvatarId;
				}
			}
		}
		else if (playerType == PLAYER_TYPE.PLAYER_GUY)
		{
			avatarId = GUY_AvatarId;
		}
		return avatarId;
	}

	/// <summary>
	/// Raids return the filtered boss id plus 10000; if FilterRaidbossId yields 3, the result is
	/// 10003. GvG uses the first targeted enemy, and other modes keep the default 1.
	/// </summary>
	private int GetEnemyAvatarId()
	{
		int result = 1;
		if (m_battleMode == BattleMode.Raid)
		{
			int bossFormID = UISupporter.FilterRaidbossId(masterDataManager.AnimationRaidBattleData.RaidBossId);
			result = bossFormID + 10000;
			LogHelper.Log("RaidBossId: " + result);
		}
		else if (m_battleMode == BattleMode.GvG)
		{
			int enemyPlaceNo = masterDataManager.AnimationGVGBattleData.EnemyTargetPlaceNo[0];
			result = masterDataManager.AnimationGVGBattleData.EnemyAvatarId[enemyPlaceNo];
		}
		else if (m_battleMode == BattleMode.PvP)
		{
			result = masterDataManager.AnimationPVPBattleData.EnemyAvatarId;
		}
		// In raids the debug id is a boss id, so 10000 is added to match the real raid form.
		if (_IsAvatarDebug)
		{
			result = _DBGEnemyAvatarId;
			if (m_battleMode == BattleMode.Raid)
			{
				result += 10000;
			}
		}
		return result;
	}

	/// <summary>
	/// PLAYER_SP and PLAYER_GUY have no fixed object here and return null.
	/// </summary>
	private GameObject GetPlayerGameObject(PLAYER_TYPE playerType)
	{
		GameObject result = null;
		switch (playerType)
		{
		case PLAYER_TYPE.PLAYER:
			result = _Character;
			break;
		case PLAYER_TYPE.PLAYER2:
			result = _CharacterChain1;
			break;
		case PLAYER_TYPE.PLAYER3:
			result = _CharacterChain2;
			break;
		}
		return result;
	}

	/// <summary>
	/// GvG shares the PvP enemy object, the slot GvgAttackCoroutine fills for normal attacks.
	/// </summary>
	private GameObject GetEnemyGameObject()
	{
		GameObject result = null;
		if (m_battleMode == BattleMode.Raid)
		{
			result = _RaidEnemy;
		}
		else if (m_battleMode == BattleMode.PvP)
		{
			result = _PVPEnemy;
		}
		else if (m_battleMode == BattleMode.GvG)
		{
			result = _PVPEnemy;
		}
		return result;
	}

	/// <summary>
	/// The unfiltered raid boss id; every other mode returns 0.
	/// </summary>
	private int GetRaidEnemyId()
	{
		int result = 0;
		if (m_battleMode == BattleMode.Raid)
		{
			result = masterDataManager.AnimationRaidBattleData.RaidBossId;
		}
		else if (m_battleMode == BattleMode.PvP)
		{
			result = 0;
		}
		else if (m_battleMode == BattleMode.GvG)
		{
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Returns the object at that slot index, or null when the slot is empty.
	/// </summary>
	private GameObject GetGvGTargetPlayerGameObject(int no)
	{
		GameObject result = null;
		if (_GVGPlayers[no] != null)
		{
			result = _GVGPlayers[no];
		}
		return result;
	}

	private GameObject GetGvGTargetEnemyGameObject(int no)
	{
		GameObject result = null;
		if (_GVGEnemies[no] != null)
		{
			result = _GVGEnemies[no];
		}
		return result;
	}

	private void SetPLayerAvatar(PLAYER_TYPE playerType)
	{
		int playerAvatarId = GetPlayerAvatarId(playerType);
		GameObject playerGameObject = GetPlayerGameObject(playerType);
		SetAvatar(playerGameObject, playerAvatarId, false);
	}

	private void SetEnemyAvatar()
	{
		int enemyAvatarId = GetEnemyAvatarId();
		GameObject enemyGameObject = GetEnemyGameObject();
		SetAvatar(enemyGameObject, enemyAvatarId, false);
	}

	/// <summary>
	/// Returns the started coroutine so PreLoadInit can yield on it until the avatar is loaded.
	/// </summary>
	private Coroutine LoadEnemyAvatar(MonoBehaviour monoBehaviour)
	{
		int avatarId = GetEnemyAvatarId();
		return RsUtil.StartCoroutineSafe(monoBehaviour, LoadAvatarForYield(avatarId));
	}

	private Coroutine LoadPLayerAvatar(MonoBehaviour monoBehaviour, PLAYER_TYPE playerType)
	{
		int avatarId = GetPlayerAvatarId(playerType);
		return RsUtil.StartCoroutineSafe(monoBehaviour, LoadAvatarForYield(avatarId));
	}

	private void PvPBattleStart()
	{
		RsUtil.StartCoroutineSafe(this, PvpAttackCoroutine());
	}

	/// <summary>
	/// PvP take: names and the second-round badge are set before the animation runs. There is no
	/// ability phase; it plays once until AnimationEnd.
	/// </summary>
	private IEnumerator PvpAttackCoroutine()
	{
		m_battleUI.Label_PvpPlayerName.text = masterDataManager.AnimationPVPBattleData.PlayerName;
		m_battleUI.Label_PvpEnemyName.text = masterDataManager.AnimationPVPBattleData.EnemyName;
		m_battleUI.Obj_PvpPromo.SetActive(masterDataManager.AnimationPVPBattleData.Is2ndRound);
		SpineHolder.SkeletonAnimation[0] = _Character.GetComponent<SkeletonAnimation>();
		_Character.GetComponent<AnimatorSkeleton>().FrontFace = Vector3.zero;
		InitLocalParameters();
		SetLongEffect();
		InitAura();
		m_battleUI.InitializeUI();
		Animator animator = RsSingleton<AnimatorManager>.Instance.m_Animator;
		animator.runtimeAnimatorController = UnityEngine.Object.Instantiate(Resources.Load("animation/AnimationObject", typeof(RuntimeAnimatorController))) as RuntimeAnimatorController;
		SetAnimatorParameters_Pvp(animator);
		SkipOn(SkipAnimator);
		while (!AnimationEnd)
		{
			yield return null;
		}
		SkipOff();
		animator.Stop();
		animator.runtimeAnimatorController = null;
		_CommonAnimationEndSequence();
	}

	/// <summary>
	/// PvPOpening is true only for PvP. These decks are counted without null fallbacks, unlike the
	/// GvG version.
	/// </summary>
	private void SetAnimatorParameters_Pvp(Animator animator)
	{
		AnimationPVPBattle animationPVPBattleData = masterDataManager.AnimationPVPBattleData;
		animator.ResetTrigger("Skip");
		animator.SetBool("BattleType", true);
		animator.SetBool("PvPOpening", true);
		animator.SetBool("AbilityType", m_IsCommand);
		animator.SetBool("SupportAbility", false);
		animator.SetBool("JobChange", false);
		animator.SetBool("CharacterType", m_isNear);
		animator.SetInteger("ChainNum", 0);
		animator.SetInteger("ChainCharacter", 0);
		animator.SetInteger("AttackCardNum", animationPVPBattleData.attackDeck.Count);
		animator.SetInteger("DefenceCardNum", animationPVPBattleData.enemyDefenseDeck.Count);
		animator.SetBool("CardSkill_Attack", animationPVPBattleData.MyWeaponSkillCount > 0);
		animator.SetBool("CardWeakness_Attack", false);
		animator.SetBool("CardPower_Defense", false);
		animator.SetBool("CardSkill_Defense", false);
		animator.SetBool("CardWeakness_Defense", false);
		animator.SetBool("EnemyCardPower_Defense", false);
		animator.SetBool("EnemyCardSkill_Defense", animationPVPBattleData.EnemyGuardSkillCount > 0);
		animator.SetBool("EnemyCardWeakness_Defense", false);
	}

	/// <summary>
	/// Restores the raid top screen and ends auto play; the appear sequences schedule it by
	/// AMInvoke.
	/// </summary>
	private void ViewTop()
	{
		AnimatorTakeBattleUIControllerRAID.ViewTop();
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	/// <summary>
	/// First raid boss appearance, scripted in code against one clock. The top view returns at 3.1
	/// s, the black overlays fade from 1.5 s, and the boss plays appear_0, appear_1st, threat (with
	/// its sound) and idle_lp at 0.1, 1.7, 2.7 and 4.7 s.
	/// </summary>
	private void RaidCodeView_RaidAppear1st()
	{
		// Marks the first appearance as done in the quest data.
		masterDataManager.questWork.IsCompRaidAppear = true;
		AMInvoke(ViewTop, 3.1f);
		GameObject cameraObject = GameObject.Find("Camera");
		AnimatorBase.DestroyFXChild(cameraObject);
		// Per-boss start offsets stretch the crane move. With sx 0, sy 3 and t 0.5, the crane
		// starts at (52, 12, -4) and eases to (52, 2, -4) over 2.9 s after a 0.6 s delay.
		Vector3 startOffset = GetRaidBossOffset_StartTransform();
		float raidBossOffset_Time = GetRaidBossOffset_Time();
		AnimatorBase.PlayOneShotParticle(_AnimatorBattle_RaidAppear, 1.9f, true);
		AnimatorBase.PlayOneShotParticle(_AnimatorBattle_RaidAura, 2.5f, true);
		AnimatorBase.PlayOneShotParticle(_AnimatorBattle_RaidCharge, 2.5f, true);
		AMInvoke(PlayStagingSE, 0.1f, "gacha_card_01");
		AMInvoke(PlayStagingSE, 0.4f, "quest_door");
		AMInvoke(_AnimatorEvent, 0.9f);
		Component spriteBlack = _SpriteBlack.GetComponent("SpriteRenderer");
		PropertyInfo spriteBlackColor = spriteBlack.GetType().GetProperty("color");
		spriteBlackColor.SetValue(spriteBlack, new Color(1f, 1f, 1f, 1f), null);
		AMTween.PropertyTo(spriteBlack, AMTween.Hash("delay", 1.5f, "time", 0.2f, "propertyinfo", spriteBlackColor, "from", new Color(1f, 1f, 1f, 1f), "to", new Color(1f, 1f, 1f, 0f), "easetype", "linear"));
		_RaidBlackBack.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
		Component blackBack = _RaidBlackBack.GetComponent("SpriteRenderer");
		PropertyInfo blackBackColor = blackBack.GetType().GetProperty("color");
		blackBackColor.SetValue(blackBack, new Color(1f, 1f, 1f, 1f), null);
		AMTween.PropertyTo(blackBack, AMTween.Hash("delay", 1.5f, "time", 1f, "propertyinfo", blackBackColor, "from", new Color(1f, 1f, 1f, 1f), "to", new Color(1f, 1f, 1f, 0f)));
		Component cameraAngleTransform = _CameraMAIN.GetComponent("Transform");
		PropertyInfo cameraAngles = cameraAngleTransform.GetType().GetProperty("localEulerAngles");
		cameraAngles.SetValue(cameraAngleTransform, new Vector3(0f, 0f, 0f), null);
		Component cranePositionTransform = _CranePosition.GetComponent("Transform");
		PropertyInfo cranePosition = cranePositionTransform.GetType().GetProperty("localPosition");
		cranePosition.SetValue(cranePositionTransform, new Vector3(52f + startOffset.x, 9f + startOffset.y, -4f), null);
		AMTween.PropertyTo(cranePositionTransform, AMTween.Hash("delay", 0.6f, "time", 2.4f + raidBossOffset_Time, "propertyinfo", cranePosition, "from", new Vector3(52f + startOffset.x, 9f + startOffset.y, -4f), "to", new Vector3(52f, 2f, -4f), "easetype", "easeOutSine"));
		Component cameraPositionTransform = _CameraMAIN.GetComponent("Transform");
		PropertyInfo cameraPosition = cameraPositionTransform.GetType().GetProperty("localPosition");
		cameraPosition.SetValue(cameraPositionTransform, new Vector3(0f, 0f, 4f), null);
		AMTween.PropertyTo(cameraPositionTransform, AMTween.Hash("delay", 0.6f, "time", 2.4f + raidBossOffset_Time, "propertyinfo", cameraPosition, "from", new Vector3(0f, 0f, 4f), "to", new Vector3(0f, 0f, -35f), "easetype", "easeOutSine"));
		Component craneXTransform = _CraneAngleX.GetComponent("Transform");
		PropertyInfo craneXAngles = craneXTransform.GetType().GetProperty("localEulerAngles");
		craneXAngles.SetValue(craneXTransform, new Vector3(16f, 0f, 0f), null);
		Component craneYTransform = _CraneAngleY.GetComponent("Transform");
		PropertyInfo craneYAngles = craneYTransform.GetType().GetProperty("localEulerAngles");
		craneYAngles.SetValue(craneYTransform, new Vector3(0f, 0f, 0f), null);
		Component enemySkeleton = _RaidEnemy.GetComponent("SkeletonAnimation");
		MethodInfo setAnimationName = enemySkeleton.GetType().GetMethod("set_AnimationName");
		AMTween.InvokeMethod(enemySkeleton, AMTween.Hash("delay", 0.1f, "methodinfo", setAnimationName, "parameters", new object[1] { "appear_0" }));
		AMTween.InvokeMethod(enemySkeleton, AMTween.Hash("delay", 1.7f, "methodinfo", setAnimationName, "parameters", new object[1] { "appear_1st" }));
		AMTween.InvokeMethod(enemySkeleton, AMTween.Hash("delay", 2.7f, "methodinfo", setAnimationName, "parameters", new object[1] { "threat" }));
		int raidBossId = masterDataManager.AnimationRaidBattleData.RaidBossId;
		AMInvoke(PlayDirectNameSE, 2.7f, GetRaidAppearSe(raidBossId));
		AMTween.InvokeMethod(enemySkeleton, AMTween.Hash("delay", 4.7f, "methodinfo", setAnimationName, "parameters", new object[1] { "idle_lp" }));
	}

	/// <summary>
	/// Zero-pads the boss id to at least two digits: id 5 gives "Sounds/se_raid_05_threat" and id
	/// 123 gives "Sounds/se_raid_123_threat".
	/// </summary>
	private string GetRaidAppearSe(int raidbossId)
	{
		return "Sounds/se_raid_" + string.Format("{0:D2}", raidbossId) + "_threat";
	}

	private void RaidCodeView_RaidAppear2nd()
	{
		RaidCodeView_RaidAppearSimple2nd();
	}

	private void RaidCodeView_RaidAppearLoop()
	{
		RaidCodeView_RaidAppearSimple2nd();
	}

	/// <summary>
	/// Short appearance for later visits and raid updates. Pending tweens on the root are cancelled
	/// first, and the camera snaps straight to the pose where the first appearance ends. Only the
	/// threat then idle_lp motion and its sound are played.
	/// </summary>
	private void RaidCodeView_RaidAppearSimple2nd()
	{
		AnimatorBase.CancelAMTweens(_AnimatorRoot);
		AMInvoke(ViewTop, 0.2f);
		Vector3 raidBossOffset_StartTransform = GetRaidBossOffset_StartTransform();
		float raidBossOffset_Time = GetRaidBossOffset_Time();
		AMInvoke(_AnimatorEvent, 0.4f);
		AnimatorBase.PlayOneShotParticle(_AnimatorBattle_RaidAura, 1f, true);
		AnimatorBase.PlayOneShotParticle(_AnimatorBattle_RaidCharge, 1f, true);
		Component spriteBlack = _SpriteBlack.GetComponent("SpriteRenderer");
		PropertyInfo spriteBlackColor = spriteBlack.GetType().GetProperty("color");
		spriteBlackColor.SetValue(spriteBlack, new Color(1f, 1f, 1f, 1f), null);
		AMTween.PropertyTo(spriteBlack, AMTween.Hash("delay", 0.1f, "time", 1f, "propertyinfo", spriteBlackColor, "from", new Color(1f, 1f, 1f, 1f), "to", new Color(1f, 1f, 1f, 0f), "easetype", "easeOutExpo"));
		_CameraMAIN.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		_CranePosition.transform.localPosition = new Vector3(52f, 2f, -4f);
		_CameraMAIN.transform.localPosition = new Vector3(0f, 0f, -35f);
		_CraneAngleX.transform.localEulerAngles = new Vector3(16f, 0f, 0f);
		_CraneAngleY.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		_RaidEnemy.GetComponent<SkeletonAnimation>().AnimationName = "idle_lp";
		Component enemySkeleton = _RaidEnemy.GetComponent("SkeletonAnimation");
		MethodInfo setAnimationName = enemySkeleton.GetType().GetMethod("set_AnimationName");
		AMTween.InvokeMethod(enemySkeleton, AMTween.Hash("delay", 0.1f, "methodinfo", setAnimationName, "parameters", new object[1] { "threat" }));
		AMTween.InvokeMethod(enemySkeleton, AMTween.Hash("delay", 2.1f, "methodinfo", setAnimationName, "parameters", new object[1] { "idle_lp" }));
		int raidBossId = masterDataManager.AnimationRaidBattleData.RaidBossId;
		AMInvoke(PlayDirectNameSE, 0.1f, GetRaidAppearSe(raidBossId));
	}

	/// <summary>
	/// Raid boss defeat. A dead effect is placed at (53, 6, 0) with emission and rendering off at
	/// start, then reset at 0.1 s and played just after. The boss plays lose, fades toward dark
	/// grey from about 0.97 s, and its time scale drops to 0 near 2.83 s so the final lose frame
	/// holds.
	/// </summary>
	private void RaidCodeView_PlayCompleteAnimation()
	{
		AnimatorBase.CancelAMTweens(_AnimatorRoot);
		AnimatorBase.CancelAMTweens(_AnimatorActor);
		AMInvoke(SoundPlayType, 0.9f, "SE_RAID_ENEMY_LOSE");
		GameObject cacheInstance = GetCacheInstance(_AnimatorRoot, FX_BATTLE_RAID_DEAD, Vector3.zero, true, 0f);
		cacheInstance.transform.localPosition = new Vector3(53f, 6f, 0f);
		cacheInstance.transform.localEulerAngles = new Vector3(20f, 0f, 0f);
		cacheInstance.transform.localScale = new Vector3(1f, 1f, 1f);
		cacheInstance.GetComponent<ParticleActivation>().enableEmissionOnStart = false;
		cacheInstance.GetComponent<ParticleActivation>().enableRendererOnStart = false;
		Component cameraAngleTransform = _CameraMAIN.GetComponent("Transform");
		PropertyInfo cameraAngles = cameraAngleTransform.GetType().GetProperty("localEulerAngles");
		cameraAngles.SetValue(cameraAngleTransform, new Vector3(0f, 0f, 0f), null);
		Component cranePositionTransform = _CranePosition.GetComponent("Transform");
		PropertyInfo cranePosition = cranePositionTransform.GetType().GetProperty("localPosition");
		cranePosition.SetValue(cranePositionTransform, new Vector3(53f, 1f, -10f), null);
		Component cameraPositionTransform = _CameraMAIN.GetComponent("Transform");
		PropertyInfo cameraPosition = cameraPositionTransform.GetType().GetProperty("localPosition");
		cameraPosition.SetValue(cameraPositionTransform, new Vector3(0f, 0f, -35f), null);
		Component craneXTransform = _CraneAngleX.GetComponent("Transform");
		PropertyInfo craneXAngles = craneXTransform.GetType().GetProperty("localEulerAngles");
		craneXAngles.SetValue(craneXTransform, new Vector3(20f, 0f, 0f), null);
		Component craneYTransform = _CraneAngleY.GetComponent("Transform");
		PropertyInfo craneYAngles = craneYTransform.GetType().GetProperty("localEulerAngles");
		craneYAngles.SetValue(craneYTransform, new Vector3(0f, 0f, 0f), null);
		Component deathParticles = cacheInstance.GetComponent("ParticleActivation");
		MethodInfo playOneShot = deathParticles.GetType().GetMethod("PlayOneShot");
		AMTween.InvokeMethod(deathParticles, AMTween.Hash("delay", 0.1f, "methodinfo", playOneShot, "parameters", new object[1] { false }));
		AMTween.InvokeMethod(deathParticles, AMTween.Hash("delay", 0.1333333f, "methodinfo", playOneShot, "parameters", new object[1] { true }));
		Component enemySkeleton = _RaidEnemy.GetComponent("SkeletonAnimation");
		MethodInfo setAnimationName = enemySkeleton.GetType().GetMethod("set_AnimationName");
		AMTween.InvokeMethod(enemySkeleton, AMTween.Hash("delay", 0.1f, "methodinfo", setAnimationName, "parameters", new object[1] { "idle_lp" }));
		AMTween.InvokeMethod(enemySkeleton, AMTween.Hash("delay", 0.3f, "methodinfo", setAnimationName, "parameters", new object[1] { "lose" }));
		Component skeletonForTimeScale = _RaidEnemy.GetComponent("SkeletonAnimation");
		FieldInfo timeScaleField = skeletonForTimeScale.GetType().GetField("timeScale");
		timeScaleField.SetValue(skeletonForTimeScale, 1f);
		AMTween.PropertyTo(skeletonForTimeScale, AMTween.Hash("delay", 2.833333f, "time", 0.03333334f, "fieldinfo", timeScaleField, "from", 1f, "to", 0f, "easetype", "linear"));
		Component enemyAnimatorSkeleton = _RaidEnemy.GetComponent("AnimatorSkeleton");
		PropertyInfo enemyColor = enemyAnimatorSkeleton.GetType().GetProperty("color");
		enemyColor.SetValue(enemyAnimatorSkeleton, new Color(1f, 1f, 1f, 1f), null);
		AMTween.PropertyTo(enemyAnimatorSkeleton, AMTween.Hash("delay", 0.9666666f, "time", 2f, "propertyinfo", enemyColor, "from", new Color(1f, 1f, 1f, 1f), "to", new Color(0.1960784f, 0.1960784f, 0.1960784f, 1f), "easetype", "linear"));
		Component blackMain = _SpriteBlackMain.GetComponent("SpriteRenderer");
		PropertyInfo blackMainColor = blackMain.GetType().GetProperty("color");
		// The main overlay eases from 0.7 to 0.5 alpha during the hit and back to 0.7 near the
		// end.
		AMTween.PropertyTo(blackMain, AMTween.Hash("delay", 0.1f, "time", 0.4666667f, "propertyinfo", blackMainColor, "from", new Color(1f, 1f, 1f, 0.7f), "to", new Color(1f, 1f, 1f, 0.5f), "easetype", "linear"));
		AMTween.PropertyTo(blackMain, AMTween.Hash("delay", 2.466667f, "time", 0.3333333f, "propertyinfo", blackMainColor, "from", new Color(1f, 1f, 1f, 0.5f), "to", new Color(1f, 1f, 1f, 0.7f), "easetype", "linear"));
	}

	private void StartRaidAttack()
	{
		RsUtil.StartCoroutineSafe(this, RaidAttackCoroutine());
	}

	/// <summary>
	/// Raid attack take. The screen whites out for one second, and the stage is rebuilt under the
	/// white before fading back in. The rest mirrors the guild coroutine's normal and command
	/// phases.
	/// </summary>
	private IEnumerator RaidAttackCoroutine()
	{
		_RaidTopToBattleCrossFadeOut();
		yield return new WaitForSeconds(1f);
		_InitializeAnimationData();
		InitializeCamera(true, true, true);
		_ResetCharacterSkeleton();
		SetRaidBossScale(true);
		InitLocalParameters();
		SetLongEffect();
		InitAura();
		m_battleUI.InitializeUI();
		_RaidTopToBattleCrossFadeIn();
		SpineHolder.SkeletonAnimation[0] = _Character.GetComponent<SkeletonAnimation>();
		Animator animator = RsSingleton<AnimatorManager>.Instance.m_Animator;
		animator.runtimeAnimatorController = UnityEngine.Object.Instantiate(Resources.Load("animation/AnimationObject", typeof(RuntimeAnimatorController))) as RuntimeAnimatorController;
		SetAnimatorParameters_Raid(animator);
		SkipOn(SkipAnimator);
		if (m_IsCommand)
		{
			while (!AbilityStart)
			{
				yield return null;
			}
			SkipOff();
			animator.Stop();
			animator.runtimeAnimatorController = null;
			if (PreloadedSp != null)
			{
				CurrentSp = UnityEngine.Object.Instantiate(PreloadedSp);
				CurrentSp.transform.parent = RsSingleton<AnimatorManager>.Instance.m_Animator.transform;
				CurrentSp.name = CurrentSp.name.Replace("(Clone)", string.Empty);
			}
			if (PreloadedASM != null)
			{
				animator.runtimeAnimatorController = PreloadedASM;
			}
			SpSpines = new Dictionary<string, SkeletonAnimation>();
			SetAnimatorParameters_RaidSkill(animator);
			SkeletonAnimation _chara = _Character.GetComponent<SkeletonAnimation>();
			SkeletonAnimation _charaSp = GameObject.Find("SkelCharacterSP1").GetComponent<SkeletonAnimation>();
			List<SkeletonAnimation> _charaList = new List<SkeletonAnimation>();
			Transform _characters = CurrentSp.transform.FindChild("_characters");
			if (_characters != null)
			{
				for (int i = 0; i < _characters.childCount; i++)
				{
					Transform _child = _characters.GetChild(i);
					SkeletonAnimation _spine = _child.GetComponent<SkeletonAnimation>();
					if (_spine != null && !SpSpines.ContainsKey(_child.name))
					{
						SpSpines.Add(_child.name, _spine);
					}
					if (_child.name.StartsWith("SkelCharacter") && _child.name != "SkelCharacterSP1")
					{
						_charaList.Add(_spine);
					}
				}
			}
			if (_charaSp != null)
			{
				_charaSp.skeletonDataAsset = _chara.skeletonDataAsset;
				_chara.gameObject.SetActive(false);
				_charaSp.Reset();
			}
			foreach (SkeletonAnimation _skel in _charaList)
			{
				_skel.skeletonDataAsset = (SkeletonDataAsset)UnityEngine.Object.Instantiate(_charaSp.skeletonDataAsset);
				_skel.Reset();
			}
			if (SpSpines.ContainsKey("SkelCharacterSP2"))
			{
				SpineHolder.SkeletonAnimation[6] = SpSpines["SkelCharacterSP2"];
			}
			if (SpSpines.ContainsKey("SkelCharacterSP3"))
			{
				SpineHolder.SkeletonAnimation[7] = SpSpines["SkelCharacterSP3"];
			}
			if (SpSpines.ContainsKey("SkelUnique"))
			{
				SpineHolder.SkeletonAnimation[8] = SpSpines["SkelUnique"];
			}
			SpineHolder.SkeletonAnimation[0] = _charaSp;
			SkipOn(SkipAnimator);
			while (!AnimationEnd)
			{
				yield return null;
			}
			SkipOff();
			animator.Stop();
			animator.runtimeAnimatorController = null;
			SpineHolder.SkeletonAnimation[0] = _chara;
			SpineHolder.SkeletonAnimation[6] = null;
			SpineHolder.SkeletonAnimation[7] = null;
			SpineHolder.SkeletonAnimation[8] = null;
			SpSpines = null;
			_CommonAnimationEndSequence();
			yield break;
		}
		while (!AnimationEnd)
		{
			yield return null;
		}
		SkipOff();
		animator.Stop();
		animator.runtimeAnimatorController = null;
		_CommonAnimationEndSequence();
	}

	/// <summary>
	/// Partner range types feed ChainCharaType1 and ChainCharaType2, and a missing partner counts
	/// as near. ChainNum is m_PlayerNum - 1, so three attackers give 2.
	/// </summary>
	private void SetAnimatorParameters_Raid(Animator animator)
	{
		AnimationRaidBattle animationRaidBattleData = masterDataManager.AnimationRaidBattleData;
		bool isChain2Near = true;
		if (m_PlayerNum >= 2)
		{
			int playerAvatarId = GetPlayerAvatarId(PLAYER_TYPE.PLAYER2);
			JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(playerAvatarId);
			isChain2Near = jobAvatarData.IsNear;
		}
		bool isChain3Near = true;
		if (m_PlayerNum >= 3)
		{
			int playerAvatarId2 = GetPlayerAvatarId(PLAYER_TYPE.PLAYER3);
			JobAvatarData jobAvatarData2 = masterDataManager.Instance.GetJobAvatarData(playerAvatarId2);
			isChain3Near = jobAvatarData2.IsNear;
		}
		// Only the tutorial command process is flagged as a support ability.
		bool isSupportAbility = false;
		if (masterDataManager.Instance.CurrentBattleProcessType == masterDataManager.ProcessType.RaidCommandAttackTutorialGuy)
		{
			isSupportAbility = true;
		}
		animator.ResetTrigger("Skip");
		animator.SetBool("BattleType", false);
		animator.SetBool("PvPOpening", false);
		animator.SetBool("AbilityType", m_IsCommand);
		animator.SetBool("SupportAbility", isSupportAbility);
		animator.SetBool("JobChange", false);
		animator.SetBool("CharacterType", m_isNear);
		animator.SetInteger("ChainNum", m_PlayerNum - 1);
		animator.SetInteger("ChainCharacter", m_PlayerNum - 1);
		animator.SetBool("ChainCharaType1", isChain2Near);
		animator.SetBool("ChainCharaType2", isChain3Near);
		animator.SetInteger("AttackCardNum", animationRaidBattleData.attackDeck.Count);
		animator.SetInteger("DefenceCardNum", animationRaidBattleData.defenseDeck.Count);
		animator.SetBool("CardSkill_Attack", animationRaidBattleData.WeaponSkillCount > 0);
		animator.SetBool("CardWeakness_Attack", animationRaidBattleData.ExistsWeaponWeakness);
		// Raid defense power is always shown; the enemy defense flags are always off here.
		animator.SetBool("CardPower_Defense", true);
		animator.SetBool("CardSkill_Defense", animationRaidBattleData.GuardSkillCount > 0);
		animator.SetBool("CardWeakness_Defense", animationRaidBattleData.ExistsGuardWeakness);
		animator.SetBool("EnemyCardPower_Defense", false);
		animator.SetBool("EnemyCardSkill_Defense", false);
		animator.SetBool("EnemyCardWeakness_Defense", false);
	}

	private void SetAnimatorParameters_RaidSkill(Animator animator)
	{
		animator.ResetTrigger("WhiteOut");
		animator.SetBool("BattleType", false);
	}

	/// <summary>
	/// Clears skip state and the skill name banner before a raid appear sequence.
	/// </summary>
	private void RaidDataInit()
	{
		SkipOff();
		ResetAbilitySkillName();
	}

	/// <summary>
	/// The ContextMenu entries also let these sequences be run from the inspector.
	/// </summary>
	[ContextMenu("RaidBossAppear1st")]
	private void _RaidBossAppear1stSequence()
	{
		RaidDataInit();
		_ResetChargeEffect();
		RaidCodeView_RaidAppear1st();
	}

	[ContextMenu("RaidBossAppear2ndSequence")]
	private void _RaidBossAppear2ndSequence()
	{
		RaidDataInit();
		_ResetChargeEffect();
		RaidCodeView_RaidAppear2nd();
	}

	[ContextMenu("RaidBossAppear2ndLPSequence")]
	private void _RaidBossAppear2ndLPSequence()
	{
		RaidDataInit();
		_ResetChargeEffect();
		RaidCodeView_RaidAppearLoop();
	}

	/// <summary>
	/// White flash into the raid attack with a thunder sound while the raid top UI hides.
	/// RaidAttackCoroutine waits one second before fading back in.
	/// </summary>
	[ContextMenu("_RaidTopToBattleCrossFadeOut")]
	private void _RaidTopToBattleCrossFadeOut()
	{
		if (EnableLog)
		{
			LogHelper.Log("[" + Time.frameCount + "] AnimatorTakeBattle.RaidData._RaidTopToBattleCrossFadeOut() process:" + masterDataManager.Instance.CurrentBattleProcessType);
		}
		CameraFadeWhiteOut(1f);
		PlayStagingSE("tutorial_d_thunder01");
		AnimatorTakeBattleUIControllerRAID.HideTop();
	}

	private void _RaidTopToBattleCrossFadeIn()
	{
		if (EnableLog)
		{
			LogHelper.Log("[" + Time.frameCount + "] AnimatorTakeBattle.RaidData._RaidTopToBattleCrossFadeIn() process:" + masterDataManager.Instance.CurrentBattleProcessType);
		}
		SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM004, 1f, true, 1f);
		CameraFadeWhiteIn(1f);
	}

	/// <summary>
	/// Plays the defeat sequence, then waits for either a touch or the delayed invoke at about 2.97
	/// s. isEnd is cleared before subscribing so exactly one of the two advances.
	/// </summary>
	[ContextMenu("RaidBossCompleteSequence")]
	private void _RaidBossCompleteSequence()
	{
		if (EnableLog)
		{
			LogHelper.Log("[" + Time.frameCount + "] AnimatorTakeBattle.RaidData._RaidBossCompleteSequence() process:" + masterDataManager.Instance.CurrentBattleProcessType);
		}
		m_battleUI.HideAnim_Footer(0f, 0f);
		_Character.SetActive(true);
		AMUIDialog_HideLabels();
		RaidCodeView_PlayCompleteAnimation();
		SkipOff();
		isEnd = false;
		EasyTouch.On_TouchDown += cb_touchskip;
		AMInvoke(cb_nextEvent, 2.966667f);
	}

	/// <summary>
	/// Touch handler active only during the raid-complete wait; it shares cb_nextEvent with the
	/// timer.
	/// </summary>
	private void cb_touchskip(Gesture g)
	{
		cb_nextEvent();
	}

	/// <summary>
	/// The first caller wins. It unsubscribes the touch handler so later taps cannot raise the
	/// event again.
	/// </summary>
	private void cb_nextEvent()
	{
		if (!isEnd)
		{
			isEnd = true;
			EasyTouch.On_TouchDown -= cb_touchskip;
			_AnimatorEvent();
		}
	}

	/// <summary>
	/// Chooses the boss appear effect and schedules its sound one second out as a side effect.
	/// PatiPati raids win first. Background 2 then selects by attribute value 1, 2, 4, 8 or 16;
	/// attribute 4, for example, gives the thunder effect and "raid_thunder". Anything else uses
	/// the default.
	/// </summary>
	private string _GetBossAppearEffectPath()
	{
		int raidBossId = masterDataManager.AnimationRaidBattleData.RaidBossId;
		LogHelper.Log("_RaidBossCompleteSequence : raidBossId : " + raidBossId);
		int backgroundId = 0;
		int attributeType = 0;
		string result = string.Empty;
		string appearSe = string.Empty;
		RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(raidBossId);
		if (raidbossData != null)
		{
			backgroundId = raidbossData.raidBossJson.bg;
			attributeType = raidbossData.RaidbossAttribute;
		}
		LogHelper.Log("_RaidBossCompleteSequence : backgroundID : " + backgroundId);
		LogHelper.Log("_RaidBossCompleteSequence : attributeType : " + attributeType);
		if (m_isPatiPatiRaid)
		{
			result = FX_BATTLE_RAID_APPEAR_PATIPATI;
			appearSe = "raid_pachi";
		}
		else if (backgroundId == 2)
		{
			switch (attributeType)
			{
			case 1:
				result = FX_BATTLE_RAID_APPEAR_FIRE;
				appearSe = "raid_fire";
				break;
			case 2:
				result = FX_BATTLE_RAID_APPEAR_ICE;
				appearSe = "raid_ice";
				break;
			case 4:
				result = FX_BATTLE_RAID_APPEAR_THUNDER;
				appearSe = "raid_thunder";
				break;
			case 8:
				result = FX_BATTLE_RAID_APPEAR_LIGHT;
				appearSe = "raid_light";
				break;
			case 16:
				result = FX_BATTLE_RAID_APPEAR_DARKNESS;
				appearSe = "raid_dark";
				break;
			default:
				result = FX_BATTLE_RAID_APPEAR;
				appearSe = "raid_appear";
				break;
			}
		}
		else
		{
			result = FX_BATTLE_RAID_APPEAR;
			appearSe = "raid_appear";
		}
		AMInvoke(PlayStagingSE, 1f, appearSe);
		LogHelper.Log("PreLoadInit : raidBossId : " + raidBossId + " : backgroundID : " + backgroundId + " : attributeType : " + attributeType + " : result : " + result);
		return result;
	}

	public void SkipOffForSendMessage()
	{
		SkipOff();
	}

	/// <summary>
	/// Animation event for support. Tagged enemies loop with a 0.2 mix, and only in GvG play
	/// lose_lp after 0.3 s. Guild players play levelup at 0.3 s, then idle_battle_lp at 1.5 s.
	/// </summary>
	public void PlayAssistance()
	{
		if (EnableLog)
		{
			LogHelper.Log("[" + Time.frameCount + "] AnimatorTakeBattle.SendMessage.PlayAssistance() process:" + masterDataManager.Instance.CurrentBattleProcessType);
		}
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("SkelEnemy");
		foreach (GameObject enemy in enemies)
		{
			LogHelper.Log("[anim:y]FindGameObjectsWithTag : " + enemy.name);
			SkeletonAnimation skeletonAnimation = enemy.GetComponent<SkeletonAnimation>();
			if ((bool)skeletonAnimation)
			{
				skeletonAnimation.loop = true;
				if (skeletonAnimation.skeletonDataAsset != null)
				{
					skeletonAnimation.skeletonDataAsset.defaultMix = 0.2f;
				}
				// The method is fetched by reflection because AMTween invokes it by MethodInfo
				// after the delay.
				MethodInfo method = skeletonAnimation.GetType().GetMethod("set_AnimationName");
				if (m_battleMode == BattleMode.GvG)
				{
					AMTween.InvokeMethod(skeletonAnimation, AMTween.Hash("delay", 0.3f, "methodinfo", method, "parameters", new object[1] { "lose_lp" }));
				}
			}
		}
		GameObject[] gvgPlayers = GameObject.FindGameObjectsWithTag("SkelGVGPlayer");
		foreach (GameObject player in gvgPlayers)
		{
			Component skeleton = player.GetComponent("SkeletonAnimation");
			MethodInfo method = skeleton.GetType().GetMethod("set_AnimationName");
			AMTween.InvokeMethod(skeleton, AMTween.Hash("delay", 0.3f, "methodinfo", method, "parameters", new object[1] { "levelup" }));
			AMTween.InvokeMethod(skeleton, AMTween.Hash("delay", 1.5f, "methodinfo", method, "parameters", new object[1] { "idle_battle_lp" }));
		}
	}

	/// <summary>
	/// Guild hits make every active guild enemy guard instead of taking a knock-back.
	/// </summary>
	private void GvgEnemyGuardMotion()
	{
		for (int i = 0; i < _GVGEnemies.Length; i++)
		{
			GameObject enemy = _GVGEnemies[i];
			if ((bool)enemy && enemy.activeInHierarchy)
			{
				SkeletonAnimation skeleton = enemy.GetComponent<SkeletonAnimation>();
				skeleton.AnimationName = "guard_00_lp";
			}
		}
	}

	/// <summary>
	/// GvG returns early to the guard motion. In the other modes the enemy plays its damage motion
	/// after 0.1 s and idle_lp at the given time, both measured from this call; with time 0.8 the
	/// damage starts at 0.1 s and idle follows at 0.8 s.
	/// </summary>
	public void PlayBattleKnockBack(float time)
	{
		if (EnableLog)
		{
			LogHelper.Log("[" + Time.frameCount + "] AnimatorTakeBattle.SendMessage.PlayBattleKnockBack(" + time + ") process:" + masterDataManager.Instance.CurrentBattleProcessType);
		}
		if (m_battleMode == BattleMode.GvG)
		{
			GvgEnemyGuardMotion();
			return;
		}
		GameObject enemy;
		string damageAnimation;
		switch (m_battleMode)
		{
		case BattleMode.GvG:
			enemy = _GVGEnemies[0];
			damageAnimation = "damage_00_lp";
			break;
		case BattleMode.GvR:
			enemy = _RaidEnemy;
			damageAnimation = "damage_100";
			break;
		case BattleMode.PvP:
			enemy = _PVPEnemy;
			damageAnimation = "damage_00_lp";
			break;
		case BattleMode.Raid:
			enemy = _RaidEnemy;
			damageAnimation = "damage_lp";
			break;
		default:
			enemy = _RaidEnemy;
			damageAnimation = "damage_lp";
			break;
		}
		Component skeleton = enemy.GetComponent("SkeletonAnimation");
		MethodInfo method = skeleton.GetType().GetMethod("set_AnimationName");
		AMTween.InvokeMethod(skeleton, AMTween.Hash("delay", 0.1f, "methodinfo", method, "parameters", new object[1] { damageAnimation }));
		AMTween.InvokeMethod(skeleton, AMTween.Hash("delay", time, "methodinfo", method, "parameters", new object[1] { "idle_lp" }));
	}

	/// <summary>
	/// isShadow true gives every tagged player "opacity_shadow", and false gives
	/// "transparency_shadow".
	/// </summary>
	public void PlayBattleShadow_PLAYER(bool isShadow = true)
	{
		LogHelper.Log("[anim:y]PlayBattleShadowPLAYER : Shadow = " + isShadow);
		if (!isShadow)
		{
			GameObject[] players = GameObject.FindGameObjectsWithTag("SkelPlayer");
			foreach (GameObject player in players)
			{
				if ((bool)player)
				{
					SkeletonAnimation skeleton = player.GetComponent<SkeletonAnimation>();
					if (skeleton == null)
					{
						LogHelper.LogError("No Exist Component SkeletonAnimation : " + player.name);
					}
					skeleton.AnimationName = "transparency_shadow";
				}
			}
		}
		else
		{
			GameObject[] players = GameObject.FindGameObjectsWithTag("SkelPlayer");
			foreach (GameObject player in players)
			{
				if ((bool)player)
				{
					SkeletonAnimation skeleton = player.GetComponent<SkeletonAnimation>();
					if (skeleton == null)
					{
						LogHelper.LogError("No Exist Component SkeletonAnimation : " + player.name);
					}
					skeleton.AnimationName = "opacity_shadow";
				}
			}
		}
	}

	/// <summary>
	/// Same switch as the player version, for every object tagged SkelEnemy.
	/// </summary>
	public void PlayBattleShadow_ENEMY(bool isShadow = true)
	{
		LogHelper.Log("[anim:y]PlayBattleShadow : Shadow = " + isShadow);
		if (!isShadow)
		{
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("SkelEnemy");
			foreach (GameObject enemy in enemies)
			{
				if ((bool)enemy)
				{
					SkeletonAnimation skeleton = enemy.GetComponent<SkeletonAnimation>();
					skeleton.AnimationName = "transparency_shadow";
				}
			}
		}
		else
		{
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("SkelEnemy");
			foreach (GameObject enemy in enemies)
			{
				if ((bool)enemy)
				{
					SkeletonAnimation skeleton = enemy.GetComponent<SkeletonAnimation>();
					skeleton.AnimationName = "opacity_shadow";
				}
			}
		}
	}

	/// <summary>
	/// Puts shadows back on both sides, then reinitialises every "AnimationEnemy" object with the
	/// "open" skin, looping idle_battle_lp and a 0.2 mix. The skin is set before Reset so the
	/// rebuilt skeleton uses it.
	/// </summary>
	private void InitPlayBattleSendMessage()
	{
		PlayBattleShadow_PLAYER();
		PlayBattleShadow_ENEMY();
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("AnimationEnemy");
		foreach (GameObject enemy in enemies)
		{
			if ((bool)enemy)
			{
				SkeletonAnimation skeleton = enemy.GetComponent<SkeletonAnimation>();
				skeleton.initialSkinName = "open";
				// The animation is cleared only when a state exists, since a skeleton not yet
				// initialised has none.
				if (skeleton.state != null)
				{
					skeleton.AnimationName = null;
				}
				skeleton.Reset();
				skeleton.loop = true;
				skeleton.AnimationName = "idle_battle_lp";
				skeleton.skeletonDataAsset.defaultMix = 0.2f;
			}
		}
	}

	/// <summary>
	/// Fades the main black overlay from 0 to 0.8 alpha over 0.4 s, unless it is already fully
	/// opaque.
	/// </summary>
	private void _StartBlack()
	{
		Component blackMain = GameObject.Find("SpriteBlackMain").GetComponent("SpriteRenderer");
		PropertyInfo blackMainColor = blackMain.GetType().GetProperty("color");
		SpriteRenderer blackMainSprite = GameObject.Find("SpriteBlackMain").GetComponent<SpriteRenderer>();
		if (blackMainSprite.color.a >= 1f)
		{
			return;
		}
		blackMainColor.SetValue(blackMain, new Color(1f, 1f, 1f, 0f), null);
		AMTween.PropertyTo(blackMain, AMTween.Hash("delay", 0f, "time", 0.4f, "propertyinfo", blackMainColor, "from", new Color(1f, 1f, 1f, 0f), "to", new Color(1f, 1f, 1f, 0.8f), "easetype", "linear"));
	}

	/// <summary>
	/// "who" names an actor slot whose avatar id selects the voice set. An unknown value plays
	/// nothing and returns 0.
	/// </summary>
	public uint PlaySE(string who, string kind, float volume = 1f)
	{
		int avatarId = 0;
		uint result = 0u;
		switch (who)
		{
		case "PLAYER":
			avatarId = GetPlayerAvatarId(PLAYER_TYPE.PLAYER);
			result = SoundManager.SeAvatarKindPlay(avatarId, kind, volume);
			break;
		case "PLAYER2":
			avatarId = GetPlayerAvatarId(PLAYER_TYPE.PLAYER2);
			result = SoundManager.SeAvatarKindPlay(avatarId, kind, volume);
			break;
		case "PLAYER3":
			avatarId = GetPlayerAvatarId(PLAYER_TYPE.PLAYER3);
			result = SoundManager.SeAvatarKindPlay(avatarId, kind, volume);
			break;
		case "PLAYER_SP":
			avatarId = GetPlayerAvatarId(PLAYER_TYPE.PLAYER_SP);
			result = SoundManager.SeAvatarKindPlay(avatarId, kind, volume);
			break;
		case "ENEMY":
			avatarId = GetEnemyAvatarId();
			result = SoundManager.SeAvatarKindPlay(avatarId, kind, volume);
			break;
		}
		return result;
	}

	/// <summary>
	/// Maps each SE_ID name to avatar sounds, staging sounds or both; names with no case play
	/// nothing.
	/// </summary>
	public void SoundPlayType(string se)
	{
		switch (se)
		{
		case "SE_ATTACK0":
			PlaySE("PLAYER", "attack_02");
			PlaySE("PLAYER", "vo_attack_02");
			break;
		case "SE_HIT":
			SoundManager.SeStagingPlay("explosion", 1f, false);
			break;
		case "SE_HIT2":
			SoundManager.SeStagingPlay("slash_06_sonic_hit", 1f, false);
			break;
		case "SE_ATTACK1":
			PlaySE("PLAYER2", "attack_02");
			PlaySE("PLAYER2", "vo_attack_02");
			break;
		case "SE_ATTACK2":
			PlaySE("PLAYER3", "attack_02");
			PlaySE("PLAYER3", "vo_attack_02");
			break;
		case "SE_CHAIN":
			PlaySE("PLAYER", "vo_chain_00");
			break;
		case "SE_CHARGE":
			PlaySE("PLAYER", "vo_charge_00");
			SoundManager.SeStagingPlay("skill_base", 1f, false);
			SoundManager.SeStagingPlay("skill_ring", 1f, false);
			break;
		case "SE_DASH":
			PlaySE("PLAYER", "vo_dash_00");
			SoundManager.SeStagingPlay("dash03", 1f, false);
			break;
		case "SE_GUARD":
			PlaySE("PLAYER", "vo_gurad_00");
			break;
		case "SE_WIN":
			PlaySE("PLAYER", "vo_win_00");
			SoundManager.SeStagingPlay("mission_clear_base", 1f, false);
			break;
		case "SE_LOSE":
			PlaySE("PLAYER", "vo_lose_00");
			break;
		case "SE_JOBCHANGE_BEFORE":
			PlaySE("PLAYER", "vo_chain_00");
			SoundManager.SeStagingPlay("energy", 1f, false);
			break;
		case "SE_JOBCHANGE_AFTER":
			PlaySE("PLAYER_SP", "vo_charge_00");
			SoundManager.SeStagingPlay("light01", 1f, false);
			break;
		case "SE_SKILL_POSE":
		{
			PlaySE("PLAYER", "skill_pose");
			// Picks one of the three attack voices at random for the pose.
			int voiceIndex = UnityEngine.Random.Range(0, 3);
			string voice = m_VoiceNameTable[voiceIndex];
			PlaySE("PLAYER", voice);
			break;
		}
		case "SE_ENEMY_ATTACK":
			PlaySE("ENEMY", "attack_02");
			PlaySE("ENEMY", "vo_attack_02");
			break;
		case "SE_ENEMY_CHARGE":
			PlaySE("ENEMY", "vo_charge_00");
			SoundManager.SeStagingPlay("skill_base", 1f, false);
			SoundManager.SeStagingPlay("skill_ring", 1f, false);
			break;
		case "SE_ENEMY_DASH":
			PlaySE("ENEMY", "vo_dash_00");
			SoundManager.SeStagingPlay("dash02", 1f, false);
			break;
		case "SE_ENEMY_GUARD":
			PlaySE("ENEMY", "vo_gurad_00");
			break;
		case "SE_ENEMY_WIN":
			PlaySE("ENEMY", "vo_win_00");
			SoundManager.SeStagingPlay("mission_clear_base", 1f, false);
			break;
		case "SE_ENEMY_LOSE":
			PlaySE("ENEMY", "vo_lose_00");
			break;
		case "SE_ENEMY_SKILL_POSE":
		{
			PlaySE("ENEMY", "skill_pose");
			int voiceIndex = UnityEngine.Random.Range(0, 3);
			string voice = m_VoiceNameTable[voiceIndex];
			PlaySE("ENEMY", voice);
			break;
		}
		case "SE_RAID_ENEMY_APPEAR":
			PlaySE("ENEMY", "appear_1st");
			break;
		case "SE_RAID_ENEMY_THREAT":
			PlaySE("ENEMY", "threat");
			break;
		case "SE_RAID_ENEMY_LOSE":
			PlaySE("ENEMY", "lose");
			SoundManager.SeStagingPlay("tutorial_d_thunder01", 1f, false);
			break;
		case "SE_RAID_ATTACK":
			SoundManager.SeStagingPlay("raid_attack", 1f, false);
			break;
		case "SE_CARD_FLASH":
			SoundManager.SeStagingPlay("light02", 1f, false);
			break;
		case "SE_TOTAL_SKILL_POINT":
			SoundManager.SeStagingPlay("quest_door", 0.8f, false);
			break;
		case "SE_PANEL_IN":
			SoundManager.SeStagingPlay("panel_in", 0.8f, false);
			break;
		case "SE_FIRE_ATTACK":
			SoundManager.SeStagingPlay("fire_attack01", 1f, false);
			break;
		case "SE_AURA_START":
			SoundManager.SeStagingPlay("skill_base", 1f, false);
			break;
		case "SE_AURA_END":
			SoundManager.SeStagingPlay("skill_kime", 1f, false);
			break;
		case "SE_AURA_SURGE":
			SoundManager.SeStagingPlay("raid_charge", 1f, false);
			break;
		case "SE_CUTIN":
			SoundManager.SeStagingPlay("ui_cutin", 1f, false);
			break;
		case "SE_JOB_CHANGE":
			SoundManager.SeStagingPlay("change", 1f, false);
			break;
		case "SE_BATTLE_UI_TEXT_EQUIPMENT":
			SoundManager.SeStagingPlay("ui_green_aera", 1f, false);
			break;
		case "SE_BATTLE_UI_CARD_APPEAR":
			SoundManager.SeStagingPlay("ui_armor_set", 1f, false);
			break;
		case "SE_BATTLE_UI_TEXT_CUTIN":
			SoundManager.SeStagingPlay("gacha_card_01", 1f, false);
			break;
		case "SE_BATTLE_UI_TEXT_DIGIT":
			SoundManager.SeStagingPlay("ui_green_click", 1f, false);
			break;
		}
	}

	/// <summary>
	/// The first call starts at raid ChainNum - (m_PlayerNum - 1), and each later call adds one.
	/// With ChainNum 10 and three attackers it shows 8, 9 and 10. It always reads raid data.
	/// </summary>
	public void CountUpChain()
	{
		if (currentDisplayingChainNum == 0)
		{
			currentDisplayingChainNum = masterDataManager.AnimationRaidBattleData.ChainNum - (m_PlayerNum - 1);
		}
		else
		{
			currentDisplayingChainNum++;
		}
		m_battleUI.CountUpChain(currentDisplayingChainNum);
	}

	/// <summary>
	/// Jumps straight to the final raid chain count, for when intermediate steps are skipped.
	/// </summary>
	public void CountUpChainLast()
	{
		currentDisplayingChainNum = masterDataManager.AnimationRaidBattleData.ChainNum;
		m_battleUI.CountUpChain(currentDisplayingChainNum);
	}

	[ContextMenu("AMUIDialog_ResetDmg")]
	public void AMUIDialog_HideLabels()
	{
		m_battleUI.HideLabels();
	}

	public void AMUIDialog_StartDmg_Scale()
	{
		m_battleUI.ShowRaidDamage(m_damage);
	}

	private void InitializeUIRoot_skillName()
	{
		m_battleUI.ShowSkillName();
	}

	/// <summary>
	/// Drives the power readout for one card step. Step 0 shows the base, step 1 adds the skill
	/// bonus, and step 2 shows the total and weak bonus. With animBase 100, skillBonus 30 and total
	/// 150, the readout goes 100, 130, 150.
	/// </summary>
	public void CountUpPower(float _time, OwnerType _ownerType, CardType _cardType, int step)
	{
		int power = GetPower(_cardType, step);
		int additionalPower = GetAdditionalPower(_cardType, step);
		bool isRevScoreText = false;
		// Enemy scores use reversed text in GvG, and in PvP unless it is the rookie league.
		if (_ownerType == OwnerType.Enemy)
		{
			if (m_battleMode == BattleMode.GvG)
			{
				isRevScoreText = true;
			}
			else if (m_battleMode == BattleMode.PvP)
			{
				isRevScoreText = !masterDataManager.AnimationPVPBattleData.IsRookieLeague;
			}
		}
		LogHelper.LogWarning("CountUpPower(" + _time + ", " + _ownerType + ", " + _cardType + ", " + step + ") value = " + power);
		// The third argument is true at step 0 except for the player's guard, the raid case where
		// defense continues on top of the attack total.
		m_battleUI.CountUpPower(power, _time, step == 0 && (_ownerType != OwnerType.Player || _cardType != CardType.Guard), isRevScoreText);
		if (step == 1)
		{
			m_battleUI.CountUpSkillPower(additionalPower, _time);
		}
		if (step == 2)
		{
			m_battleUI.CountUpWeakPower(additionalPower, _time);
		}
		// Auras play only for a positive bonus and only on steps 1 and 2. Step 0 returns the base
		// itself, so it never starts one.
		if (additionalPower > 0)
		{
			if (_ownerType == OwnerType.Player)
			{
				if (step == 1)
				{
					PlayPlayerSkillAura();
				}
				else if (step == 2)
				{
					PlayPlayerWeakAura();
				}
			}
			else if (step == 1)
			{
				PlayEnemySkillAura();
			}
			else if (step == 2)
			{
				PlayEnemyWeakAura();
			}
		}
	}

	/// <summary>
	/// Dispatches on mode; unsupported modes show 0.
	/// </summary>
	private int GetPower(CardType _cardType, int step)
	{
		if (m_battleMode == BattleMode.Raid)
		{
			return GetPowerRaid(_cardType, step);
		}
		if (m_battleMode == BattleMode.PvP)
		{
			return GetPowerPvp(_cardType, step);
		}
		if (m_battleMode == BattleMode.GvG)
		{
			return GetPowerGvg(_cardType, step);
		}
		return 0;
	}

	private int GetAdditionalPower(CardType _cardType, int step)
	{
		if (m_battleMode == BattleMode.Raid)
		{
			return GetAdditionalPowerRaid(_cardType, step);
		}
		if (m_battleMode == BattleMode.PvP)
		{
			return GetAdditionalPowerPvp(_cardType, step);
		}
		if (m_battleMode == BattleMode.GvG)
		{
			return GetAdditionalPowerGvg(_cardType, step);
		}
		return 0;
	}

	/// <summary>
	/// Raid guard figures stack on the attack total. With an attack total of 150 and defense
	/// animBase 40, guard step 0 shows 190. Steps other than 0 to 2 give 0.
	/// </summary>
	private int GetPowerRaid(CardType _cardType, int step)
	{
		uRaidbossAttackResultValues attackValues = masterDataManager.AnimationRaidBattleData.attackValues;
		uRaidbossAttackResultValues defenseValues = masterDataManager.AnimationRaidBattleData.defenseValues;
		if (_cardType == CardType.Weapon)
		{
			if (step == 0)
			{
				return attackValues.animBase;
			}
			if (step == 1)
			{
				return attackValues.animBase + attackValues.skillBonus;
			}
			if (step == 2)
			{
				return attackValues.total;
			}
		}
		else
		{
			if (step == 0)
			{
				return attackValues.total + defenseValues.animBase;
			}
			if (step == 1)
			{
				return attackValues.total + defenseValues.animBase + defenseValues.skillBonus;
			}
			if (step == 2)
			{
				return attackValues.total + defenseValues.total;
			}
		}
		return 0;
	}

	/// <summary>
	/// PvP guard figures are the enemy defense alone, not added to the attack.
	/// </summary>
	private int GetPowerPvp(CardType _cardType, int step)
	{
		if (_cardType == CardType.Weapon)
		{
			uRaidbossAttackResultValues attackValues = masterDataManager.AnimationPVPBattleData.attackValues;
			if (step == 0)
			{
				return attackValues.animBase;
			}
			if (step == 1)
			{
				return attackValues.animBase + attackValues.skillBonus;
			}
			if (step == 2)
			{
				return attackValues.total;
			}
		}
		else
		{
			uRaidbossAttackResultValues enemyDefenseValues = masterDataManager.AnimationPVPBattleData.enemyDefenseValues;
			if (step == 0)
			{
				return enemyDefenseValues.animBase;
			}
			if (step == 1)
			{
				return enemyDefenseValues.animBase + enemyDefenseValues.skillBonus;
			}
			if (step == 2)
			{
				return enemyDefenseValues.total;
			}
		}
		return 0;
	}

	private int GetPowerGvg(CardType _cardType, int step)
	{
		if (_cardType == CardType.Weapon)
		{
			uRaidbossAttackResultValues attackValues = masterDataManager.AnimationGVGBattleData.attackValues;
			if (step == 0)
			{
				return attackValues.animBase;
			}
			if (step == 1)
			{
				return attackValues.animBase + attackValues.skillBonus;
			}
			if (step == 2)
			{
				return attackValues.total;
			}
		}
		else
		{
			uRaidbossAttackResultValues enemyDefenseValues = masterDataManager.AnimationGVGBattleData.enemyDefenseValues;
			if (step == 0)
			{
				return enemyDefenseValues.animBase;
			}
			if (step == 1)
			{
				return enemyDefenseValues.animBase + enemyDefenseValues.skillBonus;
			}
			if (step == 2)
			{
				return enemyDefenseValues.total;
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns the amount added at each step; step 0 returns the base itself.
	/// </summary>
	private int GetAdditionalPowerRaid(CardType _cardType, int step)
	{
		if (_cardType == CardType.Weapon)
		{
			uRaidbossAttackResultValues attackValues = masterDataManager.AnimationRaidBattleData.attackValues;
			if (step == 0)
			{
				return attackValues.animBase;
			}
			if (step == 1)
			{
				return attackValues.skillBonus;
			}
			if (step == 2)
			{
				return attackValues.weakBonus;
			}
		}
		else
		{
			uRaidbossAttackResultValues defenseValues = masterDataManager.AnimationRaidBattleData.defenseValues;
			if (step == 0)
			{
				return defenseValues.animBase;
			}
			if (step == 1)
			{
				return defenseValues.skillBonus;
			}
			if (step == 2)
			{
				return defenseValues.weakBonus;
			}
		}
		return 0;
	}

	private int GetAdditionalPowerPvp(CardType _cardType, int step)
	{
		if (_cardType == CardType.Weapon)
		{
			uRaidbossAttackResultValues attackValues = masterDataManager.AnimationPVPBattleData.attackValues;
			if (step == 0)
			{
				return attackValues.animBase;
			}
			if (step == 1)
			{
				return attackValues.skillBonus;
			}
			if (step == 2)
			{
				return attackValues.weakBonus;
			}
		}
		else
		{
			uRaidbossAttackResultValues enemyDefenseValues = masterDataManager.AnimationPVPBattleData.enemyDefenseValues;
			if (step == 0)
			{
				return enemyDefenseValues.animBase;
			}
			if (step == 1)
			{
				return enemyDefenseValues.skillBonus;
			}
			if (step == 2)
			{
				return enemyDefenseValues.weakBonus;
			}
		}
		return 0;
	}

	private int GetAdditionalPowerGvg(CardType _cardType, int step)
	{
		if (_cardType == CardType.Weapon)
		{
			uRaidbossAttackResultValues attackValues = masterDataManager.AnimationGVGBattleData.attackValues;
			if (step == 0)
			{
				return attackValues.animBase;
			}
			if (step == 1)
			{
				return attackValues.skillBonus;
			}
			if (step == 2)
			{
				return attackValues.weakBonus;
			}
		}
		else
		{
			uRaidbossAttackResultValues enemyDefenseValues = masterDataManager.AnimationGVGBattleData.enemyDefenseValues;
			if (step == 0)
			{
				return enemyDefenseValues.animBase;
			}
			if (step == 1)
			{
				return enemyDefenseValues.skillBonus;
			}
			if (step == 2)
			{
				return enemyDefenseValues.weakBonus;
			}
		}
		return 0;
	}

	/// <summary>
	/// True after a non-attack InitializeAnimationLoaded has prepared the stage;
	/// InitKillerSkillTest sets it false.
	/// </summary>
	public bool isGameBattle
	{
		get
		{
			return m_isGameBattle;
		}
	}

	/// <summary>
	/// Captures the raid enemy's rest position, which SetRaidBossScale offsets from. It also
	/// collects every actor's renderer for the frustum culling in Update; nulls from objects
	/// without a MeshRenderer are skipped there.
	/// </summary>
	private void Awake()
	{
		m_raidEnemyPosition = _RaidEnemy.transform.localPosition;
		m_targetCamera = GameObject.Find("CameraMAIN").GetComponent<Camera>();
		m_meshRendererList.Add(_RaidEnemy.GetComponent<MeshRenderer>());
		m_meshRendererList.Add(_PVPEnemy.GetComponent<MeshRenderer>());
		m_meshRendererList.Add(_Character.GetComponent<MeshRenderer>());
		m_meshRendererList.Add(_CharacterJobChange.GetComponent<MeshRenderer>());
		m_meshRendererList.Add(_CharacterChain1.GetComponent<MeshRenderer>());
		m_meshRendererList.Add(_CharacterChain2.GetComponent<MeshRenderer>());
		foreach (GameObject player in _GVGPlayers)
		{
			m_meshRendererList.Add(player.GetComponent<MeshRenderer>());
		}
		foreach (GameObject enemy in _GVGEnemies)
		{
			m_meshRendererList.Add(enemy.GetComponent<MeshRenderer>());
		}
	}

	/// <summary>
	/// Binds the skip controller's click to SkipPlay and routes simple taps too. The same delegate
	/// is kept so OnDisable can remove it.
	/// </summary>
	private void OnEnable()
	{
		GameObject skipControllerObject = GameObject.Find("SkipController");
		m_skipController = null;
		if (skipControllerObject != null)
		{
			m_skipController = skipControllerObject.GetComponent<SkipController>();
			m_skipClickEvent = new EventDelegate(this, "SkipPlay");
			m_skipController.SetClickEvent(m_skipClickEvent);
		}
		m_isSkipOn = false;
		EasyTouch.On_SimpleTap += OnTestSimpleTap;
		m_battleUI.HideAnim_Footer(0f, 0f);
	}

	/// <summary>
	/// Unhooks the skip controller and tap handler so a disabled take receives no skip input.
	/// </summary>
	private void OnDisable()
	{
		if (m_skipController != null)
		{
			m_skipController.RemoveClickEvent(m_skipClickEvent);
			m_skipController.SkipOff();
		}
		m_skipClickEvent = null;
		m_skipController = null;
		EasyTouch.On_SimpleTap -= OnTestSimpleTap;
	}

	/// <summary>
	/// A tap skips only while Update has allowed skip delivery on the controller.
	/// </summary>
	private void OnTestSimpleTap(Gesture g)
	{
		if (m_skipController != null && m_skipController.GetSkipDeliveryFlag())
		{
			SkipPlay();
		}
	}

	/// <summary>
	/// Skip delivery is allowed only while skip is armed, no scene is loading and the wait has run
	/// out. With m_skipWaitTime set to 1, the first skip is accepted about a second later.
	/// </summary>
	private void Update()
	{
		m_animationEndTime -= Time.deltaTime;
		if (m_animationEndTime < 0f)
		{
			m_animationEndTime = 0f;
		}
		m_skipWaitTime -= Time.deltaTime;
		if (m_skipWaitTime < 0f)
		{
			m_skipWaitTime = 0f;
		}
		if (m_isSkipOn)
		{
			if (m_isSceneLoading || m_skipWaitTime > 0f)
			{
				if (m_skipController != null)
				{
					m_skipController.SetSkipDeliveryFlag(false);
				}
			}
			else if (m_skipController != null)
			{
				m_skipController.SetSkipDeliveryFlag(true);
			}
		}
		else if (m_skipController != null)
		{
			m_skipController.SetSkipDeliveryFlag(false);
		}
		// Culls actor renderers against the camera every frame.
		CameraTestPlanesAABB();
	}

	/// <summary>
	/// Caches the banner sprite and label from the battle UI on first use; false means either is
	/// missing.
	/// </summary>
	private bool CheckSkillNameObject()
	{
		if (m_Sprite_SkillName == null)
		{
			m_Sprite_SkillName = m_battleUI.Sprite_SkillName.gameObject;
		}
		if (m_Label_SkillName == null)
		{
			m_Label_SkillName = m_battleUI.Label_SkillName.gameObject;
		}
		if (m_Sprite_SkillName == null)
		{
			return false;
		}
		if (m_Label_SkillName == null)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Shows the ability title on the banner at 0.6 alpha and full scale; nothing changes if the
	/// ability has no data.
	/// </summary>
	private void SetAbilitySkillName()
	{
		if (CheckSkillNameObject())
		{
			LogHelper.Log(">@>@>@>@> SetAbilitySkillName");
			int abilityId = GetAbilityId();
			AbilityData abilityData = masterDataManager.Instance.GetAbilityData(abilityId);
			if (abilityData != null)
			{
				AnimGradually1Characters skillNameLabel = m_Label_SkillName.GetComponent<AnimGradually1Characters>();
				skillNameLabel.SetAnimGradually1Characters(abilityData.AbilityTitle);
				UISprite skillNameSprite = m_Sprite_SkillName.GetComponent<UISprite>();
				Color color = skillNameSprite.color;
				color.a = 0.6f;
				skillNameSprite.color = color;
				m_Sprite_SkillName.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
	}

	/// <summary>
	/// Hides the banner by clearing the text, zeroing alpha and collapsing its Y scale to 0.
	/// </summary>
	private void ResetAbilitySkillName()
	{
		if (CheckSkillNameObject())
		{
			LogHelper.Log(">@>@>@>@> ResetAbilitySkillName");
			AnimGradually1Characters skillNameLabel = m_Label_SkillName.GetComponent<AnimGradually1Characters>();
			skillNameLabel.ResetText();
			UISprite skillNameSprite = m_Sprite_SkillName.GetComponent<UISprite>();
			Color color = skillNameSprite.color;
			color.a = 0f;
			skillNameSprite.color = color;
			m_Sprite_SkillName.transform.localScale = new Vector3(1f, 0f, 1f);
		}
	}

	/// <summary>
	/// The ability's skill scene prefab, named after its scene data's Filename (empty when none).
	/// </summary>
	private string GetAbilitySceneData(out AbilitySceneData data)
	{
		// Always asks for scene index 0 of the current ability. The data is also passed out so
		// callers can tell a missing scene from a found one.
		data = masterDataManager.Instance.GetAbilitySceneData(GetAbilityId(), 0);
		return (data != null) ? "Prefab/Battle/Ability/" + data.Filename : string.Empty;
	}

	/// <summary>
	/// The skill scene's animator controller, beside its prefab (empty when no scene data).
	/// </summary>
	private string GetAbilityAnimatorData(out AbilitySceneData data)
	{
		// Adds a suffix to the prefab path, so "Prefab/Battle/Ability/X" becomes
		// "Prefab/Battle/Ability/X_Animator".
		string path = GetAbilitySceneData(out data);
		return (data != null) ? path + "_Animator" : string.Empty;
	}

	/// <summary>
	/// An ability with no scene data counts as a Normal scene.
	/// </summary>
	private AbilitySceneData.eSceneType GetSceneType()
	{
		int abilityId = GetAbilityId();
		AbilitySceneData abilitySceneData = masterDataManager.Instance.GetAbilitySceneData(abilityId, 0);
		if (abilitySceneData == null)
		{
			return AbilitySceneData.eSceneType.Normal;
		}
		return abilitySceneData.SceneType;
	}

	/// <summary>
	/// Trump scenes give SP1 the skin "trump1" to "trump3" for trampNo 0 to 2. Dice scenes give SP2
	/// "dice1" to "dice6" for diceNo 0 to 5. Out-of-range numbers leave the skin unchanged.
	/// </summary>
	private void SetSpecialSkin(SkeletonAnimation _charaSp, SkeletonAnimation _charaSp2, SkeletonAnimation _charaSp3)
	{
		AbilitySceneData.eSceneType sceneType = GetSceneType();
		if (sceneType == AbilitySceneData.eSceneType.Trump)
		{
			int trampNo = 0;
			if (m_battleMode == BattleMode.Raid)
			{
				trampNo = masterDataManager.AnimationRaidBattleData.trampNo;
			}
			else if (m_battleMode == BattleMode.GvG)
			{
				trampNo = masterDataManager.AnimationGVGBattleData.trampNo;
			}
			else if (m_battleMode == BattleMode.PvP)
			{
				trampNo = masterDataManager.AnimationPVPBattleData.trampNo;
			}
			if ((bool)_charaSp)
			{
				if (trampNo == 0)
				{
					_charaSp.initialSkinName = "trump1";
				}
				else if (trampNo == 1)
				{
					_charaSp.initialSkinName = "trump2";
				}
				else if (trampNo == 2)
				{
					_charaSp.initialSkinName = "trump3";
				}
			}
		}
		else if (sceneType == AbilitySceneData.eSceneType.Dice)
		{
			int diceNo = 0;
			if (m_battleMode == BattleMode.Raid)
			{
				diceNo = masterDataManager.AnimationRaidBattleData.diceNo;
			}
			else if (m_battleMode == BattleMode.GvG)
			{
				diceNo = masterDataManager.AnimationGVGBattleData.diceNo;
			}
			else if (m_battleMode == BattleMode.PvP)
			{
				diceNo = masterDataManager.AnimationPVPBattleData.diceNo;
			}
			if ((bool)_charaSp2)
			{
				if (diceNo == 0)
				{
					_charaSp2.initialSkinName = "dice1";
				}
				else if (diceNo == 1)
				{
					_charaSp2.initialSkinName = "dice2";
				}
				else if (diceNo == 2)
				{
					_charaSp2.initialSkinName = "dice3";
				}
				else if (diceNo == 3)
				{
					_charaSp2.initialSkinName = "dice4";
				}
				else if (diceNo == 4)
				{
					_charaSp2.initialSkinName = "dice5";
				}
				else if (diceNo == 5)
				{
					_charaSp2.initialSkinName = "dice6";
				}
			}
		}
	}

	/// <summary>
	/// Clears every skip gate when the stage starts, so nothing left from the previous stage can
	/// skip the new one.
	/// </summary>
	public override void InitializeStage(int option)
	{
		if (EnableLog)
		{
			LogHelper.Log("[" + Time.frameCount + "] AnimatorTakeBattle.InitializeStage() process:" + masterDataManager.Instance.CurrentBattleProcessType);
		}
		base.InitializeStage(0);
		_GetCardGameObject();
		m_isSkipOn = false;
		m_isSceneLoading = false;
		m_skipWaitTime = 0f;
	}

	/// <summary>
	/// Tears down in order: the skill scene via AttackAfter, loaded scene roots, UI and cards,
	/// avatars and charge effects. PvP opening sprites made by Sprite.Create in PreLoadInit are
	/// destroyed, and unused assets are unloaded last.
	/// </summary>
	public override void ExitStage()
	{
		if (EnableLog)
		{
			LogHelper.Log("[" + Time.frameCount + "] AnimatorTakeBattle.ExitStage() process:" + masterDataManager.Instance.CurrentBattleProcessType);
		}
		LogHelper.LogFormat("ExitStage - {0} / CurrentBattleProcessType = {1}", this, masterDataManager.Instance.CurrentBattleProcessType);
		base.ExitStage();
		if (RsSingleton<AnimatorManager>.Instance.TakeBattle != null)
		{
			RsSingleton<AnimatorManager>.Instance.TakeBattle.AttackAfter();
		}
		UnloadScene();
		m_battleUI.InitializeUI();
		_ResetCard();
		ResetAvatars();
		_ResetChargeEffect();
		if (m_battleMode == BattleMode.PvP)
		{
			if ((bool)PvpOpeningBg.sprite)
			{
				UnityEngine.Object.Destroy(PvpOpeningBg.sprite);
				PvpOpeningBg.sprite = null;
			}
			if ((bool)PvpOpeningRedBlue.sprite)
			{
				UnityEngine.Object.Destroy(PvpOpeningRedBlue.sprite);
				PvpOpeningRedBlue.sprite = null;
			}
		}
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Returns every actor slot, including all guild slots, to its default avatar state.
	/// </summary>
	public void ResetAvatars()
	{
		LogHelper.Log(">@>@>@>@> ResetAvatars");
		AnimatorBase.ResetAvatar(_Character);
		AnimatorBase.ResetAvatar(_RaidEnemy);
		AnimatorBase.ResetAvatar(_PVPEnemy);
		AnimatorBase.ResetAvatar(_CharacterJobChange);
		AnimatorBase.ResetAvatar(_CharacterChain1);
		AnimatorBase.ResetAvatar(_CharacterChain2);
		foreach (GameObject player in _GVGPlayers)
		{
			AnimatorBase.ResetAvatar(player);
		}
		foreach (GameObject enemy in _GVGEnemies)
		{
			AnimatorBase.ResetAvatar(enemy);
		}
	}

	/// <summary>
	/// Test setup that places hard-coded avatars on the main character, raid enemy and first three
	/// guild players without reading battle data.
	/// </summary>
	public void InitKillerSkillTest()
	{
		base.InitializeAnimation();
		InitializeCamera(true, true, true);
		foreach (GameObject player in _GVGPlayers)
		{
			player.SetActive(false);
		}
		foreach (GameObject enemy in _GVGEnemies)
		{
			enemy.SetActive(false);
		}
		_Character.SetActive(true);
		_RaidEnemy.SetActive(true);
		SetAvatar(_Character, 10, false);
		SetAvatar(_RaidEnemy, 10001, false);
		SetAvatar(_GVGPlayers[0], 12, false);
		SetAvatar(_GVGPlayers[1], 13, false);
		SetAvatar(_GVGPlayers[2], 13, false);
		_Character.SetActive(true);
		_EnemySet.SetActive(true);
		_RaidEnemy.SetActive(true);
		_PVPEnemy.SetActive(false);
		_CharacterJobChange.SetActive(false);
		_CharacterChain1.SetActive(false);
		_CharacterChain2.SetActive(false);
		_GVGPlayers[0].SetActive(true);
		_GVGPlayers[1].SetActive(true);
		_GVGPlayers[2].SetActive(true);
		m_isGameBattle = false;
	}

	public override void InitializeAnimation()
	{
		if (EnableLog)
		{
			LogHelper.Log("[" + Time.frameCount + "] AnimatorTakeBattle.InitializeAnimation() process:" + masterDataManager.Instance.CurrentBattleProcessType);
		}
		InitializeAnimationLoaded();
	}

	/// <summary>
	/// Main entry that routes on process type. The raid attack processes skip camera and stage
	/// setup here because RaidAttackCoroutine does it under its white-out. Every other process
	/// resets the stage before the second switch starts its sequence.
	/// </summary>
	public void InitializeAnimationLoaded()
	{
		if (EnableLog)
		{
			LogHelper.Log("[" + Time.frameCount + "] AnimatorTakeBattle.InitializeAnimationLoaded() process:" + masterDataManager.Instance.CurrentBattleProcessType);
		}
		if (masterDataManager.Instance.CurrentBattleProcessType != masterDataManager.ProcessType.RaidNormalAttack && masterDataManager.Instance.CurrentBattleProcessType != masterDataManager.ProcessType.RaidCommandAttack && masterDataManager.Instance.CurrentBattleProcessType != masterDataManager.ProcessType.RaidCommandAttackTutorialGuy)
		{
			InitializeCamera(false, false, false);
		}
		GetMasterDataParameter();
		switch (masterDataManager.Instance.CurrentBattleProcessType)
		{
		// Appear processes assign and hide the boss first. The stage reset below reactivates
		// _RaidEnemy in raid mode, so the boss is shown again before its sequence starts.
		case masterDataManager.ProcessType.RaidAppear1st:
			SetEnemyAvatar();
			_RaidEnemy.SetActive(false);
			break;
		case masterDataManager.ProcessType.RaidAppear2nd:
			SetEnemyAvatar();
			_RaidEnemy.SetActive(false);
			break;
		case masterDataManager.ProcessType.RaidUpdate:
			SetEnemyAvatar();
			break;
		}
		if (masterDataManager.Instance.CurrentBattleProcessType != masterDataManager.ProcessType.RaidNormalAttack && masterDataManager.Instance.CurrentBattleProcessType != masterDataManager.ProcessType.RaidCommandAttack && masterDataManager.Instance.CurrentBattleProcessType != masterDataManager.ProcessType.RaidCommandAttackTutorialGuy)
		{
			if (!base.gameObject.activeSelf)
			{
				LogHelper.LogError("Not Active TakeBatle!!");
			}
			// Every actor is hidden before _InitializeAnimationData, and each mode then re-enables
			// only what it uses.
			base.InitializeAnimation();
			SkipOff();
			m_isSceneStart = false;
			m_isGameBattle = true;
			UnloadScene();
			// Blocks skipping for the first second of the new take.
			m_skipWaitTime = 1f;
			_EnemySet.SetActive(false);
			_Character.SetActive(false);
			_RaidEnemy.SetActive(false);
			_PVPEnemy.SetActive(false);
			_CharacterJobChange.SetActive(false);
			_CharacterChain1.SetActive(false);
			_CharacterChain2.SetActive(false);
			foreach (GameObject player in _GVGPlayers)
			{
				player.SetActive(false);
			}
			foreach (GameObject enemy in _GVGEnemies)
			{
				enemy.SetActive(false);
			}
			_InitializeAnimationData();
			if (m_battleMode == BattleMode.Raid)
			{
				_EnemySet.SetActive(true);
				_RaidEnemy.SetActive(true);
				InitializeCamera(true, true, true);
			}
			else if (m_battleMode == BattleMode.GvG)
			{
				SetPLayerAvatar(PLAYER_TYPE.PLAYER);
				_Character.SetActive(true);
				InitializeGvGAnimation();
				InitializeCamera(true, true, true);
				_ResetCharacterSkeleton();
			}
		}
		switch (masterDataManager.Instance.CurrentBattleProcessType)
		{
		case masterDataManager.ProcessType.RaidAppear1st:
			AnimatorTakeBattleUIControllerRAID.Hide();
			_ResetCharacterSkeleton();
			SetRaidBossScale();
			_RaidBossAppear1stSequence();
			break;
		case masterDataManager.ProcessType.RaidAppear2nd:
			AnimatorTakeBattleUIControllerRAID.Hide();
			_ResetCharacterSkeleton();
			SetRaidBossScale();
			_RaidBossAppear2ndSequence();
			break;
		case masterDataManager.ProcessType.RaidUpdate:
			AnimatorTakeBattleUIControllerRAID.Hide();
			m_battleUI.HideAnim_Footer(0f, 0f);
			_ResetCharacterSkeleton();
			SetRaidBossScale();
			_RaidBossAppear2ndLPSequence();
			CameraFadeBlackIn(1f, null);
			break;
		case masterDataManager.ProcessType.RaidNormalAttack:
		case masterDataManager.ProcessType.RaidCommandAttack:
		case masterDataManager.ProcessType.RaidCommandAttackTutorialGuy:
			_Character.SetActive(true);
			_EnemySet.SetActive(true);
			// The near flag must be set before SetLongEffect runs inside RaidAttackCoroutine,
			// which reads it.
			SetPLayerNearFlag(PLAYER_TYPE.PLAYER);
			SetPLayerAvatar(PLAYER_TYPE.PLAYER);
			LogHelper.Log("m_PlayerNum = " + m_PlayerNum);
			// Chain partners are activated and given avatars only when the player count covers
			// them.
			if (m_PlayerNum >= 2)
			{
				_CharacterChain1.SetActive(true);
				SetPLayerAvatar(PLAYER_TYPE.PLAYER2);
			}
			if (m_PlayerNum >= 3)
			{
				_CharacterChain2.SetActive(true);
				SetPLayerAvatar(PLAYER_TYPE.PLAYER3);
			}
			StartRaidAttack();
			break;
		case masterDataManager.ProcessType.RaidComplete:
			_Character.SetActive(true);
			_ResetCharacterSkeleton();
			SetRaidBossScale();
			_RaidBossCompleteSequence();
			CameraFadeBlackIn(1f, null);
			break;
		case masterDataManager.ProcessType.PvPNormalAttack:
			SetPLayerNearFlag(PLAYER_TYPE.PLAYER);
			SetEnemyNearFlag();
			SetPLayerAvatar(PLAYER_TYPE.PLAYER);
			SetEnemyAvatar();
			_EnemySet.SetActive(true);
			_Character.SetActive(true);
			_PVPEnemy.SetActive(true);
			PvPBattleStart();
			CameraFadeBlackIn(1f, null);
			InitializeCamera(true, true, true);
			_ResetCharacterSkeleton();
			break;
		case masterDataManager.ProcessType.GvGNormalAttack:
			SetPLayerNearFlag(PLAYER_TYPE.PLAYER);
			SetEnemyNearFlag();
			_Character.SetActive(true);
			_EnemySet.SetActive(true);
			GvGBattleStart();
			break;
		case masterDataManager.ProcessType.GvGCommandAttack:
			SetPLayerNearFlag(PLAYER_TYPE.PLAYER);
			_Character.SetActive(true);
			_EnemySet.SetActive(true);
			GvGBattleStart();
			break;
		// This process does nothing here.
		case masterDataManager.ProcessType.GvGBackwardCheer:
			break;
		}
	}

	/// <summary>
	/// The i-th guild slot gets the avatar at the i-th target place number. MyTargetPlaceNo [4, 9]
	/// puts MyAvatarId[4] in slot 0 and MyAvatarId[9] in slot 1, both idling. Out-of-range counts
	/// and place numbers are only logged.
	/// </summary>
	private void InitializeGvGAnimation()
	{
		if (EnableLog)
		{
			LogHelper.Log("[" + Time.frameCount + "] AnimatorTakeBattle.InitializeGvGAnimation() process:" + masterDataManager.Instance.CurrentBattleProcessType);
		}
		if (masterDataManager.AnimationGVGBattleData.MyTargetPlaceNoCount >= 15)
		{
			LogHelper.LogError("MyPlaceNoCount is Over!!  " + masterDataManager.AnimationGVGBattleData.MyTargetPlaceNoCount);
		}
		if (masterDataManager.AnimationGVGBattleData.EnemyTargetPlaceNoCount >= 15)
		{
			LogHelper.LogError("EnemyPlaceNoCount is Over!!  " + masterDataManager.AnimationGVGBattleData.EnemyTargetPlaceNoCount);
		}
		LogHelper.Log("TargetPlaceNoCount = " + masterDataManager.AnimationGVGBattleData.MyTargetPlaceNoCount + "  " + masterDataManager.AnimationGVGBattleData.EnemyTargetPlaceNoCount);
		for (int i = 0; i < masterDataManager.AnimationGVGBattleData.MyTargetPlaceNoCount; i++)
		{
			GameObject gvGTargetPlayerGameObject = GetGvGTargetPlayerGameObject(i);
			int myPlaceNo = masterDataManager.AnimationGVGBattleData.MyTargetPlaceNo[i];
			if (myPlaceNo >= 15 || myPlaceNo < 0)
			{
				LogHelper.LogError("MyPlaceNo[" + i + "]  = " + masterDataManager.AnimationGVGBattleData.MyTargetPlaceNo[i]);
			}
			int avatarId = masterDataManager.AnimationGVGBattleData.MyAvatarId[myPlaceNo];
			SetAvatar(gvGTargetPlayerGameObject, avatarId, false);
			SetSkeletonAnimation(gvGTargetPlayerGameObject, "idle_battle_lp", 0f);
			gvGTargetPlayerGameObject.SetActive(true);
		}
		for (int j = 0; j < masterDataManager.AnimationGVGBattleData.EnemyTargetPlaceNoCount; j++)
		{
			GameObject gvGTargetEnemyGameObject = GetGvGTargetEnemyGameObject(j);
			int enemyPlaceNo = masterDataManager.AnimationGVGBattleData.EnemyTargetPlaceNo[j];
			if (enemyPlaceNo >= 15 || enemyPlaceNo < 0)
			{
				LogHelper.LogError("EnemyPlaceNo[" + j + "]  = " + masterDataManager.AnimationGVGBattleData.EnemyTargetPlaceNo[j]);
			}
			int avatarId2 = masterDataManager.AnimationGVGBattleData.EnemyAvatarId[enemyPlaceNo];
			SetAvatar(gvGTargetEnemyGameObject, avatarId2, false);
			SetSkeletonAnimation(gvGTargetEnemyGameObject, "idle_battle_lp", 0f);
			gvGTargetEnemyGameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Linear search of the player target list for a place number.
	/// </summary>
	private bool CheckGvGPlayerPlace(int no)
	{
		for (int i = 0; i < masterDataManager.AnimationGVGBattleData.MyTargetPlaceNoCount; i++)
		{
			if (masterDataManager.AnimationGVGBattleData.MyTargetPlaceNo[i] == no)
			{
				return true;
			}
		}
		return false;
	}

	private bool CheckGvGEnemyPlace(int no)
	{
		for (int i = 0; i < masterDataManager.AnimationGVGBattleData.EnemyTargetPlaceNoCount; i++)
		{
			if (masterDataManager.AnimationGVGBattleData.EnemyTargetPlaceNo[i] == no)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Checks only direct children, not deeper descendants.
	/// </summary>
	private GameObject[] GetFindGameObjectsWithTag(GameObject gameobject, string tag)
	{
		List<GameObject> tagged = new List<GameObject>();
		foreach (Transform item in gameobject.transform)
		{
			if (item.tag == tag)
			{
				tagged.Add(item.gameObject);
			}
		}
		return tagged.ToArray();
	}

	/// <summary>
	/// Caches the loaded scene roots and cancels their tweens so _SkipScene and
	/// SetAnimationSceneRootActive work on a known set.
	/// </summary>
	private void GetAnimationSceneRoot()
	{
		LogHelper.Log("[_ATB:g]GetAnimationSceneRoot");
		m_animationSceneRoots = GameObject.FindGameObjectsWithTag("AnimationSceneRoot");
		foreach (GameObject go in m_animationSceneRoots)
		{
			AnimatorBase.CancelAMTweens(go);
		}
	}

	private void SetAnimationSceneRootActive(bool value)
	{
		foreach (GameObject root in m_animationSceneRoots)
		{
			if (root != null)
			{
				root.SetActive(value);
			}
		}
	}

	/// <summary>
	/// Picks the scene name from ability data, or from debug settings when enabled, and starts an
	/// additive load. Skip stays blocked through m_isSceneLoading while it loads.
	/// </summary>
	[ContextMenu("loadScene")]
	public void LoadScene()
	{
		string sceneName;
		if (_IsDebug)
		{
			LogHelper.Log("LoadScene : _IsDebug");
			sceneName = _DBGAbilitySceneName;
			SetBackground3D();
		}
		else
		{
			LogHelper.Log("LoadScene : else");
			int abilityId = GetAbilityId();
			AbilitySceneData abilitySceneData = masterDataManager.Instance.GetAbilitySceneData(abilityId, 0);
			sceneName = string.Empty;
			if (abilitySceneData != null)
			{
				sceneName = abilitySceneData.Filename;
			}
			if (_IsAbilityDebug && _DBGAbilitySceneName != string.Empty)
			{
				sceneName = _DBGAbilitySceneName;
			}
		}
		m_isSceneLoading = true;
		LoadLevelAdditiveAsync(sceneName);
		if (m_skipController != null)
		{
			m_skipController.SkipOff();
		}
	}

	/// <summary>
	/// DestroyImmediate removes the roots at once, so a later search in the same frame no longer
	/// finds them.
	/// </summary>
	public void UnloadScene()
	{
		GameObject[] roots = GameObject.FindGameObjectsWithTag("AnimationSceneRoot");
		foreach (GameObject root in roots)
		{
			if (root != null)
			{
				UnityEngine.Object.DestroyImmediate(root);
			}
		}
	}

	/// <summary>
	/// If the scene is not loaded yet, the start is only recorded in m_isSceneStart for later.
	/// </summary>
	public void StartScene()
	{
		if (isLoadedScene)
		{
			LogHelper.Log("[_ATB:g](StartScene(0))");
			m_isSceneStart = false;
			_StartScene();
		}
		else
		{
			LogHelper.Log("[_ATB:g](StartScene(1))");
			m_isSceneStart = true;
		}
	}

	/// <summary>
	/// Activates the scene roots, resets data and plays the "START" track. SkelCharacterSP1 gets
	/// the same 30-degree X tilt that _InitializeAnimationData gives the main camera.
	/// </summary>
	private void _StartScene()
	{
		LogHelper.Log("[_ATB:g](_StartScene)");
		foreach (GameObject root in RsSingleton<AnimatorManager>.Instance._AnimationSceneRoots)
		{
			root.SetActive(true);
		}
		InitializeData(true);
		SetAnimationSceneRootActive(true);
		AnimatorTimeline.Play("START", false);
		GameObject.Find("SkelCharacterSP1").transform.localRotation = Quaternion.Euler(new Vector3(30f, 0f, 0f));
		_InitializeTimelineEditorData();
	}

	/// <summary>
	/// Waits two frames before restoring the saved time scale and hiding the main character.
	/// </summary>
	private IEnumerator AnimatorTimelineResume()
	{
		for (int i = 0; i < 2; i++)
		{
			yield return null;
		}
		Time.timeScale = m_keppTimeScale;
		_InitializeTimelineEditorData();
	}

	/// <summary>
	/// Cancels pending invokes and tweens so nothing from the skipped part fires late. It then
	/// resets data and resumes the timeline at the stored track and frame.
	/// </summary>
	private void _SkipScene()
	{
		_InitializeTimelineEditorData();
		AMCancelInvoke();
		SetAnimationSceneRootActive(true);
		foreach (GameObject go in m_animationSceneRoots)
		{
			AnimatorBase.CancelAMTweens(go);
		}
		InitializeData(true);
		LogHelper.Log("PlayFromFrame: " + m_skipTarckName + " in" + m_skipFrame + " Frame");
		AnimatorTimeline.PlayFromFrame(m_skipTarckName, m_skipFrame, false);
	}

	/// <summary>
	/// Sets m_isNear and m_isMagic from the slot's job data; both are false when the avatar has no
	/// job data.
	/// </summary>
	private void SetPLayerNearFlag(PLAYER_TYPE playerType)
	{
		int avatarId;
		if (_IsAvatarDebug)
		{
			avatarId = _DBGPlayerAvatarId;
		}
		else
		{
			avatarId = GetPlayerAvatarId(playerType);
		}
		JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(avatarId);
		JobData jobData = null;
		if (jobAvatarData != null)
		{
			jobData = masterDataManager.Instance.GetJobData(jobAvatarData.JobId);
		}
		m_isNear = jobAvatarData != null && jobAvatarData.IsNear;
		m_isMagic = jobData != null && jobData.IsMagicAttackType;
	}

	/// <summary>
	/// Sets the enemy near and magic flags from the enemy avatar's job data.
	/// </summary>
	private void SetEnemyNearFlag()
	{
		int enemyAvatarId = GetEnemyAvatarId();
		JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(enemyAvatarId);
		JobData jobData = null;
		if (jobAvatarData != null)
		{
			jobData = masterDataManager.Instance.GetJobData(jobAvatarData.JobId);
		}
		m_isEnemyNear = jobAvatarData != null && jobAvatarData.IsNear;
		m_isEnemyMagic = jobData != null && jobData.IsMagicAttackType;
	}

	/// <summary>
	/// Timeline type of the main player's job, 1 when no data exists.
	/// </summary>
	private int GetTimelineAnimType()
	{
		int result = 1;
		int avatarId = GetPlayerAvatarId(PLAYER_TYPE.PLAYER);
		if (_IsAvatarDebug)
		{
			avatarId = _DBGPlayerAvatarId;
		}
		JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(avatarId);
		if (jobAvatarData != null)
		{
			result = jobAvatarData.TimelineAnimType;
		}
		return result;
	}

	/// <summary>
	/// Adds 1000 to the job's attack effect id and defaults to 1002. In avatar debug every slot
	/// reads the main player's debug avatar.
	/// </summary>
	private int GetPlayerAttackEffectID(PLAYER_TYPE playerType)
	{
		int result = 1002;
		int avatarId = GetPlayerAvatarId(playerType);
		if (_IsAvatarDebug)
		{
			avatarId = _DBGPlayerAvatarId;
		}
		JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(avatarId);
		if (jobAvatarData != null)
		{
			result = jobAvatarData.AttackEffectId + 1000;
		}
		return result;
	}

	/// <summary>
	/// An avatarId of 0 means the main player's avatar; without job data the result is 0.
	/// </summary>
	private int GetPlayerDamageEffectID(int avatarId = 0)
	{
		if (avatarId == 0)
		{
			avatarId = GetPlayerAvatarId(PLAYER_TYPE.PLAYER);
		}
		int result = 0;
		JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(avatarId);
		if (jobAvatarData != null)
		{
			result = jobAvatarData.DamageEffectId;
		}
		return result;
	}

	/// <summary>
	/// Enemy effect ids are returned without the 1000 offset used for players.
	/// </summary>
	private int GetEnemyAttackEffectID()
	{
		int enemyAvatarId = GetEnemyAvatarId();
		int result = 0;
		JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(enemyAvatarId);
		if (jobAvatarData != null)
		{
			result = jobAvatarData.AttackEffectId;
		}
		return result;
	}

	private int GetEnemyDamageEffectID()
	{
		int enemyAvatarId = GetEnemyAvatarId();
		int result = 0;
		JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(enemyAvatarId);
		if (jobAvatarData != null)
		{
			result = jobAvatarData.DamageEffectId;
		}
		return result;
	}

	/// <summary>
	/// Scales the enemy by the boss's Scale and moves it to the rest position plus the boss's x and
	/// y. With rest (50, 0, 0), x 2 and y -1, it lands at (52, -1, 0).
	/// </summary>
	private void SetRaidBossScale(bool _isBattle = false)
	{
		if (_IsDebug)
		{
			return;
		}
		int id = GetEnemyAvatarId() - 10000;
		id = UISupporter.FilterRaidbossId(id);
		RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(id);
		GameObject enemyGameObject = GetEnemyGameObject();
		if (enemyGameObject == null)
		{
			return;
		}
		float tweak = 0f;
		if (_isBattle)
		{
			tweak = 0f;
		}
		LogHelper.Log("raidbossData.Scale : " + raidbossData.Scale + " : raidbossData.Scale : " + raidbossData.Scale);
		LogHelper.Log("_tweak : " + tweak);
		enemyGameObject.transform.localScale = new Vector3(raidbossData.Scale + tweak, raidbossData.Scale + tweak, 1f);
		Vector3 bossOffset = default(Vector3);
		bossOffset.x = raidbossData.raidBossJson.x;
		bossOffset.y = raidbossData.raidBossJson.y;
		bossOffset.z = 0f;
		enemyGameObject.transform.localPosition = m_raidEnemyPosition + bossOffset;
	}

	/// <summary>
	/// Shrinks the enemy to the boss's Scale times the magnitude; a Scale of 1.5 with the default
	/// 0.7 gives 1.05.
	/// </summary>
	private void ResetRaidBossScale(float magnitude = 0.7f)
	{
		if (_IsDebug)
		{
			return;
		}
		int raidEnemyId = GetRaidEnemyId();
		raidEnemyId = UISupporter.FilterRaidbossId(raidEnemyId);
		RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(raidEnemyId);
		GameObject enemyGameObject = GetEnemyGameObject();
		if (enemyGameObject != null)
		{
			enemyGameObject.transform.localScale = new Vector3(raidbossData.Scale * magnitude, raidbossData.Scale * magnitude, 1f);
			LogHelper.Log("ResetRaidBossScale : RaidBossId : " + masterDataManager.AnimationRaidBattleData.RaidBossId + " : Scale : " + raidbossData.Scale);
		}
	}

	private void ResetRaidBossPosition()
	{
		if (!_IsDebug)
		{
			RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(GetRaidEnemyId());
			GameObject enemyGameObject = GetEnemyGameObject();
		}
	}

	/// <summary>
	/// Extra seconds added to the first-appearance crane and camera moves; 0 when no enemy object
	/// exists.
	/// </summary>
	private float GetRaidBossOffset_Time()
	{
		float result = 0f;
		int id = GetEnemyAvatarId() - 10000;
		RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(id);
		GameObject enemyGameObject = GetEnemyGameObject();
		if (enemyGameObject == null)
		{
			return result;
		}
		result = raidbossData.raidBossJson.t;
		return result;
	}

	/// <summary>
	/// Crane start offset for the first appearance. A negative sy is raised to 0, so sy -2 starts
	/// the crane at its base height.
	/// </summary>
	private Vector3 GetRaidBossOffset_StartTransform()
	{
		Vector3 startOffset = Vector3.zero;
		int id = GetEnemyAvatarId() - 10000;
		RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(id);
		GameObject enemyGameObject = GetEnemyGameObject();
		if (enemyGameObject == null)
		{
			return startOffset;
		}
		startOffset.x = raidbossData.raidBossJson.sx;
		startOffset.y = raidbossData.raidBossJson.sy;
		if (startOffset.y < 0f)
		{
			startOffset.y = 0f;
		}
		return startOffset;
	}

	/// <summary>
	/// Only raids and guild battles have ability ids; PvP reads 0 unless ability debug overrides
	/// it.
	/// </summary>
	private int GetAbilityId()
	{
		int abilityId = 0;
		if (m_battleMode == BattleMode.Raid)
		{
			abilityId = masterDataManager.AnimationRaidBattleData.AbilityId;
		}
		else if (m_battleMode == BattleMode.GvG)
		{
			abilityId = masterDataManager.AnimationGVGBattleData.AbilityId;
		}
		if (_IsAbilityDebug)
		{
			abilityId = _DBGAbilityId;
		}
		LogHelper.Log("abilityId = " + abilityId);
		return abilityId;
	}

	/// <summary>
	/// Computes the camera frustum each frame and tests every collected renderer against it.
	/// </summary>
	private void CameraTestPlanesAABB()
	{
		Plane[] planes = GeometryUtility.CalculateFrustumPlanes(m_targetCamera);
		foreach (MeshRenderer meshRenderer in m_meshRendererList)
		{
			MeshRanderTestPlanesAABB(meshRenderer, planes);
		}
	}

	/// <summary>
	/// Inactive or missing renderers are left alone; visible ones are enabled and off-screen ones
	/// disabled by bounds.
	/// </summary>
	private void MeshRanderTestPlanesAABB(MeshRenderer meshRenderer, Plane[] planes)
	{
		if (!(meshRenderer == null) && meshRenderer.gameObject.activeSelf)
		{
			if (GeometryUtility.TestPlanesAABB(planes, meshRenderer.bounds))
			{
				meshRenderer.enabled = true;
			}
			else
			{
				meshRenderer.enabled = false;
			}
		}
	}

	/// <summary>
	/// Tutorials never arm skipping.
	/// </summary>
	private void SkipOn(SkipCallback skipCallbackMethod)
	{
		if (!RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			m_skipCallbackMethod = skipCallbackMethod;
			m_isSkipOn = true;
		}
	}

	/// <summary>
	/// Disarms skipping and turns the controller's skip off, so later taps have no callback to run.
	/// </summary>
	private void SkipOff()
	{
		m_skipCallbackMethod = null;
		m_isSkipOn = false;
		if (m_skipController != null)
		{
			m_skipController.SkipOff();
		}
	}

	/// <summary>
	/// Disarms first so a second tap cannot run the callback again. It stops sound effects, plays
	/// the confirm sound and removes a running camera shake before calling the stored callback.
	/// </summary>
	private void SkipPlay()
	{
		m_isSkipOn = false;
		if (m_skipController != null)
		{
			m_skipController.SkipOff();
		}
		if (m_skipCallbackMethod != null)
		{
			SoundManager.SeAllStop(0.5f);
			SoundManager.SeStagingPlay("kettei", 1f, false);
			if (_CameraMAIN != null)
			{
				CameraShakeScript cameraShake = _CameraMAIN.GetComponent<CameraShakeScript>();
				if (cameraShake != null)
				{
					UnityEngine.Object.Destroy(cameraShake);
				}
			}
			m_skipCallbackMethod();
		}
	}

	/// <summary>
	/// Turns off the shared charge auras and the raid appear effect, skipping any that do not
	/// exist.
	/// </summary>
	private void _ResetChargeEffect()
	{
		if ((bool)_AnimatorCommon_Aura)
		{
			_AnimatorCommon_Aura.GetComponent<ParticleActivation>().PlayOneShot(false);
		}
		if ((bool)_AnimatorCommon_AuraEnemies)
		{
			_AnimatorCommon_AuraEnemies.GetComponent<ParticleActivation>().PlayOneShot(false);
		}
		if ((bool)_AnimatorBattle_RaidAppear)
		{
			_AnimatorBattle_RaidAppear.GetComponent<ParticleActivation>().PlayOneShot(false);
		}
	}

	/// <summary>
	/// Resets every tagged actor skeleton. Enemies are mirrored to face left except in raids, and
	/// guild enemies are always mirrored.
	/// </summary>
	private void _ResetCharacterSkeleton()
	{
		GameObject[] players = GameObject.FindGameObjectsWithTag("SkelPlayer");
		foreach (GameObject player in players)
		{
			if ((bool)player)
			{
				_ResetSkeleton(player, false);
			}
		}
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("SkelEnemy");
		if (m_battleMode == BattleMode.Raid)
		{
			foreach (GameObject enemy in enemies)
			{
				if ((bool)enemy)
				{
					_ResetSkeleton(enemy, false);
				}
			}
		}
		else
		{
			foreach (GameObject enemy in enemies)
			{
				if ((bool)enemy)
				{
					_ResetSkeleton(enemy, true);
				}
			}
		}
		GameObject[] gvgPlayers = GameObject.FindGameObjectsWithTag("SkelGVGPlayer");
		foreach (GameObject gvgPlayer in gvgPlayers)
		{
			if ((bool)gvgPlayer)
			{
				_ResetSkeleton(gvgPlayer, false);
			}
		}
		GameObject[] gvgEnemies = GameObject.FindGameObjectsWithTag("SkelGVGEnemy");
		foreach (GameObject gvgEnemy in gvgEnemies)
		{
			if ((bool)gvgEnemy)
			{
				_ResetSkeleton(gvgEnemy, true);
			}
		}
	}

	/// <summary>
	/// Keeps the X and Z position but puts the actor on the ground (Y 0). It clears the current
	/// animation only when a state exists, then resets the skeleton to a white, looping default.
	/// </summary>
	private void _ResetSkeleton(GameObject go, bool isReverse)
	{
		go.transform.localScale = (isReverse ? new Vector3(-1f, 1f, 1f) : new Vector3(1f, 1f, 1f));
		Vector3 localPosition = go.transform.localPosition;
		go.transform.localPosition = new Vector3(localPosition.x, 0f, localPosition.z);
		go.transform.localEulerAngles = Vector3.zero;
		SkeletonAnimation skeleton = go.GetComponent<SkeletonAnimation>();
		if ((bool)skeleton)
		{
			skeleton.timeScale = 1f;
			skeleton.loop = true;
			if (skeleton.state != null)
			{
				skeleton.AnimationName = null;
			}
			skeleton.Reset();
		}
		AnimatorSkeleton animatorSkeleton = go.GetComponent<AnimatorSkeleton>();
		if ((bool)animatorSkeleton)
		{
			animatorSkeleton.FrontFace = Vector3.zero;
			animatorSkeleton.ResetDefaultMix();
			animatorSkeleton.color = new Color(1f, 1f, 1f, 1f);
		}
	}
}

/*
 * Gives the rest of the game one static entry point for music and sound effects, and hands each
 * request to the scene's SoundManager, which forwards it to its BgmPlayer or SePlayer. Enum-based
 * calls turn an id into a path under "Sounds/" from its alias and ignore the _NONE id.
 * String-based calls pass names through untouched. Master-data calls look up a file name by avatar
 * and kind, or by staging id. The three volume fields are multiplied and pushed to both players
 * every frame, and again on each volume setter. Static calls reach the component through Instance,
 * which finds and caches it on first use, so most of them throw when the scene has none.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{	
	/// <summary>
	/// Player that every music call is forwarded to; it is set in the Inspector, and the BGM
	/// wrappers below use it without a null check.
	/// </summary>
	[SerializeField]
	private BgmPlayer _BgmPlayer;
	
	/// <summary>
	/// Player that every sound-effect call is forwarded to; it is set in the Inspector and, like
	/// the BGM player, is used by the wrappers without a null check.
	/// </summary>
	[SerializeField]
	private SePlayer _SePlayer;
	
	/// <summary>
	/// Cache filled by Instance on first access; SeForceUpdate and DelaySeStop read this field
	/// directly, so they rely on Instance having been resolved earlier.
	/// </summary>
	private static SoundManager instance;
	
	/// <summary>
	/// Range only limits the Inspector slider; the static setters can store any value, which Update
	/// then clamps into 0..1.
	/// </summary>
	[Range(0, 1)]
	[SerializeField]
	private float MasterVolume = 1f;
	[Range(0, 1)]
	[SerializeField]
	private float BgmVolume = 1f;
	[Range(0, 1)]
	[SerializeField]
	private float SeVolume = 1f;

	/// <summary>
	/// Values are implicit from _NONE = 0, so inserting a member shifts every later number; _BGM003
	/// sits last and therefore has the highest value. Calls below build their path as "Sounds/"
	/// plus the alias, e.g. _BGM001 becomes "Sounds/omega_bgm_01".
	/// </summary>
	public enum BGM_ID
	{
		_NONE = 0,
		[RsSoundEnumAlias("omega_bgm_01", true)]    _BGM001,
		[RsSoundEnumAlias("omega_bgm_02", true)]    _BGM002,
		[RsSoundEnumAlias("omega_bgm_03_a", true)]    _BGM003_a,
        [RsSoundEnumAlias("omega_bgm_03_b", true)]    _BGM003_b,
		[RsSoundEnumAlias("omega_bgm_04", true)]    _BGM004,
		[RsSoundEnumAlias("omega_bgm_05", true)]    _BGM005,
		[RsSoundEnumAlias("omega_bgm_06", true)]    _BGM006,
		[RsSoundEnumAlias("omega_bgm_07", true)]    _BGM007,
		[RsSoundEnumAlias("omega_bgm_09", true)]    _BGM009,
		[RsSoundEnumAlias("omega_bgm_10", true)]    _BGM010,
		[RsSoundEnumAlias("omega_bgm_11", true)]    _BGM011,
		[RsSoundEnumAlias("omega_bgm_12", true)]    _BGM012,
		[RsSoundEnumAlias("omega_bgm_13", true)]    _BGM013,
		[RsSoundEnumAlias("omega_bgm_14", true)]    _BGM014,
		[RsSoundEnumAlias("omega_bgm_15", true)]    _BGM015,
		[RsSoundEnumAlias("omega_bgm_16", true)]    _BGM016,
		[RsSoundEnumAlias("omega_bgm_17", true)]    _BGM017,
		[RsSoundEnumAlias("omega_bgm_18", true)]    _BGM018,
		[RsSoundEnumAlias("omega_bgm_19", true)]    _BGM019,
		[RsSoundEnumAlias("omega_bgm_20", true)]    _BGM020,
		[RsSoundEnumAlias("omega_bgm_21", true)]    _BGM021,
		[RsSoundEnumAlias("omega_bgm_23", true)]    _BGM023,
		[RsSoundEnumAlias("omega_bgm_24", true)]    _BGM024,
		[RsSoundEnumAlias("omega_bgm_25", true)]    _BGM025,
        [RsSoundEnumAlias("omega_bgm_26", true)]    _BGM026,
		[RsSoundEnumAlias("omega_bgm_27", true)]    _BGM027,
		[RsSoundEnumAlias("omega_bgm_28", true)]    _BGM028,
		[RsSoundEnumAlias("omega_bgm_33", true)]    _BGM033,
		[RsSoundEnumAlias("omega_bgm_34", true)]    _BGM034,
		[RsSoundEnumAlias("omega_bgm_36", true)]    _BGM036,
		[RsSoundEnumAlias("omega_bgm_39", true)]    _BGM039,
		[RsSoundEnumAlias("omega_bgm_40", true)]    _BGM040,
		[RsSoundEnumAlias("omega_bgm_41", true)]    _BGM041,
		[RsSoundEnumAlias("omega_bgm_42", true)]    _BGM042,
		[RsSoundEnumAlias("omega_bgm_48", true)]    _BGM048,
		[RsSoundEnumAlias("omega_bgm_50", true)]    _BGM050,
		[RsSoundEnumAlias("omega_bgm_51", true)]    _BGM051,
		[RsSoundEnumAlias("omega_bgm_55", true)]    _BGM055,
		[RsSoundEnumAlias("omega_bgm_56_b", true)]    _BGM056_b,
        [RsSoundEnumAlias("omega_bgm_56_c", true)]    _BGM056_c,
		[RsSoundEnumAlias("omega_bgm_57", true)]    _BGM057,
		[RsSoundEnumAlias("omega_bgm_58", true)]    _BGM058,
		[RsSoundEnumAlias("omega_bgm_59", true)]    _BGM059,
		[RsSoundEnumAlias("omega_bgm_61", true)]    _BGM061,
		[RsSoundEnumAlias("omega_bgm_63", true)]    _BGM063,
		[RsSoundEnumAlias("omega_bgm_64", true)]    _BGM064,
		[RsSoundEnumAlias("omega_bgm_65", true)]    _BGM065,
		[RsSoundEnumAlias("omega_bgm_66", true)]    _BGM066,
		[RsSoundEnumAlias("omega_bgm_67", true)]    _BGM067,
		[RsSoundEnumAlias("omega_bgm_68", true)]    _BGM068,
		[RsSoundEnumAlias("omega_bgm_71", true)]    _BGM071,
		[RsSoundEnumAlias("omega_bgm_72", true)]    _BGM072,
		[RsSoundEnumAlias("omega_bgm_73", true)]    _BGM073,
		[RsSoundEnumAlias("omega_bgm_74", true)]    _BGM074,
		[RsSoundEnumAlias("omega_bgm_75", true)]    _BGM075,
		[RsSoundEnumAlias("omega_bgm_77", true)]    _BGM077,
		[RsSoundEnumAlias("omega_bgm_78", true)]    _BGM078,
		[RsSoundEnumAlias("omega_bgm_03", true)]    _BGM003,
	};

	/// <summary>
	/// _ACCEPT is pinned to 1 and the rest count up from it, so _CANCEL is 2; as with BGM_ID,
	/// adding a member mid-list renumbers every member after it.
	/// </summary>
	public enum SE_ID
	{
		_NONE = 0,
		
		[RsSoundEnumAlias("se_kettei", false)]   _ACCEPT = 1,
		[RsSoundEnumAlias("se_cancel", false)]   _CANCEL,
		[RsSoundEnumAlias("se_gacha_press_button", false)]	_gacha_press_button,
		[RsSoundEnumAlias("se_gacha_charge", false)]	_gacha_charge,
		[RsSoundEnumAlias("se_gacha_charge_effect", false)]	_gacha_charge_effect,
		[RsSoundEnumAlias("se_gacha_injection", false)]	_gacha_injection,
		[RsSoundEnumAlias("se_gacha_item", false)]	_gacha_item,
        [RsSoundEnumAlias("se_foot_l", false)]	_quest_run_l,
		[RsSoundEnumAlias("se_foot_r", false)]	_quest_run_r,
		[RsSoundEnumAlias("se_alert", false)]	_quest_raid_alert,
		[RsSoundEnumAlias("se_quest_clear", false)]	_quest_clear,
		[RsSoundEnumAlias("se_jump_musou", false)]	_quest_jump,
		[RsSoundEnumAlias("se_flick_musou", false)]	_quest_flick,
		[RsSoundEnumAlias("se_flick_succes", false)]	_flick_succes,
		[RsSoundEnumAlias("se_flick_lose", false)]	_flick_lose,
		[RsSoundEnumAlias("se_dash02", false)]	_dash_02,
		[RsSoundEnumAlias("se_smith01", false)]	_smith_01,
		[RsSoundEnumAlias("se_smith02", false)]	_smith_02,
		[RsSoundEnumAlias("se_smith03", false)]	_smith_03,
		[RsSoundEnumAlias("se_sword_f_attack_00", false)]	_sword_f_attack_00,
		[RsSoundEnumAlias("se_sword_f_attack_01", false)]	_sword_f_attack_01,
		[RsSoundEnumAlias("se_sword_f_attack_02", false)]	_sword_f_attack_02,
		[RsSoundEnumAlias("se_fist_f_attack_00", false)]	_fist_f_attack_00,
		[RsSoundEnumAlias("se_fist_f_attack_01", false)]	_fist_f_attack_01,
		[RsSoundEnumAlias("se_fist_f_attack_02", false)]	_fist_f_attack_02,
		[RsSoundEnumAlias("se_gun_f_attack_00", false)]	_gun_f_attack_00,
		[RsSoundEnumAlias("se_gun_f_attack_01", false)]	_gun_f_attack_01,
		[RsSoundEnumAlias("se_gun_f_attack_02", false)]	_gun_f_attack_02,
		[RsSoundEnumAlias("se_lancer_f_attack_00", false)]	_lancer_f_attack_00,
		[RsSoundEnumAlias("se_lancer_f_attack_01", false)]	_lancer_f_attack_01,
		[RsSoundEnumAlias("se_lancer_f_attack_02", false)]	_lancer_f_attack_02,
		[RsSoundEnumAlias("se_sword_d_attack_00", false)]	_sword_d_attack_00,
		[RsSoundEnumAlias("se_sword_d_attack_01", false)]	_sword_d_attack_01,
		[RsSoundEnumAlias("se_sword_d_attack_02", false)]	_sword_d_attack_02,
		[RsSoundEnumAlias("se_bom_throw", false)]	_bom_throw,
		[RsSoundEnumAlias("se_bom", false)]	_bom_explosion,
		[RsSoundEnumAlias("se_bom_shot", false)]	_bom_shot,
		[RsSoundEnumAlias("se_bom_landing02", false)]	_bom_landing02,
		[RsSoundEnumAlias("se_sword_musou", false)]	_sword_musou,
		[RsSoundEnumAlias("se_fist_musou", false)]	_fist_musou,
		[RsSoundEnumAlias("se_gun_musou", false)]	_gun_musou,
		[RsSoundEnumAlias("se_bom_musou", false)]	_bom_musou,
		[RsSoundEnumAlias("se_skill_base", false)]	_skill_base,
		[RsSoundEnumAlias("se_skill_ring", false)]	_skill_ring,
		[RsSoundEnumAlias("se_skill_kime", false)]	_skill_kime,
		[RsSoundEnumAlias("se_skill_change", false)]	_skill_change,
		[RsSoundEnumAlias("se_mission_clear_base", false)]	_mission_clear_base,
		[RsSoundEnumAlias("se_raid_attack", false)]	_raid_attack,
		[RsSoundEnumAlias("se_sword01_ss", false)]	_sword01_ss,
		[RsSoundEnumAlias("se_slot", false)]	_quest_slot_stop,
		[RsSoundEnumAlias("se_quest_door", false)]	_quest_door,
		[RsSoundEnumAlias("se_kettei02", false)]	_ACCEPT_02,
		[RsSoundEnumAlias("se_shadow_combo", false)]	_shadow_combo,
		[RsSoundEnumAlias("se_appear", false)]	_raid_appear,
		[RsSoundEnumAlias("se_raid_lose_effect", false)]	_raid_lose_effect,
		[RsSoundEnumAlias("se_raid_01_threat", false)]	_raid_threat_01,
		[RsSoundEnumAlias("se_raid_01_lose", false)]	_raid_lose_01,
		[RsSoundEnumAlias("se_raid_rare_01_threat", false)]	_raid_rare_threat_01,
		[RsSoundEnumAlias("se_raid_rare_01_lose", false)]	_raid_rare_lose_01,
		[RsSoundEnumAlias("se_raid_rare_02_threat", false)]	_raid_rare_threat_02,
		[RsSoundEnumAlias("se_raid_rare_02_lose", false)]	_raid_rare_lose_02,
		[RsSoundEnumAlias("se_raid_02_threat", false)]	_raid_threat_02,
		[RsSoundEnumAlias("se_raid_02_lose", false)]	_raid_lose_02,
		[RsSoundEnumAlias("se_raid_03_threat", false)]	_raid_threat_03,
		[RsSoundEnumAlias("se_raid_03_lose", false)]	_raid_lose_03,
		[RsSoundEnumAlias("se_raid_05_threat", false)]	_raid_threat_05,
		[RsSoundEnumAlias("se_raid_05_lose", false)]	_raid_lose_05,
		[RsSoundEnumAlias("se_raid_07_threat", false)]	_raid_threat_07,
		[RsSoundEnumAlias("se_raid_07_lose", false)]	_raid_lose_07,
		[RsSoundEnumAlias("se_raid_08_threat", false)]	_raid_threat_08,
		[RsSoundEnumAlias("se_raid_08_lose", false)]	_raid_lose_08,
		[RsSoundEnumAlias("se_item01", false)]	_se_item01,
		[RsSoundEnumAlias("se_top_in_mypage", false)]	_top_in_mypage,
		[RsSoundEnumAlias("se_ap_recovery03", false)]	_ap_recover,
		[RsSoundEnumAlias("se_bp_recovery", false)]	_bp_recover,
		[RsSoundEnumAlias("se_ui_armor_cursor", false)]	_ui_armor_cursor,
		[RsSoundEnumAlias("se_ui_add", false)]	_ui_add,
		[RsSoundEnumAlias("se_ui_wind", false)]	_ui_wind,
		[RsSoundEnumAlias("se_ui_gvg_btl_attack", false)]	ui_gvg_btl_attack,
		[RsSoundEnumAlias("se_target", false)]	_se_target,
		[RsSoundEnumAlias("se_ui_btl", false)]	_se_ui_btl,
		[RsSoundEnumAlias("se_ui_close", false)]	_se_ui_close,
		[RsSoundEnumAlias("se_ui_pvp_vs", false)]	_se_ui_pvp_vs,
		[RsSoundEnumAlias("se_ui_coin", false)]	_se_ui_coin,
		[RsSoundEnumAlias("se_ui_btl_cursor", false)]	_se_ui_btl_cursor,
		[RsSoundEnumAlias("se_ui_mana_pay", false)]	_se_ui_mana_pay,
		[RsSoundEnumAlias("se_ui_armor_set", false)]	_ui_armor_set,
		[RsSoundEnumAlias("se_ui_quest_go", false)]	_ui_quest_go,
		[RsSoundEnumAlias("se_joker_saikoro", false)]	_joker_saikoro,
		[RsSoundEnumAlias("se_counter", false)]	_se_counter,
		[RsSoundEnumAlias("se_ap_bar", false)]	_se_ap_bar,
		[RsSoundEnumAlias("se_bp_bar", false)]	_se_bp_bar,
		[RsSoundEnumAlias("se_ui_green_click", false)]  _se_ui_green_click,
		[RsSoundEnumAlias("se_ui_slide", false)]	_se_ui_slide,
		[RsSoundEnumAlias("se_panel_in", false)]	_se_panel_in,
		[RsSoundEnumAlias("se_ui_quest_uiset", false)]	_se_ui_quest_uiset,
		[RsSoundEnumAlias("se_ui_green_aera", false)]	_se_ui_green_aera,
		[RsSoundEnumAlias("se_cristal_01_mana", false)]	_se_cristal_01_mana,
		[RsSoundEnumAlias("se_ui_send_win", false)]	_se_se_ui_send_win,
        [RsSoundEnumAlias("se_ui_send_win", false)]	_se_quest_tap,
        [RsSoundEnumAlias("se_ui_max_ave_02", false)]    _se_ui_max_ave_02,
        [RsSoundEnumAlias("se_quest_sakura_kime", false)]	_se_quest_sakura_kime,
        [RsSoundEnumAlias("se_quest_gai_kime", false)]	_se_quest_gai_kime,
        [RsSoundEnumAlias("se_quest_boss_attack", false)]	_se_quest_boss_attack,
        [RsSoundEnumAlias("se_quest_gunner_kime", false)]	_se_quest_gunner_kime,
		SE308,
	};

	/// <summary>
	/// Single-track play: the intro slot is passed as string.Empty, and _NONE returns before
	/// Instance is touched.
	/// </summary>
	public static void BgmPlay(BGM_ID bgmId, float volume=1f, float fadetime=0f, bool loop = true)
	{
		if (bgmId == BGM_ID._NONE)
			return;

		Instance._BgmPlay(string.Empty, "Sounds/" + bgmId.GetAlias(), loop, volume, fadetime);
	}
	/// <summary>
	/// Intro-then-main form; if either id is _NONE nothing plays at all, not even the other track,
	/// and the main track is always looped.
	/// </summary>
	public static void BgmPlay(BGM_ID introId, BGM_ID bgmId, float volume=1f, float fadetime=0f)
	{
		if (introId == BGM_ID._NONE || bgmId == BGM_ID._NONE)
			return;

		Instance._BgmPlay("Sounds/" + introId.GetAlias(), "Sounds/" + bgmId.GetAlias(), true, volume, fadetime);
	}
	
	/// <summary>
	/// isForce starts the track again even when it is already playing.
	/// </summary>
	public static void BgmCrossFade(BGM_ID bgmId, float fadetime=1f, bool loop=true, float volume=1f, bool isForce=false)
	{
		if (bgmId == BGM_ID._NONE)
			return;

		// Only this overload passes isForce on; the other cross-fade paths fall back to its
		// default of false.
		Instance._BgmCrossFade(string.Empty, "Sounds/" + bgmId.GetAlias(), loop, volume, fadetime, isForce);
	}

	/// <summary>
	/// Maps a short key to a track name via UISupporter, then goes through BgmCrossFadeByName, so a
	/// key that yields no name is dropped there.
	/// </summary>
	public static void BgmCrossFadeSimple(System.String key, float fadetime=1f, bool loop=true, float volume=1f)
	{
		string bgmName = UISupporter.GetSimleBgmName(key);
		BgmCrossFadeByName(bgmName, fadetime, loop, volume);
	}

	public static void BgmCrossFadeByName(System.String bgmName, float fadetime = 1f, bool loop = true, float volume = 1f)
	{
		// No name (a key that names no track) is ignored.
		if (string.IsNullOrEmpty(bgmName))
			return;

		// The "Sounds/" prefix is added here, so callers pass the bare file name, unlike the
		// string overloads further down, which pass the name unchanged.
		Instance._BgmCrossFade(string.Empty, "Sounds/" + bgmName, loop, volume, fadetime);
	}

	/// <summary>
	/// Cross-fade into an intro and then the main track; as with the play form, one _NONE id
	/// cancels the whole call.
	/// </summary>
	public static void BgmCrossFade(BGM_ID introId, BGM_ID bgmId, float fadetime=1f, bool loop=true, float volume=1f)
	{
		if (introId == BGM_ID._NONE || bgmId == BGM_ID._NONE)
			return;

		Instance._BgmCrossFade("Sounds/" + introId.GetAlias(), "Sounds/" + bgmId.GetAlias(), loop, volume, fadetime);
	}

	/// <summary>
	/// Always loops, between startTime and endTime as SePlayer reads them; returns 0 for _NONE,
	/// otherwise the id SePlayer hands back for later SeStop or SeSetVolume.
	/// </summary>
	public static uint SePlayCustomLoop(SE_ID SeId, float volume=1f, float startTime=0f, float endTime=0f)
	{
		if (SeId == SE_ID._NONE)
			return 0;
		return Instance._SePlay("Sounds/" + SeId.GetAlias(), volume, true, startTime, endTime);
	}

	public static uint SePlay(SE_ID SeId, float volume=1f, bool loop=false)
	{
		if (SeId == SE_ID._NONE)
			return 0;
		return Instance._SePlay("Sounds/" + SeId.GetAlias(), volume, loop, 0f, 0f);
	}

	/// <summary>
	/// Queued playback under the given queueId; GetSeQueueId hands out ids from the same SePlayer.
	/// </summary>
	public static uint SeQueuePlay(uint queueId, SE_ID SeId, float volume)
	{
		if (SeId == SE_ID._NONE)
			return 0;
		return Instance._SeQueuePlay(queueId, "Sounds/" + SeId.GetAlias(), volume);
	}

	/// <summary>
	/// The file name comes from battle SE master data keyed by avatar and kind and is used as
	/// stored, without the "Sounds/" prefix; an unknown pair returns 0 without playing.
	/// </summary>
	public static uint SeAvatarKindPlay(int avatarId, string kind, float volume=1f)
	{
		BattleSEData seData = masterDataManager.Instance.GetBattleSEData(avatarId, kind);
		if (seData == null)
			return 0;
		
		return Instance._SePlay(seData.Filename, volume, false, 0f, 0f);
	}

	/// <summary>
	/// Staging ids resolve through GetStagingSEdData; a missing entry returns 0, so on this path a
	/// 0 result means nothing was started.
	/// </summary>
	public static uint SeStagingPlay(string id,float volume=1f, bool loop = false)
	{
		StagingSEData seData = Instance.GetStagingSEdData(id);
		if (seData == null)
			return 0;
		
		return Instance._SePlay(seData.Filename, volume, loop, 0f, 0f);
	}

	public static uint SeStagingQueuePlay(uint queueId, string id, float volume=1f)
	{
		StagingSEData seData = Instance.GetStagingSEdData(id);
		if (seData == null)
			return 0;
		
		return Instance._SeQueuePlay(queueId, seData.Filename, volume);
	}

	/// <summary>
	/// Stops by the staging entry's file name rather than by a play id; an unknown id does nothing.
	/// </summary>
	public static void SeStagingStop(System.String id, float fadetime = 1f)
	{
		StagingSEData seData = Instance.GetStagingSEdData(id);
		if (seData == null)
			return;
		
		Instance._SeStop(seData.Filename, fadetime);
	}

	/// <summary>
	/// Drops SePlayer's preloaded clips; the AddCache methods below fill the cache again.
	/// </summary>
	public static void SeClearCache()
	{
		Instance._SeClearAudioClipCache();
	}

	/// <summary>
	/// Preloads by the same "Sounds/" path that SePlay builds for this id, so both refer to one
	/// cache entry.
	/// </summary>
	public static void SeAddAudioClipCache(SE_ID SeId)
	{
		if (SeId == SE_ID._NONE)
			return;
		Instance._SeAddAudioClipCache( "Sounds/" + SeId.GetAlias());
	}

	/// <summary>
	/// Reads master data directly instead of through GetStagingSEdData, which performs the same
	/// lookup.
	/// </summary>
	public static void SeStagingAddCache(string id)
	{
		StagingSEData seData = masterDataManager.Instance.GetStagingSEdData(id);
		if (seData == null)
			return;
		
		Instance._SeAddAudioClipCache(seData.Filename);
	}
	
	public static void SeAvatarKindAddCache(int avatarId, string kind)
	{
		BattleSEData seData = masterDataManager.Instance.GetBattleSEData(avatarId, kind);
		if (seData == null)
			return;
		
		Instance._SeAddAudioClipCache(seData.Filename);
	}

    /// <summary>
    /// Runs SePlayer.FixedUpdate on demand instead of waiting for the next physics step; it goes
    /// through the cached instance field, not Instance.
    /// </summary>
    public static void SeForceUpdate()
    {
        instance._SeForceUpdate();
    }

    /// <summary>
    /// Non-static and taking one string, so it can be called by method name on the GameObject; it
    /// plays once at volume 1 and discards the play id.
    /// </summary>
    public void SeStagingPlayForSendMessage(string id)
    {
        StagingSEData seData = masterDataManager.Instance.GetStagingSEdData(id);
        if (seData != null)
            _SePlay(seData.Filename, 1f, false, 0f, 0f);
    }

	/// <summary>
	/// Lazy lookup: the first access searches loaded objects with FindObjectOfType and caches the
	/// result; when none exists it logs and returns null, and the next access searches again.
	/// </summary>
	public static SoundManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = (SoundManager)FindObjectOfType(typeof(SoundManager));
				if(instance == null)
				{
					LogHelper.Log("SoundManager Instance Error");
				}
			}
			return instance;
		}
	} 

	public StagingSEData GetStagingSEdData(System.String id)
	{
		return masterDataManager.Instance.GetStagingSEdData(id);
	}

	/// <summary>
	/// Clamps each volume into 0..1, then pushes the products to the players, e.g. master 0.5 and
	/// BGM 0.8 give the BgmPlayer 0.4; the SE channel gets master times SeVolume the same way.
	/// </summary>
	private void Update()
	{
		if (MasterVolume > 1f)
		{
			MasterVolume = 1f;
		}else if (MasterVolume < 0f)
		{
			MasterVolume = 0f;
		}
		if (BgmVolume > 1f)
		{
			BgmVolume = 1f;
		}
		else if (BgmVolume < 0f)
		{
			BgmVolume = 0f;
		}
		if (SeVolume > 1f)
		{
			SeVolume = 1f;
		}
		else if (SeVolume < 0f)
		{
			SeVolume = 0f;
		}

		// Unity's object bool test is false for an unassigned or destroyed player, so volume is
		// simply not pushed then.
		if(_BgmPlayer)
		{
			_BgmPlayer.SetMasterVolume(MasterVolume * BgmVolume);
		}
		if(_SePlayer)
		{
			_SePlayer.SetMasterVolume(MasterVolume * SeVolume);
		}
	}

	public static void InitBgm()
	{
		Instance._BgmPlayer.Init();
	}

	/// <summary>
	/// Calling Update right away applies the clamped value to the players without waiting for the
	/// next frame; a value of 1.7 is stored and immediately cut to 1.
	/// </summary>
	public static void SetMasterVolume(float volume)
	{
		Instance.MasterVolume = volume;
		Instance.Update();
	}

	public static void SetBgmVolume(float volume)
	{
		Instance.BgmVolume = volume;
		Instance.Update();
	}

	public static void SetSeVolume(float volume)
	{
		Instance.SeVolume = volume;
		Instance.Update();
	}

	/// <summary>
	/// String overloads: the name is passed unchanged, with no "Sounds/" prefix added and no empty
	/// check.
	/// </summary>
	public static void BgmPlay(string name, bool loop = true, float volume=1f, float fadetime=0f)
	{
		Instance._BgmPlay(string.Empty, name, loop, volume, fadetime);
	}
	/// <summary>
	/// Default fade here is 3 seconds, against 1 for the enum and ByName cross-fades.
	/// </summary>
	public static void BgmCrossFade(string name, float fadetime=3f, bool loop = true, float volume=1f)
	{
		Instance._BgmCrossFade(string.Empty, name, loop, volume, fadetime);
	}
	/// <summary>
	/// Queue fade takes separate out and in times, 1.5 seconds each by default, rather than the
	/// single time of a cross-fade.
	/// </summary>
	public static void BgmQueueFade(string name, float fadeouttime = 1.5f, float fadeintime = 1.5f, bool loop = true, float volume = 1f)
	{
		Instance._BgmQueueFade(string.Empty, name, loop, volume, fadeouttime, fadeintime);
	}

	public static void BgmPlay(string intoroName, string name, bool loop = true, float volume=1f, float fadetime=0f)
	{
		Instance._BgmPlay(intoroName, name, loop, volume, fadetime);
	}
	public static void BgmCrossFade(string intoroName, string name, float fadetime=3f, bool loop = true, float volume=1f)
	{
		Instance._BgmCrossFade(intoroName, name, loop, volume, fadetime);
	}
	public static void BgmQueueFade(string intoroName, string name, float fadeouttime = 1.5f, float fadeintime = 1.5f, bool loop = true, float volume = 1f)
	{
		Instance._BgmQueueFade(intoroName, name, loop, volume, fadeouttime, fadeintime);
	}

	public static void BgmStop(float fadeouttime = 1.5f)
	{
		Instance._BgmStop(fadeouttime);
	}

	/// <summary>
	/// Has BgmPlayer release its clip references.
	/// </summary>
	public static void BgmClear()
	{
		Instance._BgmClear();
	}

	/// <summary>
	/// One of the few calls that checks Instance first, so it does nothing when no SoundManager
	/// exists.
	/// </summary>
	public static void SetBgmPich(float pich = 1f, float pichtime = 1f)
	{
		if (Instance)
		{
			Instance._SetBgmPich(pich, pichtime);
		}
	}

	public static bool IsBgmPlay()
	{
		return Instance._IsBgmPlay();
	}

	public static string GetBgmPlayName()
	{
		// Reads BgmPlayer.m_PlayName directly.
		return Instance._GetBgmPlayName();
	}

    /*****************************
     * SE
     * ***************************/
    //!単発SE再生
	public static uint SePlay(string name, float volume = 1f, bool loop=false)
	{
        return Instance._SePlay(name, volume, loop, 0f, 0f);
	}

	public static uint SeQueuePlay(uint queueId, string name, float volume)
	{
		return Instance._SeQueuePlay(queueId, name, volume);
	}
	
	public static void SeQueueStop(uint queueId, float fadetime = 0f)
	{
		Instance._SeQueueStop(queueId, fadetime);
	}
	
	public static void SeStop(uint uniqueId, float fadetime=0f)
	{
		Instance._SeStop(uniqueId, fadetime);
	}

	/// <summary>
	/// The wait runs as a coroutine hosted on the cached instance, and WaitForSeconds counts scaled
	/// time. With delay 2 and fadetime 0.5, the stop is requested 2 scaled seconds later with a 0.5
	/// fade.
	/// </summary>
	public static void DelaySeStop(uint uniqueId, float delay, float fadetime = 0f)
	{
		RsUtil.StartCoroutineSafe((MonoBehaviour)instance, _DelaySeStop(uniqueId, delay, fadetime));
	}

	static IEnumerator _DelaySeStop(uint uniqueId, float delay, float fadetime = 0f)
	{
		yield return new WaitForSeconds(delay);
		// Re-reads Instance after the wait, so the stop goes to whichever manager exists at that
		// point.
		Instance._SeStop(uniqueId, fadetime);
	}

	/** Name を指定して再生を止める。不明 SE 再生データなので、通常はなるべく使わないこと */
	public static void SeStop(string name, float fadetime=0f)
	{
		// Tolerates a missing manager, unlike the id-based SeStop.
		if (Instance != null)
			Instance._SeStop(name, fadetime);
	}

	public static void SeAllStop(float fadetime=0.5f)
	{
		Instance._SeAllStop(fadetime);	
	}

	public static void SeSetVolume(uint uniqueId, string name, float volume)
	{
		Instance._SeSetVolume(uniqueId, volume);
	}

	/// <summary>
	/// Hands out queue ids from SePlayer for use with SeQueuePlay and SeQueueStop.
	/// </summary>
	public static uint GetSeQueueId()
	{
		return Instance._GetSeQueueId();
	}

	/// <summary>
	/// Private, so outside code caches by enum or master-data key rather than by a raw name.
	/// </summary>
	static void SeAddAudioClipCache(string name)
	{
		Instance._SeAddAudioClipCache(name);
	}

	/// <summary>
	/// These private wrappers forward to the serialized players without null checks, so an
	/// unassigned player field throws here.
	/// </summary>
	private void _BgmPlay(string intoroName, string name, bool loop, float volume, float fadetime)
	{
		_BgmPlayer.Play(intoroName, name, loop, volume, fadetime);
	}

	private void _BgmCrossFade(string intoroName, string name, bool loop, float volume, float fadetime, bool isForce = false)
	{
		_BgmPlayer.CrossFade(intoroName, name, loop, volume, fadetime, isForce);
	}

	private void _BgmQueueFade(string intoroName, string name, bool loop, float volume, float fadeouttime, float fadeintime)
	{
		_BgmPlayer.QueueFade(intoroName, name, loop, volume, fadeouttime, fadeintime);
	}

	private void _BgmStop(float fadetime)
	{
		_BgmPlayer.Stop(fadetime);
	}

	private void _BgmClear()
	{
		_BgmPlayer.ClearClipReference();
	}

	private void _SetBgmPich(float pich, float pichtime)
	{
		_BgmPlayer.SetPich(pich, pichtime);
	}

	private bool _IsBgmPlay()
	{
		return _BgmPlayer.IsPlay();
	}

	private string _GetBgmPlayName()
	{
		return _BgmPlayer.m_PlayName;
	}

	/// <summary>
	/// Returns SePlayer's play id unchanged; the static callers add only the 0 returned on their
	/// own early exits.
	/// </summary>
	private uint _SePlay(string name, float volume, bool loop, float startTime, float endTime)
	{
        return _SePlayer.Play(name, volume, loop, startTime, endTime);
	}

	private uint _SeQueuePlay(uint queueId, string name, float volume)	{
		return _SePlayer.QueuePlay(queueId, name, volume);
	}
	
	private void _SeQueueStop(uint queueId, float fadetime)	{
		_SePlayer.QueueStop(queueId, fadetime);
	}

	private void _SeStop(uint uniqueId, float fadetime)	{
		_SePlayer.Stop(uniqueId, fadetime);
	}

	private void _SeStop(string name, float fadetime)	{
		_SePlayer.Stop(name, fadetime);
	}

	private void _SeAllStop(float fadetime)	{
		_SePlayer.AllStop(fadetime);	
	}

	private void _SeSetVolume(uint uniqueId, float volume) {
		_SePlayer.SetVolume(uniqueId, volume);
	}

	private uint _GetSeQueueId() {
		return _SePlayer.GetQueueId();
	}

	private void _SeClearAudioClipCache() {
		_SePlayer.ClearAudioClipCache();
	}
	
	private void _SeAddAudioClipCache(string name) {
		_SePlayer.AddAudioClipCache(name);
	}
	
	private void _SeForceUpdate() {
        _SePlayer.FixedUpdate();
    }
}

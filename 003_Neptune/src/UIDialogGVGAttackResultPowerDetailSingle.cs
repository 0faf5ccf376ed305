/*
 * Shows a side-by-side breakdown of the power values from one guild battle attack, with the owner
 * on one side and the opponent on the other. SetData stores the attack. Mode, and TeamResult in
 * GuildList mode, must be set before Init runs, because Init reads all of them. Nicknames and job
 * avatars come from the TeamResult history record in GuildList mode, and from the live
 * UIScreenGuildBattle.GvgStatus in every other mode. Init fills both
 * UIViewGvgAttackResultPowerSummary views in the same order (data, a shared layout size, then
 * per-row win flags) and resets the scroll view at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGVGAttackResultPowerDetailSingle : UIDialog
{
	public UIDialogGVGAttackResult.MODE		Mode;
    /// <summary>
    /// Attack passed in through SetData; Init reads its ownerUserId, its effect lists and only the
    /// first entry of its battleResult list.
    /// </summary>
    private APISocketCallbackGvGAttack		_attack;
	/// <summary>
	/// History record used for user lookups only when Mode is GuildList; other modes ignore it.
	/// </summary>
	public uGuildbattleHistoryDetail		TeamResult;

    // コンポーネント系
    [SerializeField] private UICanvasWidgetBase			canvas;                 
    [SerializeField] private UIScrollView				Scroll_All;

    [SerializeField] private UICompositeToggle			Toggle_WinLose;
    
    [SerializeField] private UITexture					Texture_MyAvatar;
    [SerializeField] private UITexture					Texture_VsAvatar;

    [SerializeField] private UILabel					Label_MyNickname;
    [SerializeField] private UILabel					Label_VsNickname;

    [SerializeField] private UILabel					Label_MyJobName;
    [SerializeField] private UILabel					Label_VsJobName;

    [SerializeField] private UIViewGvgAttackResultPowerSummary View_MyPowers;
    [SerializeField] private UIViewGvgAttackResultPowerSummary View_VsPowers;

    public void SetData(APISocketCallbackGvGAttack _attack)
    {
		this._attack = _attack;
    }

	/// <summary>
	/// Returns an empty string when the user is not found in the source chosen by Mode, so the
	/// nickname label shows nothing.
	/// </summary>
	private string GetNickname(int _userId)
	{
		if(Mode == UIDialogGVGAttackResult.MODE.GuildList)
		{
			uGuildbattleTeamResultMember target = TeamResult.GetUser(_userId);
			if(target != null)
			{
				return target.nickname;
			}
			return string.Empty;
		}
		else
		{
			GVGStatus gvgStatus = UIScreenGuildBattle.GvgStatus;
			GVGStatus.User target = gvgStatus.GetUserStatus(_userId);
			if(target != null)
			{
				return target.nickname;
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// Mirrors GetNickname but falls back to job avatar id 1 when the user is missing, so Init
	/// still has an id to pass to the master data lookups and the avatar load.
	/// </summary>
	private int GetJobAvatarId(int _userId)
	{
		if(Mode == UIDialogGVGAttackResult.MODE.GuildList)
		{
			uGuildbattleTeamResultMember target = TeamResult.GetUser(_userId);
			if(target != null)
			{
				return target.jobAvatarId;
			}
			return 1;
		}
		else
		{
			GVGStatus gvgStatus = UIScreenGuildBattle.GvgStatus;
			GVGStatus.User target = gvgStatus.GetUserStatus(_userId);
			if(target != null)
			{
				return target.jobAvatarId;
			}
			return 1;
		}
	}

    //////////////////////////////////////////////////////////////////////
    // オーバーライド
    //////////////////////////////////////////////////////////////////////
    protected override IEnumerator Init()
    {
        canvas.CanvasIn();

		GVGStatus _gvgStatus = UIScreenGuildBattle.GvgStatus;
		// Only the modes other than GuildList read the live guild battle status, so a missing
		// status fails initialization only in those modes.
		if(Mode != UIDialogGVGAttackResult.MODE.GuildList)
		{
			if(_gvgStatus == null)
			{
				LogHelper.Log("UIDialogGVGAttackResultPowerDetailSingle.InitFailed() _gvgStatus is null");
				InitFailed();
				yield break;
			}
		}

		APISocketCallbackGvGBattleAttackResult _mainResult = _attack.result.battleResult[0];
		// Both decks and both value blocks are dereferenced below, so initialization fails if any
		// of the four is missing.
		if (_mainResult.userDeckValues == null || _mainResult.vsUserDeckValues == null ||
		    _mainResult.userDeck == null || _mainResult.vsUserDeck == null)
		{
			InitFailed();
			yield break;
		}

		// 俺は勝利なのか敗北なのか
		Toggle_WinLose.booleanValue = (_mainResult.result == APISocketCallbackGvGBattleAttackResult.eResult.Win);

		/// 名前等
		int _meUserId = _attack.ownerUserId;
		// The owner id comes from the attack itself, and the opponent id comes from the first
		// battle result.
		int _vsUserId = _mainResult.vsUserId;

		int _meJobAvatarId = GetJobAvatarId(_meUserId);
		int _vsJobAvatarId = GetJobAvatarId(_vsUserId);

		int _meJobId = masterDataManager.Instance.GetJobAvatarData(_meJobAvatarId).JobId;
		int _vsJobId = masterDataManager.Instance.GetJobAvatarData(_vsJobAvatarId).JobId;

        // Avatar textures load asynchronously and are assigned in the callbacks, which can run
        // after Init has finished.
        RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync(_meJobAvatarId, (x) =>
        {
            Texture_MyAvatar.mainTexture = x;
        });
        RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync(_vsJobAvatarId, (x) =>
        {
            Texture_VsAvatar.mainTexture = x;
        });
		// One avatar is grayed to half brightness: a Lose grays my avatar, and any other result,
		// including Win, grays the opponent's.
		if (_mainResult.result == APISocketCallbackGvGBattleAttackResult.eResult.Lose)
		{
			Texture_MyAvatar.color = new Color(0.5f, 0.5f, 0.5f);
		}
		else
		{
			Texture_VsAvatar.color = new Color(0.5f, 0.5f, 0.5f);
		}

		Label_MyNickname.text = GetNickname(_meUserId);
		Label_VsNickname.text = GetNickname(_vsUserId);

		Label_MyJobName.text = masterDataManager.Instance.GetJobData(_meJobId).JobName;
		Label_VsJobName.text = masterDataManager.Instance.GetJobData(_vsJobId).JobName;

		/// ステータス系
		// お互いのデータ
		uRaidbossAttackResultValues _myValues = _mainResult.userDeckValues;
		// Only deck entries whose skill activated (skillActivateFlg) are listed as skills.
		List<uBattleDeckData> _mySkills = _mainResult.userDeck.FindAll((x) => x.skillActivateFlg);
		List<APISocketCallbackGvGBattleAbilityEffect> _myAbilities = new List<APISocketCallbackGvGBattleAbilityEffect>();

		uRaidbossAttackResultValues _vsValues = _mainResult.vsUserDeckValues;
		List<uBattleDeckData> _vsSkills = _mainResult.vsUserDeck.FindAll((x) => x.skillActivateFlg);
		List<APISocketCallbackGvGBattleAbilityEffect> _vsAbilities = new List<APISocketCallbackGvGBattleAbilityEffect>();

		// どうやら今回の結果には含まれるっぽい？
		if(_attack.result.abilityEffectList != null)
		{
			// The owner's side gathers effects from abilityEffectList and materialEffectList. It
			// keeps only effects whose master data exists and is marked IsRelatedPower, and the
			// two vs lists below feed the opponent's side the same way.
			foreach(APISocketCallbackGvGBattleAbilityEffect _effect in _attack.result.abilityEffectList)
			{
				AbilityEffectData _effectData = masterDataManager.Instance.GetAbilityEffectData(_effect.effectType);
				if(_effectData != null && _effectData.IsRelatedPower)
				{
					_myAbilities.Add(_effect);
				}
			}
		}

		if(_attack.result.materialEffectList != null)
		{
			foreach(APISocketCallbackGvGBattleAbilityEffect _effect in _attack.result.materialEffectList)
			{
				AbilityEffectData _effectData = masterDataManager.Instance.GetAbilityEffectData(_effect.effectType);
				if(_effectData != null && _effectData.IsRelatedPower)
				{
					_myAbilities.Add(_effect);
				}
			}
		}
		
		if(_attack.result.vsAbilityEffectList != null)
		{
			foreach(APISocketCallbackGvGBattleAbilityEffect _effect in _attack.result.vsAbilityEffectList)
			{
				AbilityEffectData _effectData = masterDataManager.Instance.GetAbilityEffectData(_effect.effectType);
				if(_effectData != null && _effectData.IsRelatedPower)
				{
					_vsAbilities.Add(_effect);
				}
			}
		}
		
		if(_attack.result.vsMaterialEffectList != null)
		{
			foreach(APISocketCallbackGvGBattleAbilityEffect _effect in _attack.result.vsMaterialEffectList)
			{
				AbilityEffectData _effectData = masterDataManager.Instance.GetAbilityEffectData(_effect.effectType);
				if(_effectData != null && _effectData.IsRelatedPower)
				{
					_vsAbilities.Add(_effect);
				}
			}
		}

		// 双方のステータスの総合的な最大数、スキルとアビリティで部分的にレイアウトしないと変になる
		int _abilityMaxCnt = Mathf.Max(_myAbilities.Count, _vsAbilities.Count);
		// Both views are laid out for the larger count on either side. For example, 2 of my
		// abilities against 4 of the opponent's lays out both views for 4.
		int _skillMaxCnt = Mathf.Max(_mySkills.Count, _vsSkills.Count);

		// それぞれいれて
		View_MyPowers.SetData(_myValues, _mySkills, _myAbilities);
		View_VsPowers.SetData(_vsValues, _vsSkills, _vsAbilities);

		// レイアウトを調整
		View_MyPowers.SetLayout(_abilityMaxCnt, _skillMaxCnt);
		View_VsPowers.SetLayout(_abilityMaxCnt, _skillMaxCnt);

		// 勢力の勝敗を確認して色を変える
		View_MyPowers.SetWin(_myValues.total > _vsValues.total,
		                         _myValues.Base > _vsValues.Base,
		                         _myValues.jobLevelBonus > _vsValues.jobLevelBonus,
		                         _myValues.otherBonus > _vsValues.otherBonus,
		                         _myValues.passiveBonus > _vsValues.passiveBonus,
		                         _myValues.abilityBonus > _vsValues.abilityBonus,
		                         _myValues.skillBonus > _vsValues.skillBonus);
		
		// Each flag compares one value row strictly, so a tie marks the row as a win on neither
		// side. For example, totals of 100 and 100 give false to both views, while 120 against 100
		// gives true only to my view.
		View_VsPowers.SetWin(_myValues.total < _vsValues.total,
		                         _myValues.Base < _vsValues.Base,
		                         _myValues.jobLevelBonus < _vsValues.jobLevelBonus,
		                         _myValues.otherBonus < _vsValues.otherBonus,
		                         _myValues.passiveBonus < _vsValues.passiveBonus,
		                         _myValues.abilityBonus < _vsValues.abilityBonus,
		                         _myValues.skillBonus < _vsValues.skillBonus);

		// Scrolled back to the top after both views have been filled and laid out.
		Scroll_All.ResetPosition();


        yield break;
    }

    protected override void OnShown()
    {
        RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
    }
}

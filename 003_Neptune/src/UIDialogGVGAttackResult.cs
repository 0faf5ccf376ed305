/*
 * Shows the outcome of one guild-battle action in a dialog: the result banner, point changes,
 * overdrive and chain bonuses, a composed main message, warnings, TP, money and job experience.
 * The caller sets Mode (and TeamResult for GuildList) and passes the attack payload through
 * SetData. Init validates that payload and fills every widget from it. OnShown then plays the
 * reveal animation, and in GvgResult mode also animates experience and shows any level-up dialog.
 * The OK button stays disabled from Init until the animation, or the level-up dialog, has
 * finished. The detail buttons open further dialogs that get the same payload, Mode and
 * TeamResult.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// The inspector fields are grouped by area, and each group is set in the matching section of Init;
/// most groups are switched on or off there per result.
/// </summary>
public class UIDialogGVGAttackResult : UIDialog {
	//==============================================================
	// ENUM
	//==============================================================
	public enum MODE
	{
		/// <summary>
		/// GvgResult is the live result just after acting. GuildList reads names and avatars from
		/// TeamResult instead of the shared battle status. GvgList is treated like GvgResult
		/// everywhere except the GvgResult-only steps.
		/// </summary>
		GvgResult = 0,
		GvgList,
		GuildList,
	}

	//==============================================================
	// FIELD (UNITY)
	//==============================================================
	[HeaderAttribute("Result")]
	[SerializeField] private UICompositeToggle					Toggle_Result;
	/// <summary>
	/// The green label is used when Toggle_Result shows index 2 (revenge or cannon). The orange
	/// pair is used for index 3 (a non-attack ability title) and for the failure suffix.
	/// </summary>
	[SerializeField] private UILabel							Label_ResultGreen;
	[SerializeField] private UILabel							Label_ResultGreenExt;
	[SerializeField] private UILabel							Label_ResultOrange;
	[SerializeField] private UILabel							Label_ResultOrangeExt;
	[SerializeField] private UISprite							Sprite_OverKill;

	/// <summary>
	/// The point detail toggle has four layouts (0 to 3), and Init picks one based on the ability
	/// type.
	/// </summary>
	[HeaderAttribute("Point Detail")]
	[SerializeField] private UICompositeToggle					Toggle_PointDetail;

	[HeaderAttribute("Point Detail 0")]
	[SerializeField] private UILabel							Label_PointTotal;
	[SerializeField] private UILabel							Label_MyPointBefore;
	[SerializeField] private UILabel							Label_MyPointAfter;
	[SerializeField] private GameObject							Obj_MyPointBeforeAfter;

	[HeaderAttribute("Point Detail 1")]
	[SerializeField] private UILabel							Label_PointTotalForAlly;
	[SerializeField] private UILabel							Label_AllyNickname;
	[SerializeField] private UILabel							Label_AllyPointBefore;
	[SerializeField] private UILabel							Label_AllyPointAfter;
	[SerializeField] private GameObject							Obj_AllyPointBeforeAfter;

	[HeaderAttribute("Point Detail 2")]
	[SerializeField] private UILabel							Label_AllyNickname2;
	[SerializeField] private UILabel							Label_AllyPointBefore2;
	[SerializeField] private UILabel							Label_AllyPointAfter2;

	[HeaderAttribute("Point Detail 3")]
	[SerializeField] private UITexture							Texture_MyAvatar3;
	[SerializeField] private UILabel							Label_MyNickname3;
	[SerializeField] private UILabel							Label_MyPointBefore3;
	[SerializeField] private UILabel							Label_MyPointAfter3;
	[SerializeField] private UITexture							Texture_AllyAvatar3;
	[SerializeField] private UILabel							Label_AllyNickname3;
	[SerializeField] private UILabel							Label_AllyPointBefore3;
	[SerializeField] private UILabel							Label_AllyPointAfter3;

	[HeaderAttribute("OverDrive Chain")]
	[SerializeField] private UICompositeToggle					Toggle_OverDriveChain;
	[SerializeField] private UITable							Table_OverDriveChain;
	[SerializeField] private UILabel							Label_OverDriveNum;
	[SerializeField] private UILabel							Label_ChainBonusNum;

	/// <summary>
	/// Shown only for attacks whose team chain count is above zero.
	/// </summary>
	[HeaderAttribute("Chain")]
	[SerializeField] private UILabel							Label_Chain;

	[HeaderAttribute("Effects")]
	[SerializeField] private GameObject							Obj_Trap;
	[SerializeField] private GameObject							Obj_Counter;
	[SerializeField] private GameObject							Obj_OverDrive;

	[HeaderAttribute("Main Area")]
	[SerializeField] private UICompositeToggle					Toggle_MainMessage;

	[SerializeField] private UILabel							Label_MainMessageWithoutRank;
	[SerializeField] private UICompositeToggle					Toggle_Rate;
	[SerializeField] private UILabel							Label_MainMessageWithRank;

	/// <summary>
	/// Shown only when the server gives one of four reasons that points were partly not moved.
	/// </summary>
	[SerializeField] private GameObject							Obj_Warning;
	[SerializeField] private UILabel							Label_Warning;

	/// <summary>
	/// The TP of a cheered ally, shown only for single-cheer abilities in GvgResult mode.
	/// </summary>
	[HeaderAttribute("Tp")]
	[SerializeField] private GameObject							Obj_MemberTp;
	[SerializeField] private UILabel							Label_MemberTp;
	[SerializeField] private UIBar								Bar_MemberTp;

	/// <summary>
	/// The acting player's own TP, shown in GvgResult mode when the action added TP.
	/// </summary>
	[HeaderAttribute("Tp")]
	[SerializeField] private GameObject							Obj_Tp;
	[SerializeField] private UILabel							Label_TpMessage;
	[SerializeField] private UILabel							Label_Tp;
	[SerializeField] private UIBar								Bar_Tp;

	[HeaderAttribute("Money")]
	[SerializeField] private GameObject							Obj_Money;
	[SerializeField] private UILabel							Label_UseMoneyMessage;
	[SerializeField] private UILabel							Label_AfterMoneyMessage;

	/// <summary>
	/// Obj_BtnContainer is hidden in Init when all three detail buttons end up inactive.
	/// </summary>
	[HeaderAttribute("Buttons")]
	[SerializeField] private GameObject							Obj_PointDetailBtn;
	[SerializeField] private GameObject							Obj_PowerDetailBtn;
	[SerializeField] private GameObject							Obj_SupportDetailBtn;
	[SerializeField] private GameObject							Obj_BtnContainer;

	[HeaderAttribute("JobExp")]
	[SerializeField] private UIPartsGVGAttackResultJexp			Parts_JobExp;

	/// <summary>
	/// Particle objects that are hidden during Init and shown when the reveal animation starts.
	/// </summary>
	[SerializeField] private GameObject[]						Obj_AnimationPartcle;

	/// <summary>
	/// Disabled at the start of Init and re-enabled when the animation ends, or after the level-up
	/// dialog in OnShowCoroutine.
	/// </summary>
	[SerializeField] private UIButtonTween buttonOk;

	/// <summary>
	/// Must be set before Init runs, because Init, the name lookups and OnShown all branch on it.
	/// </summary>
	public MODE Mode;
	/// <summary>
	/// Set only through SetData. In GvgResult mode Init waits until it is non-null.
	/// </summary>
	private APISocketCallbackGvGAttack							_attack;
	/// <summary>
	/// Needed only in GuildList mode, where the nickname and avatar lookups read members from it.
	/// </summary>
	public uGuildbattleHistoryDetail TeamResult;

	//==============================================================
	// FUNCTION
	//==============================================================

	void InitAnimation()
	{
		// Hides every particle object so that they appear only when StartAnimation runs.
		foreach (GameObject go in Obj_AnimationPartcle)
		{
			go.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the particles, plays the transform animation sequence and yields each frame until the
	/// animation's callback clears the local flag. Callers can therefore wait for the animation to
	/// finish.
	/// </summary>
	IEnumerator StartAnimation()
	{
		foreach (GameObject go in Obj_AnimationPartcle)
		{
			go.SetActive(true);
		}

		bool _anim = true;
		AnimationTransformController Anim = GetComponent < AnimationTransformController >();
		// The play type is set to Non so that the sequence starts only through the explicit
		// AnimationSequence call below.
		Anim.playAnimationType = AnimationTransformController.PlayAnimationType.Non;
		Anim.Callback = () =>
		{
			_anim = false;

			// When the level rises in a live result, the OK button stays disabled here and is enabled in
			// OnShowCoroutine only after the level-up dialog closes, so the player cannot dismiss
			// the result before seeing it.
			if( Mode == MODE.GvgResult && _attack.result.afterJobLevel > _attack.result.beforeJobLevel )
			{
					// レベルアップダイアログ表示後に有効にする
			}
			else if( buttonOk )
			{
				UISupporter.SetEnableButtonTween( buttonOk, true );
			}
		};
		Anim.AnimationSequence();

		while (_anim)
		{
			yield return null;
		}
	}

	/// <summary>
	/// In GvgResult mode this may be called after the dialog is requested, because Init polls the
	/// field each frame until it is set.
	/// </summary>
	public void SetData(APISocketCallbackGvGAttack _attack)
	{
		this._attack = _attack;
	}

	/// <summary>
	/// Resolves a display name from one of two sources: GuildList mode uses the stored TeamResult,
	/// and every other mode uses the static guild-battle status. An unknown user gives an empty
	/// string, so the messages still format.
	/// </summary>
	private string GetNickname(int _userId)
	{
		if (Mode == MODE.GuildList)
		{
			uGuildbattleTeamResultMember Member = TeamResult.GetUser(_userId);
			return Member != null ? Member.nickname : string.Empty;
		}
		else
		{
			GVGStatus GvgStatus = UIScreenGuildBattle.GvgStatus;
			GVGStatus.User User = GvgStatus.GetUserStatus(_userId);
			return User != null ? User.nickname : string.Empty;
		}
	}

	/// <summary>
	/// Uses the same two sources as GetNickname and returns 0 when the user is not found. That 0 is
	/// passed straight to the avatar icon loader.
	/// </summary>
	private int GetAvatarId(int _userId)
	{
		if (Mode == MODE.GuildList)
		{
			uGuildbattleTeamResultMember Member = TeamResult.GetUser(_userId);
			return Member != null ? Member.jobAvatarId : 0;
		}
		else
		{
			GVGStatus GvgStatus = UIScreenGuildBattle.GvgStatus;
			GVGStatus.User User = GvgStatus.GetUserStatus(_userId);
			return User != null ? User.jobAvatarId : 0;
		}
	}

	//==============================================================
	// FUNCTION (OVERRIDE)
	//==============================================================

	protected override IEnumerator Init()
	{
		// The frame-count logs at the start and end bracket the time Init spends, including the
		// layout coroutine.
		Debug.LogWarning( "Init() 0 (" + Time.frameCount + ")" );

		if( buttonOk )
		{
			UISupporter.SetEnableButtonTween( buttonOk, false );
		}

		InitAnimation();

		// Only GvgResult waits for data. In the other modes a missing payload fails at once below.
		if (Mode == MODE.GvgResult)
		{
			while( _attack == null ) { yield return null; }
		}

		// Each required piece (payload, result, battle list with at least one entry, battle status
		// unless GuildList, master ability data) is checked in turn. A missing piece logs and
		// calls InitFailed before any widget is touched.
		if (_attack == null)
		{
			LogHelper.Log("UIDialogGVGAttackResult.InitFailed() _attack is null");
			InitFailed();
			yield break;
		}

		if( _attack.result == null )
		{
			LogHelper.Log("UIDialogGVGAttackResult.InitFailed() _attack.result is null");
			InitFailed();
			yield break;
		}

		if( _attack.result.battleResult == null )
		{
			LogHelper.Log("UIDialogGVGAttackResult.InitFailed() _attack.result.battleResult is null");
			InitFailed();
			yield break;
		}

		if( _attack.result.battleResult.Count == 0 )
		{
			LogHelper.Log("UIDialogGVGAttackResult.InitFailed() _attack.result.battleResult.Count == 0");
			InitFailed();
			yield break;
		}

		// The first battle entry is the main result. Its userId and vsUserId supply most of the
		// names in the messages below.
		APISocketCallbackGvGBattleAttackResult _mainResult = _attack.result.battleResult[ 0 ];
		GVGStatus _gvgStatus = UIScreenGuildBattle.GvgStatus;
		AbilityData _abilityData = masterDataManager.Instance.GetAbilityData( _attack.abilityId );
		
		if (Mode != MODE.GuildList && _gvgStatus == null)
		{
			LogHelper.Log("UIDialogGVGAttackResult.InitFailed() _gvgStatus is null");
			InitFailed();
			yield break;
		}

		if( _abilityData == null )
		{
			LogHelper.Log("UIDialogGVGAttackResult.InitFailed() _abilityData is null AbilityId = " + _attack.abilityId);
			InitFailed();
			yield break;
		}


		// Index 2 covers revenge and cannon actions that were not trapped or countered. Other
		// attacks show 0 for a win and 1 for anything else. Non-attack abilities show 3 with the
		// ability title.
		if( ( _attack.IsRevenge == true || _abilityData.IsCannon == true ) && _attack.IsTrap == false && _attack.IsCounter == false )
		{
			Toggle_Result.indexValue = 2;

			if(_attack.IsRevenge == true )
			{
				Label_ResultGreen.text = "リベンジ";
			}
			else
			{
				Label_ResultGreen.text = "後方支援";
			}
		}
		else if( _abilityData.IsAttack == true )
		{
			Toggle_Result.indexValue = _attack.TotalResult == APISocketCallbackGvGAttack.eTotalResult.Win ? 0 : 1;
		}
		else
		{
			Toggle_Result.indexValue = 3;
			Label_ResultOrange.text  = _abilityData.AbilityTitle;
		}

		// Over Drive & Chain ========================================

		int overDriveNum = _attack.result.pointOverDrive;
		int chainBonusNum = _attack.result.pointChain;

		// If both bonuses are zero or below, the whole block is hidden and no labels are written.
		if( overDriveNum <= 0 && chainBonusNum <= 0 )
		{
			if( Toggle_OverDriveChain )
			{
				Toggle_OverDriveChain.gameObject.SetActive( false );
			}
		}
		else
		{
			// Bit 1 marks overdrive and bit 2 marks the chain bonus. For example, overdrive 5 and
			// chain 3 give mask 3, and chain alone gives 2. The table is then repositioned so that
			// the visible entries close up.
			int bit = 0;
			if( overDriveNum > 0 )
			{
				bit += 0001;

				if( Label_OverDriveNum )
				{
					Label_OverDriveNum.text = "+" + overDriveNum;
				}
			}

			if( chainBonusNum > 0 )
			{
				bit += 2;

				if( Label_ChainBonusNum )
				{
					Label_ChainBonusNum.text = "+" + chainBonusNum;
				}
			}

			if( Toggle_OverDriveChain )
			{
				Toggle_OverDriveChain.bitMaskValue = bit;
			}

			if( Table_OverDriveChain )
			{
				Table_OverDriveChain.Reposition();
			}
		}

		// Chain =====================================================

		if( _abilityData.IsAttack == false )
		{
			Label_Chain.gameObject.SetActive( false );
		}
		else if( _attack.MyTeamStatus.chainNum > 0 )
		{
			Label_Chain.gameObject.SetActive( true );
			// The "#,0" format adds group separators, so 1234 shows as 1,234.
			Label_Chain.text = _attack.MyTeamStatus.chainNum.ToString( "#,0" );
		}
		else
		{
			Label_Chain.gameObject.SetActive( false );
		}

		// Point =====================================================

		if( _abilityData.IsAttack == false && _abilityData.IsPointExchange == true )
		{
			Toggle_PointDetail.gameObject.SetActive( true );
			Toggle_PointDetail.indexValue = 3;

			// The avatar textures arrive asynchronously through the callback, so they can appear
			// after the labels are already filled.
			RsSingleton< RsAssetManager >.Instance.LoadAvatarIconAsync( GetAvatarId( _attack.ownerUserId ), ( Texture2D x ) =>
			{
				Texture_MyAvatar3.mainTexture = x;
			});
			Label_MyNickname3.text       = GetNickname( _attack.ownerUserId );
			Label_MyPointBefore3.text    = _attack.result.beforePoint.ToString();
			Label_MyPointAfter3.text     = _attack.result.afterPoint.ToString();

			RsSingleton< RsAssetManager >.Instance.LoadAvatarIconAsync( GetAvatarId( _attack.result.presentUserId ), ( Texture2D x ) =>
			{
				Texture_AllyAvatar3.mainTexture = x;
			});
			Label_AllyNickname3.text     = GetNickname( _attack.result.presentUserId );
			Label_AllyPointBefore3.text  = _attack.result.beforePresentUserPoint.ToString();
			Label_AllyPointAfter3.text   = _attack.result.afterPresentUserPoint.ToString();
		}
		else if( _abilityData.IsAttack == false && _abilityData.IsPointPresent == true )
		{
			Toggle_PointDetail.gameObject.SetActive( true );
			Toggle_PointDetail.indexValue = 2;

			Label_AllyNickname2.text     = GetNickname( _attack.result.presentUserId );
			Label_AllyPointBefore2.text  = _attack.result.beforePresentUserPoint.ToString();
			Label_AllyPointAfter2.text   = _attack.result.afterPresentUserPoint.ToString();
		}
		else if( _abilityData.IsAttack == false )
		{
			Toggle_PointDetail.gameObject.SetActive( false );
		}
		else
		{
			Toggle_PointDetail.gameObject.SetActive( true );

			// Team point change colour: one colour for a loss, one for zero and one for a gain,
			// shared by the total label and the after value.
			Color _pointColor = Color.white;
			if( _attack.result.TotalTeamPointPlus < 0 )
			{
				_pointColor = new Color(1.0f, 0.0f, 0.4f);
			}
			else if( _attack.result.TotalTeamPointPlus == 0 )
			{
				_pointColor = new Color(1.0f, 0.8f, 0.0f);
			}
			else
			{
				_pointColor = new Color(0.0f, 1.0f, 1.0f);
			}

			// Revenge, cannon and point-present attacks show the ally's points (layout 1). The
			// ally is the present user for a point present, otherwise the main result's userId.
			if( _attack.IsRevenge == true || _abilityData.IsCannon == true || _abilityData.IsPointPresent == true )
			{
				Toggle_PointDetail.indexValue = 1;

				int _pointAfter = 0;
				APISocketCallbackGvGUserDiffData _userData = _attack.UserDataDiff( _mainResult.userId );
				if( _abilityData.IsPointPresent == true )
				{
					_pointAfter = _attack.result.afterPresentUserPoint;
				}
				else if( _userData != null )
				{
					_pointAfter = _userData.point;
				}
				else
				{
					Obj_MyPointBeforeAfter.SetActive( false );
				}

				// The before value is worked back from the after value. For example, after 30 with
				// a team change of +8 shows a before of 22. When no after value is found, after
				// stays 0.
				int _pointBefore = _pointAfter - _attack.result.TotalTeamPointPlus;
				int _presentUser = _abilityData.IsPointPresent == true ? _attack.result.presentUserId : _mainResult.userId;

				// The format "+#;-#;0" shows 12 as +12, -5 as -5 and 0 as 0.
				Label_PointTotalForAlly.text = _attack.result.TotalTeamPointPlus.ToString( "+#;-#;0" );
				Label_PointTotalForAlly.color = _pointColor;
				Label_AllyNickname.text      = GetNickname( _presentUser );
				Label_AllyPointBefore.text   = _pointBefore.ToString();
				Label_AllyPointAfter.text    = _pointAfter.ToString();
				Label_AllyPointAfter.color   = _pointColor;
			}
			else
			{
				// A plain attack shows the acting owner's own points (layout 0), using the owner's
				// diff entry.
				Toggle_PointDetail.indexValue = 0;

				int _pointAfter = 0;
				APISocketCallbackGvGUserDiffData _userData = _attack.UserDataDiff( _attack.ownerUserId );
				if( _userData != null )
				{
					_pointAfter = _userData.point;
				}
				else
				{
					Obj_AllyPointBeforeAfter.SetActive( false );
				}

				int _pointBefore = _pointAfter - _attack.result.TotalTeamPointPlus;

				Label_PointTotal.text    = _attack.result.TotalTeamPointPlus.ToString( "+#;-#;0" );
				Label_PointTotal.color   = _pointColor;
				Label_MyPointBefore.text = _pointBefore.ToString();
				Label_MyPointAfter.text  = _pointAfter.ToString();
				Label_MyPointAfter.color = _pointColor;
			}
		}


		// Trap / Counter / OverDrive =================================

		Obj_Trap   .SetActive( _attack.IsTrap );
		Obj_Counter.SetActive( _attack.IsCounter );
		Obj_OverDrive.SetActive( _attack.RiseOverDrive );

		// Main Area =================================================

		UILabel Label_MainMessage = null;
		// The ranked message layout is used only for a non-cannon, untrapped attack with exactly
		// one battle entry. Only that case shows the overkill sprite and the rate toggle.
		if( _abilityData.IsAttack == true && _abilityData.IsCannon == false && _attack.IsTrap == false && _attack.result.battleResult.Count == 1 )
		{
			Toggle_MainMessage.booleanValue = true;
			Label_MainMessage               = Label_MainMessageWithRank;
			// Ranks start at 1 while toggle indexes start at 0, so rank 1 selects index 0.
			Toggle_Rate.indexValue = _mainResult.pointBaseRank - 1;
			Sprite_OverKill.gameObject.SetActive( _mainResult.IsOverKill );
		}
		else
		{
			Sprite_OverKill.gameObject.SetActive( false );
			Toggle_MainMessage.booleanValue = false;
			Label_MainMessage = Label_MainMessageWithoutRank;
		}

		// The message branches are checked in order: cheer, revenge, cannon, other attack, then
		// support. The first match writes Label_MainMessage, which was chosen above.
		if( _abilityData.IsCheer )
		{
			if (_abilityData.IsSingleCheer)
			{
				string baseMessage = "[ff8a00]{0}[-]の\n[00ffff]TPが{1}回復しました[-]";
				// A single cheer names the target from vsUserId and uses the fixed single-cheer TP
				// value. The other branch uses the all-cheer value with no name.
				Label_MainMessage.text = string.Format(baseMessage, GetNickname(_mainResult.vsUserId), AbilityData.SingleCheerTpValue);
			}
			else
			{
				string baseMessage = "[ff8a00]味方の前列全員[-]の\n[00ffff]TPが{0}回復しました[-]";
				Label_MainMessage.text = string.Format( baseMessage, AbilityData.AllCheerTpValue );
			}
		}
		else if( _attack.IsRevenge == true )
		{
			string _revengeMessage = string.Format( "[ff8a00]{0}[-]にリベンジ！", GetNickname( _mainResult.vsUserId ) );

			if( _attack.IsTrap == true )
			{
				_revengeMessage += "\nしかし罠にはまり";
				// A trapped or countered revenge reports the lost points as the negated team
				// change, so a change of -6 reads as 6.
				_revengeMessage += string.Format( "\n勲章を{0}個奪われた", _attack.result.TotalTeamPointPlus * -1 );
			}
			else if( _attack.IsCounter == true )
			{
				_revengeMessage += "\nしかしカウンターを受け";
				_revengeMessage += string.Format( "\n勲章を{0}個奪われた", _attack.result.TotalTeamPointPlus * -1 );
			}
			else
			{
				_revengeMessage += string.Format( "\n[ff8a00]{0}[-]の勲章を\n{1}個奪い返した", GetNickname( _mainResult.userId ), _mainResult.pointTotal );
			}

			Label_MainMessage.text = _revengeMessage;
		}
		else if( _abilityData.IsCannon == true )
		{
			string _attackMessage = string.Empty;
			// Each material effect whose master effect data is a badge-up adds one line before the
			// base transfer message. A null or empty list adds nothing.
			List<APISocketCallbackGvGBattleAbilityEffect> _abilityEffectList = _attack.result.materialEffectList;

			if (_abilityEffectList != null && _abilityEffectList.Count > 0)
			{
				foreach (APISocketCallbackGvGBattleAbilityEffect _abilityEffect in _abilityEffectList)
				{
					AbilityEffectData _effect = masterDataManager.Instance.GetAbilityEffectData(_abilityEffect.effectType);
					if (_effect != null && _effect.IsBadgeUp)
					{
						AbilityData _ability = masterDataManager.Instance.GetAbilityData( _abilityEffect.abilityId );
						_attackMessage += string.Format( "[ffcc00]{0}[-]の効果により勲章数+{1}個\n", _ability.AbilityTitle, _abilityEffect.effectValue );
					}
				}
			}

			string baseMessage = "[ff8a00]{0}[-]から\n[ff8a00]{1}[-]へ勲章を\n{2}個渡した";
			_attackMessage += string.Format( baseMessage, GetNickname( _mainResult.vsUserId ), GetNickname( _mainResult.userId ), _mainResult.pointTotal );

			Label_MainMessage.text = _attackMessage;
		}
		else if( _abilityData.IsAttack )
		{
			string _attackMessage = string.Empty;
			// Random-enemy abilities report how many targets were hit, from the battle entry
			// count. Normal attacks name the target and mention a trap or counter. Other attacks
			// name the target and the ability.
			if( _abilityData.Target == AbilityData.eTarget.EnemyRandom )
			{
				_attackMessage += string.Format( "[ff8a00]{0}人[-]に[ff8a00]{1}[-]発動！", _attack.result.battleResult.Count, _abilityData.AbilityTitle );
			}
			else if( _abilityData.IsNormalAttack )
			{
				_attackMessage += string.Format( "[ff8a00]{0}[-]に攻撃！", GetNickname( _mainResult.vsUserId ) );
				if( _attack.IsTrap == true )
				{
					_attackMessage += "\nしかし罠にはまり";
				}
				else if( _attack.IsCounter == true )
				{
					_attackMessage += "\nしかしカウンターを受け";
				}
			}
			else
			{
				_attackMessage += string.Format( "[ff8a00]{0}[-]に\n[ff8a00]{1}[-]発動！", GetNickname( _mainResult.vsUserId ), _abilityData.AbilityTitle );
			}

			// The point line depends on the sign of the team change. A positive change from a
			// point-present ability instead names the ally who received the points.
			if( _attack.result.TotalTeamPointPlus < 0 )
			{
				_attackMessage += string.Format( "\n勲章を{0}個奪われた", _attack.result.TotalTeamPointPlus * -1 );
			}
			else if( _attack.result.TotalTeamPointPlus == 0 )
			{
				_attackMessage += "\n勲章を奪えなかった";
			}
			else if( _abilityData.IsPointPresent == true )
			{
				string baseAddMessage = "\n奪った勲章{0}個を\n[ff8a00]{1}[-]に渡した";
				_attackMessage += string.Format( baseAddMessage, _attack.result.TotalTeamPointPlus, GetNickname( _attack.result.presentUserId ) );
			}
			else
			{
				_attackMessage += string.Format( "\n勲章を{0}個奪った", _attack.result.TotalTeamPointPlus );
			}

			if( _abilityData.IsAttackWithSupport )
			{
				// For attack-with-support abilities, abilityRandomNo is read as the number of
				// allies whose TP recovered. Zero or below adds the could-not-recover line
				// instead.
				int _successCnt = _attack.result.abilityRandomNo;
				if (_successCnt > 0)
				{
					_attackMessage += string.Format( "\n[ff8a00]味方{0}人[-]のTPが回復した", _successCnt );
				}
				else
				{
					_attackMessage += "\n味方のTPを回復できなかった";
				}
			}

			Label_MainMessage.text = _attackMessage;
		}
		else
		{
			// Support results are counted by Win and Lose entries. For example, two wins and one
			// loss give a success message for 2 plus a line for 1 target it could not reach.
			int _successCnt = _attack.result.battleResult.FindAll( x => x.result == APISocketCallbackGvGBattleAttackResult.eResult.Win ).Count;
			int _failedCnt = _attack.result.battleResult.FindAll( x => x.result == APISocketCallbackGvGBattleAttackResult.eResult.Lose ).Count;
			if( _abilityData.Target == AbilityData.eTarget.AllyRandom || _abilityData.Target == AbilityData.eTarget.EnemyRandom )
			{
				string _supportMsg = string.Empty;
				if (_successCnt > 0)
				{
					string baseMessage = "[ff8a00]{0}人[-]に[ff8a00]{1}[-]発動！\n{2}";
					_supportMsg = string.Format(baseMessage, _successCnt, _abilityData.AbilityTitle, _attack.EffectMessageForResult);
					
					if (_failedCnt > 0)
					{
						if (_supportMsg != string.Empty)
						{
							_supportMsg += "\n";
						}

						string baseMessage2 = "[ff8a00]{0}人[-]に発動できなかった！";
						_supportMsg += string.Format(baseMessage2, _failedCnt);
					}
				}
				else
				{
					string baseMessage = "[ff8a00]{0}人[-]に[ff8a00]{1}[-]を発動できなかった！";
					_supportMsg = string.Format(baseMessage, _failedCnt, _abilityData.AbilityTitle);
					// Support failures also set the orange extension label, alongside the orange
					// banner chosen earlier for non-attack abilities.
					Label_ResultOrangeExt.text = "失敗!";
				}

				Label_MainMessage.text = _supportMsg;
			}
			else if( _abilityData.Target == AbilityData.eTarget.Self )
			{
				if (_successCnt > 0)
				{
					string baseMessage = "{0}発動！\n{1}";
					Label_MainMessage.text = string.Format(baseMessage, _abilityData.AbilityTitle, _attack.EffectMessageForResult);
				}
				else
				{
					string baseMessage = "{0}を発動できなかった！";
					Label_MainMessage.text = string.Format(baseMessage, _abilityData.AbilityTitle);
					Label_ResultOrangeExt.text = "失敗!";
				}
			}
			else
			{
				if (_successCnt > 0)
				{
					string baseMessage = "[ff8a00]{0}[-]に\n[ff8a00]{1}[-]発動！\n{2}";
					string formatMessage = string.Format(baseMessage, GetNickname(_mainResult.vsUserId), _abilityData.AbilityTitle, _attack.EffectMessageForResult);

					Label_MainMessage.text = formatMessage;
				}
				else
				{
					string baseMessage = "[ff8a00]{0}[-]に\n[ff8a00]{1}[-]を発動できなかった！";
					Label_MainMessage.text = string.Format(baseMessage, GetNickname(_mainResult.vsUserId), _abilityData.AbilityTitle);
					Label_ResultOrangeExt.text = "失敗!";
				}
			}
		}

		// Warning ===================================================

		if( _attack.result.subPtReason == APISocketCallbackGvGBattleResult.eSubPtReason.MyPointMax )
		{
			Obj_Warning  .SetActive(true);
			Label_Warning.text = "勲章数が所持上限に達したため\n一部の勲章が奪えませんでした";
		}
		else if( _attack.result.subPtReason == APISocketCallbackGvGBattleResult.eSubPtReason.EnemyPointZero )
		{
			Obj_Warning  .SetActive(true);
			Label_Warning.text = "相手の勲章数が0になったため\n一部の勲章が奪えませんでした";
		}
		else if( _attack.result.subPtReason == APISocketCallbackGvGBattleResult.eSubPtReason.MyPointZero )
		{
			Obj_Warning  .SetActive(true);
			Label_Warning.text = "自分の勲章数が0になったため\n一部の勲章を渡せませんでした";
		}
		else if( _attack.result.subPtReason == APISocketCallbackGvGBattleResult.eSubPtReason.AllyPointMax )
		{
			Obj_Warning  .SetActive(true);
			Label_Warning.text = "相手の勲章数が上限に達したため\n一部の勲章を渡せませんでした";
		}
		else
		{
			Obj_Warning  .SetActive(false);
		}

		// Tp ========================================================
		if (Mode == MODE.GvgResult)
		{
			if (_abilityData.IsSingleCheer)
			{
				// Reads the cheered ally's status to scale the bar. For example, 40 TP of a 100
				// maximum gives a ValueRate of 0.4.
				GVGStatus.User _target = _gvgStatus.GetUserStatus(_attack.result.battleResult[0].vsUserId);

				Obj_MemberTp.SetActive(true);
				Label_MemberTp.text = string.Format("{0}/{1}", _attack.result.battleResult[0].afterTargetTp, _target.TensionMax);
				Bar_MemberTp.ValueRate = (float)_attack.result.battleResult[0].afterTargetTp / (float)_target.TensionMax;
				Bar_MemberTp.ValueMin = 0;
				Bar_MemberTp.ValueMax = _target.TensionMax;
				Bar_MemberTp.Value = _attack.result.battleResult[0].afterTargetTp;
			}
			else
			{
				Obj_MemberTp.SetActive(false);
			}

			// Uses the acting player's own maximum from the battle status, which Init has already
			// required in this mode.
			if (_attack.result.AddTp > 0)
			{
				Obj_Tp.SetActive(true);
				Label_Tp.text = string.Format("{0}/{1}", _attack.result.AfterTp, _gvgStatus.MyStatus.TensionMax);
				Bar_Tp.ValueRate = (float)_attack.result.AfterTp / (float)_gvgStatus.MyStatus.TensionMax;
				Bar_Tp.ValueMin = 0;
				Bar_Tp.ValueMax = _gvgStatus.MyStatus.TensionMax;
				Bar_Tp.Value = _attack.result.AfterTp;
			}
			else
			{
				Obj_Tp.SetActive(false);
			}
		}
		else
		{
			Obj_Tp.SetActive(false);
		}

		// Money =====================================================
		if( _attack.result.moneyAfter < _attack.result.moneyBefore )
		{
			Obj_Money.SetActive(true);
			Label_UseMoneyMessage.text = string.Format("マナを{0:#,0} 消費しました"
													 , _attack.result.moneyBefore - _attack.result.moneyAfter );
			Label_AfterMoneyMessage.text = string.Format("マナ所持数 {0:#,0}", _attack.result.moneyAfter );
		}
		else
		{
			Obj_Money.SetActive(false);
		}

		// Buttons ===================================================

		if (Mode == MODE.GvgResult || _attack.IsMyAttack)
		{
			if( _abilityData.IsAttack && _abilityData.IsCannon == false && _attack.IsTrap == false && _attack.IsCounter == false )
			{
				Obj_PointDetailBtn.SetActive(true);
				Obj_PowerDetailBtn.SetActive(true);
			}
			else
			{
				Obj_PointDetailBtn.SetActive(false);
				Obj_PowerDetailBtn.SetActive(false);
			}

			if( _abilityData.IsSupportAbility )
			{
				Obj_SupportDetailBtn.SetActive(true);
			}
			else
			{
				Obj_SupportDetailBtn.SetActive(false);
			}
		}
		else
		{
			Obj_PointDetailBtn.SetActive(false);
			Obj_PowerDetailBtn.SetActive(false);
			Obj_SupportDetailBtn.SetActive(false);
		}

		// The container is only ever hidden here, never switched back on, so a reused dialog keeps
		// whatever state it last had.
		if (!Obj_PointDetailBtn.activeSelf && !Obj_PowerDetailBtn.activeSelf && !Obj_SupportDetailBtn.activeSelf)
		{
			Obj_BtnContainer.SetActive(false);
		}

		// Jexp ======================================================
		if (Mode == MODE.GvgResult)
		{
			// Only the starting exp state is set here. OnShowCoroutine later adds the difference
			// so that the gain animates after the dialog appears.
			Parts_JobExp.SetData(masterDataManager.Instance.UserJob.jobId, masterDataManager.Instance.UserJob.jobAvatarId,
				_attack.result.beforeJobExp, _attack.result.afterJobExp);
		}
		else
		{
			Parts_JobExp.gameObject.SetActive(false);
		}

		Debug.LogWarning( "Init() 99 (" + Time.frameCount + ")" );
		// Waits for the layout pass, so Init ends only once the filled widgets have been
		// positioned.
		yield return UILayoutOrder.StartAdjustLayoutCoroutine( gameObject );
		Debug.LogWarning( "Init() 100 (" + Time.frameCount + ")" );
		yield break;
	}

	//. @override
	protected override void OnShown()
	{
		// Live results go through OnShowCoroutine for the exp and level-up steps. The other modes
		// only play the animation.
		base.OnShown();
		if (Mode == MODE.GvgResult)
		{
			RsUtil.StartCoroutineSafe( this, OnShowCoroutine() );
		}
		else
		{
			RsUtil.StartCoroutineSafe( this, StartAnimation() );
		}
	}
	
	private IEnumerator OnShowCoroutine()
	{
		// The animation runs as its own coroutine, so the exp delay below runs alongside it rather
		// than after it.
		RsUtil.StartCoroutineSafe( this, StartAnimation() );

		if (Mode == MODE.GvgResult)
		{
			yield return new WaitForSeconds( 1.0f );

			// JEXP
			Parts_JobExp.AddExp( _attack.result.afterJobExp - _attack.result.beforeJobExp );
		}

		// On a level-up the coroutine waits two more seconds, opens the level-up dialog and waits
		// for its close callback. Only then does it enable the OK button that StartAnimation's
		// callback left disabled for this case.
		if( _attack.result.afterJobLevel > _attack.result.beforeJobLevel )
		{
			yield return new WaitForSeconds( 2.0f );

			bool _wait = true;
			UIDialogJobLvUp dialog = RsGUIManager.ReqDialog< UIDialogJobLvUp >( "Job/UIDialogJobLvUp", false, ( select ) => { _wait = false; } );
			uJobListData uJob = masterDataManager.Instance.UserJob;
			dialog.Initialize( uJob.jobId, uJob.jobAvatarId, _attack.result.beforeJobLevel, _attack.result.afterJobLevel );
			while( _wait ) { yield return null; }

			if( buttonOk )
			{
				UISupporter.SetEnableButtonTween( buttonOk, true );
			}
		}
	}

	//==============================================================
	// FUNCTION (UNITY)
	//==============================================================

	private void OnClick_PowerDetail()
	{
		// Single-enemy abilities open the single-target power dialog, and all other targets open
		// the general one. Both get the same payload, Mode and TeamResult, so their name lookups
		// match this dialog's.
		AbilityData _ability = masterDataManager.Instance.GetAbilityData(_attack.abilityId);
		if (_ability.Target == AbilityData.eTarget.EnemySingle)
		{
			UIDialogGVGAttackResultPowerDetailSingle dialog = RsGUIManager.ReqDialog<UIDialogGVGAttackResultPowerDetailSingle>("Guild/UIDialogGVGAttackResultPowerDetailSingle", true);
			dialog.SetData(_attack);
			dialog.Mode = Mode;
			dialog.TeamResult = TeamResult;
		}
		else
		{
			UIDialogGVGAttackResultPowerDetail dialog = RsGUIManager.ReqDialog<UIDialogGVGAttackResultPowerDetail>("Guild/UIDialogGVGAttackResultPowerDetail", true);
			dialog.SetData(_attack);
			dialog.Mode = Mode;
			dialog.TeamResult = TeamResult;
		}
	}

	private void OnClick_PointDetail()
	{
		// Passes on the same payload, mode and team result for the point breakdown.
		UIDialogGVGAttackResultPointDetail dialog = RsGUIManager.ReqDialog<UIDialogGVGAttackResultPointDetail>("Guild/UIDialogGVGAttackResultPointDetail", true);
		dialog.SetData(_attack);
		dialog.Mode = Mode;
		dialog.TeamResult = TeamResult;
	}

	private void OnClick_AssistDetail()
	{
		// Opens the assist breakdown with the same context as the other detail dialogs.
		UIDialogGVGAttackResultAssistDetail dialog = RsGUIManager.ReqDialog<UIDialogGVGAttackResultAssistDetail>("Guild/UIDialogGVGAttackResultAssistDetail", true);
		dialog.SetData(_attack);
		dialog.Mode = Mode;
		dialog.TeamResult = TeamResult;
	}
}

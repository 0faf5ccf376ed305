/*
 * Plays the guild-battle cut-in that announces an ability use. ShowCutin starts a coroutine that
 * checks the socket result, looks up the ability in master data and finds the acting and target
 * users in the GvgStatus held by the battle screen. It then builds a coloured message and plays
 * either the ally or the enemy cut-in, depending on which team owns the ability. When the result
 * raises overdrive, the team name and the actor's Spine avatar are prepared first, and a
 * two-second overdrive animation plays before the cut-in object is hidden again. Callers can yield
 * on the returned Coroutine to wait for the whole sequence.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// GVGオーバードライブ用のあれこれ
/// </summary>
public class UIAnimationGVGOverDrive : MonoBehaviour
{
	[Header("AllyCutin")]
	[SerializeField]
	private AnimationTransformController	Anim_AllyCutin			= null;
	[SerializeField]
	private TMPro.TextMeshPro				TMPro_AllyGetPoint		= null;
	[SerializeField]
	private UILabel							Label_AllyMessage		= null;

	[Header("EnemyCutin")]
	[SerializeField]
	private AnimationTransformController	Anim_EnemyCutin			= null;
	[SerializeField]
	private TMPro.TextMeshPro				TMPro_EnemyGetPoint		= null;
	[SerializeField]
	private UILabel							Label_EnemyMessage		= null;

	[Header("AllyOverDrive")]
	[SerializeField]
	private AnimationTransformController	Anim_AllyOverDrive		= null;
	[SerializeField]
	private NGUIForSpine					AllySpine				= null;
	[SerializeField]
	private UILabel							Label_AllyTeamName		= null;
	
	[Header("EnemyOverDrive")]
	[SerializeField]
	private AnimationTransformController	Anim_EnemyOverDrive		= null;
	[SerializeField]
	private NGUIForSpine					EnemySpine				= null;
	[SerializeField]
	private UILabel							Label_EnemyTeamName		= null;

	/// <summary>
	/// カットイン開始
	/// </summary>
	public Coroutine ShowCutin( APISocketCallbackGvGAttack _result )
	{
		return RsUtil.StartCoroutineSafe( this, ShowCutinCoroutine( _result ) );
	}

	/// <summary>
	/// カットイン表示
	/// </summary>
	IEnumerator ShowCutinCoroutine( APISocketCallbackGvGAttack _result )
	{
		// Each guard below logs a warning and ends the coroutine without touching any cut-in
		// object, so a malformed result shows nothing.
		if( _result == null )
		{
			LogHelper.LogWarning( "UIPartsGVGCutinItem.SetData() error ( result == null )" );
			yield break;
		}

		if( _result.result == null )
		{
			LogHelper.LogWarning( "UIPartsGVGCutinItem.SetData() error ( result.result == null )" );
			yield break;
		}

		if( _result.result.battleResult == null )
		{
			LogHelper.LogWarning( "UIPartsGVGCutinItem.SetData() error ( result.result.battleResult == null )" );
			yield break;
		}

		// Team membership and user lookups come from the static status on the battle screen;
		// without it neither side can be resolved.
		GVGStatus GvgStatus = UIScreenGuildBattle.GvgStatus;

		if( GvgStatus == null )
		{
			LogHelper.LogWarning( "UIPartsGVGCutinItem.SetData() error ( GvgStatus == null )" );
			yield break;
		}

		// アビリティデータ取得
		AbilityData abilityData = masterDataManager.Instance.GetAbilityData( _result.abilityId );

		if( abilityData == null )
		{
			LogHelper.LogWarning( "UIPartsGVGCutinItem.SetData() error ( AbilityData == null )" );
			yield break;
		}

		// 発動対象のユーザーを取得する。
		int targetUserId = 0;

		if( _result.result.battleResult != null )
		{
			if( 0 < _result.result.battleResult.Count )
			{
				targetUserId = _result.result.battleResult[ 0 ].vsUserId;
			}
		}
		GVGStatus.User actionUser = null;
		GVGStatus.User targetUser = null;

		// The owner's team decides both sides: ally-targeted abilities from my team look up actor
		// and target among friends, and other abilities put the target among enemies. For an enemy
		// owner, an ally-targeted ability leaves both users null.
		if( GvgStatus.IsMyTeamMember( _result.ownerUserId ) )
		{
			if( abilityData.Target == AbilityData.eTarget.AllySingle || abilityData.Target == AbilityData.eTarget.AllyRandom )
			{
				// 味方単体アビリティだと、発動したのは味方で対象も味方。
				actionUser = GvgStatus.FriendStatus( _result.ownerUserId );
				targetUser = GvgStatus.FriendStatus( targetUserId );
			}
			else
			{
				// ↑以外アビリティは発動したのは味方で対象が敵
				actionUser = GvgStatus.FriendStatus( _result.ownerUserId );
				targetUser = GvgStatus.EnemyStatus( targetUserId );
			}
		}
		else 
		{
			if( abilityData.Target == AbilityData.eTarget.AllySingle || abilityData.Target == AbilityData.eTarget.AllyRandom )
			{			
				// 味方単体アビリティだと、発動したのは味方で対象も味方。
				// ここに来てはいけないはず
			}
			else
			{
				// ↑以外アビリティは発動したのは敵で対象が味方
				actionUser = GvgStatus.EnemyStatus( _result.ownerUserId );
				targetUser = GvgStatus.FriendStatus( targetUserId );
			}
		}

		string message = string.Empty;
		// Ability ids 1 and 2 always use the plain attack wording, whatever their target type;
		// e.g. actor A and target B give "A が B に攻撃！" with both names in yellow through NGUI
		// colour tags.
		if( _result.abilityId == 1 || _result.abilityId == 2 )
		{
			if( actionUser == null )
			{
				LogHelper.LogWarning( "UIPartsGVGCutinItem.SetData() error ( actionUser == null ) actionUserId = " + _result.ownerUserId );
				yield break;
			}

			if( targetUser == null )
			{
				LogHelper.LogWarning( "UIPartsGVGCutinItem.SetData() error ( targetUser == null ) targetUserId = " + targetUserId + " owner = " + _result.ownerUserId );
				yield break;
			}
			// 通常ジョブアビリティ
			string baseMess = "[ffff00]{0}[-]が[ffff00]{1}[-]に攻撃！";
			message = string.Format( baseMess, actionUser.nickname, targetUser.nickname );
		}
		else if( abilityData.Target == AbilityData.eTarget.AllySingle || abilityData.Target == AbilityData.eTarget.EnemySingle )
		{
			if( actionUser == null )
			{
				LogHelper.LogWarning( "UIPartsGVGCutinItem.SetData() error ( actionUser == null )" );
				yield break;
			}

			if( targetUser == null )
			{
				LogHelper.LogWarning( "UIPartsGVGCutinItem.SetData() error ( targetUser == null )" );
				yield break;
			}
			// 単体にかかるアビリティ
			string baseMess = "[ffff00]{0}[-]が[ffff00]{1}[-]に{2}！";
			message = string.Format( baseMess, actionUser.nickname, targetUser.nickname, abilityData.AbilityTitle );
		}
		else
		{
			if( actionUser == null )
			{
				yield break;
			}

			// 全体にかかるアップやキル系
			string baseMess = "[ffff00]{0}[-]が{1}！";
			message = string.Format( baseMess, actionUser.nickname, abilityData.AbilityTitle );
		}

		// Ownership is checked again to pick which cut-in set to fill; the message and point
		// labels are only written when assigned.
		if( GvgStatus.IsMyTeamMember( _result.ownerUserId ) )
		{
			if( Label_AllyMessage )
			{
				Label_AllyMessage.text = message;
			}

			if( TMPro_AllyGetPoint )
			{
				TMPro_AllyGetPoint.text = _result.result.TotalTeamPointPlus.ToString();
			}

			// With overdrive, the coroutine yields on SetAvatarId before the cut-in starts, so the
			// actor's avatar is set up first; the callback switches it to the looping win
			// animation.
			if( _result.RiseOverDrive )
			{
				Label_AllyTeamName.text = GvgStatus.MyTeam.teamName;
				yield return AllySpine.SetAvatarId( actionUser.jobAvatarId, () =>
				{
					AllySpine.skeletonAnimation.AnimationName = "win_lp";
				} );
			}
			yield return RsUtil.StartCoroutineSafe( this, AllyCutin( _result.RiseOverDrive ) );
		}
		else
		{
			if( Label_EnemyMessage )
			{
				Label_EnemyMessage.text = message;
			}

			if( TMPro_EnemyGetPoint )
			{
				TMPro_EnemyGetPoint.text = _result.result.TotalTeamPointPlus.ToString();
			}

			if( _result.RiseOverDrive )
			{
				Label_EnemyTeamName.text = GvgStatus.VsTeam.teamName;
				yield return EnemySpine.SetAvatarId( actionUser.jobAvatarId, () =>
				{
					EnemySpine.skeletonAnimation.AnimationName = "win_lp";
				} );
			}
			yield return RsUtil.StartCoroutineSafe( this, EnemyCutin( _result.RiseOverDrive ) );
		}
	}

	/// <summary>
	/// Shows the ally cut-in and polls each frame until the controller's Callback clears the flag.
	/// The Callback is assigned before AnimationSequence starts so the end of the sequence is
	/// caught. Any overdrive plays while the cut-in object is still active, and only then is the
	/// cut-in hidden.
	/// </summary>
	IEnumerator AllyCutin( bool _overDrive )
	{
		bool _anim = true;

		Anim_AllyCutin.gameObject.SetActive( true );
		Anim_AllyCutin.Callback = delegate
		{
			_anim = false;
		};
		Anim_AllyCutin.AnimationSequence();

		while( _anim )
		{
			yield return null;
		}

		if( _overDrive )
		{
			yield return RsUtil.StartCoroutineSafe( this, AllyOverDrive() );
		}

		Anim_AllyCutin.gameObject.SetActive( false );
	}

	/// <summary>
	/// Ends after a fixed two seconds; the Callback hides the object when the sequence finishes,
	/// and the final SetActive(false) hides it after the wait in any case.
	/// </summary>
	IEnumerator AllyOverDrive()
	{
		bool _anim = true;

		Anim_AllyOverDrive.gameObject.SetActive( true );

		// Sets the looping win animation on the ally avatar as the overdrive object appears.
		AllySpine.skeletonAnimation.AnimationName = "win_lp";

		Anim_AllyOverDrive.Callback = delegate
		{
			Anim_AllyOverDrive.gameObject.SetActive( false );

			_anim = false;
		};
		Anim_AllyOverDrive.AnimationSequence();

		yield return new WaitForSeconds(2);

		Anim_AllyOverDrive.gameObject.SetActive( false );
	}

	/// <summary>
	/// Works like AllyCutin with the enemy cut-in objects.
	/// </summary>
	IEnumerator EnemyCutin( bool _overDrive )
	{
		bool _anim = true;

		Anim_EnemyCutin.gameObject.SetActive( true );
		Anim_EnemyCutin.Callback = delegate
		{
			_anim = false;
		};
		Anim_EnemyCutin.AnimationSequence();

		while( _anim )
		{
			yield return null;
		}

		if( _overDrive )
		{
			yield return RsUtil.StartCoroutineSafe( this, EnemyOverDrive() );
		}

		Anim_EnemyCutin.gameObject.SetActive( false );
	}

	/// <summary>
	/// Works like AllyOverDrive with the enemy overdrive object and Spine avatar.
	/// </summary>
	IEnumerator EnemyOverDrive()
	{
		bool _anim = true;

		Anim_EnemyOverDrive.gameObject.SetActive( true );

		EnemySpine.skeletonAnimation.AnimationName = "win_lp";

		Anim_EnemyOverDrive.Callback = delegate
		{
			Anim_EnemyOverDrive.gameObject.SetActive( false );

			_anim = false;
		};
		Anim_EnemyOverDrive.AnimationSequence();

		yield return new WaitForSeconds(2);

		Anim_EnemyOverDrive.gameObject.SetActive( false );
	}
}

/*
 * Builds the text of one cut-in banner from a GvG attack or join message and schedules its own
 * removal. The attack overload checks each piece of data it needs and finds the acting and target
 * users through the shared GvgStatus. It then picks a message form by cut-in type, ability id and
 * ability target. Returning false tells the caller to destroy the item. A successful call starts a
 * timed close, NotifyDestroy can close it sooner, and the Destroying flag makes the
 * shrink-and-destroy run once.
 */
using System.Collections;
using UnityEngine;

public class UIPartsGVGCutinItem : MonoBehaviour
{
	[SerializeField]
	[Header("Common")]
	private UISprite Sprite_BG;

	[SerializeField]
	private UICompositeToggle Toggle_BG;

	[SerializeField]
	private UILabel Label_Message;

	[SerializeField]
	[Header("Strong Only")]
	private UITexture Texture_AvatarIcon;

	[SerializeField]
	private TMPro.TextMeshPro TMPro_Point;

	private bool Destroying;

	/// <summary>
	/// Both sizes come from the background sprite; the container reads them to space stacked
	/// banners.
	/// </summary>
	public int Width => Sprite_BG.width;

	public int Height => Sprite_BG.height;

	public bool SetData(APISocketCallbackGvGAttack _result)
	{
		if (_result == null)
		{
			LogHelper.LogWarning("UIPartsGVGCutinItem.SetData() error ( result == null )");
			return false;
		}
		if (_result.result == null)
		{
			LogHelper.LogWarning("UIPartsGVGCutinItem.SetData() error ( result.result == null )");
			return false;
		}
		if (_result.result.battleResult == null)
		{
			LogHelper.LogWarning("UIPartsGVGCutinItem.SetData() error ( result.result.battleResult == null )");
			return false;
		}
		GVGStatus gvgStatus = UIScreenGuildBattle.GvgStatus;
		if (gvgStatus == null)
		{
			LogHelper.LogWarning("UIPartsGVGCutinItem.SetData() error ( GvgStatus == null )");
			return false;
		}
		AbilityData abilityData = masterDataManager.Instance.GetAbilityData(_result.abilityId);
		if (abilityData == null)
		{
			LogHelper.LogWarning("UIPartsGVGCutinItem.SetData() error ( AbilityData == null )");
			return false;
		}
		if ((bool)Toggle_BG)
		{
			Toggle_BG.booleanValue = gvgStatus.IsMyTeamMember(_result.ownerUserId);
		}
		// The opponent in the first battle result is the target; if there is none, 0 is passed to
		// the lookups.
		int targetUserId = 0;
		if (_result.result.battleResult != null && _result.result.battleResult.Count > 0)
		{
			targetUserId = _result.result.battleResult[0].vsUserId;
		}
		GVGStatus.User actionUser = null;
		GVGStatus.User targetUser = null;
		// For the owner's team, ally-targeted abilities resolve both users as friends, and other
		// abilities pair a friend with an enemy. For the opposing team, only non-ally abilities
		// resolve, as enemy acting on friend; ally-targeted ones leave both users null.
		if (gvgStatus.IsMyTeamMember(_result.ownerUserId))
		{
			if (abilityData.Target == AbilityData.eTarget.AllySingle || abilityData.Target == AbilityData.eTarget.AllyRandom)
			{
				actionUser = gvgStatus.FriendStatus(_result.ownerUserId);
				targetUser = gvgStatus.FriendStatus(targetUserId);
			}
			else
			{
				actionUser = gvgStatus.FriendStatus(_result.ownerUserId);
				targetUser = gvgStatus.EnemyStatus(targetUserId);
			}
		}
		else if (!(abilityData.Target == AbilityData.eTarget.AllySingle) && !(abilityData.Target == AbilityData.eTarget.AllyRandom))
		{
			actionUser = gvgStatus.EnemyStatus(_result.ownerUserId);
			targetUser = gvgStatus.FriendStatus(targetUserId);
		}
		string message = string.Empty;
		// Maximum cut-ins give text for only one ability id and force the background toggle on;
		// any other main effect returns false, so the item is discarded.
		if (_result.IsMaximumCutin)
		{
			APISocketCallbackGvGBattleAbilityEffect mainAbilityEffect = _result.MainAbilityEffect;
			if (mainAbilityEffect == null)
			{
				return false;
			}
			AbilityData effectAbility = masterDataManager.Instance.GetAbilityData(mainAbilityEffect.abilityId);
			if (effectAbility.AbilityId == 83)
			{
				string format = "攻撃を{0}回受けたため\n[ff8a00]{1}[-]が発動！\n[00ffff]TP{2}[-]回復した！";
				message = string.Format(format, 50, effectAbility.AbilityTitle, mainAbilityEffect.effectValue);
				Toggle_BG.booleanValue = true;
			}
			else
			{
				return false;
			}
		}
		else if (_result.abilityId == 1 || _result.abilityId == 2)
		{
			// Ability ids 1 and 2 need both users; trap and counter results get their own wording.
			if (actionUser == null)
			{
				LogHelper.LogWarning("UIPartsGVGCutinItem.SetData() error ( actionUser == null ) actionUserId = " + _result.ownerUserId);
				return false;
			}
			if (targetUser == null)
			{
				LogHelper.LogWarning("UIPartsGVGCutinItem.SetData() error ( targetUser == null ) targetUserId = " + targetUserId + " owner = " + _result.ownerUserId);
				return false;
			}
			if (_result.IsTrap)
			{
				string format2 = "[ff9900]{0}[-]が[ff9900]{1}[-]に攻撃！\nしかし[ff9900]トラップ[-]にかかった";
				message = string.Format(format2, actionUser.nickname, targetUser.nickname, _result.result.TotalTeamPointPlus);
			}
			else if (_result.IsCounter)
			{
				string format3 = "[ff9900]{0}[-]が[ff9900]{1}[-]に攻撃！\nしかし[ff9900]カウンター[-]を受けた";
				message = string.Format(format3, actionUser.nickname, targetUser.nickname, _result.result.TotalTeamPointPlus);
			}
			else
			{
				string format4 = "[ff9900]{0}[-]が[ff9900]{1}[-]に攻撃！";
				message = string.Format(format4, actionUser.nickname, targetUser.nickname);
				// The medal line is added only when points were gained and the attack is not
				// strong, because strong banners show the points in TMPro_Point instead.
				if (_result.result.TotalTeamPointPlus > 0 && !_result.IsStrongAttack)
				{
					message += string.Format("\n勲章を[ff9900]{0}[-]個奪った！", _result.result.TotalTeamPointPlus);
				}
			}
		}
		else if (abilityData.Target == AbilityData.eTarget.AllySingle || abilityData.Target == AbilityData.eTarget.EnemySingle)
		{
			if (actionUser == null)
			{
				LogHelper.LogWarning("UIPartsGVGCutinItem.SetData() error ( actionUser == null )");
				return false;
			}
			if (targetUser == null)
			{
				LogHelper.LogWarning("UIPartsGVGCutinItem.SetData() error ( targetUser == null )");
				return false;
			}
			string format5 = "[ff9900]{0}[-]が[ff9900]{1}[-]に[ff9900]{2}[-]！";
			message = string.Format(format5, actionUser.nickname, targetUser.nickname, abilityData.AbilityTitle);
			if (_result.result.TotalTeamPointPlus > 0 && !_result.IsStrongAttack)
			{
				message += string.Format("\n勲章を[ff9900]{0}[-]個奪った！", _result.result.TotalTeamPointPlus);
			}
		}
		else
		{
			// Abilities with other targets name only the actor, so a missing target does not block
			// them.
			if (actionUser == null)
			{
				return false;
			}
			string format6 = "[ff9900]{0}[-]が[ff9900]{1}[-]！";
			message = string.Format(format6, actionUser.nickname, abilityData.AbilityTitle);
			if (_result.result.TotalTeamPointPlus > 0 && !_result.IsStrongAttack)
			{
				message += string.Format("\n勲章を[ff9900]{0}[-]個奪った！", _result.result.TotalTeamPointPlus);
			}
		}
		if ((bool)Label_Message)
		{
			Label_Message.text = message;
			Label_Message.overflowMethod = UILabel.Overflow.ClampContent;
		}
		if ((bool)Sprite_BG)
		{
			// The anchors are refreshed after the text is set, before the container reads Height
			// from this sprite.
			Sprite_BG.ResetAndUpdateAnchors();
		}
		if (_result.IsStrongAttack)
		{
			if ((bool)Texture_AvatarIcon)
			{
				// The avatar texture arrives asynchronously and is assigned in the callback;
				// banners for the opposing team are flipped horizontally.
				RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync(actionUser.jobAvatarId, delegate(Texture2D x)
				{
					Texture_AvatarIcon.mainTexture = x;
				}, true);
				if (!gvgStatus.IsMyTeamMember(_result.ownerUserId))
				{
					Texture_AvatarIcon.flip = UIBasicSprite.Flip.Horizontally;
				}
			}
			if ((bool)TMPro_Point)
			{
				TMPro_Point.text = _result.result.TotalTeamPointPlus.ToString();
			}
		}
		// Strong banners stay five seconds and others three before closing, unless NotifyDestroy
		// closes them first.
		if (_result.IsStrongAttack)
		{
			RsUtil.StartCoroutineSafe(this, DelayDestroy(5f));
		}
		else
		{
			RsUtil.StartCoroutineSafe(this, DelayDestroy(3f));
		}
		return true;
	}

	/// <summary>
	/// Colours the background by team, looks the joining user up as friend or enemy, and shows a
	/// single joined line; it returns false if the user is not found.
	/// </summary>
	public bool SetData(APISocketCallbackGvGJoin joinData)
	{
		if (joinData == null)
		{
			return false;
		}
		if (joinData.userData == null)
		{
			return false;
		}
		GVGStatus gvgStatus = UIScreenGuildBattle.GvgStatus;
		if ((bool)Toggle_BG)
		{
			Toggle_BG.booleanValue = gvgStatus.IsMyTeamMember(joinData.userData.userId);
		}
		GVGStatus.User user = null;
		user = ((!gvgStatus.IsMyTeamMember(joinData.userData.userId)) ? gvgStatus.EnemyStatus(joinData.userData.userId) : gvgStatus.FriendStatus(joinData.userData.userId));
		if (user == null)
		{
			return false;
		}
		string message = string.Format("[ff9900]{0}[-]が参戦！", user.nickname);
		if ((bool)Label_Message)
		{
			Label_Message.text = message;
		}
		RsUtil.StartCoroutineSafe(this, DelayDestroy(3f));
		return true;
	}

	public void NotifyDestroy()
	{
		DestroyAnim();
	}

	private IEnumerator DelayDestroy(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		DestroyAnim();
	}

	private void DestroyAnim()
	{
		// The flag stops a second close, for example a NotifyDestroy from the container followed
		// by the DelayDestroy timer. The item shrinks to zero height over 0.2 seconds and is
		// destroyed when the tween ends.
		if (!Destroying)
		{
			Destroying = true;
			TweenScale tweenScale = TweenScale.Begin(base.gameObject, 0.2f, new Vector3(base.transform.localScale.x, 0f, 1f));
			tweenScale.SetOnFinished(delegate
			{
				UnityEngine.Object.Destroy(base.gameObject);
			});
		}
	}
}

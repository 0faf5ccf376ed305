/*
 * Fills one row of a guild-battle live feed from a socket callback record. It looks up the actor's
 * name and avatar, and the target's name, either in the live battle status or in a supplied team
 * result. It then builds a colour-tagged message from the ability and writes it, along with the
 * time, chain count and overdrive flag, to every assigned widget. SetData returns false when the
 * row cannot be described, so the caller can drop it. A click requests the attack detail for the
 * stored record and opens a result dialog whose mode depends on whether a team result was
 * supplied.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using TMPro;

public class UIPartsGVGLiveItem : MonoBehaviour
{
	[SerializeField]
	UICompositeToggle Toggle_AllyOrEnemy;

	[SerializeField]
	UICompositeToggle Toggle_RevengeAlly;

	[SerializeField]
	UICompositeToggle Toggle_RevengeEnemy;

	[SerializeField]
	List<UITexture> listTexture_AvatorIcon;

	[SerializeField]
	List<UILabel> listLabel_Message;

	[SerializeField]
	List<UILabel> listLabel_Time;

	[SerializeField]
	List<TextMeshPro> listLabel_Chain;

	[SerializeField]
	List<GameObject> listObj_OverDrive;

	/// <summary>
	/// Record from the latest SetData call; the click handler reads its action history id, so
	/// SetData must run first.
	/// </summary>
	APISocketCallbackGvGLiveData _data;
	/// <summary>
	/// Null for the live feed; when set, SetData looks names up here instead of the live status,
	/// and the dialog opens in guild-list mode.
	/// </summary>
	uGuildbattleHistoryDetail _teamResult;

	/// <summary>
	/// Returns false if the ability is not in master data, if the actor is not found, or if an
	/// ability that needs a target has no resolvable target; the last two checks run after the
	/// toggles and avatar load have already been applied.
	/// </summary>
	public bool SetData(bool _isAlly, APISocketCallbackGvGLiveData _liveData, uGuildbattleHistoryDetail _teamResult = null)
	{
		_data = _liveData;
		this._teamResult = _teamResult;

		var status = UIScreenGuildBattle.GvgStatus;
		
		var abilityData = masterDataManager.Instance.GetAbilityData(_liveData.abilityId);
		if (abilityData == null)
		{
			return false;
		}

		int avatarId = 1;
		string userName = null; 
		string targetName = null;

		// The name source depends on whether a team result was passed: the live GvG status when it
		// is null, otherwise the stored team result.
		if(_teamResult == null){
			var user = status.GetUserStatus(_liveData.userId);
			var targetUser = status.GetUserStatus(_liveData.targetUserId);
	
			if (user != null)
			{
				avatarId = user.jobAvatarId;
				userName = user.nickname;
			}

			if (targetUser != null)
			{
				targetName = targetUser.nickname;
			}
		} else {
			var user = _teamResult.GetUser (_liveData.userId);
			var targetUser = _teamResult.GetUser (_liveData.targetUserId);
			
			if (user != null)
			{
				avatarId = user.jobAvatarId;
				userName = user.nickname;
			}
			
			if (targetUser != null)
			{
				targetName = targetUser.nickname;
			}

		}

		if (userName == null)
		{
			return false;
		}

		// The toggle's true state marks an enemy row.
		Toggle_AllyOrEnemy.booleanValue = !_isAlly;

		// The revenge toggle is chosen by side and may be unassigned, hence the null check.
		var toggleRevenge = _isAlly ? Toggle_RevengeAlly : Toggle_RevengeEnemy;
		if (toggleRevenge)
		{
			toggleRevenge.booleanValue = _liveData.IsRevenge;
		}

		// The icon arrives asynchronously, so the textures are assigned in the callback, possibly
		// after SetData has returned.
		RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(avatarId, x =>
		{
			foreach (var tex in listTexture_AvatorIcon)
			{
				if (tex)
				{
					tex.mainTexture = x;
				}
			}
		});

		var messageText = string.Empty;
		// Ability ids 1 and 2 are treated as attacks and need a target; a trap takes precedence
		// over a counter, and only a plain hit reports medal points, with revenge wording when
		// IsRevenge is set.
		if (_liveData.abilityId == 1 || _liveData.abilityId == 2)
		{
			if(targetName == null)
			{
				return false;
			}

			if (_liveData.IsTrap)
			{
				messageText = string.Format("[ff9900]{0}[-]が[ff9900]{1}[-]に攻撃！\nしかし[ff9900]トラップ[-]にかかった",
					userName, targetName);
			}
			else if (_liveData.IsCounter)
			{
				messageText = string.Format("[ff9900]{0}[-]が[ff9900]{1}[-]に攻撃！\nしかし[ff9900]カウンター[-]を受けた",
					userName, targetName);
			}
			else{
				messageText = string.Format("[ff8a00]{0}[-]が[ff8a00]{1}[-]に攻撃！\n勲章を[00ffff]{2}個[-]{3}！",
						userName, targetName, _liveData.totalPoint, _data.IsRevenge ? "奪い返した" : "奪った");
			}
		}
		else if(abilityData.Target == AbilityData.eTarget.AllySingle ||
		        abilityData.Target == AbilityData.eTarget.EnemySingle)
		{
			if(targetName == null)
			{
				return false;
			}

			messageText =
				string.Format("[ff8a00]{0}[-]が[ff8a00]{1}[-]に{2}！",
				              userName, targetName, abilityData.AbilityTitle);
			if(_liveData.totalPoint > 0)
				messageText += string.Format("\n勲章を[00ffff]{0}個[-]奪った！", _liveData.totalPoint);
		}
		else
		{
			// Any other ability omits the target, so a null targetName is accepted here.
			messageText =
				string.Format("[ff8a00]{0}[-]が{1}！",
				              userName, abilityData.AbilityTitle);
			if(_liveData.totalPoint > 0)
				messageText += string.Format("\n勲章を[00ffff]{0}個[-]奪った！", _liveData.totalPoint);
		}

		foreach (var label in listLabel_Message)
		{
			if (label)
			{
				label.text = messageText;
			}
		}

		foreach (var label in listLabel_Time)
		{
			if (label)
			{
				// createTime is parsed again for each label; DateTime.Parse throws if the string
				// is not a recognisable date.
				label.text = DateTime.Parse(_liveData.createTime).ToString("HH:mm");
			}
		}
	
		foreach (var label in listLabel_Chain)
		{
			if (label)
			{
				// The "#,0" format groups thousands, so a chain of 12345 shows as "12,345"
				// (separator per current culture).
				label.text = string.Format("{0:#,0}", _liveData.chainNum);
			}
		}

		foreach (var obj in listObj_OverDrive)
		{
			if (obj)
			{
				obj.SetActive(_liveData.RiseOverDrive);
			}
		}

		return true;
	}

	void OnClick_AttackDetail()
	{
		// The error callback is empty, so a failed request leaves the screen unchanged with no
		// dialog.
		var req = new APIRequestGuildBattleAttackResult();
		req.actionHistoryId = _data.guildbattleActionHistoryId;
		
		APIAgent.Instance.Access<APIResponseGuildBattleAttackResult>(req, OnSuccess_AttackResult, (APIError) => { });
	}

	void OnSuccess_AttackResult(APIResponseGuildBattleAttackResult _res)
	{
		UIDialogGVGAttackResult _screen 
			= RsGUIManager.ReqDialog<UIDialogGVGAttackResult>("Guild/UIDialogGVGAttackResult", true);

		_screen.SetData(_res.result);

		// A null team result means the live feed, so the dialog opens in GvgList
		// mode; otherwise GuildList with that result attached.
		_screen.Mode = (_teamResult == null) ? UIDialogGVGAttackResult.MODE.GvgList : UIDialogGVGAttackResult.MODE.GuildList;
		_screen.TeamResult = _teamResult;
	}
}

/*
 * Popup listing the logged-in player's assist effects. Init stops early if the guild battle
 * status, the user or their team is missing. Otherwise it shows the barrier, spawns the effect
 * list part under the anchor widget and brings the canvas in. ShowPopup records the time and fades
 * in. HidePopup destroys the popup once at least 0.1 seconds of real time have passed since that
 * record.
 */
using UnityEngine;
using System.Collections;

public class UIPartsGVGAssistEffectPopup : MonoBehaviour
{
	public int TargetUserId
	{
		get;
		set;
	}

	[SerializeField]
	private UICanvasWidgetBase	canvas				= null;

	[SerializeField]
	private UISprite Barrier;

	[Header("Content")]
	[SerializeField]
	private UISprite Sprite_Frame;

	[SerializeField]
	private UIWidget Widget_PartsPos;

	private UIPartsGVGAssistEffect Parts_AssistEffect;

	private float StartTime;

	public void Init()
	{
		// Init always targets the current player, replacing any TargetUserId set before it.
		TargetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		GVGStatus Status = UIScreenGuildBattle.GvgStatus;
		if(Status == null) return;
		GVGStatus.User UserStatus = Status.GetUserStatus(TargetUserId);
		if(UserStatus == null) return;
		GVGStatus.Team TeamStatus = UIScreenGuildBattle.GvgStatus.IsMyTeamMember(TargetUserId) ? Status.MyTeam : Status.VsTeam;
		if(TeamStatus == null) return;

		Barrier.gameObject.SetActive(true);

		Parts_AssistEffect = RsGUIManager.CreateUI<UIPartsGVGAssistEffect>(
			"UIPartsGVGAssistEffect"
			, Widget_PartsPos.gameObject
			, true
		);
		Parts_AssistEffect.TargetUserId = TargetUserId;
		Parts_AssistEffect.Init();
		canvas.CanvasIn();
		RsUtil.StartCoroutineSafe(this,Reposition());
	}

	private IEnumerator Reposition()
	{
		yield return null;
	}

	public void ShowPopup()
	{
		StartTime = Time.realtimeSinceStartup;

		RsUtil.StartCoroutineSafe(this,ShowCoroutine());
	}

	private IEnumerator ShowCoroutine()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	public void HidePopup()
	{
		RsUtil.StartCoroutineSafe(this,HideCoroutine());
	}

	private IEnumerator HideCoroutine()
	{
		// Real time is unaffected by time scale. Hiding 0.03 seconds after showing waits about
		// 0.07 seconds more. If ShowPopup never ran, StartTime is 0, so the wait ends at once once
		// the game has run longer than 0.1 seconds.
		while(Time.realtimeSinceStartup - StartTime < 0.1f)
		{
			yield return null;
		}
		Destroy(this.gameObject);
	}
}

/*
 * Shows a job avatar's title, text and animated skeleton, together with a card summary and a
 * toggle for whether the avatar is owned. Init waits for SetView to finish, skeleton load
 * included, before it starts the transform animation sequence. co_SetAvatar is static and loads
 * the avatar skeleton asynchronously, and it swaps the skeleton in only when the load returned
 * data.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using UnityEngine;

public class UIDialogGachaAvatarDetail : UIDialog
{
	[SerializeField]
	private UILabel labelAvatarName;

	[SerializeField]
	private UILabel labelAvatarText;

	[SerializeField]
	private SkeletonAnimation skelAvatar;

	[SerializeField]
	private UIViewCardSummary viewCardSummary;

	[SerializeField]
	private UICompositeToggle Toggle_GetOrNot;

	[SerializeField]
	private UICanvasWidgetBase Canvas;

	[SerializeField]
	private AnimationTransformController AnimController;

	[HideInInspector]
	public int AvatarId;

	[HideInInspector]
	public int CardSeriesId;

	[HideInInspector]
	public int CardId;

	[HideInInspector]
	public bool Got;

	[HideInInspector]
	public Action<int, int> callback;

	private bool button_called;

	protected override IEnumerator Init()
	{
		// AnimationSequence starts only after the whole view, skeleton included, is set up.
		yield return RsUtil.StartCoroutineSafe(this, this.SetView());
		this.AnimController.AnimationSequence();
		yield break;
	}

	protected override void OnReload()
	{
		base.OnReload();
	}

	protected override void OnShown()
	{
		base.OnShown();
	}

	private IEnumerator SetView()
	{
		JobAvatarData avatarData = masterDataManager.Instance.GetJobAvatarData(this.AvatarId);
		JobData jobData = masterDataManager.Instance.GetJobData(avatarData.JobId);
		this.labelAvatarName.text = avatarData.JobAvatarTitle;
		this.labelAvatarText.text = avatarData.JobAvatarText;
		// Yielding the returned Coroutine waits for the load to finish. If skelAvatar is null,
		// SetAvatar returns null and this line waits a single frame instead.
		yield return this.SetAvatar(this.skelAvatar, avatarData.JobAvatarId);
		this.skelAvatar.GetComponent<NGUIForSpine>().SetWink(true);
		this.viewCardSummary.CardId = this.CardId;
		// Got true clears the toggle, so the toggle is set only for avatars not yet obtained.
		this.Toggle_GetOrNot.booleanValue = !this.Got;
		yield break;
	}

	private Coroutine SetAvatar(SkeletonAnimation _sklAnim, int avatarId)
	{
		if (_sklAnim == null)
		{
			return null;
		}
		return RsUtil.StartCoroutineSafe(this, UIDialogGachaAvatarDetail.co_SetAvatar(_sklAnim, avatarId));
	}

	public static IEnumerator co_SetAvatar(SkeletonAnimation _sklAnim, int avatarId)
	{
		SkeletonDataAsset sklData = null;
		if (_sklAnim == null)
		{
			yield break;
		}
		AvatarSkeletonData avatarSkeletonData = masterDataManager.Instance.GetAvatarSkeletonData(avatarId);
		if (avatarSkeletonData == null)
		{
			LogHelper.LogFormat("SetAvatar / AvatarSkeletonData = null, avatarId = {0}", new object[]
			{
				avatarId
			});
			yield break;
		}
		yield return RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync(avatarId, delegate(SkeletonDataAsset x)
		{
			// If the component is destroyed during the load, the result is discarded and sklData
			// stays null, which leads to the error log below.
			if (_sklAnim != null)
			{
				sklData = x;
			}
		});
		if (sklData != null)
		{
			_sklAnim.skeletonDataAsset = sklData;
			// Reset is called after the asset swap so the new skeleton data takes effect.
			_sklAnim.Reset();
			yield break;
		}
		LogHelper.LogErrorFormat("SetAvatar / skeletonDataAsset = null, avatarId = {0}, FileName = {1}", new object[]
		{
			avatarId,
			avatarSkeletonData.Filename
		});
		yield break;
	}
}

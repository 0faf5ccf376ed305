/*
 * Shows the attack log and discoverer details for one raid boss battle. Init takes the boss from
 * RaidbossHistoryData when it is set, otherwise from the current raid boss info. It then requests
 * the owner's profile (only for a positive owner id) and after that the attack log list. Each
 * success callback reads its result from masterDataManager, not from the response argument. The
 * profile callback fills the discoverer widgets; the log callback starts CreateListCoroutine,
 * which hands the list to the table view, and the view then calls NumberOfCell and
 * CellForRowAtIndexPath back to build one part per log entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Acts as its own table view listener, so the table's row count and row objects come from
/// ListForTableView through the three listener methods below.
/// </summary>
public class UIDialogMonsterSubjugationBattleSituation : UIDialog, UITableViewListener
{
	[SerializeField]
	private UITableViewWrapper TableView;

	[SerializeField]
	private GameObject PartsPrefab;

	/// <summary>
	/// Stays null until the log list request succeeds, which is why the listener methods check for
	/// null.
	/// </summary>
	private List<uRaidbossAttackLogData> ListForTableView;

	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UICanvasWidgetBase canvas2;

	[SerializeField]
	private UITexture textureDiscoverer;

	[SerializeField]
	private UITexture leaderAttack;

	[SerializeField]
	private UITexture leaderDefense;

	[SerializeField]
	private UILabel labelDiscovererName;

	[SerializeField]
	private UILabel labelDiscovererTime;

	[SerializeField]
	private TextMeshPro tmpDiscovererPowerNum;

	[SerializeField]
	private UILabel labelDiscovererRank;

	[SerializeField]
	private UILabel labelDiscovererPower;

	[SerializeField]
	private GameObject boxJoinNum;

	[SerializeField]
	private GameObject MarqueeObj;

	[SerializeField]
	private UIPartsCountDownTimer MarqueeTimer;

	[SerializeField]
	private UIButtonTween buttonProfile;

	public bool IsAlreadyEnd;

	public bool IsTutorial;

	[SerializeField]
	private UILabel labelParticipantsNum;

	[SerializeField]
	private GameObject Go_NoData;

	private uUserProfile userProfileData;

	/// <summary>
	/// When set, this takes priority over the current raid boss info, so a finished battle from
	/// history can be shown.
	/// </summary>
	public uRaidbossHistoryData RaidbossHistoryData { get; set; }

	protected override IEnumerator Init()
	{
		if (this.IsTutorial)
		{
			UISupporter.SetEnableButtonTween(this.buttonProfile, false);
		}
		this.canvas.CanvasIn();
		uRaidbossInfo infoData = masterDataManager.Instance.UserRaidbossInfo;
		int _ownerId = 0;
		int _userRaidbossId = 0;
		// DateTime.TryParse writes DateTime.MinValue on a failed parse, so DateTime.Now survives
		// only when neither source is available.
		DateTime _createTime = DateTime.Now;
		if (this.RaidbossHistoryData != null)
		{
			if (this.RaidbossHistoryData.ownerUser != null)
			{
				_ownerId = this.RaidbossHistoryData.ownerUser.userId;
			}
			_userRaidbossId = this.RaidbossHistoryData.userRaidbossId;
			DateTime.TryParse(this.RaidbossHistoryData.createTime, out _createTime);
		}
		else if (infoData != null)
		{
			if (infoData.ownerUserData != null)
			{
				_ownerId = infoData.ownerUserData.userId;
			}
			_userRaidbossId = infoData.userRaidbossData.userRaidbossId;
			DateTime.TryParse(infoData.userRaidbossData.createTime, out _createTime);
		}
		// With no owner the profile request is skipped, the discoverer widgets keep their prefab
		// contents and userProfileData stays null.
		if (_ownerId > 0)
		{
			APIRequestUserProfile request = new APIRequestUserProfile();
			request.targetUserId = _ownerId;
			request.visit = 0;
			// Yielding on the request makes the two requests run one after the other; the log
			// request starts only once the profile request has finished.
			yield return APIAgent.Instance.Access<uUserProfile>(request, delegate(uUserProfile res)
			{
				this.cbSuccessForUserProfile();
			}, delegate(APIError e)
			{
				this.cbErrorForUserProfile();
			}, null, false, false, false, false, -1, -1, 0f, false);
		}
		APIRequestRaidbossAttackLoginList request2 = new APIRequestRaidbossAttackLoginList();
		request2.userRaidbossId = _userRaidbossId;
		yield return APIAgent.Instance.Access<uRaidbossAttackLogList>(request2, delegate(uRaidbossAttackLogList res)
		{
			this.cbSuccessForRaidbossAttackLogList();
		}, delegate(APIError e)
		{
			this.cbErrorForRaidbossAttackLogList();
		}, null, false, false, false, false, -1, -1, 0f, false);
		// A finished battle hides the participant count box.
		if (this.IsAlreadyEnd)
		{
			if (this.boxJoinNum != null)
			{
				this.boxJoinNum.SetActive(false);
			}
		}
		if (this.labelDiscovererTime)
		{
			// For example, a creation time of March 5 at 14:07 is shown as "3/5 14:07".
			this.labelDiscovererTime.text = _createTime.ToString("M/d H:mm");
		}
		// Reads the log list loaded by the request above, so this must come after that yield; the
		// marquee runs only while the battle is live, the last attacker was someone else and the
		// chain limit is still in the future.
		if (!this.IsAlreadyEnd && !masterDataManager.Instance.UserRaidbossAttackLogList.LastAttackIsMe && infoData.ChainLimitTime > DateTime.Now)
		{
			this.MarqueeObj.SetActive(true);
			// At the end of the countdown the marquee fades to alpha 0 over half a second; it is
			// not deactivated.
			this.MarqueeTimer.CountdownFinishCallback = delegate
			{
				TweenAlpha.Begin(this.MarqueeObj, 0.5f, 0f);
			};
			this.MarqueeTimer.SetEndTime(infoData.ChainLimitTime);
		}
		else
		{
			this.MarqueeObj.SetActive(false);
		}
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		// Only the first canvas fades in here; canvas2 fades in after the list has been built.
		RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
	}

	private void cbSuccessForUserProfile()
	{
		this.userProfileData = masterDataManager.Instance.UserProfile;
		if (this.textureDiscoverer)
		{
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(this.userProfileData.jobData.jobAvatarId, delegate(Texture2D x)
			{
				this.textureDiscoverer.mainTexture = x;
			});
		}
		if (this.leaderAttack)
		{
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(this.userProfileData.leaderEquipment.leaderAttackCardId, this.leaderAttack, delegate(Texture2D x)
			{
				this.leaderAttack.mainTexture = x;
			}, true);
		}
		if (this.leaderDefense)
		{
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(this.userProfileData.leaderEquipment.leaderDefenseCardId, this.leaderDefense, delegate(Texture2D x)
			{
				this.leaderDefense.mainTexture = x;
			}, true);
		}
		if (this.labelDiscovererName)
		{
			this.labelDiscovererName.text = this.userProfileData.userData.nickname;
		}
		if (this.tmpDiscovererPowerNum)
		{
			// The "#,0" format adds group separators, so 1234567 becomes "1,234,567" and 0 shows
			// as "0".
			this.tmpDiscovererPowerNum.text = string.Format("{0:#,0}", this.userProfileData.userData.totalStatus);
		}
		if (this.labelDiscovererPower != null)
		{
			this.labelDiscovererPower.text = string.Format("{0:#,0}", this.userProfileData.userData.totalStatus);
		}
		if (this.labelDiscovererRank)
		{
			this.labelDiscovererRank.text = this.userProfileData.userData.level.ToString();
		}
	}

	private void cbErrorForUserProfile()
	{
	}

	private void cbSuccessForRaidbossAttackLogList()
	{
		RsUtil.StartCoroutineSafe(this, this.CreateListCoroutine());
	}

	private IEnumerator CreateListCoroutine()
	{
		// An empty list shows the no-data object, but the table is still rebuilt, with zero cells.
		this.ListForTableView = masterDataManager.Instance.UserRaidbossAttackLogList.userRaidbossLogList;
		if (this.ListForTableView.Count == 0)
		{
			this.Go_NoData.SetActive(true);
		}
		else
		{
			this.Go_NoData.SetActive(false);
		}
		this.TableView.Listener = this;
		// Waiting for Rebuild ensures GetWidgetList returns the built cells before they are
		// registered with canvas2 for its fade-in.
		yield return this.TableView.Rebuild(0, true);
		this.canvas2.AddTargetList(0, this.TableView.GetWidgetList(), null, null);
		this.canvas2.CanvasIn();
		RsUtil.StartCoroutineSafe(this, this.canvas2.FadeIn(false));
		yield break;
	}

	private void cbErrorForRaidbossAttackLogList()
	{
	}

	/// <summary>
	/// Returns 0 until the log list has arrived.
	/// </summary>
	public int NumberOfCell()
	{
		if (this.ListForTableView == null)
		{
			return 0;
		}
		return this.ListForTableView.Count;
	}

	/// <summary>
	/// Any out-of-range index gives null; a valid index gives a freshly instantiated prefab each
	/// time, which CellRemove later destroys.
	/// </summary>
	public GameObject CellForRowAtIndexPath(int index)
	{
		if (this.ListForTableView == null)
		{
			return null;
		}
		if (this.ListForTableView.Count <= index)
		{
			return null;
		}
		if (index < 0)
		{
			return null;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.PartsPrefab);
		UIPartsMonsterSubjugationBattleSituation component = gameObject.GetComponent<UIPartsMonsterSubjugationBattleSituation>();
		// IsAlreadyEnd is passed to each part along with its log entry.
		component.SetParam(this.ListForTableView[index], this.IsAlreadyEnd);
		return gameObject;
	}

	public void CellRemove(int index, GameObject obj)
	{
		UnityEngine.Object.Destroy(obj);
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void OnClick_Profile()
	{
		// Nothing happens unless the profile request succeeded; with no owner or a failed request
		// userProfileData is null.
		if (this.userProfileData == null)
		{
			return;
		}
		masterDataManager.profileWork.TargetUserId = this.userProfileData.userData.userId;
		RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile", true, null, null, false);
	}
}

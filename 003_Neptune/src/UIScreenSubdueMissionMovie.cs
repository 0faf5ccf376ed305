/*
 * Plays a subjugation movie screen and then routes to the next screen. Init clears talk state and
 * runs the init callback. If the raidboss movie info has an ending id above 1, it sends a
 * world-quest movie request and a movie list request. It then requests the SubduePlayFlagList
 * constant and hides the skip panel. OnShown starts Play, which builds one animation part through
 * PlayAnimation and polls it every frame until it finishes. FinishFadeOut then fades out and picks
 * the destination. Boot sets raidbossId and isRareRaid, which PlayAnimation and FinishFadeOut
 * later read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScreenSubdueMissionMovie : UIScreen
{
	public void SetInitCallback(Action callback)
	{
		this.IniCallback = callback;
	}

	public void SetFinishCallback(Action callback)
	{
		this.finishCallback = callback;
	}

	protected override global::System.Collections.IEnumerator Init()
	{
		RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
		if (this.IniCallback != null)
		{
			this.IniCallback();
		}
		// Both ids fall back to 0 when there is no movie info; they are only logged here.
		int _raidOpId = (!(masterDataManager.Instance.QuestRaidbossMovieInfo == null)) ? masterDataManager.Instance.QuestRaidbossMovieInfo.openingRaidbossId : 0;
		int _raidEdId = (!(masterDataManager.Instance.QuestRaidbossMovieInfo == null)) ? masterDataManager.Instance.QuestRaidbossMovieInfo.endingRaidbossId : 0;
		LogHelper.Log("dev_log ::::: _raidOpId : " + _raidOpId);
		LogHelper.Log("dev_log ::::: _raidEdId : " + _raidEdId);
		// The request runs only for an ending id of 2 or more. An id of 0 or 1 skips it, as does
		// missing movie info.
		if (masterDataManager.Instance.QuestRaidbossMovieInfo != null && masterDataManager.Instance.QuestRaidbossMovieInfo.endingRaidbossId > 1)
		{
			int _raidbossId = masterDataManager.Instance.QuestRaidbossMovieInfo.endingRaidbossId;
			int _movieId = UISupporter.GetSubdueMovieId(_raidbossId, false);
			List<APIRequestBase> _requestList = new List<APIRequestBase>();
			APIRequestWorldQuestMovie _tmp = new APIRequestWorldQuestMovie();
			_tmp.worldMovieId = _movieId;
			_requestList.Add(_tmp);
			_requestList.Add(new APIRequestWorldQuestMovieList());
			// Both handlers are empty, so nothing is done with the response in this method.
			yield return APIAgent.Instance.Access<APIResponseBase>(_requestList, delegate(APIResponseBase res)
			{
			}, delegate(APIError e)
			{
			}, false, false, false, false, -1, -1, 0f, false);
		}
		// PlayAnimation later reads SubduePlayFlagList from DataBaseUnityConst to choose between
		// the full and short rare movie.
		APIRequestDatabaseUnityConst _tmp2 = new APIRequestDatabaseUnityConst();
		_tmp2.unityKey = "SubduePlayFlagList";
		yield return APIAgent.Instance.Access<uDataBaseUnityConst>(_tmp2, delegate(uDataBaseUnityConst res)
		{
		}, delegate(APIError e)
		{
		}, null, false, false, false, false, -1, -1, 0f, false);
		// The skip panel's depth rises by SKIP_DEPTH each time Init runs. The panel stays hidden
		// until PlayAnimation starts an opening movie.
		this.skip.depth += UIScreenSubdueMissionMovie.SKIP_DEPTH;
		this.skip.gameObject.SetActive(false);
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.Play());
	}

	public void BootAsDebug()
	{
		this.isDebug = true;
	}

	/// <summary>
	/// If no raidboss data exists for the id, isRareRaid keeps its previous value (false by
	/// default). raidbossId is still stored and later decides the web view route.
	/// </summary>
	public void Boot(int raidbossId)
	{
		this.raidbossId = raidbossId;
		RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(raidbossId);
		if (raidbossData != null)
		{
			this.isRareRaid = (raidbossData.RaidbossType == RaidbossData.eRaidbossType.Rare);
		}
	}

	private IEnumerator Play()
	{
		// The part is kept in a field so OnClick_SkipButton can forward skip presses to it.
		this.animation = this.PlayAnimation();
		while (!this.animation.IsFinish())
		{
			yield return null;
		}
		this.OnFinish();
		yield break;
	}

	/// <summary>
	/// For rare raids, a constant value that parses to exactly 1 picks the short prefab. A missing
	/// or unparsable value, or any other number, picks the full one. For other raids, an ending id
	/// takes precedence over an opening id. MissionClearMovieType becomes 2 for an ending and 1 for
	/// an opening.
	/// </summary>
	private UIAnimationSubdueBase PlayAnimation()
	{
		UIAnimationSubdueBase result = null;
		if (this.isRareRaid)
		{
			bool isShortMovie = false;
			uDataBaseUnityConstData _data = masterDataManager.Instance.DataBaseUnityConst.SubduePlayFlagList;
			if (_data != null)
			{
				int test = 0;
				if (int.TryParse(_data.unityValue, out test))
				{
					isShortMovie = (test == 1);
				}
			}
			if (!isShortMovie)
			{
				UIMonsterSubjugationMisson _obj = RsGUIManager.CreateUI<UIMonsterSubjugationMisson>("SubdueMission/UIMonsterSubjugationMisson", this.rootObject, true);
				_obj.Boot(this.raidbossId);
				result = _obj;
			}
			else
			{
				UIMonsterSubjugationMisson _obj2 = RsGUIManager.CreateUI<UIMonsterSubjugationMisson>("SubdueMission/UIMonsterSubjugationMissonShort", this.rootObject, true);
				_obj2.Boot(this.raidbossId);
				result = _obj2;
			}
		}
		else
		{
			// These are the defaults: type 0 with the opening id. They stay in place when both ids
			// are 0.
			masterDataManager.questWork.MissionClearRaidbossId = masterDataManager.Instance.QuestRaidbossMovieInfo.openingRaidbossId;
			masterDataManager.questWork.MissionClearMovieType = 0;
			if (masterDataManager.Instance.QuestRaidbossMovieInfo.endingRaidbossId != 0)
			{
				masterDataManager.questWork.MissionClearMovieType = 2;
				masterDataManager.questWork.MissionClearRaidbossId = masterDataManager.Instance.QuestRaidbossMovieInfo.endingRaidbossId;
				RaidbossData _data2 = masterDataManager.Instance.GetRaidbossData(masterDataManager.questWork.MissionClearRaidbossId);
				UIPartsSubdueMissionED _obj3 = RsGUIManager.CreateUI<UIPartsSubdueMissionED>("Animation/UIPartsSubdueMissionED", this.rootObject, true);
				_obj3.Boot(_data2.RaidbossId);
				result = _obj3;
				// An ending for raidboss 1 marks isDamoEd, which sends FinishFadeOut to the event
				// opening screen instead of the usual routes.
				if (_data2.RaidbossId == 1)
				{
					this.isDamoEd = true;
				}
			}
			else if (masterDataManager.Instance.QuestRaidbossMovieInfo.openingRaidbossId != 0)
			{
				masterDataManager.questWork.MissionClearMovieType = 1;
				masterDataManager.questWork.MissionClearRaidbossId = masterDataManager.Instance.QuestRaidbossMovieInfo.openingRaidbossId;
				RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(masterDataManager.questWork.MissionClearRaidbossId);
				// Opening id 1 uses the DamoOP part and any other id uses OP3. Both get this
				// screen as parent and show the skip button.
				if (masterDataManager.Instance.QuestRaidbossMovieInfo.openingRaidbossId == 1)
				{
					UIAnimationParts_SubdueMission_DamoOP _obj4 = RsGUIManager.CreateUI<UIAnimationParts_SubdueMission_DamoOP>("SubdueMission/UIAnimationParts_SubdueMission_DamoOP", this.rootObject, true);
					_obj4.Boot(raidbossData.RaidbossId);
					result = _obj4;
					_obj4.parent = this;
					this.skip.gameObject.SetActive(true);
				}
				else
				{
					UIAnimationParts_SubdueMission_OP3 _obj5 = RsGUIManager.CreateUI<UIAnimationParts_SubdueMission_OP3>("SubdueMission/UIAnimationParts_SubdueMission_OP3", this.rootObject, true);
					_obj5.Boot(raidbossData.RaidbossId);
					result = _obj5;
					_obj5.parent = this;
					this.skip.gameObject.SetActive(true);
				}
			}
		}
		return result;
	}

	private void OnFinish()
	{
		RsUtil.StartCoroutineSafe(this, this.FinishFadeOut());
	}

	/// <summary>
	/// The Unity object check also treats a destroyed skip panel as absent.
	/// </summary>
	public void SetSkipButton(bool sw)
	{
		if (this.skip)
		{
			this.skip.gameObject.SetActive(sw);
		}
	}

	/// <summary>
	/// The button is hidden after the press is forwarded, even when no animation exists yet.
	/// </summary>
	public void OnClick_SkipButton()
	{
		if (this.animation != null)
		{
			this.animation.OnClick_SkipButton();
		}
		this.SetSkipButton(false);
	}

	/// <summary>
	/// Waits the fade controller's Time in seconds, then takes the first matching route: isDamoEd,
	/// then debug, then raidbossId &gt; 0, then finishCallback. If none match, it opens the world
	/// quest list with its stage list booted.
	/// </summary>
	private IEnumerator FinishFadeOut()
	{
		this.panelfadeOut.depth = 150;
		this.controllerFadeOut.AnimationSequence();
		yield return new WaitForSeconds(this.controllerFadeOut.Time);
		APIAgent.Instance.ForceHideConnectingIndicator();
		if (this.isDamoEd)
		{
			RsGUIManager.ReqScreen<UIScreenEventOp>("UIScreenEventOp", true, false, false, null);
			// EventType is set after the event screen is requested.
			masterDataManager.eventWork.EventType = UIScreenEventOp.MISSION_ED_ID;
			yield break;
		}
		if (this.isDebug)
		{
			if (this.finishCallback != null)
			{
				this.finishCallback();
			}
			yield break;
		}
		LogHelper.Log("dev_log >>>>> raidbossId : " + this.raidbossId);
		// raidbossId is 0 unless Boot was called with a positive id, so only booted rare bosses
		// reach the web view.
		if (this.raidbossId > 0)
		{
			masterDataManager.Instance.webviewUrl = "simpleView/Index?page=RareRaidbossTop&isWebViewLaunch=1";
			masterDataManager.Instance.webviewHeader = "緊急指令Top";
			RsGUIManager.ReqScreen("UIScreenOnlyWebView", true, false, false, null);
			yield break;
		}
		if (this.finishCallback != null)
		{
			LogHelper.Log("dev_log >>>>> finishCallback");
			this.finishCallback();
			yield break;
		}
		Action<UIScreenWorldQuestList> _callbackScreen = delegate(UIScreenWorldQuestList screen)
		{
			screen.BootStageList();
		};
		RsGUIManager.ReqScreen<UIScreenWorldQuestList>("Quest/UIScreenWorldQuestList", true, false, false, _callbackScreen);
		yield break;
	}

	[SerializeField]
	private GameObject rootObject;

	[SerializeField]
	private AnimationTransformController controllerFadeOut;

	[SerializeField]
	private UIPanel panelfadeOut;

	[SerializeField]
	private UIPanel skip;

	private UIAnimationSubdueBase animationBase;

	private bool isTalkFinish;

	/// <summary>
	/// Offset added to the skip panel's depth in Init.
	/// </summary>
	private static readonly int SKIP_DEPTH = 200;

	private Action IniCallback;

	private Action finishCallback;

	private UIAnimationSubdueBase animation;

	private bool isDebug;

	private int raidbossId;

	private bool isRareRaid;

	/// <summary>
	/// Set only for the raidboss 1 ending movie.
	/// </summary>
	private bool isDamoEd;
}

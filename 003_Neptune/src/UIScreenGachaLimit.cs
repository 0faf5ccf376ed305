/*
 * Drives a limited-time gacha screen that runs in one of two modes, chosen in Init from the
 * theme's DisplayData9: a Light/Dark mode picked by categorySubId, or a numbered-series mode. Init
 * fills the info struct, loads data through the request list, then SetView builds the timer, logo,
 * bonus panels and draw buttons. A button handler records the theme and step, OnClick opens the
 * confirm dialog, and the result flow runs ShowResultCoroutine, then ShowBonus, then AfterResult,
 * which calls Init again. CoroutineExecEnd waits for any open dialog, then reports the next gacha
 * in the set and returns to the gacha top screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIScreenGachaLimit : UIScreenGachaBase
{
	/// <summary>
	/// Values start at 1 so that categorySubId casts straight to a type, and so that type minus one
	/// indexes the two-entry key arrays in SetToggleTimer and CoroutineExecEnd.
	/// </summary>
	public enum LimitGachaType
	{
		Dark = 1,
		Light,
		Total
	}

	/// <summary>
	/// Per-mode settings written once in Init and read by the request list, the timer, OnClick and
	/// OnClick_News.
	/// </summary>
	private struct Info
	{
		public UIScreenGachaLimit.LimitGachaType type;

		public string name;

		public string gachaDetail;

		public int sceneId_01;

		public int sceneId_10;

		public int sceneId_10_SP;

		public int timerIndex;

		public bool toggle;

		public UILabel labelTimer;

		public UIPartsGachaTimer.VIEW_TYPE timerType;

		public APIRequestUserMarquee.CATEGORY category;

		public SoundManager.BGM_ID bgmId;
	}

	[SerializeField]
	private UIScrollView scrollView;

	[SerializeField]
	private UITable table;

	[SerializeField]
	private UICompositeToggle toggleTitle;

	[SerializeField]
	private UICompositeToggle toggleLogo;

	/// <summary>
	/// Read in pairs from a start index: labelTimers[n] is the remaining-time label and
	/// labelTimers[n+1] the remaining-days label.
	/// </summary>
	[SerializeField]
	private UILabel[] labelTimers;

	[SerializeField]
	private UILabel labelLimitTimer_Time;

	[SerializeField]
	private UILabel labelLimitTimer_Day;

	/// <summary>
	/// Set in SetView from the gachaLimitShowBonusGetNum constant; when false, CreatePanelList
	/// passes -1 instead of the real get count.
	/// </summary>
	private bool isShowGetNum;

	/// <summary>
	/// Next step number for the main and special themes, meaning setNum + 1, or 0 when there is no
	/// status. SetView fills them and SetGachaMenu passes them to the menu dialog.
	/// </summary>
	private int mainStepNum;

	private int specialStepNum;

	private int stepNum;

	private GachaLocalStepData gachaStepData;

	public UIPartsCommonGachaBtn commonGachaButton;

	private UIScreenGachaLimit.Info info;

	[SerializeField]
	private UIButtonTween[] buttons;

	[SerializeField]
	private UILabel[] counters;

	[SerializeField]
	private UITexture[] textures;

	[SerializeField]
	private UIPartsGachaLimitPanelList panelListBase;

	[SerializeField]
	private UIPartsGachaLimitPanel panelBase;

	/// <summary>
	/// True when the theme's DisplayData9 is 0, selecting the Light/Dark mode over the
	/// numbered-series mode.
	/// </summary>
	private bool isLimit_LightOrDark;

	/// <summary>
	/// Forwarded to the confirm dialog only for multi draws. It is 7 for the default ten-draw, or 6
	/// when the step data asks for a different multi button, 6 for the red button and 5 for the
	/// blue one.
	/// </summary>
	private int buttonBitIndex = 7;

	/// <summary>
	/// Kept across repeated Init calls so CreatePanelList can reuse existing rows by line instead
	/// of making duplicates.
	/// </summary>
	private List<UIPartsGachaLimitPanelList> panelList = new List<UIPartsGachaLimitPanelList>();

	protected override IEnumerator Init()
	{
		this.m_gachaThemeId = this.gachaTheme.gachaThemeId;
		GachaThemeData gachaThemeData = masterDataManager.Instance.GetGachaThemeData(this.gachaThemeId);
		// DisplayData9 of 0 means Light/Dark mode. Any other value (1 to 3) picks the series
		// category below, for example 2 maps to GACHA_LIMIT_2ND.
		this.isLimit_LightOrDark = ((gachaThemeData.DisplayData9 != 0) ? false : true);
		if (this.isLimit_LightOrDark)
		{
			this.info.type = (UIScreenGachaLimit.LimitGachaType)this.categorySubId;
			// With no default case, an out-of-range categorySubId leaves info holding whatever it
			// held before.
			switch (this.info.type)
			{
			case UIScreenGachaLimit.LimitGachaType.Dark:
				this.info.name = "Dark";
				this.info.gachaDetail = "LimitGachaDarkDetail";
				this.info.sceneId_01 = 5;
				this.info.sceneId_10 = 6;
				this.info.sceneId_10_SP = 28;
				this.info.category = APIRequestUserMarquee.CATEGORY.GACHA_LIMIT_DARK;
				this.info.timerIndex = 1;
				this.info.timerType = UIPartsGachaTimer.VIEW_TYPE.ENDTIME;
				this.info.bgmId = SoundManager.BGM_ID._BGM063;
				this.info.toggle = false;
				break;
			case UIScreenGachaLimit.LimitGachaType.Light:
				this.info.name = "Light";
				this.info.gachaDetail = "LimitGachaLightDetail";
				this.info.sceneId_01 = 3;
				this.info.sceneId_10 = 4;
				this.info.sceneId_10_SP = 27;
				this.info.category = APIRequestUserMarquee.CATEGORY.GACHA_LIMIT_LIGHT;
				this.info.timerIndex = 3;
				this.info.timerType = UIPartsGachaTimer.VIEW_TYPE.ONLY_DAY;
				this.info.bgmId = SoundManager.BGM_ID._BGM064;
				this.info.toggle = true;
				break;
			}
		}
		else
		{
			APIRequestUserMarquee.CATEGORY[] categories = new APIRequestUserMarquee.CATEGORY[]
			{
				APIRequestUserMarquee.CATEGORY.GACHA_LIMIT_1ST,
				APIRequestUserMarquee.CATEGORY.GACHA_LIMIT_2ND,
				APIRequestUserMarquee.CATEGORY.GACHA_LIMIT_3RD
			};
			this.info.type = (UIScreenGachaLimit.LimitGachaType)this.categorySubId;
			this.info.name = "Light";
			this.info.gachaDetail = "LimitGachaDetail";
			this.info.sceneId_01 = 32;
			this.info.sceneId_10 = 33;
			// A DisplayData9 above 3 would index past this array.
			this.info.category = categories[gachaThemeData.DisplayData9 - 1];
			this.info.timerIndex = 3;
			this.info.timerType = UIPartsGachaTimer.VIEW_TYPE.ONLY_DAY;
			this.info.bgmId = SoundManager.BGM_ID._BGM064;
			this.info.toggle = true;
		}
		// info must be filled first, because the request list built for loading reads
		// info.category.
		this.SetInitScreen(this.info.bgmId);
		yield return this.ApiAccess();
		yield return RsUtil.StartCoroutineSafe(this, this.SetView(true));
	}

	/// <summary>
	/// Builds the loading batch: the marquee for this mode's category, the status of the main and
	/// any special theme, bonus data, the player's avatars, and the unity constants. A time request
	/// is added only when a state timer exists.
	/// </summary>
	protected override List<APIRequestBase> CreateRequestList_Init(int gachaThemeId)
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		APIRequestUserMarquee aPIRequestUserMarquee = new APIRequestUserMarquee();
		aPIRequestUserMarquee.SetCategory(this.info.category);
		requestList.Add(aPIRequestUserMarquee);
		APIRequestGachaStatus aPIRequestGachaStatus = new APIRequestGachaStatus();
		aPIRequestGachaStatus.gachaThemeIds = new List<int>();
		aPIRequestGachaStatus.gachaThemeIds.Add(this.MainGachaTheme.gachaThemeId);
		if (this.SpecialGachaTheme != null)
		{
			aPIRequestGachaStatus.gachaThemeIds.Add(this.SpecialGachaTheme.gachaThemeId);
		}
		requestList.Add(aPIRequestGachaStatus);
		APIRequestGachaLimitBonus aPIRequestGachaLimitBonus = new APIRequestGachaLimitBonus();
		aPIRequestGachaLimitBonus.gachaThemeId = gachaThemeId;
		requestList.Add(aPIRequestGachaLimitBonus);
		APIRequestJobAvatarList aPIRequestJobAvatarList = new APIRequestJobAvatarList();
		aPIRequestJobAvatarList.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		requestList.Add(aPIRequestJobAvatarList);
		APIRequestDatabaseUnityConstList aPIRequestDatabaseUnityConstList = new APIRequestDatabaseUnityConstList();
		aPIRequestDatabaseUnityConstList.unityKeyList = new List<string>();
		aPIRequestDatabaseUnityConstList.unityKeyList.Add("preReleaseExtendRewardIds");
		aPIRequestDatabaseUnityConstList.unityKeyList.Add("gachaLimitShowBonusGetNum");
		// Each mode requests its own set-list constant. SetToggleTimer and CoroutineExecEnd later
		// read the set list that matches the same mode.
		if (this.isLimit_LightOrDark)
		{
			aPIRequestDatabaseUnityConstList.unityKeyList.Add("gachaLimitSetList");
		}
		else
		{
			aPIRequestDatabaseUnityConstList.unityKeyList.Add("gachaSetList");
		}
		requestList.Add(aPIRequestDatabaseUnityConstList);
		if (this.stateTimer != null)
		{
			requestList.Add(new APIRequestSystemGetTime());
		}
		return requestList;
	}

	protected override IEnumerator SetView(bool _anim = true)
	{
		LogHelper.Log("LimitGacha : SetView");
		this.TopObject.SetActive(true);
		// Clears the step data so a stale ten-draw dialog text is not reused before a button
		// handler sets it again.
		this.gachaStepData = null;
		this.SetViewCristal();
		this.isShowDialog = true;
		this.SetTimer();
		this.SetToggleTimer(this.info.timerIndex, this.info.timerType);
		if (masterDataManager.Instance.DataBaseUnityConst != null)
		{
			uDataBaseUnityConstData gachaShowBonusGetNum = masterDataManager.Instance.DataBaseUnityConst.gachaLimitShowBonusGetNum;
			if (gachaShowBonusGetNum != null)
			{
				// int.Parse throws if the constant is not an integer. A value of 0 hides the get
				// counts.
				int showBonusGetNum = int.Parse(gachaShowBonusGetNum.unityValue);
				this.isShowGetNum = ((showBonusGetNum != 0) ? true : false);
			}
		}
		this.toggleTitle.SetBooleanValue(this.info.toggle);
		// Only the series mode swaps the logo. The index is 2 + (DisplayData9 - 1), so series 1
		// gives index 2 and series 3 gives index 4.
		if (!this.isLimit_LightOrDark && (UnityEngine.Object)this.toggleLogo != (UnityEngine.Object)null)
		{
			GachaThemeData gachaThemeData = masterDataManager.Instance.GetGachaThemeData(this.MainGachaTheme.gachaThemeId);
			if (gachaThemeData != null)
			{
				int idx = 2 + (gachaThemeData.DisplayData9 - 1);
				this.toggleLogo.SetIndexValue(idx);
			}
		}
		// Started without waiting, so the rest of SetView runs while the panels are built.
		RsUtil.StartCoroutineSafe(this, this.CreatePanelList());
		this.mainStepNum = (this.specialStepNum = 0);
		if (this.MainGachaTheme != null)
		{
			APIResponseGachaStatusItem status = masterDataManager.Instance.GachaStatus.GetGachaStatus(this.MainGachaTheme.gachaThemeId);
			if (status != null)
			{
				// setNum + 1 gives the upcoming step, for example setNum 0 gives step 1. With no
				// status the step stays 0.
				this.mainStepNum = status.setNum + 1;
			}
		}
		if (this.SpecialGachaTheme != null)
		{
			APIResponseGachaStatusItem status = masterDataManager.Instance.GachaStatus.GetGachaStatus(this.SpecialGachaTheme.gachaThemeId);
			if (status != null)
			{
				this.specialStepNum = status.setNum + 1;
			}
		}
		this.commonGachaButton.SetCommonGachaBtn2(this, this.multiCount, this.mainStepNum, this.specialStepNum, true);
		if (_anim)
		{
			if (this.canvas != null)
			{
				this.canvas.CanvasIn();
				RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
			}
			if (this.AnimController != null)
			{
				this.AnimController.AnimationSequence();
			}
		}
		RsUtil.StartCoroutineSafe(this, this.SetViewCoroutine(true));
		yield break;
	}

	/// <summary>
	/// Groups the local limit data into one panel row per Line and one panel per BonusLevel within
	/// a row, then pushes server bonus counts and extra reward ids onto those panels.
	/// </summary>
	private IEnumerator CreatePanelList()
	{
		List<UIPartsGachaLimitPanel> panels = new List<UIPartsGachaLimitPanel>();
		List<GachaLocalLimitData> data = masterDataManager.Instance.GetGachaLocalLimitData(this.gachaThemeId);
		LogHelper.Log(" ######################## data : " + data.Count);
		foreach (GachaLocalLimitData item in data)
		{
			// Rows and panels that already exist from an earlier call are found here and reused,
			// so repeated Init calls do not add duplicates.
			UIPartsGachaLimitPanelList panelList = this.panelList.Find((UIPartsGachaLimitPanelList x) => x.line == item.Line);
			if (panelList == null)
			{
				GameObject go = UnityEngine.Object.Instantiate(this.panelListBase.gameObject) as GameObject;
				go.SetActive(true);
				go.transform.parent = this.table.transform;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;
				panelList = go.GetComponent<UIPartsGachaLimitPanelList>();
				panelList.SetPanelList(item.Line);
				this.panelList.Add(panelList);
			}
			UIPartsGachaLimitPanel panel = panelList.panels.Find((UIPartsGachaLimitPanel x) => x.bonusLevel == item.BonusLevel);
			if (panel == null)
			{
				GameObject go = UnityEngine.Object.Instantiate(this.panelBase.gameObject) as GameObject;
				go.SetActive(true);
				panel = go.GetComponent<UIPartsGachaLimitPanel>();
				panel.SetPanel(item);
				panelList.AddPanel(panel);
				// Sorted after each insert so the row keeps its panel order however the data is
				// ordered.
				panelList.Sort();
			}
			panels.Add(panel);
		}
		foreach (APIResponseGachaLimitBonusData item2 in masterDataManager.Instance.GachaLimitBonus.limitList)
		{
			// Matches on bonusLevel only, so if two rows share a level, the first panel collected
			// receives the bonus.
			UIPartsGachaLimitPanel panel2 = panels.Find((UIPartsGachaLimitPanel x) => x.bonusLevel == item2.bonusLevel);
			if (panel2 != null)
			{
				int getNum = (!this.isShowGetNum) ? (-1) : item2.getNum;
				panel2.SetParam(getNum, item2.extendRewardIds.ToArray());
			}
		}
		// Waits one frame so the newly parented objects exist before the table is told to lay them
		// out again.
		yield return null;
		if (this.table != null)
		{
			this.table.repositionNow = true;
		}
		yield break;
	}

	/// <summary>
	/// Picks which timer label pair to use and which view type to show. If the set list shows
	/// another gacha coming next, it writes that gacha's name into both limit-timer labels and uses
	/// pair 2 with a day-only view. Otherwise it uses pair 0 with the end time. With no set list,
	/// the caller's index is kept.
	/// </summary>
	protected override void SetToggleTimer(int startIndex, UIPartsGachaTimer.VIEW_TYPE viewType = UIPartsGachaTimer.VIEW_TYPE.ENDTIME)
	{
		if (this.isLimit_LightOrDark)
		{
			APIResponseGachaLimitSetList setList = masterDataManager.Instance.GachaLimitSetList;
			if (setList != null)
			{
				int j = 0;
				// A linear search for the current sub id. If it is not found, j ends at Count and
				// the branch below treats that like being last.
				while (j < setList.setList.Count && this.categorySubId != setList.setList[j])
				{
					j++;
				}
				// This is the last entry or is not found, so there is no next gacha. For example,
				// setList [1,2] with categorySubId 1 gives j 0, the next entry is 2, and the Light
				// timer key is shown.
				if (j + 1 >= setList.setList.Count)
				{
					startIndex = 0;
					viewType = UIPartsGachaTimer.VIEW_TYPE.ENDTIME;
				}
				else
				{
					int today = setList.setList[j + 1];
					string[] timer = new string[]
					{
						"GACHA_LIMIT_DARK_TIMER",
						"GACHA_LIMIT_LIGHT_TIMER"
					};
					this.labelLimitTimer_Day.text = (this.labelLimitTimer_Time.text = masterDataManager.Instance.MessageForKey(timer[today - 1]));
					startIndex = 2;
					viewType = UIPartsGachaTimer.VIEW_TYPE.ONLY_DAY;
				}
			}
		}
		else
		{
			// The series set list has parallel lists, themeList and seqList. The theme's sequence
			// number is found through its position in themeList, and stays 0 if the theme is
			// absent.
			APIResponseGachaLimitSetList setList = masterDataManager.Instance.GachaSetList.GetSetList(this.gachaThemeId);
			if (setList != null)
			{
				int idx4 = 0;
				int today2 = 0;
				int themeIndex = setList.themeList.FindIndex((int x) => x == this.gachaThemeId);
				if (0 <= themeIndex)
				{
					idx4 = setList.seqList[themeIndex];
				}
				string[] timer2 = new string[]
				{
					"GACHA_LIMIT_1ST_TIMER",
					"GACHA_LIMIT_2ND_TIMER",
					"GACHA_LIMIT_3ND_TIMER"
				};
				today2 = idx4;
				// Takes the first sequence number present within the next three. For example,
				// seqList [1,3] with the theme at 1 checks 2, then finds 3, so today2 becomes 3
				// and the third timer key is used.
				for (int j = 1; j <= timer2.Length; j++)
				{
					if (setList.seqList.Contains(idx4 + j))
					{
						today2 = idx4 + j;
						break;
					}
				}
				if (today2 == idx4)
				{
					startIndex = 0;
					viewType = UIPartsGachaTimer.VIEW_TYPE.ENDTIME;
				}
				else
				{
					string s = masterDataManager.Instance.MessageForKey(timer2[today2 - 1]);
					this.labelLimitTimer_Day.text = (this.labelLimitTimer_Time.text = s);
					startIndex = 2;
					viewType = UIPartsGachaTimer.VIEW_TYPE.ONLY_DAY;
				}
			}
		}
		// labelTimers needs at least startIndex + 2 entries. When the set list is missing, Light's
		// timerIndex 3 means five labels are needed.
		this.stateTimer.labelRemainTime = this.labelTimers[startIndex];
		this.stateTimer.labelRemainDays = this.labelTimers[startIndex + 1];
		LogHelper.Log(" ################### SetToggleTimer startIndex : " + startIndex);
		// The base receives the index of the days label, that is startIndex + 1.
		base.SetToggleTimer(startIndex + 1, viewType);
	}

	/// <summary>
	/// The default ten-draw always plays the main theme. The step data's multiButtonType picks
	/// button bit 6 when nonzero and 7 otherwise, including when there is no step data.
	/// </summary>
	public override void OnClick_DoTen()
	{
		int stepNum = 0;
		APIResponseGachaStatusItem mainGachaStatus = masterDataManager.Instance.GachaStatus.GetGachaStatus(this.MainGachaTheme.gachaThemeId);
		if (mainGachaStatus != null)
		{
			stepNum = mainGachaStatus.setNum + 1;
		}
		this.playGachaThemeId = this.MainGachaTheme.gachaThemeId;
		this.gachaStepData = masterDataManager.Instance.GetGachaLocalStepData(this.playGachaThemeId, stepNum, true);
		if (this.gachaStepData == null)
		{
			this.buttonBitIndex = 7;
		}
		else
		{
			this.buttonBitIndex = ((this.gachaStepData.multiButtonType != 0) ? 6 : 7);
		}
		this.OnClick(this.multiCount);
	}

	public void OnClick_DoTen_Red()
	{
		int stepNum = 0;
		// Uses the special theme when one exists and falls back to the main theme otherwise.
		APIResponseGachaTheme mainGacha = (!(this.SpecialGachaTheme == null)) ? this.SpecialGachaTheme : this.MainGachaTheme;
		APIResponseGachaStatusItem mainGachaStatus = masterDataManager.Instance.GachaStatus.GetGachaStatus(mainGacha.gachaThemeId);
		if (mainGachaStatus != null)
		{
			stepNum = mainGachaStatus.setNum + 1;
		}
		this.playGachaThemeId = mainGacha.gachaThemeId;
		this.gachaStepData = masterDataManager.Instance.GetGachaLocalStepData(this.playGachaThemeId, stepNum, true);
		this.buttonBitIndex = 6;
		this.OnClick(this.multiCount);
	}

	public void OnClick_DoTen_Blue()
	{
		int stepNum = 0;
		APIResponseGachaStatusItem mainGachaStatus = masterDataManager.Instance.GachaStatus.GetGachaStatus(this.MainGachaTheme.gachaThemeId);
		if (mainGachaStatus != null)
		{
			stepNum = mainGachaStatus.setNum + 1;
		}
		this.playGachaThemeId = this.MainGachaTheme.gachaThemeId;
		this.gachaStepData = masterDataManager.Instance.GetGachaLocalStepData(this.playGachaThemeId, stepNum, true);
		this.buttonBitIndex = 5;
		this.OnClick(this.multiCount);
	}

	/// <summary>
	/// Opens the draw confirmation. A single draw uses the one-draw message and sceneId_01; a multi
	/// draw uses the ten-draw message and sceneId_10, unless the step data supplies its own text.
	/// sceneId is then played after the result.
	/// </summary>
	protected override void OnClick(int count)
	{
		// Guards against a second press while a dialog from an earlier press is still being
		// handled.
		if (this.IsCalledButton())
		{
			return;
		}
		LogHelper.Log("RareGacha : m_CrystalNum : " + this.m_CrystalNum);
		LogHelper.Log("RareGacha : multiCount : " + this.multiCount);
		LogHelper.Log("RareGacha : masterDataManager.Instance.UserStatus.playerInfo.crystal : " + masterDataManager.Instance.UserStatus.playerInfo.crystal);
		LogHelper.Log("RareGacha : m_CrystalFreeNum : " + this.m_CrystalFreeNum);
		LogHelper.Log("RareGacha : multiCount : " + this.multiCount);
		LogHelper.Log("RareGacha : masterDataManager.Instance.UserStatus.playerInfo.crystalFree : " + masterDataManager.Instance.UserStatus.playerInfo.crystalFree);
		// Both the dialog's close path and a failed request reset button_called and refresh the
		// crystal display, so the buttons work again.
		UIDialogGachaCommonConfirm dialog = RsGUIManager.ReqDialog<UIDialogGachaCommonConfirm>("Gacha/UIDialogGachaCommonConfirm", true, delegate(int x)
		{
			this.button_called = false;
			this.SetViewCristal();
		}, null);
		if (dialog == null)
		{
			this.button_called = false;
			this.SetViewCristal();
		}
		else
		{
			string desText = string.Empty;
			if (count == 1)
			{
				desText = masterDataManager.Instance.MessageForKey("GACHA_LIMIT_DIALOG_MESSAGE_1");
				this.sceneId = this.info.sceneId_01;
			}
			else
			{
				desText = masterDataManager.Instance.MessageForKey("GACHA_LIMIT_DIALOG_MESSAGE_10_2ND");
				this.sceneId = this.info.sceneId_10;
				if (this.gachaStepData != null)
				{
					string dialogText = this.gachaStepData.DialogText;
					// A DialogText of "0" means the step has no custom text, so the default
					// message is kept.
					if (!dialogText.Equals("0"))
					{
						desText = dialogText;
					}
					this.sceneId = this.info.sceneId_10;
				}
			}
			dialog.NoteText = desText;
			dialog.gachaThemeId = this.playGachaThemeId;
			dialog.m_IsMulti = ((count != 1) ? true : false);
			dialog.callback = delegate(int pCode, int cost)
			{
				this.DoGacha(pCode, cost);
			};
			dialog.closeCallback = delegate
			{
				this.CloseDialogGacha();
			};
			dialog.m_gachaTryNum = this.m_gachaTryNum;
			// The button bit is set only for multi draws, so a single draw leaves the dialog's own
			// value.
			if (dialog.m_IsMulti)
			{
				dialog.buttonBitIndex = this.buttonBitIndex;
			}
		}
		this.showDialog = dialog;
		this.isShowDialog = true;
	}

	/// <summary>
	/// Builds the play request for the theme chosen by the last button handler, followed by
	/// refreshes of cards, items, user status and avatars so the screen shows the new holdings.
	/// </summary>
	protected override List<APIRequestBase> CreateRequestList_DoGacha(int _playCount, int _assetValue)
	{
		List<APIRequestBase> list = new List<APIRequestBase>();
		APIRequestGachaPlay aPIRequestGachaPlay = new APIRequestGachaPlay();
		aPIRequestGachaPlay.gachaThemeId = this.playGachaThemeId;
		aPIRequestGachaPlay.priceType = 2;
		aPIRequestGachaPlay.assetValue = _assetValue;
		aPIRequestGachaPlay.playCount = _playCount;
		list.Add(aPIRequestGachaPlay);
		list.Add(new APIRequestCardList());
		list.Add(new APIRequestItemList());
		list.Add(new APIRequestUserStatus());
		APIRequestJobAvatarList aPIRequestJobAvatarList = new APIRequestJobAvatarList();
		aPIRequestJobAvatarList.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		list.Add(aPIRequestJobAvatarList);
		this.SetRequestSsrReview(list);
		return list;
	}

	protected override void OnClick_News()
	{
		// Opens the detail dialog with a fixed title string and the detail key for the current
		// mode.
		this.OpenDialogDetail("新規追加武具", this.info.gachaDetail, this.gachaThemeId);
	}

	/// <summary>
	/// The special theme id and step are set only when a special theme exists; otherwise the dialog
	/// keeps its own values for them.
	/// </summary>
	protected override void SetGachaMenu(UIDialogGachaMenu dialog)
	{
		dialog.multiCount = this.multiCount;
		dialog.mainThemeId = this.MainGachaTheme.gachaThemeId;
		dialog.mainStepNum = this.mainStepNum;
		if (this.SpecialGachaTheme != null)
		{
			dialog.specialThemeId = this.SpecialGachaTheme.gachaThemeId;
			dialog.specialStepNum = this.specialStepNum;
		}
	}

	protected override IEnumerator ShowResultCoroutine()
	{
		yield return RsUtil.StartCoroutineSafe(this, UIScreenGachaBase.BackToAnimation(AnimatorManager.TAKE_NAME.GACHA));
		yield return RsUtil.StartCoroutineSafe(this, this.ShowGachaRareResult());
		// ShowBonus is passed as the completion callback, so the bonus flow starts only after the
		// gacha scene in sceneId has played.
		RsSingleton<UISupporter>.Instance.PlayGacha(this.sceneId, true, base.gameObject, new Action(this.ShowBonus));
		yield break;
	}

	private void ShowBonus()
	{
		RsUtil.StartCoroutineSafe(this, this.AfterResult());
	}

	/// <summary>
	/// Runs the after-draw displays in order, restores panel alpha, applies the play bonus, then
	/// runs Init again to reload status and rebuild the view.
	/// </summary>
	protected override IEnumerator AfterResult()
	{
		yield return RsUtil.StartCoroutineSafe(this, UIScreenGachaBase.BackToAnimation(AnimatorManager.TAKE_NAME.GACHA));
		this.CheckSsrReview();
		yield return RsUtil.StartCoroutineSafe(this, this.ShowRainbowOrbOrGetAvatar());
		yield return RsUtil.StartCoroutineSafe(this, this.ShowFirstKira());
		masterDataManager.AnimationGachaData.ClearOutCardImages();
		this.panel.alpha = 1f;
		this.SetPlayBonus();
		RsUtil.StartCoroutineSafe(this, this.Init());
		yield break;
	}

	/// <summary>
	/// Ends the screen when the gacha period is over. It sets isExecEnd, waits until no dialog is
	/// shown, builds a message about the next gacha in the set, and returns to the gacha top screen
	/// when OK is pressed.
	/// </summary>
	protected override IEnumerator CoroutineExecEnd()
	{
		this.isExecEnd = true;
		while (this.isShowDialog)
		{
			yield return null;
		}
		string message = string.Empty;
		if (this.isLimit_LightOrDark)
		{
			APIResponseGachaLimitSetList setList = masterDataManager.Instance.GachaLimitSetList;
			// Without a set list, a timeout validation message with the theme name is shown
			// instead, and the screen returns to the top from its callback.
			if (setList == null)
			{
				string themeName = this.gachaTheme.name;
				UISupporter.ReqValidateMsg("GACHA_EXEC_TIMEOUT", delegate
				{
					this.isExecEnd = false;
					RsGUIManager.ReqScreen("Gacha/UIScreenGachaTop", true, false, false, null);
				}, null, themeName);
				yield break;
			}
			int i = 0;
			while (i < setList.setList.Count && this.categorySubId != setList.setList[i])
			{
				i++;
			}
			// Uses the same search as SetToggleTimer. Having no next entry gives the plain timeout
			// message; otherwise the current and next names fill the GACHA_TYPESHOT_NEXT format,
			// for example Dark then Light.
			if (i + 1 >= setList.setList.Count)
			{
				message = masterDataManager.Instance.MessageForKey("GACHA_LIMIT_EXEC_TIMEOUT");
			}
			else
			{
				int nowId = setList.setList[i];
				int nxtId = setList.setList[i + 1];
				string[] nameStr = new string[]
				{
					"GACHA_LIMIT_DARK",
					"GACHA_LIMIT_LIGHT"
				};
				string strF = masterDataManager.Instance.MessageForKey(nameStr[nowId - 1]);
				string strT = masterDataManager.Instance.MessageForKey(nameStr[nxtId - 1]);
				string strTmp = masterDataManager.Instance.MessageForKey("GACHA_TYPESHOT_NEXT");
				message = string.Format(strTmp, strF, strT);
			}
		}
		else
		{
			APIResponseGachaLimitSetList setList = masterDataManager.Instance.GachaSetList.GetSetList(this.gachaThemeId);
			if (setList == null)
			{
				string themeName = this.gachaTheme.name;
				UISupporter.ReqValidateMsg("GACHA_EXEC_TIMEOUT", delegate
				{
					this.isExecEnd = false;
					RsGUIManager.ReqScreen("Gacha/UIScreenGachaTop", true, false, false, null);
				}, null, themeName);
				yield break;
			}
			int fm = 0;
			int to = 0;
			int idx = setList.themeList.FindIndex((int x) => x == this.gachaThemeId);
			if (0 <= idx)
			{
				fm = setList.seqList[idx];
			}
			to = fm;
			// Searches at most three steps ahead, the same way as SetToggleTimer.
			for (int i = 1; i <= 3; i++)
			{
				if (setList.seqList.Contains(fm + i))
				{
					to = fm + i;
					break;
				}
			}
			if (to == fm)
			{
				message = masterDataManager.Instance.MessageForKey("GACHA_LIMIT_EXEC_TIMEOUT");
			}
			else
			{
				// The key is built from the two sequence numbers, for example fm 1 and to 2 give
				// GACHA_LIMIT_NEXT_1TO2.
				string key = string.Format("GACHA_LIMIT_NEXT_{0}TO{1}", fm, to);
				message = masterDataManager.Instance.MessageForKey(key);
			}
		}
		// A CancelButton of "0" is passed together with the OK label for this one-action message,
		// and both the OK path and the dialog callback clear isExecEnd before leaving the screen.
		UISupporter.ReqDialogMsg(new DialogMessageDataBase
		{
			OkButton = "OK",
			CancelButton = "0",
			Message = message
		}, delegate
		{
			this.isExecEnd = false;
			RsGUIManager.ReqScreen("Gacha/UIScreenGachaTop", true, false, false, null);
		}, null, string.Empty);
		yield break;
	}
}

/*
 * Menu dialog for one gacha theme. It opens the catalog, history, probability and warning dialogs
 * and can replay an opening animation loaded from pathOP. Playing the opening hides the menu,
 * saves the current BGM and registers EndAnimation both as the skip handler and as the opening's
 * end callback. EndAnimation restores the menu, destroys the opening object and fades the saved
 * music back in.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogGachaMenu : UIDialog
{
	[SerializeField]
	private GameObject goPlayOPBtn;

	[SerializeField]
	private UICanvasWidgetBase Canvas;

	[HideInInspector]
	public Action closeCallback;

	public int mainThemeId;

	public int mainStepNum;

	public int specialThemeId;

	public int specialStepNum;

	public int multiCount;

	public int gachaTypeId;

	public string pathOP;

	private GameObject m_goOpening;

	public Action callback;

	public string bgmName;

	private Coroutine coroutine;

	/// <summary>
	/// Alias of mainThemeId, read by the opening, the catalog and the warning lookup.
	/// </summary>
	public int gachaThemeId
	{
		get
		{
			return this.mainThemeId;
		}
		set
		{
			this.mainThemeId = value;
		}
	}

	public UIDialogGachaMenu()
	{
	}

	protected override IEnumerator Init()
	{
		this.Canvas.CanvasIn();
		yield return null;
	}

	protected override void OnShown()
	{
		base.OnShown();
		this.SetView();
		RsUtil.StartCoroutineSafe(this, this.Canvas.FadeIn(false));
	}

	public void SetView()
	{
		LogHelper.Log("GachaMenu : SetView");
		this.OnShowDialogHideBarrier();
		// Only an exactly empty pathOP hides the replay button. Null is not equal to string.Empty,
		// so a null path leaves the button visible.
		if (this.pathOP == string.Empty)
		{
			LogHelper.Log("GachaMenu : pathOP : false");
			this.goPlayOPBtn.SetActive(false);
		}
		else
		{
			LogHelper.Log("GachaMenu : pathOP : true");
			this.goPlayOPBtn.SetActive(true);
		}
		UILayoutOrder.StartAdjustLayoutCoroutine(base.gameObject);
	}

	private void StartOpening()
	{
		LogHelper.Log("GachaMenu : StartOpening");
		// Saved so EndAnimation can cross-fade back to the music that was playing before the
		// opening.
		this.bgmName = SoundManager.GetBgmPlayName();
		SkipController.Instance.ResetClickEvent();
		SkipController.Instance.SetClickEvent(new EventDelegate(this, "EndAnimation"));
		RsUtil.StartCoroutineSafe(this, UIScreenGachaOP.CreateGachaOP(base.gameObject, new Action<GameObject>(this.SetObject), this.pathOP, new Action(this.EndAnimation)));
		// Alpha 0 hides the menu without deactivating its GameObject, so coroutines started on
		// this component keep running.
		base.gameObject.GetComponent<UIPanel>().alpha = 0f;
		RsGUIManager.currentScreen2.transform.FindChild("TopObject").gameObject.SetActive(false);
		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.BehindCurrent);
	}

	public void SetObject(GameObject obj)
	{
		// From here on, goPlayOPBtn refers to the opening object rather than the replay button,
		// and EndAnimation destroys it through this field.
		this.goPlayOPBtn = obj;
		Animator animator = obj.GetComponent<Animator>();
		if (animator == null)
		{
			animator = obj.GetComponentInChildren<Animator>();
		}
		// The opening controller lives on the animator's object (root first, then children) and is
		// added there when missing.
		UIPartsGachaOP opening = animator.GetComponent<UIPartsGachaOP>();
		if (opening == null)
		{
			opening = animator.gameObject.AddComponent<UIPartsGachaOP>();
		}
		opening.callback = new Action(this.EndAnimation);
		opening.SetGachaThemeId(this.gachaThemeId);
		// Kept so EndAnimation can stop the opening's coroutine if it is still running when
		// skipped.
		this.coroutine = RsUtil.StartCoroutineSafe(this, opening.SetView());
	}

	private void EndAnimation()
	{
		// Undoes StartOpening in reverse: restores the panel alpha, TopObject and barrier, then
		// clears the skip handler.
		base.gameObject.GetComponent<UIPanel>().alpha = 1f;
		RsGUIManager.currentScreen2.transform.FindChild("TopObject").gameObject.SetActive(true);
		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.BehindCurrent);
		SkipController.Instance.SkipOff();
		SkipController.Instance.ResetClickEvent();
		Animator animator = this.goPlayOPBtn.GetComponent<Animator>();
		if (animator == null)
		{
			animator = this.goPlayOPBtn.GetComponentInChildren<Animator>();
		}
		animator.Stop();
		if (this.coroutine != null)
		{
			RsUtil.StopCoroutineSafe(this, this.coroutine);
		}
		UnityEngine.Object.Destroy(this.goPlayOPBtn);
		this.goPlayOPBtn = null;
		// Sound effects fade out over 0.5, while the saved BGM cross-fades back over 3.
		SoundManager.SeAllStop(0.5f);
		SoundManager.BgmCrossFade(this.bgmName, 3f, true, 1f);
	}

	private void OnClick_UIDialogGachaDischargeCatalog()
	{
		// When IS_AU is set, this button and the history and probability buttons show a fixed
		// message with a no-op handler and open nothing.
		if (masterDataManager.Instance.IS_AU)
		{
			UIDialogMsg.ShowDialog(string.Empty, "準備中です", UIDialog.CommandType.OK, new Action<int>((int x) => { }));
			return;
		}
		UIDialogGachaDischargeCatalog dialog = RsGUIManager.ReqDialog<UIDialogGachaDischargeCatalog>("Gacha/UIDialogGachaDischargeCatalog", true, null, null);
		dialog.Boot(this.gachaThemeId, this.gachaTypeId);
	}

	private void OnClick_UIDialogGachaHistory()
	{
		if (masterDataManager.Instance.IS_AU)
		{
			UIDialogMsg.ShowDialog(string.Empty, "準備中です", UIDialog.CommandType.OK, new Action<int>((int x) => { }));
			return;
		}
		RsGUIManager.ReqDialog("Gacha/UIDialogGachaHistory", true, null, null, false);
	}

	private void OnClick_GachaWarning()
	{
		GachaThemeData themeData = masterDataManager.Instance.GetGachaThemeData(this.gachaThemeId);
		// A missing theme or an empty DisplayData6 key means no notes dialog opens; the key is
		// resolved to text only when present.
		string messageKey = themeData != null ? themeData.DisplayData6 : string.Empty;
		if (!RsUtil.IsNullOrEmpty(messageKey))
		{
			UIDialogGuildNotes notes = RsGUIManager.ReqDialog<UIDialogGuildNotes>("UIDialogGuildNotes", true, null, null);
			notes.SetMessage(masterDataManager.Instance.GetSimpleMessageForKey(messageKey));
		}
	}

	private void OnClick_PlayOP()
	{
		this.StartOpening();
	}

	private void OnClick_UIDialogGachaProbability()
	{
		if (masterDataManager.Instance.IS_AU)
		{
			UIDialogMsg.ShowDialog(string.Empty, "準備中です", UIDialog.CommandType.OK, new Action<int>((int x) => { }));
			return;
		}
		UIDialogGachaProbability dialog = RsGUIManager.ReqDialog<UIDialogGachaProbability>("Gacha/UIDialogGachaProbability", true, null, null);
		if (dialog != null)
		{
			dialog.Boot(this.mainThemeId, this.specialThemeId, this.gachaTypeId, this.multiCount, this.mainStepNum, this.specialStepNum);
		}
	}

	public override void OnClick_BackButton()
	{
		// Order on close: closeCallback, then the base close inside FadeOut, then callback.
		if (this.closeCallback != null)
		{
			this.closeCallback();
		}
		RsUtil.StartCoroutineSafe(this, this.FadeOut());
	}

	private IEnumerator FadeOut()
	{
		base.OnClick_BackButton();
		if (this.callback != null)
		{
			this.callback();
		}
		yield return null;
	}
}

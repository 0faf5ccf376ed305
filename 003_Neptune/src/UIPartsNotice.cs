/*
 * Creates notice banners from static factories. Create removes empty texts. If nothing is left, it
 * runs the action at once and returns null, so callers must null-check the result. One text shows
 * a banner that fades in, optionally holds for a second and fades out, then runs the action.
 * Several texts hide the banner root and show them joined in an OK message dialog, whose close
 * runs the action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsNotice : MonoBehaviour
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UICanvasWidgetBase canvas_out;

	[SerializeField]
	private GameObject root;

	[SerializeField]
	private List<UILabel> noticeLabelList;

	[SerializeField]
	private UILabel labelHead;

	[SerializeField]
	private UILabel labelMain;

	[SerializeField]
	private UILabel labelSub;

	[SerializeField]
	private UICompositeToggle toggleLine;

	/// <summary>
	/// Stored only on the multi-text path and invoked from CallbackDialog when the dialog closes.
	/// </summary>
	private System.Action action;

	public static UIPartsNotice CreateForHome(GameObject go, System.Action action = null)
	{
		return null;
	}

	public static UIPartsNotice CreateForTutorial(GameObject go, System.Action action = null)
	{
        return null;
	}

    public static UIPartsNotice CreateForQuestList(GameObject go, System.Action action = null)
    {
        return null;
    }

	public static UIPartsNotice CreateForStory(GameObject go, System.Action action = null)
	{
		return null;
    }

    public static UIPartsNotice CreateForMovie(GameObject go, System.Action action = null)
    {
        // When the memory notice yields an empty label, Create runs the action and returns null,
        // so toggleLine is touched only when a banner exists.
        UIPartsNotice parts = Create(
            go,
            new string[] {
				GetNoticeLabel<UIPartsNoticeMemory>(),
            },
            action,
			false,
			0
            );
        if (parts != null)
        {
            parts.toggleLine.indexValue = 0;
        }
        return parts;
	}

    /// <summary>
    /// A non-empty message is the banner text; otherwise messageHead is used. isNoFinish defaults
    /// to true, so these banners stay until Fadeout is called.
    /// </summary>
    public static UIPartsNotice CreateForMessage(GameObject go, string message, System.Action action = null, int toggleValue = 0, bool isNoFinish = true, string messageHead=null, string messageMain=null, string messageSub=null)
    {
        UIPartsNotice parts = Create(
            go,
            new string[] {
                !string.IsNullOrEmpty(message) ? message : messageHead
            },
            action,
			isNoFinish,
			toggleValue
			);
        if (parts != null)
        {
            parts.labelHead.text = messageHead;
            parts.labelMain.text = messageMain;
            parts.labelSub.text = messageSub;
        }

        return parts;
    }

	private static UIPartsNotice Create(GameObject go, string[] texts, System.Action action, bool isNoFinish=false, int toggleValue=0)
	{
		// 空文字列の要素を排除
		List<string> shownTexts = new List<string>();
		foreach (string noticeText in texts)
		{
			// Only string.Empty is skipped; a null entry, such as a null messageHead with no
			// message, is kept.
			if (noticeText == string.Empty) {
				continue;
			}

			shownTexts.Add(noticeText);
		}

		// 対象文字列が１件もなければ、スルー
		if (shownTexts.Count <= 0)
		{
			// The action still runs when nothing is shown, so the caller's follow-up flow
			// continues.
			if (action != null) {
				action();
			}
			return null;
		}

		UIPartsNotice parts = RsGUIManager.CreateUI<UIPartsNotice>("Notice/UIPartsNotice", go);
		parts.toggleLine.indexValue = toggleValue;
		parts.Boot(
			shownTexts,
			action,
			isNoFinish);
		return parts;
	}

	private static string GetNoticeLabel<T>() where T : UIPartsNoticeBase
	{
        // Activator requires T to have a public parameterless constructor. Save runs once IsNotice
        // passes, even if the message lookup then fails.
        T noticeParts = System.Activator.CreateInstance(typeof(T)) as T;
		if (!noticeParts.IsNotice())
		{
			return string.Empty;
		}
		noticeParts.Save();

		// 表示文字列の取得に失敗したら、スルー
		SimpleMessageData simpleMessage = masterDataManager.Instance.GetSimpleMessageForKey(noticeParts.SimpleMessageLabel);
		if (simpleMessage == null) {
			return string.Empty;
		}

		return simpleMessage.Message;
    }

	private void Boot(List<string> list, System.Action action, bool isNoFinish = false)
	{
		// The sound plays once on both the single and the multi-text path.
		SoundManager.SePlay(SoundManager.SE_ID._se_ui_green_click);

		// 単発で表示
		if (list.Count == 1)
		{
			BootSingle(list[0], action, isNoFinish);
		}
		// 一定時間送りにしたいが、要求仕様が固まってないので、ダイアログににしておく
		else {
			BootMany(list, action);
		}
	}

	private void BootSingle(string label, System.Action action, bool isNoFinish = false)
	{
		UIBase parent = gameObject.transform.GetComponentInParent<UIBase>();

		if (parent != null) {
			// The parent's sortingOrder is raised by one and panel depths are normalized against
			// it, so the banner draws above its parent.
			parent.sortingOrder = parent.sortingOrder + 1;
			UIBase.NormalizePanelDepth(gameObject.gameObject, parent.sortingOrder, parent.maxDepth + 100);
		}

		foreach (UILabel noticeLabel in noticeLabelList) {
			noticeLabel.text = label;
		}
		canvas.CanvasIn();
		StartCoroutine(Play(action, isNoFinish));
	}

	private IEnumerator Play(System.Action action, bool isNoFinish = false)
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());

		// With isNoFinish, the action runs right after fade-in and the banner stays visible until
		// a caller runs Fadeout.
		if (!isNoFinish)
		{
			yield return new WaitForSeconds(1f);
			yield return RsUtil.StartCoroutineSafe(this, canvas_out.FadeOut ());
		}

		if (action != null) {
			action();
		}
	}


	public IEnumerator Fadeout(System.Action callback){
		yield return RsUtil.StartCoroutineSafe(this, canvas_out.FadeOut ());
		callback ();
	}

	private void BootMany(List<string> list, System.Action action)
	{
		this.action = action;

		root.gameObject.SetActive(false);
		string disp = string.Empty;
		// Texts are joined with newlines and no trailing one: ["A","B","C"] becomes "A\nB\nC".
		for (int cnt = 0; cnt < list.Count; cnt++)
		{
			disp += list[cnt];
			if (cnt < list.Count - 1)
			{
				disp += "\n";
			}
		}
		UIDialogMsg.ShowDialog(string.Empty, disp, UIDialog.CommandType.OK, CallbackDialog);
	}

	/// <summary>
	/// The dialog's button value is ignored; any close runs the stored action.
	/// </summary>
	private void CallbackDialog(int value)
	{
		if (action != null) {
			action();
		}
	}
}

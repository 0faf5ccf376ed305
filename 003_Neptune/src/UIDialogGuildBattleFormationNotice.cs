/*
 * Notice dialog that explains guild battle formation. Its three labels are filled from message
 * keys, and the canvas is faded in when the dialog is shown and faded out before it closes.
 * UISupporter auto-play is started before each fade and finished after it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogGuildBattleFormationNotice : UIDialog
{
	[SerializeField] private UICanvasWidgetBase canvas = null;
    	[SerializeField] private UILabel Label_MainNotice = null;
    	[SerializeField] private UILabel Label_FrontNotice = null;
    	[SerializeField] private UILabel Label_BackNotice = null;

	bool m_isClick = false;


	/// <summary>
	/// Auto-play started here stays on until StartInitAnim finishes the fade-in. A label is set
	/// only when both the label and its message exist, so a missing message leaves that label's
	/// text unchanged.
	/// </summary>
	protected override IEnumerator Init()
	{
        RsSingleton<UISupporter>.Instance.StartAutoPlay();

        m_isClick = false;

        if(Label_MainNotice != null){
            SimpleMessageData _message_main = masterDataManager.Instance.GetSimpleMessageForKey("GUILDBATTLE_FORMATION_NOTICE_MAIN");
            if(_message_main != null){
                Label_MainNotice.text = _message_main.Message;
            }
        }
        if(Label_FrontNotice != null){
            SimpleMessageData _message_front = masterDataManager.Instance.GetSimpleMessageForKey("GUILDBATTLE_FORMATION_NOTICE_FRONT");
            if(_message_front != null){
                Label_FrontNotice.text = _message_front.Message;
            }
        }
        if(Label_BackNotice != null){
            SimpleMessageData _message_back = masterDataManager.Instance.GetSimpleMessageForKey("GUILDBATTLE_FORMATION_NOTICE_BACK");
            if(_message_back != null){
                Label_BackNotice.text = _message_back.Message;
            }
        }

        // Waits one frame after the labels are set before CanvasIn runs.
        yield return null;

        canvas.CanvasIn();

		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();

        RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		// FinishAutoPlay runs only after the fade-in coroutine completes.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	/// <summary>
	/// The base back handler runs only after the fade-out completes, so the dialog closes once the
	/// canvas is already hidden.
	/// </summary>
	private IEnumerator FadeOut()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut());

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();

		base.OnClick_BackButton();
	}
}

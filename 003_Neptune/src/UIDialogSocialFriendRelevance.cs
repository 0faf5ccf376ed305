/*
 * Friend-related social menu that animates its canvas in on show and opens a search dialog per
 * button. The recommend button opens the detail search, while the ID and name buttons reuse one
 * search prefab and differ only by DialogType.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogSocialFriendRelevance : UIDialog
{
    [SerializeField]
    private UICanvasWidgetBase canvasAnim;

    protected override IEnumerator Init()
    {
        canvasAnim.CanvasIn();
        yield break;
    }

    protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe( this, StartInitAnim() );
	}

    IEnumerator StartInitAnim()
	{
        LogHelper.Log("========startanim");
        // The nested coroutine lets StartInitAnim finish only after the fade-in completes.
        yield return RsUtil.StartCoroutineSafe( this, canvasAnim.FadeIn(false) );
	}

    /// <summary>
	/// フレンドをおすすめ検索で探す
	/// </summary>
	private void OnClick_FriendSearchRecommendButton()
	{
        RsGUIManager.ReqDialog( "UIDialogSocialFriendSearchDetail", true );

	}
    private void OnClick_FriendSearchIDButton()
	{
        
		// The same prefab is used for name search, and DialogType chooses ID mode.
		UIDialogFriendSearch dialog = RsGUIManager.ReqDialog<UIDialogFriendSearch>("Others/UIDialogFriendSearch", true);
		dialog.DialogType = UIDialogFriendSearch.eDialogFriendSearchType.ID;
	}

    private void OnClick_FriendSearchNameButton()
	{
        UIDialogFriendSearch dialog = RsGUIManager.ReqDialog<UIDialogFriendSearch>("Others/UIDialogFriendSearch", true);
		dialog.DialogType = UIDialogFriendSearch.eDialogFriendSearchType.NAME;

	}
}

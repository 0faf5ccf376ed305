/*
 * Social bookmark menu dialog that fades its canvas in and sends each button to a list dialog. The
 * bookmarked-user list and the blacklist share the same friend dialog prefab. Which one is shown
 * depends on the ListType set right after the request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogSocialBookMarkMenu : UIDialog
{

	[SerializeField]
	private UICanvasWidgetBase canvas;

	/////////////////////////////////////////////////////////////////////////////////////////////
	//コールバック
	/////////////////////////////////////////////////////////////////////////////////////////////
	protected override IEnumerator Init()
	{
		// Waits one frame before CanvasIn.
		yield return null;

		canvas.CanvasIn();

		yield break;
    }

	protected override void OnShown()
	{
		base.OnShown();
		// The fade-in starts after the base show handling.
		RsUtil.StartCoroutineSafe( this, canvas.FadeIn(false) );
	}

	/////////////////////////////////////////////////////////////////////////////////////////////
	//システム
	/////////////////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// ブックマークユーザー一覧へ進む
	/// </summary>
	private void OnClick_BookMarkUserButton()
	{
		// The same prefab also serves the blacklist. ListType selects the bookmark list here.
		UIDialogFriend dialog = RsGUIManager.ReqDialog<UIDialogFriend>( "Others/UIDialogFriend", true );
		dialog.ListType = UIDialogFriend.eListType.BOOKMARK;
	}

	/// <summary>
	/// ブックマークギルド一覧へ進む
	/// </summary>
	private void OnClick_BookMarkGuildButton()
	{
		RsGUIManager.ReqDialog( "UIDialogBookmarkGuildList", true );
	}

	/// <summary>
	/// ブラックリストへ進む
	/// </summary>
	private void OnClick_BlackListButton()
	{
		UIDialogFriend dialog = RsGUIManager.ReqDialog<UIDialogFriend>( "Others/UIDialogFriend", true );
		dialog.ListType = UIDialogFriend.eListType.BLACKLIST;
	}
}

/*
 * Tutorial dialog that has the player gain at least three friends or friend applications. Init
 * waits for the load texture, refreshes friend info silently, and fades the canvas in. Pressing
 * yes starts a loop between checkEnd and a hidden request batch: each success re-checks the count,
 * and the loop stops when the count reaches three or stops rising. Reaching three sets a tutorial
 * flag and closes the dialog. The fade coroutines run on the RsGUIManager singleton rather than on
 * this dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CAPI;
using jp.co.dortedor.library;

public class UIDialogTutorialFriendRequest : UIDialog
{
    #region SerializeField
    [SerializeField]
    UICanvasWidgetBase canvas;

    [SerializeField]
    UITexture loadTexture;

    #endregion

    #region Private Variable

    /// <summary>
    /// Set while a request loop is running, so repeated taps are ignored. It is cleared when the
    /// loop stalls or a request fails.
    /// </summary>
    bool isRequest;
    bool isFadeout;
    /// <summary>
    /// The count seen before the last request, or -1 to force the first request.
    /// </summary>
    int lastCount = -1;
    #endregion

    #region UIDialog

	protected override IEnumerator Init()
	{
        if (loadTexture != null)
        {
            // Init waits here until the texture is assigned, which can take several frames.
            while (loadTexture.mainTexture == null)
                yield return null;
        }
        List<APIRequestBase> requestList = new List<APIRequestBase> ();
		requestList.Add(new APIRequestFriendInfo());

        // おススメでまた読んでいる可能性があるので読み直す
        yield return APIAgent.Instance.AccessHidden<uFriendInfo>(
        requestList,
        new APIAccessBase.SuccessCallback<uFriendInfo>((res) => { }),
        new APIAccessBase.ErrorCallback((error) => { }));

        canvas.CanvasIn();

		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe (RsSingleton<RsGUIManager>.Instance, canvas.FadeIn(false));
	}

	#endregion

	#region UI EventHandlers
	void OnClick_Yes()
	{
        if (isRequest) return;
        isRequest = true;
        // Resetting to -1 means the first check always sends a request, even when the count was
        // unchanged on an earlier attempt.
        lastCount = -1;
        checkEnd();
    }

    void checkEnd()
    {
        // 友達が３人以上いたら終了にする
        int count = masterDataManager.Instance.UserFriendInfo.friendInfo.friendCount
            + masterDataManager.Instance.UserFriendInfo.friendInfo.friendApplicationCount;
        if (count < 3)
        {
            // Stop when the last request did not raise the count; a new tap may try again.
            if (count == lastCount)
            {
                isRequest = false;
                return;
            }
            lastCount = count;
            OnAPIAccess();
        }
        else
        {
            // The tutorial flag is set before closing. This branch calls the base close directly
            // and so skips this class's fade-out.
            RsSingleton<TutorialManager>.Instance.SetMainTutorialFlag(TutorialManager.MAIN_TUTORIAL_FLAG.RAID_FRIEND_OK, true);
            base.OnClick_BackButton();
        }
    }

    void OnAPIAccess()
    {
        List<APIRequestBase> requestList = new List<APIRequestBase>();
        // The batch includes a friend-info request, so that the next checkEnd reads a refreshed
        // count.
        requestList.Add(new APIRequestTutorialFriend());
        requestList.Add(new APIRequestFriendInfo());
		APIAgent.Instance.AccessHidden<uTutorialFriend>( requestList,
            new APIAccessBase.SuccessCallback<uTutorialFriend>(OnAPISuccess),
			new APIAccessBase.ErrorCallback(OnAPIError));
	}

    void OnAPISuccess(uTutorialFriend res)
    {
        checkEnd();
    }

    void OnAPIError(APIError error)
    {
        isRequest = false;
    }


    void OnClick_No()
    {
		// Closes through the base class directly, without the fade-out in the override below.
		base.OnClick_BackButton();
	}

    public override void OnClick_BackButton()
    {
        // Ignores repeat presses while the fade-out is running.
        if (isFadeout) return;
        isFadeout = true;
        RsUtil.StartCoroutineSafe(RsSingleton<RsGUIManager>.Instance, FadeOut());
    }

    IEnumerator FadeOut()
    {
        if(canvas != null)
            yield return RsUtil.StartCoroutineSafe(RsSingleton<RsGUIManager>.Instance, canvas.FadeOut(false, false));
        // The guard is cleared before the base close runs.
        isFadeout = false;
        base.OnClick_BackButton();
    }
	#endregion
}

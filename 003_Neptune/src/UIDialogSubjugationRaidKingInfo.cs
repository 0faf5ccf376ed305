/*
 * Shows a scrollable list of raid bosses built from master dictionary data after a batched server
 * request, and offers navigation and help buttons. Init fades the canvas in, sends the request
 * batch, then yields every frame until the success callback sets isAPIFinish. That callback
 * creates one row for each dictionary entry whose status is 1, toggles the empty-list alert, and
 * pads the table with placeholder objects. The table layout and scroll position are reset only
 * after every child is attached. OnShown then plays the fade-in animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using jp.co.dortedor;

public class UIDialogSubjugationRaidKingInfo : UIDialog
{

    [SerializeField]
    UITable table;

    [SerializeField]
    UIScrollView scrollView;

    [SerializeField]
    GameObject DUMMYDATA;

    [SerializeField]
    UICanvasWidgetBase canvasAnim;

    [SerializeField]
    UILabel labelAlert;

    bool isAPIFinish;

    bool isEndAPIAccess;

    /// <summary>
    /// Holds the created rows and the padding placeholders. Its count decides how many more
    /// placeholders are still needed to reach six.
    /// </summary>
    List<GameObject> objectRaidGroupList = new List<GameObject>();

    //=================================================================
    // 'UIDialog'のメソッド(オーバーライド)

    protected override IEnumerator Init()
    {
        canvasAnim.CanvasIn();
        isEndAPIAccess = false;
        isAPIFinish = false;

		// All three requests go out as one batch with a single success and error callback, typed
		// on the boss-list response.
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		requestList.Add(new APIRequestRaidbossList());
        requestList.Add(new APIRequestRaidbossRareLeagueAssign());
		requestList.Add(new APIRequestRaidbossDictionary());

		APIAgent.Instance.Access<uUserRaidbossList>( requestList
			, (uUserRaidbossList res)=>{cbSuccessForRaidbossDictionary();}
			, (error)=>{cbErrorForRaidbossDictionary();});

        // Init does not finish until the success callback sets this flag, so the dialog waits on
        // the server before it counts as initialised.
        while (!isAPIFinish)
        {
            yield return null;
        }
        yield return null;
    }

    void cbSuccessForRaidbossDictionary()
    {
        isAPIFinish = true;

        // Reads the shared master dictionary rather than the callback's response object, so the
        // dictionary must already be filled when this callback runs.
        foreach (var data in masterDataManager.Instance.RaidbossDictionary.collectionList)
        {
            if(data.status == 1)
            {
            UIPartsSubjugationRaidKingInfo view = RsGUIManager.CreateUI<UIPartsSubjugationRaidKingInfo>("UIPartsSubjugationRaidKingInfo", table.gameObject);
            view.dictionaryData = (uRaidbossDictionaryData)data;
            view.SetView();
            objectRaidGroupList.Add(view.gameObject);
            }
        }

        // The alert shows only when no entry had status 1, so it reflects real rows only, before
        // any placeholders are added.
        if (objectRaidGroupList.Count <= 0)
        {
            labelAlert.gameObject.SetActive(true);
        }
        else
        {
            labelAlert.gameObject.SetActive(false);
        }

        // This first placeholder is attached but not added to objectRaidGroupList, so the loop
        // below does not count it.
        GameObject newObj = GameObject.Instantiate(DUMMYDATA) as GameObject;
        RsUtil.Attach(newObj, table.gameObject);


        // 最低６枠分作成する
        for (int i = objectRaidGroupList.Count; i < 6; i++)
        {
            newObj = GameObject.Instantiate(DUMMYDATA) as GameObject;
            objectRaidGroupList.Add(newObj);
            RsUtil.Attach(newObj, table.gameObject);
        }



        // Reposition must run after all children are attached, so that the layout includes them.
        // The scroll view is reset afterwards to match the new content size.
        table.Reposition();
        scrollView.ResetPosition();

    }

    void cbErrorForRaidbossDictionary()
    {
        // On a request error the dialog leaves through the same path as the back button, including
        // the loading barrier.
        OnClick_BackButton();
    }

    protected override void OnShown()
    {
        base.OnShown();

        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }
    /// <summary>
    /// The fade-in is awaited first, then a fixed 0.4 second pause follows before the coroutine
    /// ends.
    /// </summary>
    IEnumerator StartInitAnim()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));
        yield return new WaitForSeconds(0.4f);
    }

    protected override void OnHideNextShownBefore()
    {
        base.OnHideNextShownBefore();
    }

    public override void OnClick_BackButton()
    {
        // The loading barrier is shown before the base close runs.
        UIDialogLoadingBarrier.ShowDialog(0, false);
        base.OnClick_BackButton();
    }

    void OnClick_AreaMonster()
    {
        RsGUIManager.ReqScreen("Town/UIScreenAreaMonsterTop", true, false, false, null);
    }

    void OnClick_KingMonster()
    {
        RsGUIManager.ReqScreen("Town/UIScreenSubjugationRareRaidTop", true, false, false, null);
    }

    void OnClick_CastleTop()
    {
        RsGUIManager.ReqScreen("Town/UIScreenCastleTop", true, false, false, null);
    }

    //ヘルプボダンを押した場合
    void OnClick_Help()
    {
        // Opens the help page in an in-game web view. The two banner handlers below open the same
        // page.
        UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=10&isWebViewLaunch=1&id=section06", CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }

    void SetAreaList()
    {
    }

	void OnSuccess_API_RaidProgress()
	{
	}

	void OnFailed_API_RaidProgress()
	{
	}

	void OnClick_MonsterSubjugationTop()
	{
		RsGUIManager.ReqScreen("Town/UIScreenMonsterSubjugationTop", true, false, false, null);
	}

    void OnClick_SortDelegate(int val)
    {
    }

    void OnClick_AreaRaidBanner()
    {
        UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=10&isWebViewLaunch=1&id=section06", CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }

    void OnClick_PlatinaRaidBanner()
    {
        UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=10&isWebViewLaunch=1&id=section06", CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }



}

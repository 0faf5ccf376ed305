/*
 * Shows a scrollable history of raid boss openings, taken from a single server request. Init fades
 * the canvas in, sends the request, and yields each frame until the success callback sets
 * isAPIFinish. That callback turns each event in the response into a row, adds placeholder objects
 * so the table holds at least six entries, and sets the empty-list alert. On error the dialog
 * closes through the back-button path. OnShown plays the fade-in, and the remaining handlers
 * switch screens or open the help web view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using jp.co.dortedor;

public class UIDialogSubjugationRaidKingInfoHistory : UIDialog
{

    [SerializeField]
    UITable table;

    [SerializeField]
    UIScrollView scrollView;

    [SerializeField]
    GameObject DUMMYDATA;

    [SerializeField]
    GameObject SCROLL_REACTION;

    [SerializeField]
    UICanvasWidgetBase canvasAnim;

    [SerializeField]
    UILabel labelAlert;

    bool isAPIFinish;

    bool isEndAPIAccess;

    /// <summary>
    /// Tracks both the real rows and the placeholders. Its count drives the padding loop.
    /// </summary>
    List<GameObject> objectRaidGroupList = new List<GameObject>();

    //=================================================================
    // 'UIDialog'のメソッド(オーバーライド)

    protected override IEnumerator Init()
    {
        canvasAnim.CanvasIn();
        isEndAPIAccess = false;
        isAPIFinish = false;

        var requestRaidbossOpenHistoryDetail = new APIRequestRaidbossOpenHistoryDetail();
        // The typed response goes straight to the success callback, which builds rows from its
        // eventList.
        APIAgent.Instance.Access<APIResponseRaidbossOpenHistoryDetail>( requestRaidbossOpenHistoryDetail
                            , (res) => { cbSuccessForRaidbossDictionary(res); }
                            , (error) => { cbErrorForRaidbossDictionary(); } );

        while (!isAPIFinish)
        {
            yield return null;
        }
        yield return null;
    }

    void cbSuccessForRaidbossDictionary(APIResponseRaidbossOpenHistoryDetail ResData)
    {
        // Starts true and is cleared by the first event row, so the alert shows only for an empty
        // eventList.
        bool isAlert = true;

        isAPIFinish = true;

        foreach (var data in ResData.eventList)
        {
            UIPartsSubjugationRaidKingInfoHistory view = RsGUIManager.CreateUI<UIPartsSubjugationRaidKingInfoHistory>("UIPartsSubjugationRaidKingInfoHistory", table.gameObject);
            view.openHistoryData = (APIResponseRaidbossOpenHistoryData)data;
            view.SetView();
            objectRaidGroupList.Add(view.gameObject);
            isAlert = false;
        }

        GameObject newObj = GameObject.Instantiate(DUMMYDATA) as GameObject;
        // Unlike the boss dictionary dialog, this first placeholder is added to the list, so it
        // counts toward the six.
        objectRaidGroupList.Add(newObj);
        RsUtil.Attach(newObj, table.gameObject);

        // Worked example: with 2 events, the list holds 2 rows plus 1 placeholder, and the loop
        // adds 3 more for 6 in total. With 0 events the result is 6 placeholders.
        for (int i = objectRaidGroupList.Count; i < 6; i++)
        {
            newObj = GameObject.Instantiate(DUMMYDATA) as GameObject;
            objectRaidGroupList.Add(newObj);
            RsUtil.Attach(newObj, table.gameObject);
        }
        

        labelAlert.gameObject.SetActive(isAlert);
        // Layout is recalculated only after every row and placeholder is attached. The scroll view
        // is then reset to the new content.
        table.Reposition();
        scrollView.ResetPosition();
    }

    void cbErrorForRaidbossDictionary()
    {
        OnClick_BackButton();
    }

    protected override void OnShown()
    {
        base.OnShown();

        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }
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

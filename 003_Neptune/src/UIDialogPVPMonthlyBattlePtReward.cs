/*
 * Shows last month's earned battle points and the item reward they gave. Boot must run before
 * Init, because Init loads the item image from the asset fields Boot sets. When shown, Play runs
 * the first animation, then counts the points down to zero and the item count up from zero over
 * COUNT_UP_DOWN_TIME while a looping counter sound plays. It then runs the second animation and
 * enables the button one second later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogPVPMonthlyBattlePtReward : UIDialog
{
	// BaseDataInit
	private int point;      // 獲得ポイント
	private int itemNum;    // 獲得アイテム数

	// CountUpDown
	private int displayPoint;    // 表示ポイント
	private int displayItemNum;  // 表示個数

	// ItemInfo
	private masterDataManager.eAssetCategory assetCategoryId;
	private int assetValue;
    private int assetNum;

    private bool isNoGet = false;

    /// <summary>
    /// 初期化
    /// </summary>
    public void Boot(SaveDataManager.BattleTowerPointRewardCntx cntx)
    {
        // Server user time; the title shows the month before it, so a January date gives
        // AddMonths(-1).Month = 12.
        DateTime now = DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);

        labelDate.text = cntx.displayDate;
        labelTitle.text = (now.AddMonths(-1).Month) + "月の獲得闘技Pt";

        point = cntx.point;

        this.assetCategoryId = cntx.assetCategoryId;
        this.assetValue = cntx.assetValue;
        this.assetNum = cntx.assetNum;

        itemNum = assetNum;

        //------------------
        displayPoint = point;
        // The points start at full value and the count at zero, matching the directions of the
        // tweens in Play.
        displayItemNum = 0;
        // ポイント表示
        UpdateLabelPt();
        // 個数表示
        UpdateLabelItemNum();

        // 獲得なしチェック
        isNoGet = itemNum <= 0;
        // With no item earned, the no-get objects and message replace the reward display.
        SetNoGet();

        // Stays disabled until Play ends.
        UISupporter.SetEnableButtonTween(button, false);
    }

    /// <summary>
    /// Objects in listShowNoGet follow isNoGet either way; objects in listHideNoGet are only ever
    /// deactivated here, never reactivated.
    /// </summary>
    private void SetNoGet()
    {
        foreach (var target in listShowNoGet)
        {
            target.gameObject.SetActive(isNoGet);
        }

        if(isNoGet)
        {
            foreach (var target in listHideNoGet)
            {
                target.gameObject.SetActive(false);
            }

            labelDescription.text = "ライフエリクサーの獲得はありませんでした";
        }
    }

    protected override IEnumerator Init()
    {
        yield return AssetSupport.LoadImageAsync(textureItem, assetCategoryId, assetValue, assetNum, true);
    }

    /// <summary>
    /// 獲得ポイントを表示
    /// </summary>
    private void UpdateLabelPt()
    {
        labelPvpPt.text = displayPoint.ToString();
    }

    /// <summary>
    /// 獲得個数を表示
    /// </summary>
    private void UpdateLabelItemNum()
    {
        labelItemNum.text = displayItemNum.ToString();
    }

    /// <summary>
    /// Serialized, so a value set in the inspector replaces 1.5.
    /// </summary>
    [SerializeField]
    private float COUNT_UP_DOWN_TIME = 1.5f;
    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, Play());
    }

    private IEnumerator Play()
    {
		controller1st.AnimationSequence();
        yield return new WaitForSeconds(controller1st.CallBackTime);

       
        // Pointのカウントのサウンド
        var uniqId = SoundManager.SePlayCustomLoop(SoundManager.SE_ID._se_counter, 1.0f, 0.08f, 0.46f);

        // ポイントのカウントアップダウン
        RsiTween.ValueTo(gameObject, UpdatePoint, point, 0.0f, COUNT_UP_DOWN_TIME, iTween.EaseType.spring);
        // 個数のカウントアップダウン
        RsiTween.ValueTo(gameObject, UpdateItemNum, 0.0f, itemNum, COUNT_UP_DOWN_TIME, iTween.EaseType.spring);

        // Waits the tween length, then stops the looping sound by the id returned when it started.
        yield return new WaitForSeconds(COUNT_UP_DOWN_TIME);

        SoundManager.SeStop(uniqId);

        controller2nd.AnimationSequence();

        yield return new WaitForSeconds(1.0f);

        UISupporter.SetEnableButtonTween(button, true);
    }

    private void UpdatePoint(float point)
    {
        // The cast truncates toward zero, so a tween value of 12.9 is shown as 12.
        displayPoint = (int)point;
        UpdateLabelPt();
    }

    private void UpdateItemNum(float count)
    {
        displayItemNum = (int)count;
        UpdateLabelItemNum();
    }

    [SerializeField]
    private UILabel labelTitle;

    [SerializeField]
    private UILabel labelPvpPt;
    [SerializeField]
    private UILabel labelDate;
    [SerializeField]
    private UITexture textureItem;
    [SerializeField]
    private UILabel labelItemNum;

    [SerializeField]
    private AnimationTransformController controller1st;
    [SerializeField]
    private AnimationTransformController controller2nd;

    [SerializeField]
    private UIButtonTween button;

    [SerializeField]
    private UILabel labelDescription;

    [SerializeField]
    private List<GameObject> listShowNoGet;

    [SerializeField]
    private List<GameObject> listHideNoGet;
}

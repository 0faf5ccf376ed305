/*
 * Fills the event notice dialog during Init with one banner part per entry in the master data
 * banner list, each one created under the auto table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// イベント運営からのお知らせ
/// </summary>
public class UIDialogEventList : UIDialog
{
    /// <summary>
    /// スクロールビュー
    /// </summary>
    [SerializeField]
	private UIScrollView scrollView;

    /// <summary>
    /// テーブル
    /// </summary>
    [SerializeField]
    private UIAutoTable table;

    /// <summary>
    /// 初期化
    /// </summary>
    protected override IEnumerator Init()
    {
        // The banners are built synchronously, and yield break then ends the coroutine without
        // waiting a frame.
        this.cbSuccessForRetire();
        yield break;
    }

    /// <summary>
    /// バナー一覧の生成処理
    /// </summary>    
    private void cbSuccessForRetire()
    {
        List<APIResponseSystemBannerListData> bannerList = masterDataManager.Instance.BannerList.bannerList;

        foreach(APIResponseSystemBannerListData item in bannerList)
        {
            // Each banner is created as a child of the table's GameObject and is also given the
            // table itself, in the order of the list.
            UIPartsEventListBanner uIPartsEventListBanner = RsGUIManager.CreateUI<UIPartsEventListBanner>( "UIPartsEventListBanner", this.table.gameObject);
            uIPartsEventListBanner.ListData = item;
            uIPartsEventListBanner.tableParent = this.table;
        }

        return;
    }

    /// <summary>
    /// 初期化失敗時の処理
    /// </summary>
    private void cbErrorForRetire()
    {
        this.InitFailed();
        return;
    }
}

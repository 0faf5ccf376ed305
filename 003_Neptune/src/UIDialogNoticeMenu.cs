/*
 * A notice menu with three buttons, each with a badge showing the unread count for categories 1, 2
 * and 3. co_ReloadInfo sends a batched request for unread info plus mypage and waits on
 * _isCompAPI. It then reads the counts from master data, boots the badges, and saves their sum to
 * local save data. The reload runs in Init and again each time a category's web view closes, so
 * badges refresh after reading. The back button waits until any reload in progress completes
 * before closing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogNoticeMenu : UIDialog
{
  [SerializeField]
  private UICanvasWidgetBase canvas;
  [SerializeField]
  private UIBadgeHome BadgeInformation;
  [SerializeField]
  private UIBadgeHome BadgeUpdateHistory;
  [SerializeField]
  private UIBadgeHome BadgeDefectReport;
  [SerializeField]
  private int infoIndex;
  /// <summary>
  /// False while a reload request is in flight; only the success callback sets it back to true.
  /// </summary>
  private bool _isCompAPI;

  protected override IEnumerator Init()
  {
    this._isCompAPI = true;
    yield return RsUtil.StartCoroutineSafe((MonoBehaviour) this, this.co_ReloadInfo());
    // Resets the serialized index to 0 after the first reload.
    this.infoIndex = 0;
    yield return (object)null;
    this.canvas.CanvasIn();
  }

  private IEnumerator co_ReloadInfo()
  {
    this._isCompAPI = false;
    List<APIRequestBase> requestList = new List<APIRequestBase>();
    APIRequestUserUserNotYetInfo request = new APIRequestUserUserNotYetInfo();
    request.categoryTypes = new List<int>();
    request.categoryTypes.Add(1);
    request.categoryTypes.Add(2);
    request.categoryTypes.Add(3);
    requestList.Add((APIRequestBase) request);
    requestList.Add((APIRequestBase) new APIRequestUserMypage());
    // The error handler leaves the flag false, so after a failed request this loop and
    // ValidateClose keep waiting.
    APIAgent.Instance.Access<uNotYetInfo>((List<APIRequestBase>) requestList, (APIAccessBase.SuccessCallback<uNotYetInfo>) (res => { this._isCompAPI = true; }), (APIAccessBase.ErrorCallback) (error => {}), false, false, false, false, -1, -1, 0.0f, false);
    while (!this._isCompAPI)
      yield return (object) null;
    uNotYetInfoData infoData = masterDataManager.Instance.UserNotYetInfo.unwatchedList.Find((Predicate<uNotYetInfoData>) (x => x.categoryType == 1));
    uNotYetInfoData historyData = masterDataManager.Instance.UserNotYetInfo.unwatchedList.Find((Predicate<uNotYetInfoData>) (x => x.categoryType == 2));
    uNotYetInfoData defectData = masterDataManager.Instance.UserNotYetInfo.unwatchedList.Find((Predicate<uNotYetInfoData>) (x => x.categoryType == 3));
    // A category missing from unwatchedList counts as 0. Example: counts 2, missing and 5 boot the
    // badges with 2, 0 and 5 and save a total of 7.
    int infoNum = infoData == null ? 0 : infoData.unwatchedNum;
    int historyNum = historyData == null ? 0 : historyData.unwatchedNum;
    int defectNum = defectData == null ? 0 : defectData.unwatchedNum;
    this.BadgeInformation.Boot(infoNum);
    this.BadgeUpdateHistory.Boot(historyNum);
    this.BadgeDefectReport.Boot(defectNum);
    int total = infoNum + historyNum + defectNum;
    RsSingleton<SaveDataManager>.Instance.localSaveData.HomeInfomationLastCount = total;
    RsSingleton<SaveDataManager>.Instance.Save();
  }

  protected override void OnShown()
  {
    base.OnShown();
    RsUtil.StartCoroutineSafe((MonoBehaviour) this, this.canvas.FadeIn(false));
  }

  private void OnClick_Information()
  {
    // The category query value matches the badge category, 1 here, so reading in this view affects
    // the Information badge after the reload.
    UIDialogWebView.ShowDialog("お知らせ", "information/InformationList/?category=1&displayPlaceBit=4&isWebViewLaunch=1", UIDialog.CommandType.OK, new Action<int>(this.CloseWebView), UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
  }

  private void OnClick_UpdateHistory()
  {
    UIDialogWebView.ShowDialog("更新履歴", "information/InformationList/?category=2&displayPlaceBit=4&isWebViewLaunch=1", UIDialog.CommandType.OK, new Action<int>(this.CloseWebView), UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
  }

  private void OnClick_DefectReport()
  {
    UIDialogWebView.ShowDialog("不具合報告", "information/InformationList/?category=3&displayPlaceBit=4&isWebViewLaunch=1", UIDialog.CommandType.OK, new Action<int>(this.CloseWebView), UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
  }

  /// <summary>
  /// The result code is ignored; any close of a web view triggers a reload.
  /// </summary>
  private void CloseWebView(int _v)
  {
    RsUtil.StartCoroutineSafe((MonoBehaviour) this, this.co_ReloadInfo());
  }

  public override void OnClick_BackButton()
  {
    RsUtil.StartCoroutineSafe((MonoBehaviour) this, this.ValidateClose());
  }

  /// <summary>
  /// Waits so the dialog never closes while a reload is still updating badges and save data.
  /// </summary>
  private IEnumerator ValidateClose()
  {
    while (!this._isCompAPI)
      yield return (object) null;
    base.OnClick_BackButton();
  }
}

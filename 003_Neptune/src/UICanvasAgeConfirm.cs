/*
 * Shows the player's entered birth year and month together with the spending cap from master data,
 * then registers that age with the server when the player finishes. Boot must run first, because
 * it stores the year and month that OnClick_Finish later sends. The request always uses day 1. On
 * a successful response, the stored registration result decides whether the parent age-confirm
 * dialog is closed.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICanvasAgeConfirm : UICanvasWidgetBase
{

  	[SerializeField]
	private UILabel Label_BirthDay;
    [SerializeField]
    private UILabel Label_Pay;
    [SerializeField]
    private UILabel Label_Notes;
    /// <summary>
    /// Set only by Boot and read by OnClick_Finish, so they stay 0 if Boot was never called.
    /// </summary>
    private int m_year;
    private int m_month;
    /// <summary>
    /// ウィンドウの説明を表示する
    /// </summary>
    public void Boot(int year,int month)
    {
        m_year = year;
        m_month = month;
        int limitPrice = masterDataManager.Instance.LimitPriceByBirthday.limitPrice;
        string strPrice;
        // A cap of 0 is shown as the "none" text. Any other value goes through NumberDisp.ConvNum
        // and gets the yen suffix.
        if (limitPrice == 0)
        {
            strPrice = "なし";
        }
        else
        {
            strPrice = NumberDisp.Instance.ConvNum(masterDataManager.Instance.LimitPriceByBirthday.limitPrice, 10, false, false) + "円";
        }
        Label_BirthDay.text = "生年月：" + GetString(year, month);
        Label_Pay.text = "課金上限額："+ strPrice;
        Label_Notes.text = "※毎月1日0時に課金上限解除されます";
    }

    public string GetString(int year,int month)
    {
        // No zero padding: (2000, 4) gives "2000年4月".
        return year+"年"+month + "月";
    }


    /// <summary>
    /// 終了
    /// </summary>
    private void OnClick_Finish()
    {
        LogHelper.LogWarning("RegisterAge : UICanvasAgeConfirm : OnClick_Finish");
        var apiList = new List<APIRequestBase>();
        var api = new APIRequestShopRegisterAge();
        api.year = m_year;
        api.month = m_month;
        // Only year and month are collected, so the day is fixed to 1.
        api.day = 1;


        apiList.Add(api);

        APIAgent.Instance.Access<uRegisterAge>(apiList, (res) => {

            // The response object is not read here; cbSuccessForAgeConfirm reads the result that
            // masterDataManager.Instance.RegisterAge holds.
            cbSuccessForAgeConfirm();

        }, (e) => {

            cbErrorForAgeConfirm();

        }, false);
    }

    private void cbSuccessForAgeConfirm()
    {
        /*******
        result/1(登録成功)/0(登録失敗)

        *********/
        if (masterDataManager.Instance.RegisterAge != null && !RsUtil.IsNullOrEmpty(masterDataManager.Instance.RegisterAge.result))
        {
            // int.Parse throws if the result is not numeric. Any value other than 1 leaves the
            // dialog open with no message.
            var result = int.Parse(masterDataManager.Instance.RegisterAge.result);
            LogHelper.LogWarning("RegisterAge : UICanvasAgeConfirm : cbSuccessForShopExchange : result : " + result);
            if (result == 1)
            {
                // Closing is handed to the UIDialogAgeConfirm on the direct parent transform, so
                // this canvas must sit right under that dialog.
                transform.parent.GetComponent<UIDialogAgeConfirm>().OnClick_Finish();
            }
        }

    }

    private void cbErrorForAgeConfirm()
    {
        UIDialogMsg.ShowDialog(string.Empty, "登録に失敗しました", UIDialog.CommandType.OK);
    }
}

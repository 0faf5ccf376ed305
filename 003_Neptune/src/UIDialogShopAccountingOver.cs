/*
 * Shows a notice that a purchase is refused because it would exceed the monthly spending limit.
 * Its labels are filled once, during Init, from the public year, month and limitPrice fields. A
 * click fades the canvas out and then closes the dialog.
 */
using System.Collections;
using UnityEngine;
using Rs;
using System.Collections.Generic;

public class UIDialogShopAccountingOver : UIDialog
{
    [SerializeField] private UICanvasWidgetBase canvas;
    // 説明
    [SerializeField] private UILabel Label_ErrorText;
    // 生年月
    [SerializeField] private UILabel Label_BirthDay;
    // 金額
    [SerializeField] private UILabel Label_Pay;
    // 注意文
    [SerializeField] private UILabel Label_Notes;

    /// <summary>
    /// SetView reads these only once, from Init, so the caller must assign them before the dialog
    /// initializes; later changes are not displayed.
    /// </summary>
    [HideInInspector] public int year;
    [HideInInspector] public int month;
    [HideInInspector] public int limitPrice;

    protected override IEnumerator Init()
    {
        SetView();
        yield break;
    }

    protected override void OnShown()
    {
        base.OnShown();
    }

    private void SetView()
    {   
        Label_ErrorText.text = "月の課金上限をこえるため\r\n購入できません\r";
		Label_BirthDay.text = "生年月：" + GetString(this.year, this.month);

        // 月最大値
        Label_Pay.text = "課金上限額：" +  this.limitPrice + "円";

        // 注意文１
        Label_Notes.text = "※入力した生年月をお間違えの場合は\n\rお問い合わせよりご連絡ください\r";

        // 注意文２
        Label_Notes.text = "毎月1日0時に課金上限が解除されます";
    }

    /// <summary>
    /// The month is written without zero padding, so month 4 appears as "4月", not "04月".
    /// </summary>
    private string GetString(int year, int month)
    {
        return (year + "年" + month + "月");
    }

    void OnClick()
    {
        // The coroutine is started rather than run directly, so the click handler returns at once
        // while the fade plays.
        RsUtil.StartCoroutineSafe(this, FadeOut());
    }

	private IEnumerator FadeOut()
	{
		// This waits for the fade-out to finish before closing, so the dialog does not vanish
		// mid-fade.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
        OnClick_BackButton();
	}
}

/*
 * Holds one entry of the present box list and forwards the present's id, data and index to a
 * summary view. A receive press is passed up to the owning present box dialog. Receiving disables
 * the button tween, and setting new PresentData enables it again.
 */
using UnityEngine;
using System;

public class UIPartsPresent : MonoBehaviour
{
    public enum eType
    {
        CHARA,
        WEAPON,
        ITEM,
        MONEY,
        FRIEND_POINT,
    }

    [HideInInspector]
    public UIDialogPresentBox rootObj;

    //Button
    public UIButtonTween buttonRecieve;

    [SerializeField]
    private UIViewPresentSummary Script_PresentSummary;
    public bool isSpecial = false;

    /// <summary>
    /// The setter copies isSpecial into the summary view before the id, so isSpecial has to be set
    /// before PresentId for it to take effect.
    /// </summary>
    public int PresentId
    {
        set
        {
            Script_PresentSummary.isSpecial = isSpecial;
            Script_PresentSummary.PresentId = value;
        }
        get
        {
            return Script_PresentSummary.PresentId;
        }
    }
    /// <summary>
    /// Each new data assignment re-enables the receive button, undoing the disable done after a
    /// press.
    /// </summary>
    public uPrizeListData PresentData
    {
        set
        {
            Script_PresentSummary.PresentData = value;
            EnableButton();
        }
        get
        {
            return Script_PresentSummary.PresentData;
        }
    }
    /// <summary>
    /// Write-only: the index is kept only in the summary view.
    /// </summary>
    public int Index
    {
        set
        {
            Script_PresentSummary.Index = value;
        }
    }

    //種類
    private eType type = eType.CHARA;
    public eType Type
    {
		get { return this.type; }
		set { this.type = value; }
    }
    //IDかたち
    private int id = 0;
    public int Id
    {
		get { return this.id; }
		set { this.id = value; }
    }
    //個数
    private int num = 0;
    public int Num
    {
		get { return this.num; }
		set { this.num = value; }
    }
    //プレゼントタイトル
    private string title = string.Empty;
    public string Title
    {
		get { return this.title; }
		set { this.title = value; }
    }
    //詳細
    private string detail = string.Empty;
    public string Detail
	{
		get { return this.detail; }
		set { this.detail = value; }
	}
    //くる日
    private string time = string.Empty;
    public string Time
    {
		get { return this.time; }
		set { this.time = value; }
    }
    //画像パス
    private string picture = string.Empty;
    public string Picture
    {
		get { return this.picture; }
		set { this.picture = value; }
    }
    //もらう時のフラグ
    private bool prizeFlg = false;
    public bool PrizeFlg
    {
		get { return this.prizeFlg; }
		set { this.prizeFlg = value; }
    }
    //色
    private Color color = new Color();

    public Action<UIPartsPresent> CheckButtonCallback;

    /// <summary>
    /// Does nothing without rootObj. The button is disabled after the dialog handles the press, so
    /// this entry is not passed up again until PresentData is set again.
    /// </summary>
    private void OnClick_Receive()
    {
        if (rootObj)
        {
            rootObj.OnClick_Receive(this);

            if (buttonRecieve)
            {
                UISupporter.SetEnableButtonTween(buttonRecieve, false);
            }
        }
    }

    public void EnableButton()
    {
        if (buttonRecieve)
        {
            UISupporter.SetEnableButtonTween(buttonRecieve, true);
        }
    }
}

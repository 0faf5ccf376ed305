/*
 * A card thumbnail cell inside a scroll view that opens the card detail dialog when tapped.
 */
using UnityEngine;


public class UIPartsGachaTypeShotCard : UIParts
{
    //----------------------------------
    // 変数
    //----------------------------------
    [SerializeField]
    private int cardId;

    [SerializeField] private UITexture textureCard;
    [SerializeField] private UIDragScrollView drag;

    protected bool button_called;

    //----------------------------------
    // メソッド
    //----------------------------------
    public void SetCard(int cardId, UIScrollView scrollview)
    {
        //varidationを行わない為、外部メソッドにしてみた
        this.cardId = cardId;
        // The scroll view is set before the card data check, so dragging this cell scrolls the
        // list even when the card is unknown.
        drag.scrollView = scrollview;

        CardData data = masterDataManager.Instance.GetCardData(this.cardId);
        if (data == null)
        {
            return;
        }

        RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(this.cardId, textureCard, x =>
        {
            textureCard.mainTexture = x;
        }, true);
    }

    /// <summary>
    /// タッチイベント
    /// 詳細画面モーダル
    /// </summary>
    public void OnClick()
    {
        //同時に二枚選択できない
        if (button_called)
        {
            return;
        }

        // The flag blocks further taps until the dialog's close callback clears it. It is cleared
        // at once if the dialog was not created.
        button_called = true;
        UIDialogGachaTypeShotDetail detail = RsGUIManager.ReqDialog<UIDialogGachaTypeShotDetail>("Gacha/UIDialogGachaTypeShotDetail", true, (x) => { button_called = false; });
        if (detail == null)
        {
            button_called = false;
            return;
        }
        // The card id is handed over after the dialog has been requested.
        detail.cardId = cardId;
    }
}

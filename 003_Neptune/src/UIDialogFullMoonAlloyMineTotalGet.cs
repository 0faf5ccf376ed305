using UnityEngine;

/// <summary>
/// フルムーン　リザルト　合金鉱石取得 ダイアログ
/// </summary>
public class UIDialogFullMoonAlloyMineTotalGet : UIDialog
{
    /// <summary>
    /// 獲得数表示ラベル　メタル
    /// </summary>
    [SerializeField]
    private UILabel mLabelMetal;
    /// <summary>
    /// 獲得数表示ラベル　ブロンズ
    /// </summary>
    [SerializeField]
    private UILabel mLabelBronz;
    /// <summary>
    /// 獲得数表示ラベル　シルバー
    /// </summary>
    [SerializeField]
    private UILabel mLabelSilver;
    /// <summary>
    /// 獲得数表示ラベル　ゴールド
    /// </summary>
    [SerializeField]
    private UILabel mLabelGold;

    protected override void OnShow()
    {
        // Adds nothing to the base behaviour. The four count labels are left as set in the prefab.
        base.OnShow();
    }

    //xボタン
    public override void OnClick_BackButton() {
        // Writes a log line on close, then keeps the base close behaviour.
        LogHelper.Log( "UIDialogFullMoonGetAlloyList");
        base.OnClick_BackButton();
    }
}

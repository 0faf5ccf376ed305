/*
 * Lists bonus rewards from bonusExtendRewardIds in a scrollable box and sizes the inner frame to
 * fit it. The caller sets title, note and the ids before showing. OnShown runs SetView and the
 * canvas fade together. SetView fills the labels and rebuilds the list, then starts
 * ChangeFrameSize, which waits one frame and measures the distance between the ListTop and
 * ListBottom markers that bracket the rows.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UIDialogGachaAttributeBackToTop : UIDialog
{
    [SerializeField]
    private UILabel labelTitle;
    [SerializeField]
    private UILabel labelItem;
    [SerializeField]
    private UILabel labelNote;
    [SerializeField]
    private UICanvasWidgetBase Canvas;

    [SerializeField]
    private UISprite spriteInner;
    [SerializeField]
    private UIPartsGachaBonusItem gachaBonusItem;

    [SerializeField]
    private GameObject ListBoxOriginal;
    [SerializeField]
    private GameObject ListBoxParent;
    [SerializeField]
    private GameObject ListTop;
    [SerializeField]
    private GameObject ListBottom;
    private GameObject ListBox;

    public string title = string.Empty;
    public string note = string.Empty;
    public List<int> bonusExtendRewardIds = new List<int>();

    private const int INNER_FRAME_MIN_HEIGHT = 120;
    private const int INNER_FRAME_MAX_HEIGHT = 605;
    /// <summary>
    /// The getter returns the first id, or 0 when the list is empty. The setter appends, so
    /// assigning twice gives two entries.
    /// </summary>
    public int bonusExtendRewardId
    {
        get
        {
            return bonusExtendRewardIds.Count == 0 ?0: bonusExtendRewardIds[0];
        }

        set
        {
            bonusExtendRewardIds.Add(value);
        }
    }

    protected override IEnumerator Init()
    {

        Canvas.CanvasIn();
        yield return null;

    }
    protected override void OnShown()
    {
        base.OnShown();

        RsUtil.StartCoroutineSafe(this,SetView());
        RsUtil.StartCoroutineSafe(this,Canvas.FadeIn());

    }

    //表示
    private IEnumerator SetView()
    {
        //タイトル
        if (labelTitle != null)
        {
            labelTitle.text = title;
        }

        //補足
        if (labelNote != null && !note.Equals(string.Empty))
        {
            labelNote.text = note;
        }

        SetListObject();
        RsUtil.StartCoroutineSafe(this,ChangeFrameSize());

        yield break;
    }

    /// <summary>
    /// 武具リストを生成
    /// </summary>
    private void SetListObject()
    {
        if (ListBox != null)
        {
            Destroy(ListBox);
        }
        // Each call destroys the previous box and builds a new one from the template, so earlier
        // rows do not pile up.
        ListBox = Instantiate(ListBoxOriginal) as GameObject;
        ListBox.transform.parent = ListBoxParent.transform;
        ListBox.transform.localPosition = new Vector3(0, 0, 0);
        ListBox.transform.localScale = Vector3.one;

        // 先頭当たり判定オブジェクトを直下に移動
        ListTop.transform.parent = ListBox.transform;

        if (bonusExtendRewardIds != null)
        {
            List<UIPartsGachaBonusItem> createItemList = new List<UIPartsGachaBonusItem>();
            for (int i = 0; i < this.bonusExtendRewardIds.Count; i++)
            {
                // Each row is a clone of the gachaBonusItem template, activated and named with its
                // index, for example "<name>_0" and "<name>_1".
                UIPartsGachaBonusItem listInstance = Instantiate(gachaBonusItem) as UIPartsGachaBonusItem;
                listInstance.name = string.Format("{0}_{1}", listInstance.name, i);
                listInstance.transform.parent = ListBox.transform;
                listInstance.gameObject.SetActive(true);
                listInstance.transform.localScale = Vector3.one;
                listInstance.transform.localPosition = Vector3.zero;
                listInstance.SetView(this.bonusExtendRewardIds[i]);
                createItemList.Add(listInstance);
            }
            if (0 < createItemList.Count)
            {
                // The last row's separator line is hidden.
                createItemList[createItemList.Count - 1].spriteLine.alpha = 0;
            }
        }

        // 最後尾当たり判定オブジェクトを直下に移動
        ListBottom.transform.parent = ListBox.transform;

        //テーブルビューが並び直してくれないのでここでTableを有効に
        ListBox.GetComponent<UITable>().enabled = true;
    }

    /// <summary>
    /// 内部フレーム変更
    /// </summary>
    private IEnumerator ChangeFrameSize()
    {
        //1フレ待つ（何故かleftオブジェクトが0にクリアされてしまうので・・・）
        yield return null;


        // The frame is clamped to 120–605. Markers 300 apart give a frame of 300, 50 gives 120,
        // and 800 gives 605. Scrolling is turned on only when the height reaches the 605 cap.
        float listHeight = (Math.Abs(ListBottom.transform.localPosition.y - ListTop.transform.localPosition.y));
        int frameHeight = (int)Math.Min(INNER_FRAME_MAX_HEIGHT, Math.Max(INNER_FRAME_MIN_HEIGHT, listHeight));
        bool isScrollEnabled = frameHeight < INNER_FRAME_MAX_HEIGHT ? false : true;
        LogHelper.Log("########################### frameHeight : " + frameHeight + " listHeight : " + listHeight);
        spriteInner.SetDimensions(spriteInner.width, frameHeight);
        UIPanel panel = ListBoxParent.GetComponent<UIPanel>();
        // Only the clip height follows the frame; the clip's x, y and z stay as they were.
        panel.clipRange = new Vector4(panel.clipRange.x, panel.clipRange.y, panel.clipRange.z, frameHeight);

        // ResetPosition runs before scrolling is switched, so a list that no longer scrolls is
        // left at its top position.
        ListBoxParent.GetComponent<UIScrollView>().ResetPosition();
        ListBoxParent.GetComponent<UIScrollView>().enabled = isScrollEnabled;

    }

    public override void OnClick_BackButton()
    {
        RsUtil.StartCoroutineSafe(this,FadeOut());
    }

    private IEnumerator FadeOut()
    {
        base.OnClick_BackButton();

        yield return null;

    }
}

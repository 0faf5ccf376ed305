/*
 * Shows the card list for one attribute: the caller sets attributeType and cardIds before showing.
 * OnShown starts SetView, which builds the list between the ListTop and ListBottom markers, starts
 * the frame-sizing coroutine and sets the header toggle. It also marks isOnShown and fades the
 * canvas in. ChangeFrameSize clamps the measured list height to 550–820 and resizes the inner
 * frame, dialog frame, panel clip and header position, shifted by the public adjust values.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UIDialogGachaAttributeDetail : UIDialog{

	public int attributeType = 0;
	public int[] cardIds;

	[SerializeField]
	private UICanvasWidgetBase Canvas;

	[SerializeField]
	private GameObject DialogFrameObject;
	[SerializeField]
	private GameObject InnerFrameObject;
	[SerializeField]
	private GameObject ListBoxOriginal;
	[SerializeField]
	private GameObject ListBoxParent;
	[SerializeField]
	private GameObject ListTop;
	[SerializeField]
	private GameObject ListBottom;
	private GameObject ListBox;
	[SerializeField]
	private UICompositeToggle toggleHeader;
	// 内部フレーム調整用定数
	private const int INNER_FRAME_MIN_HEIGHT = 550;
	private const int INNER_FRAME_MAX_HEIGHT = 820;
	/// <summary>
	/// These values are added to the clip height, the header y and the clip y in ChangeFrameSize.
	/// </summary>
	public float adjustHeight = 8;
	public float adjustTitleHeight = 120;
	public float adjustRangeY = 0f;

	private bool isOnShown = false;

	protected override IEnumerator Init()
	{

		Canvas.CanvasIn();
		yield return null;

	}

	protected override void OnShown()
	{
		base.OnShown();

		RsUtil.StartCoroutineSafe(this,SetView());
		this.isOnShown = true;
		RsUtil.StartCoroutineSafe(this,Canvas.FadeIn());

	}

	private IEnumerator SetView()
	{
		SetListObject();
		RsUtil.StartCoroutineSafe(this,ChangeFrameSize());
		SetHeader();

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
		ListBox = Instantiate(ListBoxOriginal) as GameObject;
		ListBox.transform.parent = ListBoxParent.transform;
		ListBox.transform.localPosition = new Vector3(0, 0, 0);
		ListBox.transform.localScale = Vector3.one;

		// 先頭当たり判定オブジェクトを直下に移動
		ListTop.transform.parent = ListBox.transform;

		// With null cardIds the method returns before ListBottom is moved and the table is
		// enabled, so the later measurement uses ListBottom wherever it already is.
		if (cardIds == null)
		{
			return;
		}
		List<UIPartsGachaAttributeDetailItem> createItemList = new List<UIPartsGachaAttributeDetailItem>();
		int count = cardIds.Length;

		for (int i = 0; i < cardIds.Length; i++) {
			UIPartsGachaAttributeDetailItem listInstance = RsGUIManager.CreateUI<UIPartsGachaAttributeDetailItem>("Gacha/UIPartsGachaAttributeDetailItem", ListBox.transform);
			listInstance.name = string.Format("{0}_{1}", listInstance.name, i);
			listInstance.SetView(cardIds[i]);
			listInstance.transform.localScale = Vector3.one;
			listInstance.transform.localPosition = Vector3.zero;
			createItemList.Add(listInstance);
		}
		if (0 < createItemList.Count) {
			createItemList[createItemList.Count-1].spriteLine.alpha = 0;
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
		bool isScrollEnabled = true;
		//1フレ待つ（何故かleftオブジェクトが0にクリアされてしまうので・・・）
		yield return null;

		int frameHeight = 0;
		float listHeight = (Math.Abs(ListBottom.transform.localPosition.y - ListTop.transform.localPosition.y));
		// Worked cases: a height of 400 gives 550, 700 gives 700, and 900 gives 820. Scrolling is
		// turned off only in the middle case, when the height lies strictly between the bounds.
		if (listHeight <=INNER_FRAME_MIN_HEIGHT)
			frameHeight = INNER_FRAME_MIN_HEIGHT;
		else if (INNER_FRAME_MAX_HEIGHT <= listHeight)
			frameHeight = INNER_FRAME_MAX_HEIGHT;
		else
		{
			frameHeight = (int)listHeight;
			isScrollEnabled =false;
		}

		// The width is fixed at 562, and the outer dialog frame is kept 50 taller than the inner
		// frame.
		InnerFrameObject.GetComponent<UIWidget>().SetDimensions(562, frameHeight);
		DialogFrameObject.GetComponent<UISprite>().SetDimensions(562, frameHeight + 50);
		float xRange = ListBoxParent.GetComponent<UIPanel>().clipRange.x;
		float yRange = ListBoxParent.GetComponent<UIPanel>().clipRange.y;
		float zRange = ListBoxParent.GetComponent<UIPanel>().clipRange.z;
		// With default adjustments a frame of 700 gives a clip height of 708, and the clip y is
		// shifted by adjustRangeY.
		ListBoxParent.GetComponent<UIPanel>().clipRange = new Vector4(xRange, yRange + adjustRangeY, zRange, frameHeight +adjustHeight);

		ListBoxParent.GetComponent<UIScrollView>().ResetPosition();
		// frameHeight/2 is integer division, so 701 gives 350; adding the default 120 puts the
		// header at y 470.
		toggleHeader.transform.localPosition = new Vector3(
			toggleHeader.transform.localPosition.x,
			(frameHeight /2) + adjustTitleHeight,
			toggleHeader.transform.localPosition.z);
		ListBoxParent.GetComponent<UIScrollView>().enabled =isScrollEnabled;

	}

	private void SetHeader()
	{
		// attributeType is used directly as the header toggle's index.
		toggleHeader.SetIndexValue(this.attributeType);
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	private IEnumerator FadeOut()
	{
		base.OnClick_BackButton();

		yield return null;

	}


}

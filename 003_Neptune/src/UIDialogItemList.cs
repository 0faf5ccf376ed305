/*
 * Shows a grid of item-category entries and sets up the marquee text, the footer parts and the
 * canvas animation around it. Init fills the marquee from master data, creates the footer parts
 * and builds the grid before the canvas comes in. OnShown later starts the fade-in as a coroutine.
 */
using UnityEngine;
using System.Collections;

public class UIDialogItemList : UIDialog
{
	#region variables

	[SerializeField]
	public UIGrid uiGrid;

    int selectType;

	// フェードアニメーション用
	[SerializeField]
	private UICanvasWidgetBase canvasAnim;
	
	private UIPartsPocoSystem pocoSys;
	private UIPartsCommonBack commonBack;

	[SerializeField]
	private UIPanel footer;

	[SerializeField]
	private UILabel labelmsgMarquee;

	#endregion

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn());
	}

	protected override IEnumerator Init()
	{
		SimpleMessageData data = masterDataManager.Instance.GetSimpleMessageForKey("MARQUEE_ITEM");
		if (data != null)
			labelmsgMarquee.text = data.Message;

		pocoSys = UIPartsPocoSystem.Create(footer, false);
		commonBack = UIPartsCommonBack.Create(footer, false, this);
		commonBack.isDialog = true;

		CreateItemList();

		canvasAnim.CanvasIn();

		yield return null;
	}

	#region private 
	private void CreateItemList()
	{
		// Each old child is moved out of the grid before Destroy, because Unity only destroys it
		// at the end of the frame. Without the move, the Reposition call below would still lay it
		// out.
		foreach (Transform t in uiGrid.GetChildList())
		{
			t.parent = this.transform.parent.parent;
			Destroy(t.gameObject);
		}

		// Creates one entry for each view-category value from 1 to 8, skipping 2 and 3, so six
		// entries appear (1, 4, 5, 6, 7, 8). The cast below relies on these integers being valid
		// eItemViewCategory values.
		for(int i = 1; i < 9; ++i)
		{
			if(2 == i
			   || 3 == i)
			{
				continue;
			}

			UIPartsItem item = RsGUIManager.CreateUI<UIPartsItem>("Others/UIPartsItem", uiGrid.gameObject);
			item.ItemViewCategory = (ItemData.eItemViewCategory)i;
		}
		uiGrid.Reposition();
	}
	#endregion

	public void OnClick_HelpButton()
	{
		UIDialogWebView.ShowDialog("アイテムとは", "help/HelpView/?helpId=19&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}
}

/*
 * Shows the bonus rewards of one gacha theme in a scrolling list. Init requests the catalog for
 * gachaThemeId and stores the response. SetView then fills the title and notice, and SetListObject
 * builds one row per lineup reward between the ListTop and ListBottom markers. After the rows are
 * placed, ChangeFrameSize fits the inner frame and clip area to the list height. The
 * gachaBonusCatalog field carries the response from Init to the list builder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UIDialogGachaBonusCatalog : UIDialog
{
	/********************
	 * Constant
	 ********************/
	const int INNER_FRAME_MIN_HEIGHT = 74;
	const int INNER_FRAME_MAX_HEIGHT = 574;


	/********************
	 * Runtime variable
	 ********************/
	public int gachaThemeId;    // 遷移で設定する
	public int loopNum;         // 遷移で設定する
	public string title;        // 遷移で設定する
	public string notice;       // 遷移で設定する

	APIResponseGachaBonusCatalog gachaBonusCatalog;


	/********************
	 * SerializeField
	 ********************/
	[SerializeField] UICanvasWidgetBase Canvas;
	[SerializeField] UILabel labelTitle;
	[SerializeField] UILabel labelNotice;
	[SerializeField] UISprite spriteInner;
	[SerializeField] UIScrollView scrollView;
	[SerializeField] UITable table;
	[SerializeField] UIPartsGachaBonusCatalog parts;
	[SerializeField] GameObject ListTop;
	[SerializeField] GameObject ListBottom;



	/********************
	 * Initialize
	 ********************/
	protected override IEnumerator Init()
	{
		Canvas.CanvasIn();

		var requestList = new List<APIRequestBase>();
		var request = new APIRequestGachaBonusCatalog();
		request.gachaThemeId = gachaThemeId;
		requestList.Add( request );

		// Waits for the request to finish. A success stores the response for SetListObject, and an
		// error closes the dialog through the back-button path.
		yield return APIAgent.Instance.Access<APIResponseGachaBonusCatalog>(
			requestList
			,( APIResponseGachaBonusCatalog res ) => {
				gachaBonusCatalog = res;
			}
			,( APIError e ) => {
				OnClick_BackButton();
			}
		);

		RsUtil.StartCoroutineSafe( this, SetView() );
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe( this, Canvas.FadeIn() );
	}

	IEnumerator SetView()
	{
		if( labelTitle != null )
		{
			labelTitle.text = title;
		}

        if (labelNotice != null && !notice.Equals(string.Empty))
        {
			labelNotice.text = notice;
        }

		// SetListObject must finish, including its one-frame wait and reposition request, before
		// ChangeFrameSize measures the markers.
		yield return RsUtil.StartCoroutineSafe( this, SetListObject() );
		RsUtil.StartCoroutineSafe( this, ChangeFrameSize() );
	}

	IEnumerator SetListObject()
	{
		ListTop.transform.parent = table.transform;

		if( gachaBonusCatalog.extendRewards != null )
		{
			var guiList = new List<UIPartsGachaBonusCatalog>();

			// idx counts only the rows created, so skipped rewards leave no gaps: three lineup
			// rewards give names ending _0, _1 and _2.
			int idx = 0;
			foreach( var reward in gachaBonusCatalog.extendRewards )
			{
				// ラインナップでない場合はスキップ
				if( !reward.IsLineup() )
				{
					continue;
				}

				var gui = Instantiate( parts );
				gui.name = string.Format( "{0}_{1}", gui.name, idx );
				gui.transform.parent = table.transform;
				gui.transform.localScale = Vector3.one;
				gui.transform.localPosition = Vector3.zero;
				gui.gameObject.SetActive( true );

				RsUtil.StartCoroutineSafe( this, gui.SetView( reward, gachaBonusCatalog.loopNum ) );

				guiList.Add( gui );
				idx++;
			}

			// 区切り線を外す
			if( 0 < guiList.Count )
			{
				guiList[guiList.Count - 1].spriteLine.alpha = 0;
			}
		}

		yield return null;

		// ListBottom joins the table only after one frame. ChangeFrameSize treats its distance
		// from ListTop as the list height.
		ListBottom.transform.parent = table.transform;

		table.repositionNow = true;
	}

	IEnumerator ChangeFrameSize()
	{
		// Waits one frame so the reposition requested by SetListObject has moved the markers
		// before they are read.
		yield return null;

		var listHeight = Math.Abs( ListBottom.transform.localPosition.y - ListTop.transform.localPosition.y );
		// Clamped to 74..574. A 40-unit list gives 74 and no scrolling. An 800-unit list gives
		// 574, and scrolling is turned on because the frame is at its cap.
		var frameHeight = (int)Math.Min( INNER_FRAME_MAX_HEIGHT, Math.Max( INNER_FRAME_MIN_HEIGHT, listHeight ) );
		var isScrollEnabled = ( frameHeight < INNER_FRAME_MAX_HEIGHT ) ? false : true;

		spriteInner.SetDimensions( spriteInner.width, frameHeight );

		var panel = scrollView.panel;
		// Only the fourth clip component is replaced, so the visible height follows the frame.
		panel.clipRange = new Vector4( panel.clipRange.x, panel.clipRange.y, panel.clipRange.z, frameHeight );

		scrollView.ResetPosition();
		scrollView.enabled = isScrollEnabled;
	}



	/********************
	 * Button action
	 ********************/
	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe( this, FadeOut() );
	}

	IEnumerator FadeOut()
	{
		base.OnClick_BackButton();

		yield return null;
	}
}

/*
 * Builds a paged list of chat stamps from masterDataManager.Instance.MasterChatStampList, eight
 * per page. Init runs once and clones the template grid per page. It creates one button per stamp
 * at 0.8 scale and wires each to OnClickStampCallback. The arrow buttons and OnCenter_Page move
 * PageIndex and update arrow visibility.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIPartsChatStampList : MonoBehaviour {
	// 1ページの表示数
	const int DISPLAY_COUNT = 8;

	// スタンプリストのスクロール
	[SerializeField]
	UIScrollView Scroll_StampList;
	// 一覧
	[SerializeField]
	UITable Table_StampList;
	// ページ制御
	[SerializeField]
	UIGrid Grid_StampList;

	// 左矢印ボタン
	[SerializeField]
	UIButtonTween Button_ArrowLeft;
	// 右矢印ボタン
	[SerializeField]
	UIButtonTween Button_ArrowRight;

	// 現在のページインデックス
	int PageIndex = 0;

	// ページリスト
	List<UIGrid> GridPages = null;

	// 初期化フラグ
	bool Initialized = false;

	// コールバック
	public System.Action<ChatStampData> OnClickStampCallback = null;

	// 初期化
	public void Init(){
		if (Initialized) {
			return;
		}

		// スタンプリストを取得
		List<ChatStampData> stampList = masterDataManager.Instance.MasterChatStampList;
		
		// ページ数を計算
		int pageCount = stampList.Count % DISPLAY_COUNT == 0 ? stampList.Count / DISPLAY_COUNT : stampList.Count / DISPLAY_COUNT + 1;

		// pageCount is the ceiling of Count / 8: 20 stamps give 2 full pages plus 1 for the
		// remaining 4.
		GridPages = new List<UIGrid>(pageCount);

		// ページ作成
		for (int i = 0; i < pageCount; i ++) {
			if (i == 0) {
				GridPages.Add(Grid_StampList);
			} else {
				GameObject gridObj = GameObject.Instantiate(Grid_StampList.gameObject) as GameObject;
				RsUtil.Attach(gridObj, Table_StampList);
				GridPages.Add(gridObj.GetComponent<UIGrid>());
			}
		}

		// ボタンの作成
		for (int i = 0; i < stampList.Count; i ++) {
			// i / 8 selects the page, so index 8 starts page 1.
			UIPartsChatStampBtn stampBtn = RsGUIManager.CreateUI<UIPartsChatStampBtn>("UIPartsChatStampBtn", GridPages[i / DISPLAY_COUNT]);
			// スケールを縮小
			stampBtn.gameObject.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
			stampBtn.StampData = stampList[i];
			// The handler is bound by method name, so OnClick_StampButton must keep that name and
			// its ChatStampData parameter.
			stampBtn.Button_Select.CallbackOnClick.Add(new EventDelegate(this, "OnClick_StampButton",stampList[i]));
		}

		// ページのポジション再計算
		foreach (UIGrid grid in GridPages) {
			grid.Reposition();
		}

		// スクロールを更新する
		Table_StampList.Reposition();
		// スクロールバーの位置を調整
		Scroll_StampList.ResetPosition();
	
		// ボタンの表示判定
		Button_ArrowLeft.gameObject.SetActive(false);
		// The first page is shown first, so only the right arrow can start visible, and only when
		// there are two or more pages.
		Button_ArrowRight.gameObject.SetActive(GridPages.Count > 1);

		Initialized = true;
	}

	// ボタンが押された時
	void OnClick_StampButton(ChatStampData _stamp){
		if (OnClickStampCallback != null) {
			OnClickStampCallback(_stamp);
		}
	}

	// 左ボタンが押された時
	void OnClick_ArrowL(){
		// 0以下よりは動かせない
		if (PageIndex <= 0) {
			return;
		}
		
		PageIndex --;
		Button_ArrowLeft.gameObject.SetActive(PageIndex > 0);
		Button_ArrowRight.gameObject.SetActive(PageIndex < GridPages.Count - 1);
		Scroll_StampList.centerOnChild.CenterOn(GridPages[PageIndex].transform);
	}
	
	// 右ボタンが押された時
	void OnClick_ArrowR(){
		// ページ数以上数字を動かせない
		if (PageIndex >= GridPages.Count - 1) {
			return;
		}
		
		PageIndex ++;
		Button_ArrowLeft.gameObject.SetActive(PageIndex > 0);
		Button_ArrowRight.gameObject.SetActive(PageIndex < GridPages.Count - 1);
		Scroll_StampList.centerOnChild.CenterOn(GridPages[PageIndex].transform);
	}

	// ページが中心に来た際のコールバック処理
	private void OnCenter_Page(GameObject obj) {
		if (GridPages == null) {
			return;
		}
		
		// Matches the centered object to a page so PageIndex follows swipes as well as arrow
		// clicks.
		for (int i = 0; i < GridPages.Count; i ++) {
			if (GridPages[i].gameObject == obj) {
				PageIndex = i;
				Button_ArrowLeft.gameObject.SetActive(PageIndex > 0);
				Button_ArrowRight.gameObject.SetActive(PageIndex < GridPages.Count - 1);
			}
		}
	}
}

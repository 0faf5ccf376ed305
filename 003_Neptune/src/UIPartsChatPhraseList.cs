/*
 * Builds a paged list of fixed chat phrases, six per page. Init starts InitCoroutine unless
 * already initialized. The coroutine first requests the user phrase list when the manager has
 * none. It then builds the phrase data, clones the template grid once per page under the table,
 * creates one button per phrase and sets up the arrow buttons. The arrow handlers and
 * OnCenter_Page keep PageIndex and arrow visibility matched to the current page. Button clicks
 * forward the phrase to OnClickPhraseCallback. OnClose_PhraseEdit pushes freshly merged phrase
 * data into the existing buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// チャットの定型文リスト実装クラス
/// </summary>
public class UIPartsChatPhraseList : MonoBehaviour {
	// 1ページの表示数
	const int DISPLAY_COUNT = 6;

	// 定型文リストのスクロール
	[SerializeField]
	UIScrollView Scroll_PhraseList;
	// 一覧
	[SerializeField]
	UITable Table_PhraseList;
	// ページ制御
	[SerializeField]
	UIGrid Grid_PhraseList;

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
	/// <summary>
	/// Kept so OnClose_PhraseEdit can update the buttons in place.
	/// </summary>
	List<UIPartsTabMessageFormatBtn> phraseFormatBtnList = new List<UIPartsTabMessageFormatBtn>();

	// 初期化フラグ
	bool Initialized = false;

	// コールバック
	public System.Action<ChatFixedPhraseData> OnClickPhraseCallback = null;

	// 初期化
	public void Init(){
		if (Initialized) {
			return;
		}
        
        RsUtil.StartCoroutineSafe(this, InitCoroutine());
        
	}

    IEnumerator InitCoroutine()
    {
        //まずはAPIをキックしておく
        yield return RsUtil.StartCoroutineSafe(this, APIAccessPhraseList());
        
        // 定型文リストを取得
        List<ChatFixedPhraseData> phraseList = CreatePhraseDataList();
		
		// ページ数を計算
		int pageCount = phraseList.Count % DISPLAY_COUNT == 0 ? phraseList.Count / DISPLAY_COUNT : phraseList.Count / DISPLAY_COUNT + 1;
		
		// pageCount is the ceiling of Count / 6: 10 phrases give 2 pages, 12 give 2, and an empty
		// list gives none.
		GridPages = new List<UIGrid> (pageCount);
		
		// ページ作成
		for (int i = 0; i < pageCount; i ++) {
			// Page 0 reuses the template grid already in the scene; later pages are clones
			// attached to the table.
			if (i == 0) {
				GridPages.Add(Grid_PhraseList);
			} else {
				GameObject gridObj = GameObject.Instantiate(Grid_PhraseList.gameObject) as GameObject;
				RsUtil.Attach(gridObj, Table_PhraseList);
				GridPages.Add(gridObj.GetComponent<UIGrid>());
			}
		}

		// ボタンの作成
		for (int i = 0; i < phraseList.Count; i ++) {
			// i / 6 selects the page, so index 6 (the seventh phrase) goes to page 1.
			UIPartsTabMessageFormatBtn phraseFormatBtn = RsGUIManager.CreateUI<UIPartsTabMessageFormatBtn>("UIPartsTabMessageFormatBtn", GridPages[i / DISPLAY_COUNT]);
			phraseFormatBtn.PhraseData = phraseList[i];
			// The handler is bound by its method name, with the phrase as its argument, so
			// renaming OnClick_PhraseButton breaks the click.
			phraseFormatBtn.buttonFormatMsg.CallbackOnClick.Add(new EventDelegate(this, "OnClick_PhraseButton",phraseList[i]));
			phraseFormatBtnList.Add(phraseFormatBtn);
		}

		// ページのポジション再計算
		foreach (UIGrid grid in GridPages) {
			grid.Reposition();
		}

		// スクロールを更新する
		Table_PhraseList.Reposition();
		// スクロールバーの位置を調整
		Scroll_PhraseList.ResetPosition();

		// ボタンの表示判定
		Button_ArrowLeft.gameObject.SetActive(false);
		Button_ArrowRight.gameObject.SetActive(GridPages.Count > 1);

		Initialized = true;
	}

    /// <summary>
    /// Skips the request when the manager already holds a user phrase list. The callbacks ignore
    /// the response, and CreatePhraseDataList later reads
    /// masterDataManager.Instance.UserChatPhraseList. On error, the list is built from master
    /// phrases alone.
    /// </summary>
    IEnumerator APIAccessPhraseList()
    {
        //肩が確定している場合はAPIに送らない
        if(masterDataManager.Instance.UserChatPhraseList != null)
        {
            yield break;
        }
        APIRequestUserChatPhraseList request = new APIRequestUserChatPhraseList();
        yield return APIAgent.Instance.Access<uUserChatPhraseList>(request
            , delegate (uUserChatPhraseList res) 
            {

            }
            , delegate (APIError e) 
            {

            }
        );
    }

    List<ChatFixedPhraseData> CreatePhraseDataList()
    {
        // 定型文リストを取得
        List<ChatFixedPhraseData> phraseList = new List<ChatFixedPhraseData>(masterDataManager.Instance.MasterChatFixedPhraseList);

        foreach (var _mPhrase in phraseList)
        {
            var userPhrases = masterDataManager.Instance.UserChatPhraseList;
            if(userPhrases != null && userPhrases.setPhrasesList != null)
            {
                // A user phrase matches when its id equals the master entry's no.
                var phraseData = userPhrases.setPhrasesList.Find(x => x.id == _mPhrase.no);
                if(phraseData!= null)
                {
                    _mPhrase.phrase = phraseData.message;
                }
            }
        }

        //0-(限界値-1)までを表示
        var setPhraseLimit = 10;                                //最大で10が入る
        var userPhraseList = masterDataManager.Instance.UserChatPhraseList;
        if(userPhraseList != null){
            // The user data's limit replaces the default of 10.
            setPhraseLimit = userPhraseList.setPhrasesLimit;
        }

        // Trims a copy of the manager's list down to the user limit, or to 10 when there is no user
        // data.
        if (phraseList.Count > setPhraseLimit)
        {
            // With 15 phrases and a limit of 10, RemoveRange(10, 5) keeps indices 0 to 9.
            phraseList.RemoveRange(setPhraseLimit, (phraseList.Count - setPhraseLimit));
        }

        return phraseList;
    }

    public void OnClose_PhraseEdit(int _v)
    {
        // 定型文リストを取得
        List<ChatFixedPhraseData> phraseList = this.CreatePhraseDataList();

        foreach (var _mPhrase in phraseList)
        {
            // Buttons are matched by PhraseId against chatFixedPhraseId. No buttons are added or
            // removed here, only their data is replaced.
            var _uiPhrase = phraseFormatBtnList.Find(x => x.PhraseId == _mPhrase.chatFixedPhraseId);
            if(_uiPhrase != null)
            {
                _uiPhrase.PhraseData = _mPhrase;
            }
        }
    }

	// ボタンが押された時
	void OnClick_PhraseButton(ChatFixedPhraseData _phrase){
		if (OnClickPhraseCallback != null) {
			OnClickPhraseCallback(_phrase);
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
		Scroll_PhraseList.centerOnChild.CenterOn(GridPages[PageIndex].transform);
	}

	// 右ボタンが押された時
	void OnClick_ArrowR(){
		// ページ数以上は動かせない
		if (PageIndex >= GridPages.Count - 1) {
			return;
		}

		PageIndex ++;
		Button_ArrowLeft.gameObject.SetActive(PageIndex > 0);
		Button_ArrowRight.gameObject.SetActive(PageIndex < GridPages.Count - 1);
		Scroll_PhraseList.centerOnChild.CenterOn(GridPages[PageIndex].transform);
	}

	// ページが中心に来た際のコールバック処理
	private void OnCenter_Page(GameObject obj) {
		// GridPages is null until InitCoroutine reaches its allocation.
		if (GridPages == null) {
			return;
		}

		for (int i = 0; i < GridPages.Count; i ++) {
			if (GridPages[i].gameObject == obj) {
				PageIndex = i;
				Button_ArrowLeft.gameObject.SetActive(PageIndex > 0);
				Button_ArrowRight.gameObject.SetActive(PageIndex < GridPages.Count - 1);
			}
		}
	}
}

/*
 * Shows a dialog listing each guild member's progress in a full-moon, errand or metal-rush event,
 * using masterDataManager.Instance.TeamEventProgressList. SetView builds the rows at once:
 * SortProgressList puts the members in order, and SetListObject clones one row per member into a
 * fresh copy of ListBoxOriginal, between the ListTop and ListBottom markers. A coroutine then
 * waits one frame for the table layout. It measures the gap between those markers and resizes the
 * inner frame, the outer frame, the clip region and the title to fit, turning scrolling off only
 * when the list fits without clamping. Init and OnShown bring the canvas in and fade it in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// イベント：フルムーン／ロドりのおつかい／メタルラッシュのギルド他メンバー進捗状態ダイアログ.
/// </summary>
public class UIDialogEventGuildMemberStatus : UIDialog {
	/// <summary>
	/// INNER_FRAMEの下限値
	/// </summary>
    const int INNER_FRAME_MIN_HEIGHT = 10;
	
	/// <summary>
	/// INNER_FRAMEの上限値
	/// </summary>
    const int INNER_FRAME_MAX_HEIGHT = 758;

    /// <summary>
    /// 表示が終わった後に呼ぶコールバック.
    /// </summary>
    public Action Callback;

    /// <summary>
    /// ダイアログフレームのオブジェクト.
    /// </summary>
    [SerializeField]
    GameObject DialogFrameObject;

    /// <summary>
    /// インナーフレームのオブジェクト.
    /// </summary>
    [SerializeField]
    GameObject InnerFrameObject;

    /// <summary>
    /// メンバーリストの中のオブジェクト(原型) ※表示の実態はListBox.
    /// </summary>
    [SerializeField]
    GameObject ListGuildMemberProgress;

    /// <summary>
    /// メンバーリストオブジェクト(原型).
    /// </summary>
    [SerializeField]
    GameObject ListBoxOriginal;

    /// <summary>
    /// メンバーリストオブジェクト(複製体).
    /// </summary>
    GameObject ListBox;

    /// <summary>
    /// リストボックスの親オブジェクト.
    /// </summary>
    [SerializeField]
    GameObject ListBoxParent;

    /// <summary>
    /// リストオブジェクトの上端オブジェクト.
    /// </summary>
    [SerializeField]
    GameObject ListTop;

    /// <summary>
    /// リストオブジェクトの下端オブジェクト.
    /// </summary>
    [SerializeField]
    GameObject ListBottom;

    /// <summary>
    /// キャンバスウィジット.
    /// </summary>
    [SerializeField]
    UICanvasWidgetBase Canvas;

    /// <summary>
    /// タイトルのラベル
    /// </summary>
    [SerializeField]
    UILabel titleLabel;

	/// <summary>
	/// フルムーンの最終クエストID
	/// </summary>
    int lastQuestId = 0;

	/// <summary>
	/// フルムーンの追加クエストID
	/// </summary>
    int extraQuestId = 0;

    /// <summary>
    /// 初期化コルーチン.
    /// </summary>
    /// <returns>初期化の完了判定.</returns>
    protected override IEnumerator Init() {
        // Brings the canvas in and yields once; no rows are built here, only through SetView.
        Canvas.CanvasIn();
        yield return null;
    }

    /// <summary>
    /// 表示時の処理.
    /// </summary>
    protected override void OnShown() {
        base.OnShown();
        // The fade runs as a coroutine on this component, so OnShown returns without waiting for
        // it.
        RsUtil.StartCoroutineSafe(this, Canvas.FadeIn());
    }

	/// <summary>
	/// 進捗リストのセット処理
	/// </summary>
	/// <param name="qType">クエストの種類</param>
    public void SetView( BattleManager.QUEST_TYPE qType) {
        // The rows must exist before the resize coroutine starts, because ChangeFrameSize measures
        // the ListTop to ListBottom span that SetListObject places around them.
        SetListObject( qType);
        RsUtil.StartCoroutineSafe(this, ChangeFrameSize());
    }

	/// <summary>
	/// 進捗リストの生成とセッティング処理
	/// </summary>
	/// <param name="qType">クエストの種類</param>
    void SetListObject( BattleManager.QUEST_TYPE qType) {
        // The prototype row is hidden; each clone below sets its own panel alpha back to 1, so
        // only the clones are visible.
        ListGuildMemberProgress.GetComponent<UIPanel>().alpha = 0.0f;
        // Calling SetView again destroys the previous clone, so rows from an earlier call never
        // pile up.
        if (ListBox != null) {
            Destroy(ListBox);
        }
        // A fresh copy of ListBoxOriginal holds the rows while the original stays untouched as a
        // template; it sits at a fixed local offset under ListBoxParent with unit scale.
        ListBox = Instantiate(ListBoxOriginal) as GameObject;
        ListBox.transform.parent =  ListBoxParent.transform;
        ListBox.transform.localPosition = new Vector3( -222.0f, 245.0f,0.0f);
        ListBox.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
        // ListTop is attached before any row and ListBottom after all of them, so the two markers
        // bracket the rows and their distance serves as the list height.
        ListTop.transform.parent =  ListBox.transform;

        GameObject listObj;
        List<UIPartsEventGuildMemberStatus> dataList = new List<UIPartsEventGuildMemberStatus>();
        UIPartsEventGuildMemberStatus statusData;

        uEventGuildMemberProgressList progList = null;
        if (masterDataManager.Instance.TeamEventProgressList != null) {
            progList = masterDataManager.Instance.TeamEventProgressList;
        }

        // Without progress data the empty ListBox stays in place and no rows are built, but the
        // resize coroutine started by SetView still runs.
        if (progList == null) {
            return;
        }

        // Rows are created in the order SortProgressList returns: upper group, lower group, then
        // members with no progress for this quest type.
        List<uEventGuildMemberProgress> sortedList = SortProgressList(qType, progList.progressList);

        foreach ( uEventGuildMemberProgress progState in sortedList) {
            listObj = Instantiate( ListGuildMemberProgress) as GameObject;
            statusData = listObj.GetComponent<UIPartsEventGuildMemberStatus>();

            // Each row fills in its own labels, toggles and avatar from this member's progress for
            // the quest type.
            statusData.Init( qType, progState);
            dataList.Add( statusData);

            listObj.transform.parent = ListBox.transform;
            // Linking the row to the clone's UIScrollView lets a drag on any row scroll the whole
            // list.
            listObj.GetComponent<UIDragScrollView>().scrollView = ListBox.GetComponent<UIScrollView>();
            listObj.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f);
            listObj.GetComponent<UIPanel>().alpha = 1.0f;
        }
        // Only the last row has its separator line hidden.
        dataList[dataList.Count-1].goLine.GetComponent<UISprite>().alpha = 0.0f;

        ListBottom.transform.parent =  ListBox.transform;

        // The table is enabled only after every child is attached, so it lays out the full set of
        // rows at once.
        ListBox.GetComponent<UITable>().enabled = true;
    }

    IEnumerator ChangeFrameSize() {
        bool isScrollEnabled = true;

        // Waits one frame so the table has positioned the rows and ListBottom before their
        // positions are read.
        yield return null;

        int frameHeight = 0;
        // Both markers are children of ListBox, so the absolute difference of their local y values
        // is the list height in the same units.
        var listHeight = System.Math.Abs( ListBottom.transform.localPosition.y - ListTop.transform.localPosition.y);
        // For example, a span of 300 gives a frame of 300, an outer frame of 480, a clip height of
        // 282, a title y of 175 and no scrolling; a span of 900 clamps to 758 and keeps scrolling
        // on; a span of 5 is raised to 10.
        if ( listHeight <= INNER_FRAME_MIN_HEIGHT) {
			//	下限値
			frameHeight = INNER_FRAME_MIN_HEIGHT;
        } else if ( INNER_FRAME_MAX_HEIGHT <= listHeight) {
			//	上限値:高さが足りないのでスクロールする
			frameHeight = INNER_FRAME_MAX_HEIGHT;
        } else {
			//	計算に合わせる
            frameHeight = (int)listHeight;
            // Only a height between the two limits turns scrolling off; both clamped cases leave
            // it on.
            isScrollEnabled = false;
        }

		//	インナーフレームのサイズを設定
        InnerFrameObject.GetComponent<UISprite>().SetDimensions( 488, frameHeight);
        //	ダイアログフレームのサイズ 高さにパディングの180を足す
        DialogFrameObject.GetComponent<UISprite>().SetDimensions( 540, frameHeight + 180);

        // Listの表示領域を再び設定
        float clipRangeX = ListBoxParent.GetComponent<UIPanel>().clipRange.x;
        float clipRangeY = ListBoxParent.GetComponent<UIPanel>().clipRange.y;
        float clipRangeZ = ListBoxParent.GetComponent<UIPanel>().clipRange.z;
        const float adjustRangeY = -70.0f;
        const float adjustHeight = -18.0f;
        // The clip centre is moved by -70 on y and its height set to the frame height minus 18,
        // while x and width keep the panel's current values.
        ListBoxParent.GetComponent<UIPanel>().clipRange = new Vector4( clipRangeX, clipRangeY + adjustRangeY, clipRangeZ, frameHeight + adjustHeight);
        // ResetPosition puts the scroll view back at its start after the clip region has changed.
        ListBoxParent.GetComponent<UIScrollView>().ResetPosition();

        const float adjustTitleHeight = 25.0f;
        // frameHeight/2 is integer division, so 301 gives 150 + 25 = 175; the title's y follows
        // half the frame height while x and z are kept.
        titleLabel.transform.localPosition = new Vector3( titleLabel.transform.localPosition.x, frameHeight/2 + adjustTitleHeight, titleLabel.transform.localPosition.z);

        ListBoxParent.GetComponent<UIScrollView>().enabled = isScrollEnabled;
    }

    /// <summary>
    /// Builds the display order as three groups concatenated: upper, lower, then not-played members
    /// in their input order. A quest type other than the three handled ones leaves every group
    /// empty and returns an empty list.
    /// </summary>
    List<uEventGuildMemberProgress> SortProgressList( BattleManager.QUEST_TYPE qType, List<uEventGuildMemberProgress> list) {
        List<uEventGuildMemberProgress> sortedList = new List<uEventGuildMemberProgress>();
        List<uEventGuildMemberProgress> upperList = new List<uEventGuildMemberProgress>();
        List<uEventGuildMemberProgress> lowerList = new List<uEventGuildMemberProgress>();
        List<uEventGuildMemberProgress> notPlayList = new List<uEventGuildMemberProgress>();

        // Metal rush: a positive ranking puts a member in the upper group, a ranking of zero or
        // below in the lower group, and a null metal state in the not-played group.
        if ( qType == BattleManager.QUEST_TYPE.METAL_RUSH) {
            foreach ( uEventGuildMemberProgress progState in list) {
                if ( progState.metalProgressState == null) {
                    notPlayList.Add( progState);
                } else if( progState.metalProgressState.ranking <= 0) {
                    lowerList.Add( progState);
                } else {
                    upperList.Add( progState);
                }
            }
            upperList = SortProgressData( qType, false, upperList);
            lowerList = SortProgressData( qType, false, lowerList);
        } else if ( qType == BattleManager.QUEST_TYPE.ERRAND || qType == BattleManager.QUEST_TYPE.FULLMOON) {

			//	未達成ならば進捗のラストクエストを、終了条件達成ならば周回のラストクエストを含んでいるログインボーナスクエストの先頭のクエストを参照
            switch ( qType) {
                // Errand and full moon read the first quest ID of the loop; members now on that
                // quest are in the extra loop and go first. If the master data entry is null,
                // extraQuestId keeps its earlier value, which starts at 0.
                case BattleManager.QUEST_TYPE.ERRAND:
                    if ( masterDataManager.Instance.ErrandRodoriLastQuestId != null) {
                        lastQuestId = masterDataManager.Instance.ErrandRodoriLastQuestId.normalQuestId;
                    }
                    if ( masterDataManager.Instance.ErrandRodoriLoopFirstQuestId != null) {
                        extraQuestId = masterDataManager.Instance.ErrandRodoriLoopFirstQuestId.firstQuestId;
                    }
                    break;
                case BattleManager.QUEST_TYPE.FULLMOON:
                    lastQuestId = UIFullMoon.NormalLastQuestId;
					if ( masterDataManager.Instance.FullMoonLoopFirstQuestData != null) {
						extraQuestId = masterDataManager.Instance.FullMoonLoopFirstQuestData.firstQuestId;
					}
                    break;
                default:
                    break;
            }

            // Example: with extraQuestId 5001, a member on quest 5001 goes to the upper group, one
            // on 1012 to the lower group, and one with no quest state to the not-played group.
            foreach ( uEventGuildMemberProgress progState in list) {
                if ( progState.questProgressState == null) {
                    notPlayList.Add( progState);
                } else if( progState.questProgressState.nowQuestID == extraQuestId) {
                    upperList.Add( progState);
                } else {
                    lowerList.Add( progState);
                }
            }

            // Extra-loop members are sorted by loop count and then event point, both descending;
            // the others by current quest ID descending, so the furthest progress comes first,
            // then by event point.
            upperList = SortProgressData( qType, true, upperList);
            lowerList = SortProgressData( qType, false, lowerList);
        }

		//	ソート後の値を新規でリストにする
        foreach ( uEventGuildMemberProgress progState in upperList) {
            sortedList.Add( progState);
        }
        foreach ( uEventGuildMemberProgress progState in lowerList) {
            sortedList.Add( progState);
        }
        foreach ( uEventGuildMemberProgress progState in notPlayList) {
            sortedList.Add( progState);
        }

        return sortedList;
    }

    /// <summary>
    /// Returns a new list and leaves the input unchanged; OrderBy is a stable sort, so members tied
    /// on both keys keep their incoming order. For metal rush, isExtra is ignored.
    /// </summary>
    List<uEventGuildMemberProgress> SortProgressData( BattleManager.QUEST_TYPE qType, bool isExtra, List<uEventGuildMemberProgress> list) {
        List<uEventGuildMemberProgress> sortedList = new List<uEventGuildMemberProgress>();

        if ( qType == BattleManager.QUEST_TYPE.METAL_RUSH) {
            // Ascending ranking puts rank 1 first, and equal rankings fall back to more king eggs
            // first; the keys read metalProgressState, which SortProgressList has already checked
            // for null.
            sortedList = list.ToArray().OrderBy( x => x.metalProgressState.ranking).ThenByDescending( x => x.metalProgressState.kingEggCount).ToList();
        } else if ( isExtra) {
            // Both quest branches read questProgressState, which is non-null here because
            // SortProgressList sends null states to the not-played group.
            sortedList = list.ToArray().OrderByDescending( x => x.questProgressState.loopNum).ThenByDescending( x => x.questProgressState.eventPoint).ToList();
        } else {
            sortedList = list.ToArray().OrderByDescending( x => x.questProgressState.nowQuestID).ThenByDescending( x => x.questProgressState.eventPoint).ToList();
        }

        return sortedList;
    }

}

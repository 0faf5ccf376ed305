/*
 * Drives the stage list of a world quest screen. It slides stage items in and out, plays a clear
 * sequence after a quest or stage clear, and expands or collapses one stage's quest list while the
 * stages after it shift down or up. A stage click stores the selection, picks the clicked item as
 * _mainTarget and every item with a higher localStageId as _subTarget, then runs co_OpenQuestList
 * or co_CloseQuestList depending on the item's IsOpen flag. The animated and instant open/close
 * paths use the same per-quest-count offsets, so the list must be opened and closed through
 * matching pairs to land back where it started. After a clear, PlayAfterSetList reads
 * rootObj.clearType, and PlayClearEffect ends in EndPlayClearEffect, which resets the clear state
 * and hides the forefront barrier.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class UIPartsWorldStage : UIPartsQuestBase {

    /// <summary>
    /// Subtracted from a target item's absolute local y when scrolling it into view; an item at y =
    /// -400 gives a scroll target of 325.
    /// </summary>
    private const float TARGET_ADJUST_POINT = 75f;

    [SerializeField]
    private UIScrollView scrollStageList;
    [SerializeField]
    private UITable tableStageList;
    [SerializeField]
    private UIScreenWorldQuestList rootObj;
    [SerializeField]
    private GameObject barrierObj;
    [SerializeField]
    private UITexture tmpTexture;

    [SerializeField]
    private UICompositeToggle toggleClear;

    protected List<Vector2> posSlideBefore;
    protected List<Vector2> posSlideAfter;

    protected int nowStageIndex;
    protected int nowMissionIndex;
    protected int totalStageNum;
    protected int totalMissionNum;

    //C3有効レイド
    private uAreaListData _uAreaData;
    /// <summary>
    /// When the new value is non-null, the setter syncs the clear toggle with achievementFlg and
    /// updates the raid button; assigning null leaves both as they were.
    /// </summary>
    public uAreaListData uAreaData
    {
        get
        {
            return _uAreaData;
        }
        set
        {
            _uAreaData = value;
            if (_uAreaData != null)
            {
                if( toggleClear )
                    toggleClear.booleanValue = _uAreaData.achievementFlg;
            }

            if( _uAreaData != null )
            {
                // A RaidbossId equal to default(int), that is 0, counts as no raid boss, so the
                // raid button is disabled.
                rootObj.SetEnableRaidButton( _uAreaData.RaidbossId != default( int ) );
            }
        }
    }

    // タテ画面専用対策
    [SerializeField]
    private RsUICenterOnChild centerOnChild;

    /// <summary>
    /// The tutorial talk is redisplayed only after co_SetStageList has finished, so it appears over
    /// a built list.
    /// </summary>
    public override IEnumerator SetList(bool toRightPage, bool isNoTime) {
        yield return RsUtil.StartCoroutineSafe(this, co_SetStageList(toRightPage, isNoTime));

        // お断りチュートリアル表示
        DispTalkTutorial( true );
    }

    /// <summary>
    /// Wrapped in StartAutoPlay/FinishAutoPlay for its whole run; a clear plays the clear effect,
    /// while any other case slides in the stage items.
    /// </summary>
    public override IEnumerator PlayAfterSetList() {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();

        switch (rootObj.clearType)
        {
            case UIScreenWorldQuestList.CLEAR_TYPE.QUEST:
            case UIScreenWorldQuestList.CLEAR_TYPE.STAGE:
                // A clearQuestId of 0 or less plays nothing for a quest or stage clear, and the
                // items are not slid in either.
                if (rootObj.clearQuestId > 0)
                {
                    uQuestListData uquestlistdata = UISupporter.GetQuestData(rootObj.clearQuestId);
                    yield return RsUtil.StartCoroutineSafe(this, PlayClearEffect());
                }
                break;

            default:
                // Each child slides in with its own index; with 5 children, index ends at 5 and
                // the wait is GetWaitTime(6), covering the last slide.
                int index = 0;
                foreach (Transform list in tableStageList.GetChildList()) {
                    SlideIn(list.gameObject, index++, true, false, 0f);
                }
                yield return new WaitForSeconds(GetWaitTime(index + 1));
                break;
        }

        // タテ画面対策待ち
        ( (Behaviour)centerOnChild ).enabled = false;

        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }

    /// <summary>
    /// Finds the list index of the stage with the given localStageId; if none matches, index stays
    /// 0. Stages at index 0 or 1 are not centered, and the 1 second wait gives the centering motion
    /// time to run.
    /// </summary>
    private IEnumerator CenterOn(int stageId) {
        int index = 0;
        for (int i = 0; i < m_stageDataList.Count; ++i) {
            if (m_stageDataList[i].localStageId == stageId) {
                index = i;
                break;
            }
        }

        if (index < 2) {
            yield break;
        }

        Transform target = m_stageList[index].GetQuestListItemCenter();

        // タテ画面ではコンポーネントを外しているので
        // 必要な時にオンにします
        ((Behaviour)centerOnChild).enabled = true;
        centerOnChild.CenterOn(target);

        yield return new WaitForSeconds(1f);
    }

    private IEnumerator PlayClearEffect()
    {
        // クリア演出
        UIPartsWorldStageListItem targetItem = null;
        // The target is the first item whose quest list contains the cleared quest id; if none
        // matches, the scroll and item animation are skipped.
        foreach (UIPartsWorldStageListItem item in m_stageList)
        {
            uQuestListData data = item.uStageData.questList.Find(x => x.worldQuestId == rootObj.clearQuestId);
            if (data != null)
            {
                targetItem = item;
                break;
            }
        }

        if (targetItem != null)
        {
            if (scrollStageList != null)
            {
                float nowY = scrollStageList.transform.localPosition.y;
                float targetY = Mathf.Abs(targetItem.transform.localPosition.y) - TARGET_ADJUST_POINT;
                float deltaY = targetY - nowY;
                if (deltaY != 0)
                {
                    // The scroll distance is split into 20 equal per-frame steps: scroll at 0 and
                    // item at -500 give a target of 425, moved 21.25 per frame.
                    float deltaYPs =deltaY/20;
                    Vector3 deltaPos = new Vector3(0, deltaYPs, 0);
                    for (int i = 0; i < 20; i++)
                    {
                        scrollStageList.MoveRelative(deltaPos);
                        yield return null;
                    }
                }
            }
            yield return new WaitForSeconds(0.1f);

            // The item's own clear animation is awaited before any stage-level steps start.
            yield return RsUtil.StartCoroutineSafe(this, targetItem.BootQuestClear(rootObj.clearQuestId));
        }

        // A QUEST clear stops after the item animation; a STAGE clear goes on to close the open
        // list, give coins, mark the stage cleared and unlock the next one.
        if (rootObj.clearType != UIScreenWorldQuestList.CLEAR_TYPE.QUEST)
        {
            yield return new WaitForSeconds(1f);
            yield return RsUtil.StartCoroutineSafe(this, co_CloseQuestList());

            int nextId = UISupporter.GetQuestNextId(rootObj.clearQuestId);
            Debug.LogWarning("@@@ nextId = " + nextId);
            foreach (UIPartsWorldStageListItem item in m_stageList)
            {
                uQuestListData data = item.uStageData.questList.Find(x => x.worldQuestId == nextId);
                Debug.LogWarning("@@@ data = " + data);
                if (data != null)
                {
                    item.Test();
                }
            }

            // The coin effect runs in parallel; the 1.5 second wait lets it play while the items
            // are updated, and the later yield on co waits for it to finish before
            // NextStageOpenEffect.
            Coroutine co = RsUtil.StartCoroutineSafe(this, RsSingleton<UISupporter>.Instance.CoinGetEffect(tmpTexture, rootObj.clearQuestId));
            yield return new WaitForSeconds(1.5f);

            // Only the first item holding the cleared quest is marked as cleared.
            foreach (UIPartsWorldStageListItem item in m_stageList)
            {
                uQuestListData data = item.uStageData.questList.Find(x => x.worldQuestId == rootObj.clearQuestId);
                if (data != null)
                {
                    item.UpdateViewStageClear();
                    break;
                }
            }

            int nextId2 = UISupporter.GetQuestNextId(rootObj.clearQuestId);
            // The item holding the next quest is unlocked, and its banner material and quest
            // header are refreshed to match.
            foreach (UIPartsWorldStageListItem item in m_stageList)
            {
                uQuestListData data = item.uStageData.questList.Find(x => x.worldQuestId == nextId2);
                if (data != null)
                {
                    item.UpdateViewStageUnlock();
                    // The stage whose StageId equals the number of stages is treated as the last
                    // one and gets the LAST banner.
                    UIScreenWorldQuestList.BANNER_TYPE bannerType = (data.StageId == m_stageList.Count) ? UIScreenWorldQuestList.BANNER_TYPE.LAST : UIScreenWorldQuestList.BANNER_TYPE.NORMAL;
                    item.textureStageFrame.material = rootObj.GetStageBannerImage(bannerType);
                    item.UpdateQuestHead();
                    break;
                }
            }
            yield return co;

            yield return RsUtil.StartCoroutineSafe(this, NextStageOpenEffect());
        }

        EndPlayClearEffect();
    }

    /// <summary>
    /// Runs at the end of every PlayClearEffect path, including when no item matched the cleared
    /// quest.
    /// </summary>
    private void EndPlayClearEffect()
    {
        rootObj.ResetClear();
        RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
    }
    
    /// <summary>
    /// スライドイン
    /// </summary>
    public override IEnumerator SwitchIn(bool toRightPage, bool isNoTime) 
    {
        // isNoTime is ignored and false is passed, so the slide-in is always animated.
        yield return RsUtil.StartCoroutineSafe(this, base.SwitchIn(toRightPage, false)); // 親クラスのスライドを呼びます
    }

    /// <summary>
    /// スライドアウト
    /// </summary>
    public override IEnumerator SwitchOut(bool toRightPage, bool isNoTime) 
    {
        //コルーチン
        List<GameObject> list = new List<GameObject>();
        // The table's children are collected as GameObjects for the base SwitchOut overload, which
        // slides them out.
        foreach (Transform obj in tableStageList.GetChildList()) {
            list.Add(obj.gameObject);
        }

        yield return RsUtil.StartCoroutineSafe(this, SwitchOut(list, toRightPage, isNoTime));
    }

    /// <summary>
    /// Reorders the table children by their names, which must parse as integers, then lets the
    /// table lay them out. Each child, in ascending name order, is moved to the last sibling slot,
    /// so the final order is ascending: names 3, 1, 2 become 1, 2, 3.
    /// </summary>
    private IEnumerator DelayReposition(bool toRightPage, bool isNoTime)
    {        
        List<Transform> objList = new List<Transform>();
        int childCount = tableStageList.transform.childCount;
        for (int i = 0; i < childCount; ++i) {
            objList.Add(tableStageList.transform.transform.GetChild(i)); //UITableをぶら下げてるGameObjectを取得をしてる
        }
        
        objList.Sort((obj1, obj2) => {
            return (int.Parse(obj1.name) - int.Parse(obj2.name));
        });
        
        foreach (var obj in objList) {
            obj.SetSiblingIndex(childCount - 1);
        }
        
        // Two frames pass after the reposition request so the table has laid out its children
        // before the scroll view is reset.
        tableStageList.repositionNow = true;
        yield return null;

        yield return null;
        
        scrollStageList.ResetPosition();
        // The list counts as initialized only after the layout and the scroll reset.
        IsInitialized = true;

        for (int i = 0; i < m_stageList.Count; i++)
        {//除外サイレンの表示ONOFF
            m_stageList[i].DispSelectGlow();
        }

        // A final Reposition runs after the select glows are updated.
        tableStageList.Reposition();
    }

    /// <summary>
    /// 解析時に飛ばされてくるステージ番号によって呼ぶ
    /// </summary>
    protected virtual void OnClick_Mission(uQuestStageListData uStageData, uQuestMissionListData uMissionData) {
    }

    /// <summary>
    /// クエストリスト表示
    /// </summary>
    private void OnClick_Stage(int val) {
        RsUtil.StartCoroutineSafe(this, OnClick_Stage_Co(val));
    }

    /// <summary>
    /// 演出付きの一時処理
    /// </summary>
    private IEnumerator OnClick_Stage_Co(int val)
    {
        // Stores the selected stage id and name before the lock check, so a locked stage still
        // becomes the selection.
        TalkManager.Instance.ResetCloseTalk();
        
        //クエストのうちの先頭要素だけがfalse（プレイ不可能）だったら遷移させない
        masterDataManager.questWork.SelectStageId = val; //ここで自ペーストをしている

        uStageListData uStageData = m_stageDataList.Find(x => x.localStageId == val);

        masterDataManager.questWork.SelectStageName = "ステージ "+uStageData.localStageId; //ここで自ペーストをしている

        // Only the stage's first quest is checked; if it is locked, the click opens nothing.
        int worldQuestId = uStageData.questList[0].worldQuestId;
		uQuestListData uQuestData = UISupporter.GetQuestData(worldQuestId);
        if (uQuestData.lockingFlg)
        {
            yield break;
        }

        RsSingleton<UISupporter>.Instance.StartAutoPlay();
        LogHelper.Log("dev_log @@@@@ UIPartsWorldStage OnClick_Stage : " + val);

        //まずは現在開けているやつを閉じる
        _mainTarget = null;
        if (_subTarget != null)
        {
            _subTarget.Clear();
            _subTarget = null;
        }

        _subTarget = new List<UIPartsWorldStageListItem>();

        // The clicked stage becomes the main target; stages with a higher localStageId sit below
        // it and are the ones that shift when its list opens or closes.
        foreach (UIPartsWorldStageListItem _item in m_stageList)
        {
            if (_item.uStageData.localStageId == val)
            {
                _mainTarget = _item;
            }
            else if (_item.uStageData.localStageId > val)
            {
                LogHelper.Log("dev_log @@@@@ UIPartsWorldStage localStageId : " + _item.uStageData.localStageId);
                _subTarget.Add(_item);
            }
        }

        // Toggles the list, then swaps the banner button's sound so the next click sounds like the
        // reverse action.
        if (_mainTarget.IsOpen)
        {
            yield return RsUtil.StartCoroutineSafe(this, co_CloseQuestList());
            UISupporter.ChangeButtonSeForAccept(_mainTarget.BtStageBanner);
        }
        else
        {
            yield return RsUtil.StartCoroutineSafe(this, co_OpenQuestList());
            UISupporter.ChangeButtonSeForCancel(_mainTarget.BtStageBanner);
        }

        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }

    /// <summary>
    /// Any open quest list is closed instantly before switching back to the area view.
    /// </summary>
    private void OnClick_BackAreaList() {
        CloseQuestListNoTime();
        TalkManager.Instance.ResetCloseTalk();

        //戻る
        SwitchingAction(typeof(UIPartsWorldArea), false);       
    }


    /// <summary>
    /// One frame passes first, then the main target is scrolled into view over 7 frames and the
    /// panel opens over 0.3 seconds while later stages tween down.
    /// </summary>
    private IEnumerator co_OpenQuestList()
    {
		yield return null;
		if (_mainTarget != null && scrollStageList != null)
		{
			float nowY = scrollStageList.transform.localPosition.y;
			float targetY = Mathf.Abs(_mainTarget.transform.localPosition.y) - TARGET_ADJUST_POINT;
			float deltaY = targetY - nowY;
			if (deltaY != 0)
			{
                float deltaYPs =deltaY/7;
				Vector3 deltaPos = new Vector3(0, deltaYPs, 0);
				for (int i = 0; i < 7; i++)
				{
					scrollStageList.MoveRelative(deltaPos);
					yield return null;
				}
			}
		}

		yield return new WaitForSeconds(0.1f);

		_mainTarget.OpenPanel(0.3f);

		int _itemMax = _mainTarget.uStageData.questList.Count;
		// The shift grows by 96 per quest from a base of 16: one quest gives -112, four give -400,
		// and five or more, or zero, give -496.
		float _moveToY = -496;

		if (_itemMax == 1) {
			_moveToY = -112f;
		} else if (_itemMax == 2) {
			_moveToY = -208f;
		} else if (_itemMax == 3) {
			_moveToY = -304f;
		} else if (_itemMax == 4) {
			_moveToY = -400f;
		}

		LogHelper.Log("dev_log @@@@@ _itemMax : " + _itemMax);
		LogHelper.Log("dev_log @@@@@ _moveToY : " + _moveToY);

		if (_subTarget != null && _subTarget.Count > 0)
		{
			for (int i = 0; i < _subTarget.Count; i++)
			{
				LogHelper.Log("dev_log @@@@@ _subTarget.y : " + i + " : " + _subTarget[i].transform.localPosition.y);

				// A running tween with the same name on the item is stopped first, so rapid
				// open/close clicks do not stack movements.
				string _iTweenId = "MoveTo__ListPanel";
				iTween.StopByName(_subTarget[i].gameObject, _iTweenId);
				iTween.MoveTo(_subTarget[i].gameObject, iTween.Hash(
						"name", _iTweenId,
						"y", _subTarget[i].transform.localPosition.y + _moveToY,
						"isLocal", true,
						"time", 0.3f,
						"delay", 0f,
						"easeType", iTween.EaseType.spring
					));
			}
		}

		// The wait matches the 0.3 second tween before the quest list is shown and the item is
		// marked open.
		yield return new WaitForSeconds(0.3f);

		_mainTarget.OpenQuestList();
		_mainTarget.IsOpen = true;
	}

	/// <summary>
	/// Stage data looked up by localStageId; m_stageList holds the matching item views that the
	/// open/close paths move.
	/// </summary>
	private List<uStageListData> m_stageDataList;
	private List<uQuestListData> m_questDataList;
	private List<UIPartsWorldStageListItem> m_stageList;
	/// <summary>
	/// Holds the last talk object found by DispTalkTutorial.
	/// </summary>
	private GameObject m_goTalkMain = null;

	private UIPartsWorldStageListItem _mainTarget;
	private List<UIPartsWorldStageListItem> _subTarget;

	/// <summary>
	/// Does the same selection and partition as a stage click, but has no lock check, no sound swap
	/// and no animation; the list opens at once.
	/// </summary>
	private IEnumerator OpenQuestListTarget(int val)
	{
        masterDataManager.questWork.SelectStageId = val; //ここで自ペーストをしている

		uStageListData uStageData = m_stageDataList.Find(x => x.localStageId == val);

        masterDataManager.questWork.SelectStageName = "ステージ " + uStageData.localStageId; //ここで自ペーストをしている

		//まずは現在開けているやつを閉じる
		_mainTarget = null;
		if (_subTarget != null)
		{
			_subTarget.Clear();
			_subTarget = null;
		}

		_subTarget = new List<UIPartsWorldStageListItem>();

		foreach (UIPartsWorldStageListItem _item in m_stageList)
		{
			if (_item.uStageData.localStageId == val)
			{
				_mainTarget = _item;
			}
			else if (_item.uStageData.localStageId > val)
			{
				LogHelper.Log("dev_log @@@@@ UIPartsWorldStage localStageId : " + _item.uStageData.localStageId);
				_subTarget.Add(_item);
			}
		}


		OpenQuestListNoTime();

		yield break;

	}

	/// <summary>
	/// Uses the same offsets as co_OpenQuestList but sets the later stages' positions directly;
	/// _mainTarget must already be set.
	/// </summary>
	private void OpenQuestListNoTime()
	{
		_mainTarget.OpenPanel(0f);
		_mainTarget.OpenQuestListNoTime();
		_mainTarget.IsOpen = true;

        int _itemMax = _mainTarget.uStageData.questList.Count;
        float _moveToY = -496;

        if (_itemMax == 1) {
            _moveToY = -112f;
        } else if (_itemMax == 2) {
            _moveToY = -208f;
        } else if (_itemMax == 3) {
            _moveToY = -304f;
        } else if (_itemMax == 4) {
            _moveToY = -400f;
        }

		if( _subTarget != null && _subTarget.Count > 0 )
		{
			for( int i = 0; i < _subTarget.Count; i++ )
			{
				_subTarget[ i ].transform.localPosition = new Vector3( _subTarget[ i ].transform.localPosition.x, _subTarget[ i ].transform.localPosition.y + _moveToY, _subTarget[ i ].transform.localPosition.z );
			}
		}
	}

	/// <summary>
	/// Every open item is closed instantly, its IsOpen flag cleared and its button sound reset to
	/// accept; every item, open or not, then has its quest list hidden.
	/// </summary>
	public void CloseQuestListNoTime()
	{
		foreach (UIPartsWorldStageListItem _item in this.m_stageList)
		{
			if (_item.IsOpen)
			{
				_item.CloseQuestListNoTime();
				_item.ClosePanelNoTime();
				_item.IsOpen = false;

				UISupporter.ChangeButtonSeForAccept(_item.BtStageBanner);
			}

			_item.HiddenQuestList();
		}
	}

    /// <summary>
    /// Reverses co_OpenQuestList: it closes the list, waits 0.3 seconds, closes the panel, tweens
    /// later stages up by the same offset, and after 0.5 seconds scrolls the view back to y = 0
    /// over 7 frames.
    /// </summary>
    private IEnumerator co_CloseQuestList()
    {
		yield return null;
		_mainTarget.CloseQuestList();

		yield return new WaitForSeconds(0.3f);

		_mainTarget.ClosePanel();

		int _itemMax = _mainTarget.uStageData.questList.Count;
		// Positive counterparts of the opening offsets, so one quest moves later stages back up by
		// 112.
		float _moveToY = 496f;

		if (_itemMax == 1) {
			_moveToY = 112f;
		} else if (_itemMax == 2) {
			_moveToY = 208f;
		} else if (_itemMax == 3) {
			_moveToY = 304f;
		} else if (_itemMax == 4) {
			_moveToY = 400f;
		}

		if (_subTarget != null && _subTarget.Count > 0)
		{
			for (int i = 0; i < _subTarget.Count; i++)
			{
				string _iTweenId = "MoveTo__ListPanel";
				iTween.StopByName(_subTarget[i].gameObject, _iTweenId);
				iTween.MoveTo(_subTarget[i].gameObject, iTween.Hash(
						"name", _iTweenId,
						"y", _subTarget[ i ].transform.localPosition.y + _moveToY,
						"isLocal", true,
						"time", 0.3f,
						"delay", 0f,
						"easeType", iTween.EaseType.spring
				));
			}
		}
		yield return new WaitForSeconds(0.5f);

		if (scrollStageList != null)
		{
			float nowY = scrollStageList.transform.localPosition.y;
			float targetY = 0;
			float deltaY = targetY - nowY;
			if (deltaY != 0)
			{
                float deltaYPs =deltaY/7;
				Vector3 deltaPos = new Vector3(0, deltaYPs, 0);
				for (int i = 0; i < 7; i++)
				{
					scrollStageList.MoveRelative(deltaPos);
					yield return null;
				}
			}
		}

		//チュートリアルダイアログの再表示
		DispTalkTutorial( true );

		// IsOpen stays true until the whole close sequence has run, so a click during it still
		// reads the item as open.
		_mainTarget.IsOpen = false;

    }


	/**********************/
	/***チュートリアル***/
	/*********************/
	
	public void DispTalkTutorial( bool _isShow )
	{

		// Acts only while the first-quest sub tutorial is active. An existing talk object is shown
		// or hidden; when there is none, a new talk is started only when showing.
		if( TutorialManager.Instance.CheckBootSubTutorial( TutorialManager.SUB_TUTORIAL_ID.AFTER_QUEST_FIRST_GO_QUEST ) )
		{
			//Talk起動中は一度何かしほかのTalkが呼ばれるまで消さないように

			//クエスト初回起動バージョン
			m_goTalkMain = TalkManager.Instance.GetTalkMainObject();
			if( m_goTalkMain != null )
			{
				m_goTalkMain.SetActive( _isShow );
			}
			else
			{
				if( _isShow )
				{
					TalkManager.Instance.ResetCloseTalk();
					TalkManager.Instance.SetEventData( this.gameObject.transform, "evt_talk_tutorial_001" );
					TalkManager.Instance.StartTalk( "TALK_AFTER_QUEST_STAGE_LIST_001", ( int nChoiceIndex ) => {}, TalkCommand.POSITION.DEFAULT, TalkManager.REMAIN_TYPE.NO_COLLIDER, true );
				}
			}
		}
	}
}

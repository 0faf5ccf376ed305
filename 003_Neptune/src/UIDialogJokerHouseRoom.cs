/*
 * Shows one room of the Joker House event. Boot stores the room suit and a close callback, then
 * sets IsBoot, and Init waits for that flag before it fills the dialog. Init reads the selected
 * area from the joker quest list, loads the area-clear reward icon and name, and marks the cleared
 * state. It then shows each card face-up or face-down from cardRewardData and the BattleManager
 * card pattern, and stores the count of unopened cards in questWork. Input stays blocked from Init
 * until OnShown. The room button checks the event end and the player's AP before starting the
 * quest, while the back button fades the dialog out and fires the callback once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIDialogJokerHouseRoom : UIDialog
{
	/// <summary>
	/// Invoked from OnClick_GoRoom when the event has already ended, before the end-of-event
	/// message is shown.
	/// </summary>
	public System.Action eventEndCallback;

	public enum ROOM_TYPE
	{
		NONE = 0,		// 無
		DIAMOND,		// ダイヤ
		HEART,			// ハート
		CLOVER,			// クローバー
		SPADE,			// スペード
	}

	[SerializeField] private GameObject goDialog;

	[SerializeField] private UITexture bgBarrier;

	[SerializeField] private UICompositeToggle roomToggle;

	[SerializeField] private List<UICompositeToggle> cardList;

	[SerializeField] private List<UICompositeToggle> suitList;

	[SerializeField] private List<UILabel> labelList;

	[SerializeField] private UILabel labelRemainingCard;

	[SerializeField] private BoxCollider buttonRoom;

	[SerializeField] private UIAnimationJokerHouseRoom animRoom;

	[SerializeField] private UITable table;

	private bool isCleared = false;	// Roomがクリア済みならtrue

	[SerializeField] private UICompositeToggle roomClearedIcon;

	[SerializeField] private UICompositeToggle roomStartButtonToggle;

	[SerializeField] private UICompositeToggle roomClearedCardToggle;

	[SerializeField] private UITexture roomRewardItemTex;

	[SerializeField] private UILabel roomRewardItemLabel;

	[SerializeField] private UISprite roomRewardAlreadyGetTex;

	[SerializeField] private UICanvasWidgetBase canvasWidgetBase;

	public System.Action callback;

	private uJokerHouseUserMissionStatus m_jokerMission;

	/// <summary>
	/// Count of cards whose reward entry has num 0; it is forced to 0 once the area is cleared and
	/// is then written to questWork and the label.
	/// </summary>
	private int m_closeCardNum;

	/// <summary>
	/// True while input is blocked: set in Init and on each handled tap, and cleared in OnShown and
	/// on the early-return paths of the room button.
	/// </summary>
	private bool m_isInput;

	public bool IsBoot = false;

	public ROOM_TYPE roomType = ROOM_TYPE.NONE;

	/// <summary>
	/// Read by Init but never filled here; an entry is indexed by card value minus one, and num 1
	/// shows that card face-up.
	/// </summary>
	public List<uJokerRewardStatusData> cardRewardData = new List<uJokerRewardStatusData>();

	/// <summary>
	/// Must be called for Init to get past its wait; roomType is read only after IsBoot turns true.
	/// </summary>
	public void Boot(ROOM_TYPE _room, System.Action _callback = null)
	{
		callback = _callback;
		roomType = _room;
		LogHelper.LogWarning("@@@@ UIDialogJokerHouseRoom Boot ..... roomtype :" + _room);
		IsBoot = true;
	}

	protected override IEnumerator Init()
	{
		m_isInput = true;
		// Waits one frame at a time until Boot has supplied roomType and callback.
		while(!IsBoot)
		{
			yield return null;
		}
        
		// ROOM_TYPE values start at DIAMOND = 1, so subtracting one gives the zero-based toggle
		// index, e.g. SPADE (4) selects index 3.
		roomToggle.indexValue = (int)roomType - 1;

		int areaIndex = (int)masterDataManager.questWork.SelectedJokerAreaIndex;
		// Only the first world of the joker quest list is used; the area comes from the index
		// stored in questWork.
		uAreaListData areaData = masterDataManager.Instance.JokerQuestList.worldList[0].areaList [areaIndex];

		ExtendRewardData reward = UISupporter.GetWorldAreaClearReward(areaData.worldAreaId);
				
		AssetSupport.LoadIconAsync(roomRewardItemTex, reward.AssetCategoryId, reward.AssetValue, 0, true);

		string rewardName = reward.ConvartRewardData ().GetRewardName ();
		// The quantity suffix is added only for more than one item, e.g. a count of 3 gives the
		// name followed by x3.
		if( reward.ConvartRewardData().AssetNum > 1 )
		{
			rewardName = rewardName + "x" + reward.ConvartRewardData().AssetNum;
		}
		roomRewardItemLabel.text = rewardName;

		isCleared = areaData.achievementFlg;
		roomStartButtonToggle.SetBooleanValue( isCleared );
		roomClearedIcon.SetBooleanValue(isCleared);
		roomRewardAlreadyGetTex.gameObject.SetActive(isCleared);

        // 残りカード数を更新する
		m_closeCardNum = cardRewardData.FindAll(x => x.num == 0).Count;
		LogHelper.LogWarning("@@@ Joker Closed CardNum : " + m_closeCardNum);

		// A cleared area shows no remaining cards, whatever the reward counts say.
		if(areaData != null &&  isCleared)
		{
			m_closeCardNum = 0;
		}

		for(int i = 0; i < cardRewardData.Count; i++)
		{
			// choicedCardPattern[i] holds the card value for slot i, and that value minus one
			// indexes cardRewardData, e.g. value 5 reads entry 4; the slot is face-up if that
			// entry's num is 1 or the room is cleared.
			if ((cardRewardData[RsSingleton<BattleManager>.Instance.choicedCardPattern[i] - 1].num == 1) || isCleared)
			{
				cardList[i].SetBooleanValue(true);
				string assetValue = RsSingleton<BattleManager>.Instance.choicedCardPattern[i].ToString();
				// Value 14 is the joker: it gets no number label and uses suit index 4 instead of
				// the room's suit.
				if(assetValue.Equals("14"))
				{
					labelList[i].text = string.Empty;
					suitList[i].SetIndexValue(4);
				}
				else
				{
					labelList[i].text = assetValue;
					suitList[i].SetIndexValue((int)roomType - 1);
				}
			}
			else
			{
				cardList[i].SetBooleanValue(false);
			}
		}

		LogHelper.Log(">@>@>@>@> m_closeCardNum : " + m_closeCardNum);

		masterDataManager.questWork.JokerHouseCloseCardNum = m_closeCardNum;
		labelRemainingCard.text = m_closeCardNum.ToString();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	protected override void OnShown()
	{
		base.OnShown();

		// Input is accepted only once the dialog has finished showing.
		m_isInput = false;
		canvasWidgetBase.CanvasIn ();

		StartCoroutine(canvasWidgetBase.FadeIn (false));
	}

	protected override void OnHidden()
	{
		base.OnHidden();
	}


	/// <summary>
	/// Parses the joker house event's ExecEndTime and returns true when it is at or before the
	/// game's current time; a negative difference always has Days of 0 or less, so the CompareTo
	/// test decides the result.
	/// </summary>
	private bool CheckOpenEvent()
	{
		ExtendStartEndTimeData timeData = UISupporter.GetEventStartEndTimeData( UISupporter.EVENT_TYPE.JOKER_HOUSE);
		if ( timeData == null ) {
			LogHelper.LogError("illigal no timedata @ joker");
		}

		LogHelper.Log("### joker house event timedata : " + timeData.name + " exec_start:" + timeData.ExecStartTime + " exec_end:" + timeData.ExecEndTime + " disp_start:" + timeData.DisplayStartTime + " disp_end:" + timeData.DisplayEndTime);

		DateTime et = DateTime.Parse( timeData.ExecEndTime );

		
		DateTime systemTime = RsSingleton<AccessTimeManager>.Instance.GetNowTime();		// GameSystemTimeを取得
        
		if (((et - systemTime).Days <= 0) && (et.CompareTo(systemTime) <= 0)) {
			return true;
		}
		
		return false;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	// Roomボタン
	private void OnClick_GoRoom()
	{
		// Ignored while another action is running or when the room is already cleared.
		if(m_isInput || isCleared)
		{
			return;
		}

		m_isInput = true;

 		// If the event is over, input is released, eventEndCallback runs, and confirming the
 		// message closes the dialog through OnClick_BackButton.
 		if( RsSingleton<BattleManager>.Instance.CheckEventEnd(BattleManager.QUEST_TYPE.JOKERHOUSE) )
		{
			m_isInput = false;
			if (eventEndCallback != null)
			{
				eventEndCallback();
			}
			UIDialogMsg.ShowDialog(string.Empty, "イベント期間が終了しています。", UIDialog.CommandType.OK, (int obj) => {
				OnClick_BackButton();
			});
		}
		else
		{
			uJokerQuestList jokerQuest = masterDataManager.Instance.JokerQuestList;
			int areaIndex = (int)masterDataManager.questWork.SelectedJokerAreaIndex;
			uWorldListData worldData = jokerQuest.worldList[0];
			uAreaListData areaData = worldData.areaList[areaIndex];

			// The first quest of the area supplies the AP cost.
			uQuestListData questData = areaData.questList[0];

			GotoQuest(questData.needAp, () => {
				// Registers the timeout handler with UISupporter just before the quest starts.
				UISupporter.EventEndTimeOutCallback = EventTimeOutEndCallback;
 				RsSingleton<BattleManager>.Instance.StartQuest( BattleManager.QUEST_TYPE.JOKERHOUSE, false );
			});
		}
	}

	/// <summary>
	/// Runs callbackGo when the player's AP covers needStamina; otherwise it releases input and
	/// opens the AP recovery dialog, whose completion callback calls GotoQuest again with the same
	/// arguments, e.g. 8 AP against a cost of 10 opens recovery, and after recovering to 10 or more
	/// the check passes.
	/// </summary>
	private void GotoQuest(int needStamina, System.Action callbackGo)
	{
		uUserStatus _statusData = masterDataManager.Instance.UserStatus;

		if (_statusData.playerInfo.Ap >= needStamina)
		{
			callbackGo();
		}
		else
		{
			m_isInput = false;

			UIDialogStatusRecovery _status = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery", true, null, null);
			_status.BootQuestTop(UIDialogStatusRecovery.RECOVERY_STATUS_TYPE.AP, _statusData.playerInfo, true, null, () => {
				GotoQuest(needStamina, callbackGo);
			}, null, true);
            
			_status.isShowEventTop = true;
		}
	}

	private void EventTimeOutEndCallback(int num)
	{
		// ここでは、FadeOutなしでイベント画面に復帰
		RsGUIManager.ReqScreen("Jokerhouse/UIScreenJokerHouseTop", true, false, false, null);
	}

	/// <summary>
	/// Guarded by m_isInput, so a second tap does nothing; callback is cleared after its call, so
	/// it fires at most once.
	/// </summary>
	public override void OnClick_BackButton()
	{
		if(m_isInput)
		{
			return;
		}

		SoundManager.SePlay(SoundManager.SE_ID._CANCEL, 1f, false);
		m_isInput = true;

		StartCoroutine(canvasWidgetBase.FadeOut (false,false));

		base.OnClick_BackButton ();

		if (callback != null)
		{
			callback();
			callback = null;
		}
	}
}

/*
 * Displays one quest mission entry in one of three states: locked, in progress or cleared. The
 * display is built by SetData only once all three inputs are present: mission data that is not
 * null, a positive StageNum and a positive MissionNum. Each setter checks the other two, so they
 * may be assigned in any order. SetClearEffect separately reveals the clear effect after a delay.
 */
using Renlarex;
using UnityEngine;

public class UIPartsMissionItem : MonoBehaviour
{
	[SerializeField] UICompositeToggle toggleNew = null;
	[SerializeField] UICompositeToggle toggleClear;
	[SerializeField] UIPartsMissionItemHidden hideen;
	[SerializeField] UIPartsMissionItemNow now;
	[SerializeField] UIPartsMissionItemClear clear;
	[SerializeField] GameObject clearEffect;
	private uQuestMissionListData _uMissionData;

	private int _StageNum;

	private int _MissionNum;
	public UIButtonTween BtMissionClearBG;
	public BoxCollider MissionClearCollider;
	public UIButtonTween BtMissionNotClearBG;

	public uQuestMissionListData uMissionData{
		get{
			return _uMissionData;
		}
		set{
			_uMissionData = value;
			if(StageNum > 0 && MissionNum > 0){
				SetData();
			}
		}
	}

	public int StageNum{
		get{
			return _StageNum;
		}
		set{
			_StageNum = value;
			if(uMissionData != null && MissionNum > 0){
				SetData();
			}
		}
	}

	public int MissionNum{
		get{
			return _MissionNum;
		}
		set{
			_MissionNum = value;
			if(StageNum > 0 && uMissionData != null){
				SetData();
			}
		}
	}

	void SetData(){
		if(toggleNew){
			toggleNew.booleanValue = (uMissionData.missionStatus == uQuestMissionListData.eMissionStatus.UnlockNew);
		}
		// The label key joins stage and mission numbers, for example stage 3 mission 2 gives
		// "3-2".
		string index = StageNum + "-" + MissionNum;
		int progress = uMissionData.progress;
		if (toggleClear) {
			int select = 0;
			// Clear selects toggle index 2 and Lock selects index 0; every other status, including
			// UnlockNew, counts as in progress at index 1 and also passes the progress value.
			switch (uMissionData.missionStatus) {
			case uQuestMissionListData.eMissionStatus.Clear:
				select = 2;
				clear.Boot (index);
				break;
			case uQuestMissionListData.eMissionStatus.Lock:
				select = 0;
				hideen.Boot (index);
				break;
			default:
				select = 1;
				now.Boot (index, progress);
				break;
			}

			toggleClear.indexValue = select;

		}
	}

	public void SetClearEffect (float delay) {
		System.Action<object> onupdate = (x) => {
			if((float)x == 1f)
			{
				this.clearEffect.SetActive(true);
			}
		};
		System.Action<object> oncomplete = (x) => {
			this.clearEffect.SetActive(true);
		};
		
		// Tweens a value from 0 to 1 over one second after the given delay; the effect is enabled
		// when the update reaches 1 and again on completion.
		iTween.ValueTo(
			this.gameObject, 
			iTween.Hash( 
				"from", 0f, 
				"to", 1f, 
				"time", 1f, 
				"delay", delay,
				"onupdate", onupdate, 
				"oncomplete", oncomplete
				)
			);
	}
}

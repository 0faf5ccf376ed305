/*
 * Relays skip commands from timeline events to the Take_Opening object by SendMessage. Skip
 * positions are encoded as a single string argument. The class also records a skip id in master
 * data and, for two fixed ids, saves a tutorial step.
 */
using UnityEngine;

//=====================================================================
//! 再生箇所飛ばし機能
//=====================================================================
public class TimeLineOpeningSkip : AnimatorTakeBase {
	private GameObject			m_takeOpening;
	//-----------------------------------------------------------------------------------
	// private メソッド
	//-----------------------------------------------------------------------------------

	private void Start() {
		// The object is looked up once. If Take_Opening does not exist at start, no skip message
		// is ever sent.
		m_takeOpening = GameObject.Find("Take_Opening");
	}

	//-----------------------------------------------------------------------------------
	// public メソッド
	//-----------------------------------------------------------------------------------
	public void SkipLast() {
		if(m_takeOpening != null) {
			m_takeOpening.SendMessage("SkipLastForSendMessage");
		}
	}

	public void SkipOn(string skipTakeName, int frame) {
		// SendMessage carries a single argument, so take name and frame are joined. For example,
		// "Battle" and 120 become "Battle_120".
		string skipTakeNameAndFrame = skipTakeName + "_" + frame.ToString();
		if(m_takeOpening != null) {
			m_takeOpening.SendMessage("SkipOnForSendMessage", skipTakeNameAndFrame);
		}
	}

	// spine用
	public void SkipOnWithSave(string skipTakeName, int frame, int id) {
		SkipOn(skipTakeName, frame);
		if(masterDataManager.Instance != null) {
			// The id is stored with 10000 added, so id 5 is saved as 10005. This happens even if
			// no skip message was sent.
			masterDataManager.Instance.lastTimelineSkipId = id + 10000;
		}
	}

	public void SkipOff() {
		if(m_takeOpening != null) {
			m_takeOpening.SendMessage("SkipOffForSendMessage");
		}
	}


	/**
	 * セーブ通知
	 */
	public void SavePoint(int id) {
		if(APIAgent.Instance != null) {
			// Only ids 46 and 2000 save a tutorial step. Any other id, or a missing APIAgent, does
			// nothing.
			switch(id) {
				case 46: TutorialManager.SaveStepByAPI(TutorialManager.STEP_ID.TUTORIAL_C_JOBTREE); break;
				case 2000: TutorialManager.SaveStepByAPI(TutorialManager.STEP_ID.TUTORIAL_A_GACHA_START); break;
				default: break;
			}
		}
	}
	
	public void RodoriCountMovieShowed() {
	}
}

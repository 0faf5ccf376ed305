/*
 * Holds the current rare raid event ID. When the reply arrives, the ID is corrected against the
 * master event list, then the response stores itself in masterDataManager. ValidateEventId counts
 * down from the server value to the first listed event whose start and end times are open now. For
 * example, with 5 sent, 5 missing from the list, 4 closed and 3 open, eventId becomes 3. If no
 * event qualifies the result is 0; if the list is null, the ID stays as sent.
 */
using UnityEngine;

////////////////////////////////////////////////////////////
public class APIResponseRaidbossRareEventCurrent : APIResponseBase {
	public int eventId;

	public APIResponseRaidbossRareEventCurrent() {
	}

	public override void PostProc(string activityId) {
		// 正常に動作するようローカルひよけ
		ValidateEventId();
		
		masterDataManager.Instance.RaidbossRareEventCurrent = this;
	}

	// あとでひっくり返すコードを削除しやすいようにローカルメソッドとして隔離
	private void ValidateEventId() {
		var list = masterDataManager.Instance.MasterRaidbossEventList;
		if(list == null) {
			return;
		}
		
		// server値のeventId以下から順にイベント開催判定を行っていって、
		// はじめて開催期間中だったイベントのeventId を有効値とする
		int nowEventId = 0;
Debug.LogWarning("@@@@@ [start] nowEventId = " + nowEventId);
		nowEventId = eventId;
		// A starting value of 0 or less skips the loop and leaves eventId unchanged.
		for(; nowEventId > 0; nowEventId--) {
			var eventData = list.Find(x => x.RareRaidbossEventId == nowEventId);
			if(eventData == null) {
				continue;
			}
Debug.LogWarning("@@@@@ nowEventId = " + nowEventId + ", start = "+eventData.StartTime + ", end = "+eventData.EndTime);
			
			if(UISupporter.IsOpenedStartEndTime(eventData.StartTime, eventData.EndTime)) {
Debug.LogWarning("@@@ OK1");
				// 最初に開催時期だったevent idを見つけたらループを抜ける
				break;
			}
		}
Debug.LogWarning("@@@@@ [end] nowEventId = " + nowEventId);

		eventId = nowEventId;
	}
}

using System.Collections.Generic;
using MasterDataTable;

/// <summary>
/// ジョーカー屋敷トップ応答データクラス
/// </summary>
public class uJokerHouseTop : APIResponseBase
{
	/// <summary>
	/// イベント情報リスト.
	/// </summary>
	public uJokerHouseData eventData;
	/// <summary>
	/// ジョーカー屋敷ミッション情報リスト.
	/// </summary>
	public List<uJokerHouseUserMissionStatus> userMissionStatus;

	/// <summary>
	/// Deliberately not stored in the shared data; callers use the reply object directly.
	/// </summary>
	public override void PostProc(string activityId)
	{
	}
}

/// <summary>
/// イベント毎のイベント情報を持つクラス
/// </summary>
public class uJokerHouseData : APIResponseBase
{
	/// <summary>ジョーカー屋敷イベントID</summary>
	public int jokerHouseId;
	/// <summary>イベント名</summary>
	public string eventName;
	/// <summary>公告時間</summary>
	public string openTime;
	/// <summary>開始時間</summary>
	public string startTime;
	/// <summary>終了時間</summary>
	public string endTime;
	/// <summary>	終了公告時間</summary>
	public string closeTime;
	/// <summary>ステータス（0:公開前; 1:開催中; 2:終了）</summary>
	public int status;
	/// <summary>カウントダウン用の秒数（ステータス0=公開開始まで、1=開催終了まで）</summary>
	public int countDownSec;
}

/// <summary>
/// ミッションの達成状況を持つクラス
/// </summary>
public class uJokerHouseUserMissionStatus : APIResponseBase
{
	/// <summary>
	/// Identifies the mission within the joker house event.
	/// </summary>
	public int missionId;
	/// <summary>ミッションステータス 0:未達成, 1:達成, 2:報酬受取済み</summary>
	public int missionStatus;
	/// <summary>3アイテム選択時の報酬リスト.ミッションクリアしていない場合は空を返す</summary>
	public List<uJokerHouseUserChoiceReward> userChoiceReward;
}

/// <summary>
/// ジョーカー屋敷ミッション報酬クラス
/// </summary>
public class uJokerHouseUserChoiceReward : APIResponseBase
{
	/// <summary>報酬種別</summary>
	public int assetCategoryId;
	/// <summary>数：あれば</summary>
	public int assetNum;
	/// <summary>値</summary>
	public int assetValue;
	/// <summary>報酬管理ID（ミッション報酬受取無しの場合0）</summary>
	public int id;
	/// <summary>
	/// Position index of the choice among the offered rewards.
	/// </summary>
	public int no;
	/// <summary>
	/// ジョーカー屋敷３アイテムカード名称番号
	/// 0 = なし
	/// missionStatus=1（報酬受取前）は品名 or 品名（売却済）：userItem.sellFlag=1のもの
	/// missionStatus=2（報酬受取済）は報酬情報
	/// </summary>
	public int cardNo;
}

/// <summary>
/// ジョーカー屋敷パネル消化時の報酬クラス.
/// </summary>
public class uJokerHouseHitReward : APIResponseBase
{
	/// <summary>
	/// 報酬情報
	/// </summary>
	public uJokerHouseReward hitReward;
	/// <summary>3アイテム選択時の報酬リスト.ミッションクリアしていない場合は空を返す</summary>
	public List<uJokerHouseUserChoiceReward> userChoiceReward;

	/// <summary>
	/// Also not stored; the caller reads the reward from the reply.
	/// </summary>
	public override void PostProc(string activityId)
	{
	}
}

/// <summary>
/// ジョーカー屋敷パネル単位の報酬情報クラス
/// </summary>
public class uJokerHouseReward : APIResponseBase
{
	/// <summary>報酬管理ID</summary>
	public int jokerHouseChoiceRewardId;
	/// <summary>ミッション管理ID</summary>
	public int jokerHouseMissionId;
	/// <summary>消化したはコイン報酬で選択したのアイテムを加算させる必要があるのでマークつける。</summary>
	public int clearItemFlg;
	/// <summary>
	/// ジョーカー屋敷カードMasterId = JokerHouseCardData.KeyID
	/// ＝＝＝＝0のときは屋敷限定品　他は売却となる
	/// masterDataManager.Instance.JokerHouseCardDataからKeyID = 1 を探して
	/// そこの「報酬（品名or屋敷限定品）」を使用する
	/// </summary>
	public int cardNo;
	/// <summary>
	/// Together with assetValue and assetNum, this describes the reward granted for the panel.
	/// </summary>
	public int assetCategoryId;
	public int assetValue;
	/// <summary>ハイローならCoinか BlueCrystal</summary>
	public int assetNum;
}

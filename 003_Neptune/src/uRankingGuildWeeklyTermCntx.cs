/// <summary>
/// One ranking event term, with start and end times kept as unparsed strings.
/// </summary>
public class uRankingGuildWeeklyTermCntx : APIResponseBase
{
	public int      eventId;        //! 取得したランキングイベントID
	public string   startTime;      //! 取得したランキングイベントID集計開始日時
	public string   endTime;        //! 取得したランキングイベントID集計終了日時
}

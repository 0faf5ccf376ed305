/// <summary>
/// Ranking event definition with separate display and execution time windows.
/// </summary>
public class uRankingBattleTowerPointData : APIResponseBase
{
    public int rankingRankPointEventId; //! ネットワーク専用ランキングイベント定義ID
    public int extendStartEndTimeId; //! 継続用開始終了時刻参照ID
    public string tableName; //! 継続用開始終了時刻参照テーブル名
    public string primaryKey; //! 継続用開始終了時刻参照キー名
    public int primaryId; //! 継続用開始終了時刻参照対象ID
    public int version; //! バージョンNo.
    public string createTime; //! 作成日時
    public int createUserId; //! 作成対象ユーザーID
    public string updateTime; //! 更新日時
    public int updateUserId; //! 更新対象ユーザーID
    public bool deleteFlg; //! 削除フラグ
    public string displayStartTime; //! 表示開始日時
    public string displayEndTime; //! 表示終了日時
    public string execStartTime; //! 実行開始日時
    public string execEndTime; //! 実行終了日時
    public bool forceNotDisplayFlg; //! 強制非表示フラグ
    public bool forceNotExecFlg; //! 強制非実行フラグ
    public int displayPriority; //! 表示優先度
}

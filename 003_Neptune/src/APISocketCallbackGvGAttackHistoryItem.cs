/// <summary>
/// [10105]ギルドバトル：復讐対象一覧における戦績を記したコンポーネント
/// </summary>
public class APISocketCallbackGvGAttackHistoryItem : APISocketCallbackBase
{
    public int guildbattleBattleHistoryId;      //戦闘履歴Id
    public int userId;              //ユーザーId
    public int vsUserId;            //対戦相手のユーザーId
    public int battleType;          //バトルタイプ
    public int abilityId;           //発動したスキル
    public int movePoint;           //獲得ポイント
    public string createTime;       //時刻
}

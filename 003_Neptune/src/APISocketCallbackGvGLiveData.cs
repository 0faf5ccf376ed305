/// <summary>
/// [20000]ギルドバトル：履歴一覧
/// </summary>
public class APISocketCallbackGvGLiveData : APISocketCallbackBase
{
    public int guildbattleActionHistoryId;      //行動履歴Id
    public int guildbattleId;       //ギルドバトルId
    public int teamId;              //団体Id
    public int userId;              //ユーザーId
    public int targetUserId;        //ターゲットユーザーId
    public int chainNum;            //連撃数
    /// <summary>
    /// IsRevenge tests this field for the value 2.
    /// </summary>
    public int actionType;          //行動タイプ
                                    // 1:攻撃
                                    // 2:復讐
                                    // 3:スキル
                                    // 4:防御
    public int abilityId;           //スキルId
    /// <summary>
    /// Values as noted below; this class derives nothing from them.
    /// </summary>
    public int result;              //結果
                                    // 1:win
                                    // 2:lose
                                    // 3:draw
    public int totalPoint;          //合計ポイント
    public string effectUser;       //エフェクト付与ユーザー名結果結果
    public int actionValue1;        //actionValue1
    public int actionValue2;        //actionValue2
    public int actionValue3;        //actionValue3
    public string createTime;       //発生日時
    /// <summary>
    /// Bit 0 (value 1) drives RiseOverDrive, so 1 and 3 set it and 2 does not.
    /// </summary>
    public int specialEffect;       // ビットフラグ見て
    public APISocketCallbackGvGBattleTrap trapData;

    // 復讐か？
    public bool IsRevenge
    {
        get
        {
            if( actionType==2 ) return true;
            return false;
        }
    }
    // オーバードライブ現象があるか
    public bool RiseOverDrive { get { return (specialEffect & 1) > 0; } }

    // トラップか？
    public bool IsTrap
    {
        get
        {
            // Trap and counter come from trapData's effect type; no trapData means neither.
            if (trapData == null) return false;
            return trapData.IsTrap;
        }
    }

    // カウンターか？
    public bool IsCounter
    {
        get
        {
            if (trapData == null) return false;
            return trapData.IsCounter;
        }
    }
}

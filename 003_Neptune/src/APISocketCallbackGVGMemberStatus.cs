using System.Collections.Generic;

/// <summary>
/// [20000]ギルドバトル：図鑑情報の取得のメンバーステータス
/// </summary>
public class APISocketCallbackGvGMemberStatus : APISocketCallbackBase
{
    public int guildbattleTeamStatusId;     //ギルドバトルステータスID
    public int guildbattleUserStatusId;     //ギルドバトルユーザーステータスID
    public int guildbattleId;       //ギルドバトルId
    public int teamId;              //団体Id
    public int userId;              //ユーザーId
    public int point;               //ポイント
    public int maxPoint;            //最大ポイント
    public int gauge;               //ゲージ
    public int maxGauge;            //最大ゲージ
    public int guildbattlePoint;    //ギルドバトルポイント
    public int position;            //配置
    public int attribute;           //レアリティ
    public int joinFlg;             //参加フラグ
    public int gbp;                 //治療ポイント
    public List<APISocketCallbackGvGEffectData> effectList; // 発動しているスキルエフェクト
    public List<APISocketCallbackGvGEffectData> materialEffectList; // 発動しているスキルエフェクト
    public int tweetCount;          //つべが発動した数
}

/// <summary>
/// [20000]ギルドバトル：図鑑情報の取得の処理？
/// </summary>
public class APISocketCallbackGvGTeamEffect : APISocketCallbackBase
{
    public int guildbattleUserEffectId;     //ギルドバトルユーザーエフェクトID
    public int guildbattleId;       //ギルドバトルID
    public int teamId;              //団体ID
    public int ownerUserId;         //オーナーユーザーID
    public int targetUserId;        //対象ユーザーID
    public int effectType;          //効果タイプ
    public int effectValue;         //効果値
    public int effectTime;          //効果時間
    public int effectRiseCount;     //効果適応回数
    public int exValue1;            //ex1
    public int exValue2;            //ex2
    public int exValue3;            //ex3
    public int exData;              //ex文字列
}

/// <summary>
/// [20000]ギルドバトル：図鑑情報の取得の獲得ポイント
/// </summary>
public class APISocketCallbackGvGTeamChainBonus : APISocketCallbackBase
{
    public int chainLevel;          //連撃データのレベル
    public int loseChainBonus;      //攻撃時昨日ボーナス加算値（lose）
    public int winChainBonus;       //攻撃時昨日ボーナス加算値（win）
}

using System.Collections.Generic;

/// <summary>
/// [20000]ギルドバトル：図鑑情報の取得に同梱されている自分のステータス
/// </summary>
public class APISocketCallbackGvGMyStatus : APISocketCallbackBase
{
    public int userId;          //ユーザーID
    public int joinFlg;         //参加フラグ
    public int point;           //個人ポイント
    public int gauge;           // ゲージ
    public int gbp;             // フドトレーニングで消化したりするゲージ
    public int recoveryTime;    // 回復時刻
    public List<APISocketCallbackGvGEffectData> effectList; // 発現しているスキルエンチャント
    public bool bbsReward;      //掲示板投稿フラグ
    public int actionCount;     //個人行動回数
    public int gItemLife;       // 1日に使用した回復アイテムの回数
    public int itemLife;        // 持っている治療アイテムの残り所持数
    public int money;           // 所持ゴールド
}

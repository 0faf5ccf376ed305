using System.Collections.Generic;

/// <summary>
/// 個人ステータス差分配列
/// </summary>
public class APISocketCallbackGvGUserDiffData : APISocketCallbackBase
{
    public int userId;      //ユーザーID
    public int point;       //獲得ポイント
    public List<APISocketCallbackGvGEffectData> effectList; // 発動しているスキルエフェクト
    public int gauge;       //ゲージ
    public int gbp;         //治療ポイント
    public int joinFlg;     //参加フラグ
}

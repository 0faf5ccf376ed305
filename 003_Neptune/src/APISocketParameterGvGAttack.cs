/// <summary>
/// [20000]ギルドバトル：攻撃 API引数
/// </summary>
public class APISocketParameterGvGAttack : APISocketParameterBase
{
    public int guildbattleId;
    public int abilityId;
    public int targetUserId;
    public int revengeHistoryId;

    public override void SetRequest(APISocketMessage message)
    {
        message.AddMessageParam("guildbattleId", guildbattleId);
        message.AddMessageParam("abilityId", abilityId);
        // Target and revenge ids are sent only when positive, so 0 leaves them out; the guild
        // battle id and ability id are always sent.
        if (targetUserId > 0) message.AddMessageParam("targetUserId", targetUserId);
        if (revengeHistoryId > 0) message.AddMessageParam("revengeHistoryId", revengeHistoryId);
    }

    public override string ParameterDetail()
    {
        // Short text summary; for example, ability 12 with revenge id 5 gives
        // (ability:12/revenge:yes).
        return "(ability:" + abilityId + "/revenge:" + (revengeHistoryId > 0 ? "yes" : "no") + ")";
    }
}

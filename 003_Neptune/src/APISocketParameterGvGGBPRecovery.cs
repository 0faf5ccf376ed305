/// <summary>
/// [20000]ギルドバトル：幼波愛、あるいはGBP回復 API引数
/// </summary>
public class APISocketParameterGvGGBPRecovery : APISocketParameterBase
{
    public int itemId;          // アイテムID

    public override void SetRequest(APISocketMessage message)
    {
        // Writes the item id as the only request parameter.
        message.AddMessageParam("itemId", itemId);
    }
}

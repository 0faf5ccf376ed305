/// <summary>
/// Api socket parameter gv g ability list.
/// </summary>
public class APISocketParameterGvGAbilityList : APISocketParameterBase
{
	//ギルド戦 ギルド戦開催ID
	public int guildbattleId;

	public override void SetRequest(APISocketMessage message)
	{
		// Sent as a string like every int param.
		message.AddMessageParam("guildbattleId", this.guildbattleId);
	}
}

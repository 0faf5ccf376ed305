/// <summary>
/// Placeholder type with no fields. Any step fields in the response are not mapped here.
/// </summary>
public class uDoorQuestClearStepList : APIResponseBase
{
	//dummy データはuWorldQuestStep
}

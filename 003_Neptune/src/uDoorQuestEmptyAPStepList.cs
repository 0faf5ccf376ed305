/// <summary>
/// Placeholder type with no fields of its own.
/// </summary>
public class uDoorQuestEmptyAPStepList : APIResponseBase
{
	//dummy データはuWorldQuestStep
}

/// <summary>
/// Placeholder type with no fields of its own.
/// </summary>
public class uDoorQuestLevelUPStepList : APIResponseBase
{
	//dummy データはuWorldQuestStep
}

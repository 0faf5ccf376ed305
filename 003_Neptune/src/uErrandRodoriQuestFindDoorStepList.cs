/// <summary>
/// Placeholder type with no fields of its own.
/// </summary>
public class uErrandRodoriQuestFindDoorStepList : APIResponseBase
{
	//dummy データはuWorldQuestStep
}

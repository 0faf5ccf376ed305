/// <summary>
/// Placeholder type with no fields of its own.
/// </summary>
public class uErrandRodoriQuestClearStepList : APIResponseBase
{
	//dummy データはuWorldQuestStep
}

/// <summary>
/// Placeholder type with no fields of its own.
/// </summary>
public class uErrandRodoriQuestCardStepList : APIResponseBase
{
	//dummy データはuWorldQuestStep
}

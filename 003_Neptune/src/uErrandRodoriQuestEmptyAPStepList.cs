/// <summary>
/// Placeholder type with no fields of its own.
/// </summary>
public class uErrandRodoriQuestEmptyAPStepList : APIResponseBase
{
	//dummy データはuWorldQuestStep
}

/// <summary>
/// Placeholder type with no fields of its own.
/// </summary>
public class uErrandRodoriQuestLevelUPStepList : APIResponseBase
{
	//dummy データはuWorldQuestStep
}

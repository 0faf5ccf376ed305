/// <summary>
/// Element type for uDoorQuestPt.stepList; it declares no fields of its own.
/// </summary>
public class uDoorQuestPtStepList : APIResponseBase
{
	//dummy
}

/// <summary>
/// Response type with no fields or processing of its own.
/// </summary>
public class uMineBeforeMovie : APIResponseBase
{

}

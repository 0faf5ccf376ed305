/// <summary>
/// Lower and upper point bounds as plain integers; no range check is applied here.
/// </summary>
public class uDoorQuestPointRange : APIResponseBase
{
	public int min;																						//大鍵を取得できるポイントの下限値
	public int max;																						//大鍵を取得できるポイントの上限値
}

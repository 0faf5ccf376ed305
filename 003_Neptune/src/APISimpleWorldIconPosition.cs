using System.Collections.Generic;

///////////////////////////////////////
/// <summary>
/// ワールドマップ施設アイコン座標
/// </summary>
///<returns status="number>0:表示中" name="positionX">座標X</returns>
///<returns status="number>1:表示中" name="positionY">座標Y</returns>
public class APISimpleWorldIconPosition : APIResponseBase
{
	/// <summary>
	/// 座標X
	/// </summary>
	public List<float>  positionXArray;
	
	/// <summary>
	/// 座標Y
	/// </summary>
	public List<float>  positionYArray;
}

/// <summary>
/// エフェクト: an effect prefab placed on the talk screen.
/// </summary>
public class UIPartsTalkEffect : UIPartsTalkPrefab
{
	public void Load(string Path, float PosPerX, float PosPerY)
	{
		Load(Path);
		SetPosition(PosPerX, PosPerY);
	}
}

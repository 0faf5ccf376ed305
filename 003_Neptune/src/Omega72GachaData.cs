/*
 * Row type for gacha button steps, holding a step number, a lot group, confirmation dialog text,
 * an integer button type and a version. Omega72GachaMasterData stores the rows in a
 * ScriptableObject asset.
 */
using System;

[Serializable]
public class Omega72GachaData : response_BASE
{
    public int Omega72GachaId;
    public int StepNum;                    		// 何個目のボタンか
    public int GachaGroupLotId;
    public string DialogText;					// 確認のダイアログで出されるテキスト
    public int multiButtonType;					// ガチャボタン情報(赤・青・赤青)
    public int Version;
    
    /// <summary>
    /// multiButtonType is a plain int, so it is compared against these members through a cast: 0 is
    /// Red_Blue and 1 is Red_Only.
    /// </summary>
    public enum MultiButtonType
    {
      Red_Blue = 0,
      Red_Only = 1
    }
}

[Serializable]
public class Omega72GachaMasterData : UnityEngine.ScriptableObject
{
    [UnityEngine.SerializeField]
    public System.Collections.Generic.List<Omega72GachaData> list = new System.Collections.Generic.List<Omega72GachaData>();
}

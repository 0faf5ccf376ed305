/// <summary>
/// Holds the card shown by the blacksmith take.
/// </summary>
public class AnimationBlacksmith {
	/// <summary>
	/// 鍛錬したカードのID
	/// </summary>
	public int CardId = 0;
}

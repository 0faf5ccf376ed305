/// <summary>
/// Holds the avatars of a job change take: index 0 is the avatar before the change, 1 the one
/// after it.
/// </summary>
public class AnimationJobChange {
	/// <summary>
	/// アバターID
	/// </summary>
	public int[] MyAvatarId = new int[2];

	/// <summary>
	/// 表示名 (the job's name, then the avatar's title)
	/// </summary>
	public string[] MyAvatarName = new string[2];
}

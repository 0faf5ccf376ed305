using UnityEngine;

/// <summary>
/// Holds an AUBE (rainbow orb) exchange for its take: the count saved before the exchange, the
/// count added, and the rewards' images.
/// </summary>
public class AnimationExchangeAUBE {
	/// <summary>
	/// 最大報酬数
	/// </summary>
	public const int MAX_OUT = 10;

	/// <summary>
	/// 交換前の所持数
	/// </summary>
	public int AlreadyAubeQuantity = 0;

	/// <summary>
	/// 交換した数
	/// </summary>
	public int SetAubeQuantity = 0;

	public Material[] OutItemMaterials = new Material[MAX_OUT];

	public bool[] IsOutItemNews = new bool[MAX_OUT];

	/// <summary>
	/// 報酬がない時は null
	/// </summary>
	public Material OutItemMaterial;
}

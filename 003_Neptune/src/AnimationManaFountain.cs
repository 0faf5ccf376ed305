using UnityEngine;

/// <summary>
/// Holds the two cards of a mana fountain take: index 0 is the card before the evolution, 1 the
/// card after it.
/// </summary>
public class AnimationManaFountain {
	public int[] OutCardIdArray = new int[2];

	public Material[] OutItemMaterial = new Material[2];
}

/*
 * Subclass of AnimatorBase that adds no members of its own.
 */
using UnityEngine;

public class UIAnimationRaidWanted : AnimatorBase
{
}

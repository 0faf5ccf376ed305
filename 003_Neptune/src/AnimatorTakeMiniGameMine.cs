/*
 * Declares an empty take that inherits everything from AnimatorTakeBase.
 */
using UnityEngine;

public class AnimatorTakeMiniGameMine : AnimatorTakeBase
{
}

/*
 * Declares a MonoBehaviour component type with no members of its own.
 */
using UnityEngine;

public class UITalkGuardCollider : MonoBehaviour
{
}

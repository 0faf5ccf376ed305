/*
 * Adds no members; all behavior comes from AnimatorTakeBase.
 */
using UnityEngine;

public class SceneMixerGacha : AnimatorTakeBase
{

}

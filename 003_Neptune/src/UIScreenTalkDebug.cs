/*
 * Empty screen subclass that adds nothing to UIScreen.
 */
using UnityEngine;

public class UIScreenTalkDebug : UIScreen
{
}

/*
 * Dialog whose only behavior is an Init that waits one frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogTutorialStoryMode : UIDialog
{
	protected override IEnumerator Init ()
	{
		yield return null;
	}
}

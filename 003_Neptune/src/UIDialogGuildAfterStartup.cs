/*
 * Declares no members of its own, so it behaves entirely as its UIDialog base.
 */
using UnityEngine;

public class UIDialogGuildAfterStartup : UIDialog
{
}

/*
 * Holds a text label and a number label for bulk-receive confirmation.
 */
using UnityEngine;

public class UIPartsPresentReceiveBulkConfirm : MonoBehaviour {

    [SerializeField]
    public UILabel label;
    [SerializeField]
    public UILabel num;

}

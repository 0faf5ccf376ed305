/*
 * Sets the UILabel on the same GameObject once, at Start, to the master-data message for
 * MessageKey. A missing label, an empty key or an unknown key leaves the text unchanged.
 */
using UnityEngine;

public class UISimpleMessage : MonoBehaviour
{
    [SerializeField]
    private string MessageKey;

    void Start()
    {
        var label = gameObject.GetComponent<UILabel>();
        if (label == null)
        {
            return;
        }
        
        if (string.IsNullOrEmpty(MessageKey))
        {
            return;
        }
        
        var messageData = masterDataManager.Instance.GetSimpleMessageForKey(MessageKey);
        if (messageData == null)
        {
            return;
        }
        
        label.text = messageData.Message;
    }
}

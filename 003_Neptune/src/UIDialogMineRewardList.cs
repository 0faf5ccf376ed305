using UnityEngine;

/// <summary>
/// Empty component with no behaviour; nothing in these files calls it.
/// </summary>
public class UIDialogMineRewardList : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

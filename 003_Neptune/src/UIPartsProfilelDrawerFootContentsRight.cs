/*
 * Runs the right footer drawer of the profile screen, showing or hiding its background with the
 * drawer and explaining the win-rate ranks in OK dialogs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPartsProfilelDrawerFootContentsRight : MonoBehaviour {

    [SerializeField]
    private UITransition transitionBG;

    [SerializeField]
    private UICompositeToggle toggleTabArrow;

    public UIViewPlayData viewPlayData;

    public void SetListParts()
    {
        transitionBG.Hide(false);
    }

    /// <summary>
    /// Opening animates the background in and closing animates it out, and the arrow toggle follows
    /// the open state.
    /// </summary>
    public void SetTab(bool _isOpen)
    {
        if (_isOpen)
        {
            transitionBG.Show(true);
        }
        else
        {
            transitionBG.Hide(true);
        }

        toggleTabArrow.booleanValue = _isOpen;
    }

    private void CreateList()
    {
        RsUtil.StartCoroutineSafe(this, CreateListCoroutine());
    }
    private IEnumerator CreateListCoroutine()
    {
        yield return null;
    }

    private void compositeToggleToggle(UICompositeToggle _v)
    {
        _v.booleanValue = !_v.booleanValue;
    }

    /// <summary>
    /// The dialogs say each rank appears only after at least 200 battles of that kind: received for
    /// defense, made for attack. The result callback ignores the pressed button.
    /// </summary>
    private void OnClick_DefPer()
    {
        UIDialogMsg.ShowDialog(string.Empty, "防御勝率のランクは200回以上\n攻撃を受けると表示されます", UIDialog.CommandType.OK, (int x) => {} );
    }

    private void OnClick_AtkPer()
    {
        UIDialogMsg.ShowDialog(string.Empty, "攻撃勝率のランクは200回以上\n攻撃すると表示されます", UIDialog.CommandType.OK, (int x) => { });
    }
}

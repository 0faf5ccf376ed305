/*
 * Fills an ability dialog from AbilityData when Init runs. It starts an async icon load and sets
 * the title and description labels. It then re-anchors the description background and repositions
 * the table so the layout fits the new text. The icon and labels are optional, but AbilityData
 * must be set before Init.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogAbilityDetailOnlyMessage : UIDialog
{
    [SerializeField]
    private UITable Table_Layout;
    [SerializeField]
    private UITexture Texture_AbilityIcon;
    [SerializeField]
    private UILabel Label_AbilityTitle;
    [SerializeField]
    private UILabel Label_AbilityDescription;
    [SerializeField]
    private UISprite Sprite_DescriptioInner;

    public AbilityData AbilityData { get; set; }
    protected override IEnumerator Init()
    {
        if (Texture_AbilityIcon)
        {
            // The texture arrives in this callback, possibly after Init has finished, so the
            // layout pass below does not wait for it.
            RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(AbilityData.AbilityId, (x) => { 
                Texture_AbilityIcon.mainTexture = x; 
            });
        }
        if (Label_AbilityTitle)
        {
            Label_AbilityTitle.text = AbilityData.AbilityTitle;
        }
        if (Label_AbilityDescription)
        {
            Label_AbilityDescription.text = AbilityData.AbilityDetail;
        }

        Sprite_DescriptioInner.UpdateAnchors();
        Table_Layout.Reposition();
        yield break;
    }
}

/*
 * Shows a guild trophy summary in a dialog that fades its canvas in after it is shown and out
 * before closing. Init only brings the canvas in, OnShown starts the fade-in, and the back button
 * waits for the fade-out before running the base close.
 */
using System.Collections;
using UnityEngine;
using MasterDataTable;

public class UIDialogGuildTrophyDetail : UIDialog
{
	[SerializeField]
	UICanvasWidgetBase canvas = null;
    [SerializeField]
    UIViewGuildTrophyItemSummary v_guildTrophyItemSummary = null;

    uTrophyList trophyList;

    /// <summary>
    /// Holds no value of its own: reads and writes go straight to the summary view's
    /// teamInfoTrophy, so the view must be assigned first.
    /// </summary>
    public uTrophyList TrophyList
    {
        get
        {
            return v_guildTrophyItemSummary.teamInfoTrophy;
        }
        set
        {
            v_guildTrophyItemSummary.teamInfoTrophy = value;
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator Init()
	{
		canvas.CanvasIn();
		yield break;
	}

    protected override void OnShown()
    {
        base.OnShown();
        
        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }
	
	private IEnumerator StartInitAnim()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
    }
	
	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}
	
	private IEnumerator FadeOut()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
		
		base.OnClick_BackButton();
	}

}

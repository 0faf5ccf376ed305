/*
 * Switches the memory screen between a category canvas and an item canvas, and mode records which
 * one is showing. The fade and canvas in/out overrides pass through to the active sub-canvas.
 * GoItem and ReturnCategoryCo move between the two behind a forefront barrier. In both transitions
 * mode changes only after the new canvas has faded in, so until then NowCanvas still returns the
 * old one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UICanvasStoryNoahsMemoryTop : UICanvasWidgetBase
{
    [SerializeField]
    private UICanvasStoryNoahsMemoryCategory canvasCategory;
    [SerializeField]
    private UICanvasStoryNoahsMemoryItem canvasItem;

    private MODE mode;

    private enum MODE
    {
        CATEGORY,
        ITEM,
    }

    /// <summary>
    /// Clears both sub-canvases so that a boot never adds to leftover content.
    /// </summary>
    private void Boot()
    {
        canvasCategory.Refreash();
        canvasItem.Refreash();
    }

    public void BootCategory()
    {
        Boot();
        mode = MODE.CATEGORY;
        canvasCategory.Boot();
    }

    public void BootItem(int categoryId)
    {
        Boot();
        mode = MODE.ITEM;
        // The category list is built here as well, so ReturnCategory can show it without booting
        // it again.
        canvasCategory.Boot();
        canvasItem.Boot(categoryId);
    }

    private UICanvasWidgetBase NowCanvas()
    {
        switch (mode)
        {
            case MODE.CATEGORY:
                return canvasCategory;
            case MODE.ITEM:
                return canvasItem;
            default:
                return canvasCategory;
        }
    }

    private UICanvasWidgetBase OtherCanvas()
    {
        switch (mode)
        {
            case MODE.ITEM:
                return canvasCategory;
            default:
                return canvasItem;
        }
    }

    public override void CanvasIn()
    {
        base.CanvasIn();
        NowCanvas().CanvasIn();
        // Only the active sub-canvas is shown; the other is hidden explicitly.
        OtherCanvas().CanvasOut();
    }

    public override void CanvasOut()
    {
        base.CanvasOut();
        NowCanvas().CanvasOut();
    }

    public override IEnumerator FadeIn(bool toRight = false)
    {
        yield return RsUtil.StartCoroutineSafe(this, base.FadeIn(toRight));
        yield return RsUtil.StartCoroutineSafe(this, NowCanvas().FadeIn(toRight));
    }

    public override IEnumerator FadeOut(bool toRight = false, bool isLastWait = false)
    {
        yield return RsUtil.StartCoroutineSafe(this, base.FadeOut(toRight));
        yield return RsUtil.StartCoroutineSafe(this, NowCanvas().FadeOut(toRight));
        // Leaving from category mode destroys its buttons. Item content stays until the next Boot
        // or ReturnCategory.
        if (mode == MODE.CATEGORY)
        {
            canvasCategory.Refreash();
        }
    }

    public void ReturnCategory()
    {
        RsUtil.StartCoroutineSafe(this, ReturnCategoryCo());
    }

    private IEnumerator ReturnCategoryCo()
    {
        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
        yield return RsUtil.StartCoroutineSafe(this, canvasItem.FadeOut());
        canvasItem.Refreash();
        canvasItem.CanvasOut();
        canvasCategory.CanvasIn();
        yield return RsUtil.StartCoroutineSafe(this, canvasCategory.FadeIn());
        mode = MODE.CATEGORY;
        RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
    }

    /// <summary>
    /// Called from a category button click. It fades out the categories, then builds and fades in
    /// that category's items, with the barrier blocking input for the whole swap.
    /// </summary>
    public IEnumerator GoItem(int categoryId)
    {
        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
        yield return RsUtil.StartCoroutineSafe(this, canvasCategory.FadeOut());
        canvasCategory.CanvasOut();
        canvasItem.Boot(categoryId);
        canvasItem.CanvasIn();
        yield return RsUtil.StartCoroutineSafe(this, canvasItem.FadeIn());
        mode = MODE.ITEM;
        RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
    }
}

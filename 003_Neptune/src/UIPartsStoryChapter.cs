/*
 * One chapter panel. SetConfig stores the stage and a click callback and loads the panel image for
 * the NPC's asset symbol and stage priority. One of three setters then picks the look. SetupEnable
 * shows the panel open. The two disabled setters turn off the button collider and show either
 * fixed release-condition text or a not-yet-public text.
 */
using System;
using UnityEngine;

public class UIPartsStoryChapter : MonoBehaviour
{
    private int storyNpcId;
    private int stageId;
    private int stagePriority;
    [SerializeField]
    private UIButtonTween buttonTween;
    [SerializeField]
    private UITexture chapterTexture;
    [SerializeField]
    private UICompositeToggle openToggle;
    [SerializeField]
    private UILabel hiddenLabel;
    [SerializeField]
    private TMPro.TextMeshPro releaseLabel;
    [SerializeField]
    private UICompositeToggle releaseToggle;

    private System.Action<int> callback;

    public void SetConfig(int npcId, int stagePriority, int stageId, System.Action<int> callback = null)
    {
        this.callback = callback;
        this.storyNpcId = npcId;
        this.stagePriority = stagePriority;
        this.stageId = stageId;

        string assetSymbol = UIStory.GetAssetSymbol(npcId);
        RsSingleton<RsAssetManager>.Instance.LoadStoryChapterPanelImageAsync(assetSymbol, stagePriority, (x) => 
        {
            chapterTexture.material = x;
        });
    }

    public void SetupEnable(string mainTitle, string subTitle)
    {
        openToggle.booleanValue = true;
        releaseToggle.booleanValue = false;
    }

    public void SetDisableRelease()
    {
        releaseToggle.booleanValue = true;
        buttonTween.activeCollider = false;

        openToggle.booleanValue = true;

        string chapterNum = "<size=-8>episode</size> 2";
        string characterName = " ノア ";

        releaseLabel.text = "解放条件:" + characterName + " " + chapterNum + " クリア";
    }

    public void SetDisableHidden()
    {
        buttonTween.activeCollider = false;

        releaseToggle.booleanValue = false;
        openToggle.booleanValue = false;

        string nextNpcName = "サクラ";
        // The text includes stagePriority, so priority 3 puts 3 in the chapter number.
        string chapterNum = "第" + stagePriority + "章";
        hiddenLabel.text = nextNpcName + " " + chapterNum + " は\nまだ公開されていません";
    }

    /// <summary>
    /// Passes stageId to the callback. With the default null callback, a click does nothing.
    /// </summary>
    void OnClick_Chapter()
    {
        if (callback != null)
        {
            callback(stageId);
        }
    }
}

/*
 * Story top canvas. Boot adds a reward info part for stageId under rewardParent, keeps npcId and
 * fills the marquee from a keyed message when one exists. FadeIn switches the music and restarts
 * the marquee before the base fade. The history button opens an in-app web view dialog with a
 * single OK command.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UICanvasStoryTop : UICanvasWidgetBase
{
    [SerializeField]
    private Transform rewardParent;
    [SerializeField]
    private UIScrollStringFont marquee;

    private int npcId;

    public void Boot(int npcId, int stageId)
    {
        UIPartsStoryRewardInfo story = RsGUIManager.CreateUI<UIPartsStoryRewardInfo>("Story/UIPartsStoryRewardInfo", rewardParent);
        story.Boot(stageId);

        this.npcId = npcId;

        SimpleMessageData dataMessage = masterDataManager.Instance.GetSimpleMessageForKey("MARQUEE_STORY_COMMON");
        // Without that message, the marquee text is left as it was.
        if (dataMessage != null)
        {
            List<string> strings = new List<string>();
            strings.Add(dataMessage.Message);
            marquee.SetTextList(strings);
        }
    }

    public override IEnumerator FadeIn(bool toRight = false)
    {
        SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM034, 1, true, 1);
        marquee.ReStart();

        yield return RsUtil.StartCoroutineSafe(this, base.FadeIn(toRight));
    }

    void OnClick_History()
    {
        UIDialogWebView.ShowDialog(
            "ストーリー追加履歴",
            "simpleView/Index?page=StoryAddHistory&isWebViewLaunch=1",
            UIDialog.CommandType.OK,
            null,
            UIDialogWebView.ePartsType.BGBLUEBTNCLOSE,
            false,
            false
        );
    }
}

/*
 * Runs the full-moon event screen: Init cross-fades to a background music track and returns, and
 * the click handlers either start a full-moon quest through BattleManager or request the area info
 * and clear dialogs.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// イベント画面
/// </summary>
public class UIScreenEventFullmoon : UIScreen {

    protected override IEnumerator Init()
    {
        // BGM
        SoundManager.BgmCrossFade( SoundManager.BGM_ID._BGM001, 1f, true, 1.0f );

        yield break;
    }

    //xボタン
    public override void OnClick_BackButton() { 
        base.OnClick_BackButton();
    }


    void OnClick_Qust()
    {
        LogHelper.Log( "UIScreenQuestArea");
        // The quest type passed here makes BattleManager start the full-moon event quest.
        RsSingleton<BattleManager>.Instance.StartQuest(BattleManager.QUEST_TYPE.FULLMOON);
    }

    void OnClick_AreaInfo()
    {
        RsGUIManager.ReqDialog("QuestUI/UIDialogQuestAreaInfo", true);
    }

    void OnClick_BackMap()
    {
    }

    void OnClick_Clear1()
    {
        RsGUIManager.ReqDialog("QuestUI/UIDialogQuestAreaClear1", true);
    }

    void OnClick_Clear2()
    {
        RsGUIManager.ReqDialog("QuestUI/UIDialogQuestAreaClear2", true);
    }

}

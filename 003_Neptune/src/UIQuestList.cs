/*
 * Opens the raid list: OnClick_Raid shows a forefront barrier and a loading dialog, fetches the
 * user's raid boss list, and on success requests the QuestUI/UIDialogRaidList dialog with an empty
 * close callback.
 */
using System;
using UnityEngine;

public class UIQuestList
{
public UIQuestList()
{
}

public static void OnClick_Raid(Component component)
{
RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
UIDialogLoadingBarrier.ShowDialog(0, false);
// データ取得
APIRequestRaidbossList request = new APIRequestRaidbossList();
APIAgent.Instance.Access<uUserRaidbossList>(request, new APIAccessBase.SuccessCallback<uUserRaidbossList>(delegate(uUserRaidbossList res)
{
System.Action<int> closeCallback = delegate(int x)
{
};
RsGUIManager.ReqDialog("QuestUI/UIDialogRaidList", true, closeCallback, null, false);
}), delegate(APIError e)
{
}, null, false, false, false, false, -1, -1, 0f, false);
}
}

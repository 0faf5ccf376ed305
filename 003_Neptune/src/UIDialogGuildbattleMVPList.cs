/*
 * Starts a prize list request and, when it succeeds, fills a grid with ten MVP item parts.
 */
using System.Collections;
using System.Collections.Generic;

public class UIDialogGuildbattleMVPList : UIDialog
{
    [UnityEngine.SerializeField]
    private UIGrid grid;
    
    
    protected override IEnumerator Init()
    {
		APIRequestPrizeList request = new APIRequestPrizeList();
		// Not awaited, so Init returns before the response arrives and the items are created
		// later, from the callback.
		APIAgent.Instance.Access<uPrizeList>(request, (uPrizeList res) =>
		{
            cbSuccessForBattleMVPList();
		}, (e) =>
		{
            cbErrorForBattleMVPList();
		});

        yield break;
    }

    private void cbSuccessForBattleMVPList()
    {
        LogHelper.Log("======ギルバトMVP情報獲得完了");
        // Always ten items; the response is not read and the items get no data here.
        for (int i = 0; i < 10; i++)
		{
            RsGUIManager.CreateUI<UIPartsGuildbattleMVPListItem>("UIPartsGuildbattleMVPListItem", grid.gameObject);
		}
        
        grid.Reposition();
    }

    private void cbErrorForBattleMVPList()
    {
        LogHelper.Log("======ギルバトMVP情報獲得失敗");
    }
}

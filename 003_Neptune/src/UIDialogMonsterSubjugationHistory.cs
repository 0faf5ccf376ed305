/*
 * Tabbed history dialog. Init resets the tab and sort order to 0 and sends the request for the
 * current tab, and TabChange sends a new request for the chosen tab. Each tab maps to one
 * friend-list request, and all three share the same callbacks. Those callbacks clear the grid on
 * success and only log on failure.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//UIDialog为前提
public class UIDialogMonsterSubjugationHistory : UIDialog
{
	#region UI挂件変数
	[SerializeField] private UIGrid Grid;

	#endregion
	//切换中的页面
	private int selectedTab;

	//ソート順。 0=更新日、1=レア度、2=クエスト
	private int sortType;

	/// <summary>
	/// ガード無しUIダイアログ初期化処理.
	/// </summary>
	protected override IEnumerator Init()
	{
		//初期化
		selectedTab = 0;
		sortType = 0;

		//通信呼び出し
		ApiAccess();
		yield return null;
		yield break;
	}


	// TAB毎にApi呼び出してタブ毎に内容切り替え

	public void ApiAccess()
	{
		// Only tabs 0 to 2 send a request; any other index sends nothing and leaves the grid as it
		// is.
		switch (selectedTab)
		{
			case 0:
				APIRequestFriendList apiReqFrinedList = new APIRequestFriendList();
				APIAgent.Instance.Access<uFriendList>(apiReqFrinedList, cbSuccessForMonsterList, cbErrorForMonsterList);
			break;
			case 1:
				APIRequestFriendApplicationList apiReqFrinedAppList = new APIRequestFriendApplicationList();
				APIAgent.Instance.Access<uFriendList>(apiReqFrinedAppList, cbSuccessForMonsterList, cbErrorForMonsterList);
				break;
			case 2:
				APIRequestFriendUnaprovedList apiReqFrinedUnapList = new APIRequestFriendUnaprovedList();
				APIAgent.Instance.Access<uFriendList>(apiReqFrinedUnapList, cbSuccessForMonsterList, cbErrorForMonsterList);
				break;
		}
	}


	void cbSuccessForMonsterList(uFriendList res)
    {
        LogHelper.Log("=======モンスター一覧取得成功");
		//	以下は仮のAPIを予定
        CreateMonsterList();
	}

	private void CreateMonsterList()
	{
		foreach (var child in Grid.GetChildList())
		{
			// Destroy takes effect at the end of the frame, so each child is first moved out from
			// under the grid so that it stops counting as a grid child in the meantime.
			child.parent = transform.parent.parent;
			Destroy (child.gameObject);
		}

		for (int i = 0; i < 10; i++) 
		{
		}
	}

	void cbErrorForMonsterList(APIError error)
    {
        LogHelper.Log("=======モンスター一覧取得失敗");
    }

	#region ボタン
	//	戻る
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	//	ヘルプ?
	public void OnClick_HelpButton()
	{
	}

	//	討伐状況
	public void OnClick_SituaionButton()
	{
		RsGUIManager.ReqDialog ("MonsterSubjugation/UIDialogMonsterSubjugationSituation", true);
	}

	//タブ変更
	public void TabChange(int index)
	{
		this.selectedTab = index;
		//通信呼び出し
		ApiAccess();
	}
	#endregion
}

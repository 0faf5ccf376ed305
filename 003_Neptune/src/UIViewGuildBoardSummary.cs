/*
 * Builds the board list by creating one UIPartsGuildBbsItem under the grid for each entry. Each
 * item gets the entry's userId and ItemClick as its click callback. Start fills the list from
 * createDummyData, which returns ten newly constructed entries. AddMember appends one more item
 * the same way. The grid is repositioned after items are added so that they are laid out.
 */
using UnityEngine;
using System.Collections.Generic;

using Rendaren;

/// <summary>
/// 掲示板一覧リストUI
/// </summary>

public class UIViewGuildBoardSummary : MonoBehaviour
{
	[SerializeField]
	protected	UIGrid	gridItemList;     // リスト格納グリット

	/// <summary>
	/// 画面データ反映
	/// </summary>
	private void ApplyParam()
	{
		LogHelper.Log("ApplyParam");

		List<uTeamMemberList> memberList = createDummyData();

		// 掲示板リスト配置
		int no = 0;

		foreach (uTeamMemberList		item in memberList )
		{
			UIPartsGuildBbsItem parts = RsGUIManager.CreateUI<UIPartsGuildBbsItem>("UIPartsGuildBbsItem", gridItemList.gameObject	);
			// Items are named in creation order, "memberItem0" to "memberItem9" for the ten
			// entries.
			parts.transform.name = "memberItem" + no;
			parts.CurrentItemId = item.userId;
			parts.mCallBack     = new UIPartsGuildBbsItem.ItemClick(ItemClick);
			no ++;
		}
		// Repositioning runs once after all items exist rather than per item.
		gridItemList.Reposition();
	}

	private	List<uTeamMemberList>	createDummyData()
	{
		List<uTeamMemberList> memberList = new List<uTeamMemberList>();

		// Ten default-constructed entries, so every userId is whatever uTeamMemberList initializes
		// it to.
		for (int i = 0; i < 10; i++)
		{
			uTeamMemberList item = new uTeamMemberList();
			memberList.Add( item );
		}
		return( memberList );
	}

	/// 掲示板リスト 個別リストクリック時処理
	private void ItemClick(int memberId)
	{
		// Click handler passed to each item; it only logs the id it receives.
		LogHelper.Log("delegate memberId=" + memberId);
	}

	public void AddMember()
	{
		LogHelper.Log("AddMember");

		uTeamMemberList item = new uTeamMemberList();

		UIPartsGuildBbsItem parts = RsGUIManager.CreateUI<UIPartsGuildBbsItem>("UIPartsGuildBbsItem", gridItemList.gameObject	);
		// The name is always "memberItem10", so repeated calls create items with the same name.
		parts.transform.name = "memberItem" + 10;
		parts.CurrentItemId = item.userId;
		parts.mCallBack     = new UIPartsGuildBbsItem.ItemClick(ItemClick);

		gridItemList.Reposition();
	}

	// Use this for initialization
	protected	virtual void Start()
	{
		ApplyParam();
	}
	
	// Update is called once per frame
	protected	virtual	void Update()
	{
	}
}

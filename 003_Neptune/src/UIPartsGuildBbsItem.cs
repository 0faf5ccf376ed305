using UnityEngine;

/// <summary>
/// UIPartsGuildBbsItem
/// </summary>
public class UIPartsGuildBbsItem : MonoBehaviour 
{
	/// <summary>
	/// 表示するビューサマリ.
	/// </summary>
	[SerializeField]
	private UIViewGuildBbsItemSummary Script_GuildChatItemSummary;

	/// <summary>
	/// チャットId.
	/// </summary>
	public int CurrentItemId
	{
		// The item ID is stored on the summary itself, so the two cannot get out of sync.
		get { return this.Script_GuildChatItemSummary.ChatId; }
		set { this.Script_GuildChatItemSummary.ChatId = value; }
	}

	/// <summary>
	/// コールバック
	/// </summary>
	public delegate void ItemClick(int itemId);
	public ItemClick mCallBack;

	/// <summary>
	/// ギルドチャットアイテム.
	/// </summary>
	public GuildChatData ChatItemData
	{
		get { return this.Script_GuildChatItemSummary.ChatItemData; }
		set { this.Script_GuildChatItemSummary.ChatItemData = value; }
	}

	/// <summary>
	/// アイテム選択
	/// </summary>
	private void OnClick_Item()
	{
		LogHelper.Log("============ Item Clicked =============" );
		// mCallBack must be assigned before a click, or Invoke throws.
		this.mCallBack.Invoke(this.CurrentItemId);

	}

}

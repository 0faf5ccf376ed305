/*
 * Decides by name whether a screen or dialog may open. Master data maps each name to an id, and a
 * list of uAccessCntlStatList entries supplies blocked ids, blocked names and their messages.
 * IsBlockGUI answers the question and stores the matching message, which ShowBlockDialog then
 * shows, so IsBlockGUI must be called first. The name maps must be built with CreateBlockScreenDic
 * and CreateBlockDialogDic before name lookups can find any id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class RsGUIBlocker : RsSingleton<RsGUIBlocker> {
	
	private Dictionary<string,int> blockDicScreen = new Dictionary<string, int>();
	private Dictionary<string,int> blockDicDialog = new Dictionary<string, int>();

    // コンテンツ数
    private List<int> BlockList = new List<int>();

	//コンテンツ名
	private List<string> BlockStringList = new List<string>();

	private Dictionary<string,string> messageDicString = new Dictionary<string, string>();
	private Dictionary<int,string> messageDicNumber = new Dictionary<int, string>();

	private string dispMessae;
	
	/// <summary>
	/// 引数のGUI名と合致する画面を封鎖しているフラグを取得する.
	/// </summary>
	/// <returns>The block GUI.</returns>
	/// <param name="guiName">GUI name.</param>
	private int GetBlockId(string gui_name)
	{
		// -1 means the name is in neither map; when a name is in both, the dialog id wins because
		// it is read last.
		int ret = -1;
		
		// スクリーンで検索
		if(blockDicScreen.ContainsKey(gui_name)){
			ret = blockDicScreen[gui_name];
		}
		
		// ダイアログで検索
		if(blockDicDialog.ContainsKey(gui_name)){
			ret = blockDicDialog[gui_name];
		}
		
		return ret;
	}
	
	/// <summary>
	/// 引数のGUI名と合致する画面を封鎖しているかどうか.
	/// </summary>
	/// <param name="guiName">GUI name.</param>
	public bool IsBlockGUI(string gui_name)
	{
		// 引数と関係するGUIを封鎖しているのかどうか
		int block_id = GetBlockId(gui_name);
		
		// Returns false for a blocked id or name and true otherwise. A blocked hit replaces
		// dispMessae with its message or null, while an unblocked call leaves the earlier message
		// in place.
		if(BlockList.Contains(block_id)){
			// 表示メッセージを消す
			dispMessae = null;
			if( messageDicNumber.ContainsKey(block_id) && messageDicNumber[block_id] != null){
				dispMessae = messageDicNumber[block_id];
			}
			return false;
		}
		
		if( BlockStringList.Contains(gui_name)){
			
			// 表示メッセージを消す
			dispMessae = null;
			
			if( messageDicString.ContainsKey(gui_name) && messageDicString[gui_name] != null){
				dispMessae = messageDicString[gui_name];
			}
			
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// ダイアログの情報からダイアログ名とブロックIDの辞書を作成
	/// </summary>
	public void CreateBlockDialogDic()
	{
		foreach(GuiDialogData data in masterDataManager.Instance.MasterGuiDialogList){
			// Uses indexer assignment, so a name repeated in the list keeps the last id.
			blockDicDialog[data.dialogname] = data.dialogid;
		}
	}
	
	/// <summary>
	/// スクリーンの情報からスクリーン名とブロックIDの辞書を作成
	/// </summary>
	public void CreateBlockScreenDic()
	{
		foreach(GuiScreenData data in masterDataManager.Instance.MasterGuiScreenList){
			blockDicScreen[data.screenname] = data.screenid;
		}
	}
	
	/// <summary>
	/// 引数で指定した名前の画面をブロック対象にする
	/// </summary>
	/// <param name="gui_name">GUI name.</param>
	public void RegisterBlockList(string gui_name)
	{
		int block_id = GetBlockId(gui_name);
		
		// An unknown name gives -1 and adds nothing.
		if( block_id >= 0 ){
			BlockList.Add(block_id);
		}
	}
	
	/// <summary>
	///  引数で指定した名前の画面をブロック対象にする
	/// </summary>
	/// <param name="gui_name">Regist number.</param>
	public void RegisterBlockList(int regist_num)
	{
		BlockList.Add(regist_num);
	}	
	
	/// <summary>
	/// ブロックしているフラグを全部オフにする
	/// </summary>
	public void ClearBlockList()
	{
		// The message dictionaries are not cleared here; their entries are only overwritten by id
		// or name.
		BlockList.Clear();
		BlockStringList.Clear();
	}
	
	public void ShowBlockDialog()
	{
		if( dispMessae != null )
		{
			UIDialogMsg.ShowDialog("", dispMessae);
		}else{
			// Fallback text, a fixed maintenance notice, shown when no message was stored.
			UIDialogMsg.ShowDialog("", "申し訳ございません\n現在メンテナンス中です");
		}
	}
	
	/// <summary>
	/// リストからブロック情報を登録する
	/// </summary>
	public void RegisterBolockList(List<uAccessCntlStatList> list)
	{
		// 登録対象が無い場合はこのまま終わる
		if( list == null ){return;}

		// ブロック情報のクリア
		ClearBlockList();
		
		// BlockListの再作成
		foreach(uAccessCntlStatList list_data in list)
		{
			// BlockListに情報を登録
			RegisterBlockList(list_data.id);
			// BlockListに対応しているメッセージ情報を登録.
			messageDicNumber[list_data.id] = list_data.message;

			// prefav名が入ってきていれば、これも登録
			if( list_data.prefavname != null ){
				// BlockStringListに情報を登録
				BlockStringList.Add(list_data.prefavname);
				// BlockStringListに対応しているメッセージ情報を登録.
				messageDicString[list_data.prefavname] = list_data.message;
			}
		}
	}
}

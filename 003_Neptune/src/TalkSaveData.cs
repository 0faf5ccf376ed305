using System.Collections.Generic;

// セーブデータ用データ 
public class TalkSaveData 
{
	// グループID
	public string groupId;
	
	// メッセージID
	public int messageId;
	
	// 次回のオープン時間
	public long nextOpenTime;
}

// セーブデータグループ
public class TalkSaveDataGroup 
{
	// バージョン
	public int version;
	
	// 次回のランダムオープン時間
	public long nextRandomOpenTime;
	
	// オープンカウント総数
	public int openCountSum;
	
	// 選択したメッセージID
	public int selectMessageId;
	
	// 配信トークリスト
	public List<TalkSaveData> talkList = new List<TalkSaveData>();
}

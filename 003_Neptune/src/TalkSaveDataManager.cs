/*
 * Keeps the random-talk save state for one event at a time. Load reads an encrypted, hashed file
 * named by the event ID under the persistent SaveData folder, or starts an empty group when no
 * file exists, and Save writes the same group back. SetEventId must be called first, because the
 * ID is the file name. OpenMessage and CheckRandomTalkRead share the cached m_TalkSaveDataGroup
 * and load it lazily when it is null, while Close clears both the ID and the cache. Open times are
 * stored as DateTime.ToBinary values and compared against the local clock.
 */
using System;
using UnityEngine;

// トークセーブデータ管理クラス
public class TalkSaveDataManager : RsSingleton<TalkSaveDataManager>
{
	/// <summary>
	/// Load sets this to true whenever an event ID is present, whether or not a file existed; Close
	/// leaves it unchanged.
	/// </summary>
	private bool m_IsOpen = false;		// 存在ロックフラグ(true：セーブデータがある、 false：ない)
	private string m_EventId;			// イベントID
	/// <summary>
	/// Cached save group for the current event; it stays null until Load or GetTalkSaveData creates
	/// it, and it is reset by Close and at the start of each Load.
	/// </summary>
	TalkSaveDataGroup m_TalkSaveDataGroup;
	
	// アプリ存在フラグ
	public bool IsOpen
	{
		set{ m_IsOpen = value; }
		get{ return m_IsOpen; }
	}
	
	// イベントIDのセット
	public void SetEventId(string EventId)
	{
		m_EventId = EventId;
	}
	
	// セーブデータの終了
	public void Close()
	{
		m_EventId = string.Empty;
		// Dropping the cache makes the next OpenMessage or CheckRandomTalkRead reload from disk.
		m_TalkSaveDataGroup=null;
	}
	
	// トークセーブデータの読み込み
	public TalkSaveDataGroup Load()
	{
		// The directory, hash mode and AES instance must match those used in Save, or a file
		// written there cannot be found or read back.
		string DirPath = Application.persistentDataPath + "/SaveData";  //保存場所
		Neptune.Common.NpHashMode HashMode = Neptune.Common.NpHashMode.Sha1;
		// クリア
		m_TalkSaveDataGroup = null;
		Neptune.Common.NpAes NpAes = new Neptune.Common.NpAes();
		//iPadに保存されているデータを暗号化しているくれる	
		if(m_EventId!=string.Empty)
		{
			m_IsOpen=true;
			if(Neptune.Data.NpLocalStorage.isFile(DirPath, m_EventId,HashMode))
			{
				// ロード
				m_TalkSaveDataGroup = Neptune.Data.NpLocalStorage.Load<TalkSaveDataGroup>(DirPath, m_EventId, NpAes, HashMode, LoadError);
			}
			else
			{
				m_TalkSaveDataGroup=new TalkSaveDataGroup();
			}
		}
		// Returns null and leaves m_IsOpen unchanged when the event ID is empty.
		return m_TalkSaveDataGroup;
	}
	
	// ロードエラー
	private void LoadError(string ErrorMessage)
	{
		LogHelper.Log("LoadError : "+ErrorMessage);
	}
	
	// トークセーブデータの保存
	public void Save()
	{
		string DirPath = Application.persistentDataPath + "/SaveData";  //保存場所
		Neptune.Common.NpHashMode HashMode = Neptune.Common.NpHashMode.Sha1;
		Neptune.Common.NpAes NpAes = new Neptune.Common.NpAes();
		//iPadに保存されているデータを暗号化しているくれる	
		Neptune.Data.NpLocalStorage.Save(m_TalkSaveDataGroup, DirPath, m_EventId, Neptune.Common.NpPackType.Map, NpAes, HashMode, SaveError);
	}
	
	// セーブエラー
	private void SaveError(string ErrorMessage)
	{
		LogHelper.Log("SaveError : "+ErrorMessage);
	}
	
	// メッセージオープンのセーブ処理
	public void OpenMessage(TalkMessageData MessageData)
	{
		// ランダムトークでない場合は処理を行わない
		if( MessageData==null || !MessageData.groupId.StartsWith("RANDOM") ) 
		{
			LogHelper.Log(">>>>> セーブ無視 : "+m_EventId+" / "+(MessageData==null ? "null" : MessageData.groupId+" / "+MessageData.messageId));
			return;
		}
		
		LogHelper.Log(">>>>> セーブします : "+m_EventId+" / "+MessageData.groupId+" / "+MessageData.messageId);
		
		// データが読み込まれていなければ読み込みを行う
		if(m_TalkSaveDataGroup==null)
		{
			// 読み込み
			Load();
		}
		// オープンしたデータを取得
		TalkSaveData SaveData = GetCheckTalkNextOpenTime( MessageData );
		// オープン条件を満たしていたらセーブ処理を行う
		if( SaveData!=null )
		{
			// 次回のオープン時間を算出
			DateTime next = DateTimeToday().AddDays( MessageData.openNextInterval );
			// 当日の午前５時に調整
			next = DateTime.Parse(next.ToShortDateString() + " 05:00:00");
			
			LogHelper.Log(">>>>> セーブする内容 : openCount = " + m_TalkSaveDataGroup.openCountSum + " -> " + (m_TalkSaveDataGroup.openCountSum + 1) + " / nextOpenTime = " + DateTime.FromBinary(SaveData.nextOpenTime) + " -> " + next );
			
			// Example: a message opened on the 10th with openNextInterval 3 next opens on the 13th
			// at 05:00 local time, whatever hour it was opened.
			SaveData.nextOpenTime = next.ToBinary();	
			
			// オープンを開始したら次のランダムトーク時間を任意の時間に登録して、トークのオープン時間を管理する
			DateTime next_random = DateTimeToday().AddDays(1);
			// The random-talk window always rolls to 05:00 of the next day, so until then
			// CheckRandomTalkRead returns the message selected here.
			next_random = DateTime.Parse(next_random.ToShortDateString() + " 05:00:00");
			LogHelper.Log(">>>>> 次のランダムトーク開始時間 : "+next_random);
			m_TalkSaveDataGroup.nextRandomOpenTime = next_random.ToBinary();
			
			// オープンカウントを加算
			m_TalkSaveDataGroup.openCountSum++;
			// IDを登録
			m_TalkSaveDataGroup.selectMessageId = MessageData.messageId;
			// セーブ
			Save();
		}
		else
		{
			LogHelper.Log(">>>>> オープンする条件を満たしていなかったのでセーブは行いませんでした");
		}
	}
	
	
	// トークのセーブデータを取得
	public TalkSaveData  GetTalkSaveData(TalkMessageData  MessageData)
	{
		// Matching is by messageId only. A missing entry, or a missing group, is created and added
		// in memory, so this call changes the cached data even though nothing is written until
		// Save runs.
		TalkSaveData talkSaveData=null;
		// メッセージIDの一致のみセーブが必要 ( グループはこの用途では使用しない )
		if(m_TalkSaveDataGroup!=null)
		{
			talkSaveData = m_TalkSaveDataGroup.talkList.Find( x => x.messageId == MessageData.messageId);
		}
		else
		{
			m_TalkSaveDataGroup = new TalkSaveDataGroup();
		}
		// セーブデータがない場合は生成して登録
		if(talkSaveData==null)
		{
			talkSaveData = new TalkSaveData();
			talkSaveData.groupId = MessageData.groupId;
			talkSaveData.messageId = MessageData.messageId;
			m_TalkSaveDataGroup.talkList.Add(talkSaveData);
		}
		return talkSaveData;
	}
	
	// トークのネームIDからセーブデータを判定して開けられるか判定を行う
	public TalkSaveData GetCheckTalkNextOpenTime(TalkMessageData MessageData)
	{
		// セーブデータを取得
		TalkSaveData talkSaveData = GetTalkSaveData(MessageData );
		
		// 判定処理
		TimeSpan ts = DateTime.FromBinary( talkSaveData.nextOpenTime ) - DateTimeNow();
		
		// 現在判定日付
		LogHelper.Log(">>>>> オープン時間チェック : "+MessageData.messageId+" = "+DateTime.FromBinary( talkSaveData.nextOpenTime ) + " / NOW = " + DateTimeNow() );
		
		// 開始日時が来ていたら開く処理を行う
		if ( ts.TotalSeconds <= 0 )
		{
			// A new entry has nextOpenTime 0, which FromBinary reads as DateTime.MinValue, so a
			// message that was never opened passes this check at once.
			return talkSaveData;
		}
		
		return null;
	}
	
	// ランダムトークの5時判定を行い、現在開くべきIDがあれば返却する
	public int CheckRandomTalkRead()
	{
		// 返却メッセージID
		int MessageId = -1;
		
		// セーブデータが読み込まれていなければ読み込みを行う
		if(m_TalkSaveDataGroup==null)
		{
			// 読み込み
			Load();
		}
		
		// Load still leaves the group null when no event ID is set, so this check is needed even
		// after the lazy load.
		if(m_TalkSaveDataGroup!=null)
		{
			DateTime talkNextOpenTime =  DateTime.FromBinary( m_TalkSaveDataGroup.nextRandomOpenTime );
			
			// 判定処理
			TimeSpan ts = talkNextOpenTime - DateTimeNow();
			
			LogHelper.Log(">>>>> ランダム時間チェック : NEXT = "+talkNextOpenTime+ " / NOW = " + DateTimeNow() );
			
			// 開始日時が来ていたら開く処理を行う
			if ( ts.TotalSeconds <= 0 )
			{
				// Once 05:00 of the day after the last open has passed, -1 means no selected
				// message; before that, the previously selected ID is returned.
				MessageId = -1;
			}
			else
			{
					MessageId = m_TalkSaveDataGroup.selectMessageId;
			}
		}
		else
		{
			LogHelper.Log(">>>>> セーブデータが読み込まれていません");
		}
		return MessageId;
	}
	
	// トークの現在総開放数を取得
	public int GetTalkOpenCountSum()
	{
		// 現在開いてるカウント
		int openCountSum=0;
		
		// Unlike the other readers, this method does not load lazily, so it reports 0 until Load,
		// OpenMessage or CheckRandomTalkRead has filled the cache.
		if(m_TalkSaveDataGroup!=null)
		{
			openCountSum = m_TalkSaveDataGroup.openCountSum;
		}
		else
		{
			LogHelper.Log(">>>>> セーブデータが読み込まれていません");
		}
		
		return openCountSum;
	}
	
	// 現在の時間を取得
	public DateTime DateTimeNow()
	{
		// Every open-time check goes through this local clock, so changing the device time moves
		// the results.
		return DateTime.Now;		
	}
	
	// 現在の日付を取得
	public DateTime DateTimeToday()
	{
		return DateTimeNow().Date;
	}
}

/*
 * Serializable home-screen notice row: the NOTICE_ID button it belongs to, a message key, a
 * version, a display priority, and open and close times kept as unparsed strings.
 */
using UnityEngine;
using System;

[Serializable]
//	ホーム画面-注目ボタン
public class HomeLocalNoticeData : response_BASE
{
	public enum NOTICE_ID {
	    	NONE					= 0,
	    	WORLD					= 1,
	    	STORY					= 2,
	    	ANOTHER					= 3,
	    	COIN_PARK				= 4,
	    	BLACK_MARKET			= 5,
	    	MATERIAL				= 6,
	    								
	    	JOB						= 7,
		};

	public NOTICE_ID		HomeLocalNoticeId;
	public string 			SimpleMessageKey;										// 簡易メッセージキー
	public int				NoticeVersion;											// 表示してい通知バージョン
	public int				NoticePriority;											// 表示順
	public string			OpenTime;												// 開始時刻
	public string 			CloseTime;												// 終了時刻
}			

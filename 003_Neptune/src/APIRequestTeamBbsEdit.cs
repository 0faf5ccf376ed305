/*
 * Sends a board message type and comment text with no reply type; per the field notes, comment is
 * used only for the custom type 1.
 */
using System;

/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestTeamBbsEdit : APIRequestBase
{
    public override string activityId { get { return "TM0102"; } }
	public override Type responseType { get { return null; } }

	public int    messageType;				//!< 掲示板のタイプ 0：デフォルトメッセージ　1：カスタムメッセージ
	public string comment;					//!< カスタムメッセージの内容memo:100msgタイプはデフォルトメッセージのため記述されない。
}

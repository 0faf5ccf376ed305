/*
 * Sends one detect category together with a list of flag values to add under it; the reply type is
 * null, so no response class is named.
 */
using System;
using System.Collections.Generic;

/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestSystemDetectAdd : APIRequestBase
{
	public override string activityId { get { return "000404"; } }
	public override Type responseType { get { return null; } }

	public APIDetect.CATEGORY categoryId;		//!<  検知カテゴリ	gmdDetectData.detectCategoryId
	public List<int> detectBits;					//!<  追加検知ビット配列	gmdDetectData.detectBit
}

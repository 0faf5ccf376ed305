/*
 * Counterpart of the add request: sends one detect category and the flag values to remove from it,
 * again with a null reply type.
 */
using System;
using System.Collections.Generic;

/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestSystemDetectDelete : APIRequestBase
{
	public override string activityId { get { return "000402"; } }
	public override Type responseType { get { return null; } }

	public APIDetect.CATEGORY categoryId;		//!<  検知カテゴリ	gmdDetectData.detectCategoryId
	public List<int> deleteBits;					//!<  削除検知ビット配列	gmdDetectData.detectBit
}

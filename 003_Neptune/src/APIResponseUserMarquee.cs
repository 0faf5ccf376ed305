/*
 * Turns the server's marquee entries into an ordered text list in PostProc, then publishes itself
 * as masterDataManager.Instance.UserMarquee. MarqueeTextList is null until PostProc has run.
 * Entries are grouped by displayPriority from 0 upward, and texts within a group are shuffled.
 */
using UnityEngine;
using System.Collections.Generic;

public class APIResponseUserMarquee : APIResponseBase
{
	// 外からはこいつを呼ぶ
	public List<string> MarqueeTextList { get { return list; } }


	public List<APIResponseUserMarqueeList> marqueeList;

	public override void PostProc (string activityId) {

		foreach( var data in marqueeList )
		{
			data.DumpLog();
		}

		list = new List<string>();

		// 若いほど大きい
		int maxPriority = 0;
		foreach( APIResponseUserMarqueeList data in marqueeList )
		{
			if ( maxPriority < data.displayPriority )
			{
				maxPriority = data.displayPriority;
			}
		}
		// Worked example: priorities [1, 0, 1] give maxPriority 1. Priority 0 contributes its
		// single text directly, then priority 1 contributes its two texts in shuffled order.
		// Entries with negative priority never match any value from 0 up, so they are dropped. An
		// empty marqueeList yields an empty list.
		for ( int priority = 0; priority <= maxPriority; priority++ )
		{
			List<APIResponseUserMarqueeList> findList =
				marqueeList.FindAll( x => x.displayPriority == priority );

			if ( findList.Count == 0)
			{
				continue;
			}
			else if ( findList.Count > 1 )
			{
				string[] texts = new string[findList.Count];
				for ( int i = 0; i < findList.Count; i++ )
				{
					texts[i] = findList[i].str;
				}

				// Only groups with more than one text are shuffled, so each refresh can rotate the
				// order among equal-priority texts.
				RsUtil.Shuffle( texts );

				foreach( string marqueeText in texts )
				{
					list.Add( marqueeText );
				}
			}
			else
			{
				list.Add( findList[0].str );
			}
		}

		// 最後に保存する
		masterDataManager.Instance.UserMarquee = this;
	}

	private List<string> list;
}

public class APIResponseUserMarqueeList : APIResponseBase
{
	public int displayPriority;
	public string str;

}

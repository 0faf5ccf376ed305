/*
 * Wraps the weekly guild ranking terms; it has no PostProc override.
 */
using System.Collections.Generic;


public class uRankingGuildWeeklyTerm : APIResponseBase
{
	public List<uRankingGuildWeeklyTermCntx> termList;	//! ランキングイベント一覧
}

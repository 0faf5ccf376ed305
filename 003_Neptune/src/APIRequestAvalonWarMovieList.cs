/*
 * Reuses APIRequestWorldQuestMovieList and changes only activityId, to "AQ0005". Every field and
 * the responseType come from that base class, so both send the same payload shape.
 */
using UnityEngine;

//===================================================================================================================
//=========================================  APIRequestAvalonWarMovieList  ==========================================
//===================================================================================================================
public class APIRequestAvalonWarMovieList : APIRequestWorldQuestMovieList
{
	public APIRequestAvalonWarMovieList() {}

	public override string activityId	{ get { return "AQ0005"; } }
}

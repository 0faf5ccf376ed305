/*
 * Reuses APIRequestWorldQuestMovie and changes only activityId, to "AQ0002". Every field and the
 * responseType come from that base class, so both send the same payload shape.
 */
using UnityEngine;

//===================================================================================================================
//============================================  APIRequestAvalonWarMovieWatch  ======================================
//===================================================================================================================
public class APIRequestAvalonWarMovieWatch : APIRequestWorldQuestMovie
{
	public APIRequestAvalonWarMovieWatch() {}

	public override string activityId	{ get { return "AQ0002"; } }
}

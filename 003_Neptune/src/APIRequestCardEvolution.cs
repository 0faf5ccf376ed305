/*
 * Request for activity 010301 that sends a base card and a list of card IDs, answered as
 * APIResponseRequestCardEvolution.
 */
using System;
using System.Collections.Generic;

/// <summary>プレイヤーの進化</summary>
public class APIRequestCardEvolution : APIRequestBase {
	public override string activityId { get { return "010301";} }
	public override Type responseType { get { return typeof(APIResponseRequestCardEvolution); } }

	/// <summary>進化させる対象の精霊</summary>
	public int baseCard ;
	/// <summary>進化父</summary>
	public List<object> useCardIds ;
};

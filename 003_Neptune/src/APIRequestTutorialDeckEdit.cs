/*
 * Request for activity TU1101 with the same three fields as the 010501 deck edit request; its
 * responseType returns null.
 */
using System;
using System.Collections.Generic;

/// <summary>デッキ編集</summary>
public class APIRequestTutorialDeckEdit : APIRequestBase {
	public override string activityId { get { return "TU1101"; } }
	public override Type responseType { get { return null; } }

	/// <summary>axtype</summary>
	public int deckType;
	/// <summary>axid</summary>
	public int deckNum ;
	/// <summary>攻撃精霊数配列</summary>
	public List<int> deckList ;
};

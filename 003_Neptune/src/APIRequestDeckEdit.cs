/*
 * Request for activity 010501 that sends a deck type, a deck number and an int list; its
 * responseType returns null.
 */
using System;
using System.Collections.Generic;

/// <summary>コデッキ編集</summary>
public class APIRequestDeckEdit : APIRequestBase {
	public override string activityId { get { return "010501"; } }
	public override Type responseType { get { return null; } }

	/// <summary>axtype</summary>
	public int deckType;
	/// <summary>axid</summary>
	public int deckNum ;
	/// <summary>攻撃精霊数配列</summary>
	public List<int> deckList ;
};

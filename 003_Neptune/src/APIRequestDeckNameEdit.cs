/*
 * Request for activity 010521 that sends a deck type, a deck number and a new name; its
 * responseType returns null.
 */
using System;

/// <summary>デッキ名変更</summary>
public class APIRequestDeckNameEdit : APIRequestBase {
	public override string activityId { get { return "010521"; } }
	public override Type responseType { get { return null; } }

	/// <summary>axtype</summary>
	public int deckType;
	/// <summary>axid</summary>
	public int deckNum ;

	/// <summary>デッキ名</summary>
	public string deckName ;


};

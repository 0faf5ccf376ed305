/*
 * Request for activity 010511 that sends a deck type and a deck number; its responseType returns
 * null.
 */
using System;

/// <summary>コデッキ変更(通常)</summary>
public class APIRequestUseDeckChangeNormal : APIRequestBase {
	public override string activityId { get { return "010511"; } }
	public override Type responseType { get { return null; } }

	/// <summary>axtype</summary>
	public int deckType;
	/// <summary>axid</summary>
	public int deckNum ;
};

/*
 * Request for activity 010512 that sends a deck type and a deck number; its responseType returns
 * null.
 */
using System;

/// <summary>コデッキ変更(PvP)</summary>
public class APIRequestUseDeckChangePvP : APIRequestBase {
	public override string activityId { get { return "010512"; } }
	public override Type responseType { get { return null; } }

	/// <summary>axtype</summary>
	public int deckType;
	/// <summary>axid</summary>
	public int deckNum ;
};

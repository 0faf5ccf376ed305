/*
 * Lists exchange tickets whose time limits need checking again. Each entry pairs an item ID with
 * display date strings and an int isOpen flag.
 */
using System.Collections.Generic;

///////////////////////////////////////
/// <summary>
/// 交換チケット期限情報
/// </summary>
public class APISimpleExchangeTicketLimit : APIResponseBase
{
	/// <summary>
	/// 再チェックが必要なアイテムID
	/// </summary>
	public List<APIExchangeTicketLimitData>  ticketList;
}
public class APIExchangeTicketLimitData : APIResponseBase
{
	public int itemId;
	public string limitDispStartDate;
	public string limitDispEndDate;
	public int isOpen;
}

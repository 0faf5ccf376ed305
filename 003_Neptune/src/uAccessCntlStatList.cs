/*
 * Holds one entry's id, prefavname and message as plain response fields.
 */
using UnityEngine;

public class uAccessCntlStatList : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public int id;
	public string prefavname;
	public string message;
}

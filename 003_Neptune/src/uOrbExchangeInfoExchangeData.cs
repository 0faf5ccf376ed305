/*
 * Describes one exchange: its id, its start and end time strings, the required asset category,
 * value and count, and a status.
 */
using UnityEngine;

public class uOrbExchangeInfoExchangeData : APIResponseBase {
    /* サーバーからのレスポンス要素 */
    public int saveExchangeId;
    public string startTime;
	public string endTime;
	public int needAssetCategoryId;
	public int needAssetValue;
	public int needAssetNum;
    public int status;
    public int needAssetNumLast;
}

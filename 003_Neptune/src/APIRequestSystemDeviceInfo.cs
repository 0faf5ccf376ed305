/*
 * Sends the device name and its graphics and system memory sizes in megabytes, with the reply read
 * as uDeviceInfoRequest.
 */
using System;

public class APIRequestSystemDeviceInfo : APIRequestBase
{
	public override string activityId { get { return "000104"; } }
	public override Type  responseType { get { return typeof(uDeviceInfoRequest); } }

	public string deviceName;			// 端末名称
	public int graphicMemory;			// 端末グラフィックメモリ容量(MB)
	public int systemMemory;			// 端末システムメモリ容量(MB)
}

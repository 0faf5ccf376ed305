/// <summary>
/// Plain data for one device entry: a name, memory sizes and a performance level, with no behavior.
/// </summary>
public class uDeviceInfoRequestData : APIResponseBase
{

	public int deviceInfoId = 0;																	//デバイス情報ID
	public string deviceName = null;																//デバイス名
	public int graphicMemory = 0;																	//グラフィックメモリ
	public int systemMemory = 0;																	//システムメモリ
	public int performanceLevel = 0;																//性能レベル
}

/// <summary>
/// Keeps the device info response by registering itself on masterDataManager in PostProc.
/// </summary>
public class uDeviceInfoRequest : APIResponseBase
{
	
	public uDeviceInfoRequestData deviceInfo = null;															//データ
	
    public override void PostProc(string activityId)
    {
		masterDataManager.Instance.DeviceInfoRequest = this;
    }
}

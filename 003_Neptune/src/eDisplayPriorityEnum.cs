/// <summary>
/// Banner display places of the status recovery dialog: the AP recovery banner's bit of
/// APIResponseSystemBannerList.eBannerType.
/// </summary>
public enum eDisplayPriorityEnum
{
	AP_BP_STOCK = (int)APIResponseSystemBannerList.eBannerType.AP_RECOVERY,
}

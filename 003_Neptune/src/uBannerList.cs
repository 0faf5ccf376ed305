/*
 * Wraps a list of banner entries received together in one response.
 */
using System.Collections.Generic;

public class uBannerList : APIResponseBase
{
	public List<uBannerListData> bannerList;
}

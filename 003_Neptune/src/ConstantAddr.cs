/*
 * Static facade over ConstantAddrDll. The setters pass build and platform settings through as ints
 * or flags, and the getters return the library's strings unchanged.
 */
using ConstantAddrDllName;

public class ConstantAddr
{
    /// <summary>
    /// Each value is passed as its ordinal (LIVE 0, PRE 1, DEV 2), so reordering the members
    /// changes what the library receives.
    /// </summary>
    public enum BUILD_TYPE
    {
		LIVE,
		PRE,
		DEV
    }

	/// <summary>
	/// Passed the same way as BUILD_TYPE: IPHONE 0, ANDROID 1, EDITOR 2.
	/// </summary>
	public enum PHONE_TYPE
	{
		IPHONE,
		ANDROID,
		EDITOR
	}

    /// <summary>
    /// Only casts and forwards; any check on the value is left to the library.
    /// </summary>
    public static void SetBuildType(BUILD_TYPE type)
    {
        ConstantAddrDll.SetBuildTypeDll((int)type);
    }

    public static void SetIsCbt(bool is_cbt)
    {
        ConstantAddrDll.SetIsCbt(is_cbt);
    }

    public static void SetIsDevPre(bool is_devpre)
    {
        ConstantAddrDll.SetIsDevPreDll(is_devpre);
    }

    public static void SetIsDevVerification(bool is_verification)
    {
        ConstantAddrDll.SetIsDevVerification(is_verification);
    }

	public static void SetPhoneType(PHONE_TYPE type)
	{
		ConstantAddrDll.SetPhoneTypeDll((int)type);
	}

	public static void SetIOSReview(bool ios_review)
	{
		ConstantAddrDll.SetIOSReview(ios_review);
	}

	/// <summary>
	/// Nothing is cached or checked here, so each getter call goes to the library and returns
	/// exactly what it gives back.
	/// </summary>
	public static string ApiRootUrl()
    {
        return ConstantAddrDll.ApiRootUrlDll();
    }

    public static string WebsocketPath()
    {
        return ConstantAddrDll.WebsocketPathDll();
    }

	public static string CounsumerKey()
	{
		return ConstantAddrDll.CounsumerKeyDll();
	}
	
	public static string CounsumerSecret()
	{
		return ConstantAddrDll.CounsumerSecretDll();
	}
	
	public static string AppIdForIos()
	{
		return ConstantAddrDll.AppIdForIosDll();
	}
	public static string AppIdForAndroid()
	{
		return ConstantAddrDll.AppIdForAndroidDll();
	}
	
	public static string OauthInitializeApiUrl()
	{
		return ConstantAddrDll.OauthInitializeApiUrlDll();
	}
	
	public static string PurchaseApiUrl()
	{
		return ConstantAddrDll.PurchaseApiUrlDll();
	}

	public static string EditorApiUrl()
	{
		return ConstantAddrDll.EditorApiUrlDll();
	}

	public static string TestApiUrl()
	{
		return ConstantAddrDll.TestApiUrlDll();
	}

	public static string PushApiSenderid()
	{
		return ConstantAddrDll.PushApiSenderidDll();
	}

	public static string PublicKey()
	{
		return ConstantAddrDll.PublicKeyDll();
	}
}

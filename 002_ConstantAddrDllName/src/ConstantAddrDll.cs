/*
 * Holds build and device settings in static fields and derives server addresses, push sender IDs
 * and keys from them. The setters store the values and the getters read them, so the setters must
 * run before any getter. Until then, Build is LIVE, PhoneType is IPHONE and every flag is false.
 * Each API URL getter joins ApiRootUrlDll with a fixed relative path.
 */
namespace ConstantAddrDllName
{
	public class ConstantAddrDll
	{

		private const string COUNSUMER_KEY = "YOUR_CONSUMER_KEY";
		private const string COUNSUMER_SECRET = "YOUR_CONSUMER_SECRET";
		private const string APP_ID_FOR_IOS = "YOUR_IOS_APP_ID";
		private const string APP_ID_FOR_ANDROID = "YOUR_ANDROID_APP_ID";

		//OAuth認証用パラメータ
		private const string OAUTH_INITIALIZE_API_URL = "appApi/AuthUserByUuid";

		//課金用パラメータ
		private const string PURCHASE_API_URL = "app/ActiveController";

		//エディタ課金用パラメータ
		private const string EDITOR_API_URL = "app/ActiveControllerSkipOAuth";

		private const string TEST_API_URL = "Test/Test";

		//共通パラメータ
		public const string REQUIRED_PARAMS = "&disabledVC=1";

		public enum BUILD_TYPE {
			LIVE,
			PRE,
			DEV
		}

		public enum PHONE_TYPE {
			IPHONE,
			ANDROID,
			EDITOR
		}

		private static BUILD_TYPE Build;
		private static bool IsDevPre;
		private static bool IsDevVerification;
		private static PHONE_TYPE PhoneType;

		private static bool IsCbt;
		private static bool iOSReview;

		/// <summary>
		/// The int is cast to the enum without a range check. A value outside 0 to 2 is stored as
		/// is, and the switch getters then return string.Empty.
		/// </summary>
		public static void SetBuildTypeDll(int type) {
			Build = (BUILD_TYPE)type;
		}

		public static void SetIsDevPreDll(bool is_devpre) {
			IsDevPre = is_devpre;
		}

		public static void SetIsDevVerification(bool is_verification) {
			IsDevVerification = is_verification;
		}

		public static void SetPhoneTypeDll(int type) {
			PhoneType = (PHONE_TYPE)type;
		}

		public static void SetIsCbt(bool is_cbt) {
			IsCbt = is_cbt;
		}

		public static void SetIOSReview(bool ios_review) {
			iOSReview = ios_review;
		}

		/// <summary>
		/// In DEV, IsDevPre is checked before IsDevVerification, so the pre root wins when both are
		/// true. iOSReview only matters in LIVE.
		/// </summary>
		public static string ApiRootUrlDll() {

			switch(Build){
				case BUILD_TYPE.LIVE:
					if(iOSReview){
						return "http://review.live.example/";
					}else{
						return "http://live.example/";
					}
				case BUILD_TYPE.PRE:
					return "http://pre4.live.example/";
				case BUILD_TYPE.DEV:
					if(IsDevPre){
						return "http://pre4.live.example/";
					}else if(IsDevVerification){
						return "http://devpre.dev4.dev.example/";
					}else{
						return "http://develop.dev4.dev.example/";
					}
			}

			return string.Empty;
		}

		/// <summary>
		/// The path holds a {0} format item that the caller fills with string.Format. It follows
		/// the same flag order as ApiRootUrlDll.
		/// </summary>
		public static string WebsocketPathDll() {

			switch(Build){
				case BUILD_TYPE.LIVE:
					return "/venus4.0_websocket-1.0-SNAPSHOT/online?me={0}&projectid=gsomega";

				case BUILD_TYPE.PRE:
					return "/venus4.0_websocket-1.0-SNAPSHOT/online?me={0}&projectid=gsomega";

				case BUILD_TYPE.DEV:
					if(IsDevPre){
						return "/venus4.0_websocket-1.0-SNAPSHOT/online?me={0}&projectid=gsomega";
					}else if(IsDevVerification){
						return "/venus4.0_websocket-1.0-SNAPSHOT/online?me={0}&projectid=devpre.gsomega";
					}else{
						return "/venus4.0_websocket-1.0-SNAPSHOT/online?me={0}&projectid=develop.gsomega";
					}
			}

			return string.Empty;
		}

		public static string CounsumerKeyDll() {
			return COUNSUMER_KEY;
		}

		public static string CounsumerSecretDll() {
			return COUNSUMER_SECRET;
		}

		public static string AppIdForIosDll() {
			return APP_ID_FOR_IOS;
		}

		public static string AppIdForAndroidDll() {
			return APP_ID_FOR_ANDROID;
		}

		/// <summary>
		/// If the build value is out of range, the root is empty and only the relative path is
		/// returned.
		/// </summary>
		public static string OauthInitializeApiUrlDll() {
			return ApiRootUrlDll() + OAUTH_INITIALIZE_API_URL;
		}

		public static string PurchaseApiUrlDll() {
			return ApiRootUrlDll() + PURCHASE_API_URL;
		}

		public static string EditorApiUrlDll() {
			return ApiRootUrlDll() + EDITOR_API_URL;
		}
		public static string TestApiUrlDll() {
			return ApiRootUrlDll() + TEST_API_URL;
		}

		/// <summary>
		/// Only Android looks at the build type. In that case, IsCbt only matters for LIVE and
		/// IsDevVerification is never read. EDITOR, or Android with an undefined build, falls
		/// through the break to string.Empty.
		/// </summary>
		public static string PushApiSenderidDll() {

			switch(PhoneType){
				case PHONE_TYPE.IPHONE:
					return "YOUR_IOS_PUSH_SENDER_ID";
				
				case PHONE_TYPE.ANDROID:
					switch(Build){
						case BUILD_TYPE.DEV:
							if(IsDevPre){
								return "YOUR_PRE_PUSH_SENDER_ID";
							}else{
								return "YOUR_DEV_PUSH_SENDER_ID";
							}

						case BUILD_TYPE.LIVE:
							if(IsCbt){
								return "YOUR_CBT_PUSH_SENDER_ID";
							}else{
								return "YOUR_LIVE_PUSH_SENDER_ID";
							}
							
						case BUILD_TYPE.PRE:
							return "YOUR_PRE_PUSH_SENDER_ID";

					}
					break;
			}

			return string.Empty;
		}

		/// <summary>
		/// The result depends only on Build, not on the phone type or flags.
		/// </summary>
		public static string PublicKeyDll() {

			switch(Build){
				case BUILD_TYPE.LIVE:
					return "YOUR_LIVE_PUBLIC_KEY";

				case BUILD_TYPE.PRE:
					return "YOUR_PRE_PUBLIC_KEY";

				case BUILD_TYPE.DEV:
					return "YOUR_DEV_PUBLIC_KEY";
			}

			return string.Empty;
		}

	}
}

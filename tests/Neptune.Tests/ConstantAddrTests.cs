/*
 * Checks that the URL and push sender helpers choose their values from static build settings:
 * build type, phone type, and the review, dev-pre, dev-verification and CBT flags. These settings
 * are process-wide, so each test first sets the flags it depends on and clears those it turned on
 * at the end.
 */
using ConstantAddrDllName;
using Xunit;

namespace Neptune.Tests
{
    public class ConstantAddrTests
    {
        [Fact]
        public void RootAndApiUrlsFollowTheBuildType()
        {
            // All three flags are cleared before the build type is set, so the LIVE answers below
            // carry no flag left by another test.
            ConstantAddrDll.SetIOSReview(false);
            ConstantAddrDll.SetIsDevPreDll(false);
            ConstantAddrDll.SetIsDevVerification(false);
            ConstantAddrDll.SetBuildTypeDll((int)ConstantAddrDll.BUILD_TYPE.LIVE);
            Assert.Equal("http://live.example/", ConstantAddrDll.ApiRootUrlDll());
            Assert.Equal("http://live.example/appApi/AuthUserByUuid", ConstantAddrDll.OauthInitializeApiUrlDll());
            ConstantAddrDll.SetBuildTypeDll((int)ConstantAddrDll.BUILD_TYPE.PRE);
            Assert.Equal("http://pre4.live.example/app/ActiveController", ConstantAddrDll.PurchaseApiUrlDll());
            ConstantAddrDll.SetBuildTypeDll((int)ConstantAddrDll.BUILD_TYPE.DEV);
            Assert.Equal("http://develop.dev4.dev.example/app/ActiveControllerSkipOAuth", ConstantAddrDll.EditorApiUrlDll());
            // On a DEV build the verification flag moves the API root to another host; turning
            // dev-pre on afterwards sends the test API to the pre host instead.
            ConstantAddrDll.SetIsDevVerification(true);
            Assert.Equal("http://devpre.dev4.dev.example/", ConstantAddrDll.ApiRootUrlDll());
            ConstantAddrDll.SetIsDevPreDll(true);
            Assert.Equal("http://pre4.live.example/Test/Test", ConstantAddrDll.TestApiUrlDll());
            // Both flags return to false so that later tests start from the plain state.
            ConstantAddrDll.SetIsDevPreDll(false);
            ConstantAddrDll.SetIsDevVerification(false);
        }
    

        /// <summary>
        /// The rows cover iPhone, Android DEV with and without dev-pre, Android LIVE with and
        /// without CBT, and the editor, which gets an empty sender id.
        /// </summary>
        [Theory]
        [InlineData(ConstantAddrDll.PHONE_TYPE.IPHONE, ConstantAddrDll.BUILD_TYPE.LIVE, false, false, "YOUR_IOS_PUSH_SENDER_ID")]
        [InlineData(ConstantAddrDll.PHONE_TYPE.ANDROID, ConstantAddrDll.BUILD_TYPE.DEV, true, false, "YOUR_PRE_PUSH_SENDER_ID")]
        [InlineData(ConstantAddrDll.PHONE_TYPE.ANDROID, ConstantAddrDll.BUILD_TYPE.DEV, false, false, "YOUR_DEV_PUSH_SENDER_ID")]
        [InlineData(ConstantAddrDll.PHONE_TYPE.ANDROID, ConstantAddrDll.BUILD_TYPE.LIVE, false, true, "YOUR_CBT_PUSH_SENDER_ID")]
        [InlineData(ConstantAddrDll.PHONE_TYPE.ANDROID, ConstantAddrDll.BUILD_TYPE.LIVE, false, false, "YOUR_LIVE_PUSH_SENDER_ID")]
        [InlineData(ConstantAddrDll.PHONE_TYPE.EDITOR, ConstantAddrDll.BUILD_TYPE.LIVE, false, false, "")]
        public void PushSenderFollowsPhoneBuildAndFlags(ConstantAddrDll.PHONE_TYPE phone, ConstantAddrDll.BUILD_TYPE build, bool devPre, bool cbt, string expected)
        {
            // Each row sets all four inputs before asking, since the values from the previous row
            // or test stay in the static state.
            ConstantAddrDll.SetPhoneTypeDll((int)phone);
            ConstantAddrDll.SetBuildTypeDll((int)build);
            ConstantAddrDll.SetIsDevPreDll(devPre);
            ConstantAddrDll.SetIsCbt(cbt);
            Assert.Equal(expected, ConstantAddrDll.PushApiSenderidDll());
            ConstantAddrDll.SetIsDevPreDll(false);
            ConstantAddrDll.SetIsCbt(false);
        }
}
}

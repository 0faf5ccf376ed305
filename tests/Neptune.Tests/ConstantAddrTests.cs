using ConstantAddrDllName;
using Xunit;

namespace Neptune.Tests
{
    public class ConstantAddrTests
    {
        [Fact]
        public void RootAndApiUrlsFollowTheBuildType()
        {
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
            ConstantAddrDll.SetIsDevVerification(true);
            Assert.Equal("http://devpre.dev4.dev.example/", ConstantAddrDll.ApiRootUrlDll());
            ConstantAddrDll.SetIsDevPreDll(true);
            Assert.Equal("http://pre4.live.example/Test/Test", ConstantAddrDll.TestApiUrlDll());
            ConstantAddrDll.SetIsDevPreDll(false);
            ConstantAddrDll.SetIsDevVerification(false);
        }
    }
}

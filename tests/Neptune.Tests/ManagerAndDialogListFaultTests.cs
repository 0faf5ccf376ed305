using System.Reflection;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults mended from the wave 3 candidate list (managers, UIAnimation*, UICanvas*, UIDialog*).</summary>
    public class ManagerAndDialogListFaultTests
    {
        static object Static<T>(string field)
        {
            return typeof(T).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        static void SetStatic<T>(string field, object value)
        {
            typeof(T).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
        }

        [Fact]
        public void BannerDisplayRebuildsTheBannersOnlyWhenItChanges()
        {
            SetStatic<UIBannerSetting>("_hide", false);
            SetStatic<UIBannerSetting>("_kill", false);
            SetStatic<UIBannerSetting>("_refresh_trigger", false);

            UIBannerSetting.Display = true;
            Assert.False((bool)Static<UIBannerSetting>("_kill"));
            Assert.False((bool)Static<UIBannerSetting>("_refresh_trigger"));

            UIBannerSetting.Display = false;
            Assert.True((bool)Static<UIBannerSetting>("_kill"));
            UIBannerSetting.Display = true;
            Assert.True(UIBannerSetting.Display);
            Assert.True((bool)Static<UIBannerSetting>("_refresh_trigger"));
        }
    }
}

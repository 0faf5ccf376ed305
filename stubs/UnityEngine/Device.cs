// Stand-ins for what Unity reads from or sets on the device: SystemInfo, QualitySettings, Caching (the
// asset bundle cache, which the stand-in does not keep) and the Android Java bridge (there is no Java VM:
// calls do nothing and answer nothing).
using System;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class Caching
    {
        public static bool CleanCache() { return true; }
    }

    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}

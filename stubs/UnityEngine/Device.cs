// Stand-ins for what Unity reads from or sets on the device: SystemInfo, QualitySettings, Caching (the
// asset bundle cache, which the stand-in does not keep) and the Android Java bridge (there is no Java VM: an
// object asked for is a blank one named after how it was got, a call on it is printed, a runnable handed to
// runOnUiThread runs at once, and other answers are defaults).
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
        readonly string name;

        public AndroidJavaObject(string name) { this.name = name; }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "runOnUiThread" && args.Length == 1 && args[0] is AndroidJavaRunnable) { ((AndroidJavaRunnable)args[0])(); return; }
            Console.WriteLine("[Player] Java " + Named(methodName, args));
        }

        public T Call<T>(string methodName, params object[] args) { return Answer<T>(Named(methodName, args)); }
        public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(Named(methodName, args)); }
        public T GetStatic<T>(string fieldName) { return Answer<T>(name + "." + fieldName); }
        public void Dispose() { }
        public override string ToString() { return name; }

        string Named(string methodName, object[] args) { return name + "." + methodName + "(" + string.Join(", ", args) + ")"; }

        static T Answer<T>(string got) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(got) : default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

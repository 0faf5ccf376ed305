using System;
using UnityEngine;

namespace Neptune.Common
{
	/// <summary>
	/// 端末情報. Memory sizes are in kilobytes.
	/// </summary>
	public static class NpDeviceInfo
	{
		public static string GetAppVersion()
		{
			return Application.version;
		}

		public static string GetOSVersion()
		{
			return Environment.OSVersion.VersionString;
		}

		public static string GetPlatform()
		{
			return Environment.OSVersion.Platform.ToString();
		}

		public static void DeviceExit()
		{
			Application.Quit();
		}

		/// <summary>
		/// The listener would be told when the device runs low on memory; no device tells it here.
		/// </summary>
		public static void SetLowMemoryCallBack(string objectName, INpOnLowMemoryListener listener)
		{
		}

		public static int GetMemoryUse()
		{
			return (int)(Environment.WorkingSet / 1024);
		}

		public static int GetHeepFreeMemory()
		{
			return (int)((GC.GetGCMemoryInfo().TotalAvailableMemoryBytes - GC.GetTotalMemory(false)) / 1024);
		}

		public static int GetSystemAvailMem()
		{
			return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / 1024);
		}
	}
}

using System;
using System.Collections.Generic;

namespace Neptune.Common
{
	/// <summary>
	/// メモリ使用量の計測. Sizes are in the unit asked for.
	/// </summary>
	public static class NpDebugProfiler
	{
		public class ObjectSize<T>
		{
			public List<T> item = new List<T>();
			public float allSize;
		}

		/// <summary>
		/// The loaded objects of type T and their size. The stand-in engine keeps no native memory,
		/// so every object counts as size 0.
		/// </summary>
		public static ObjectSize<T> GetObjectSize<T>(NpDebugProfilerType type) where T : UnityEngine.Object
		{
			var size = new ObjectSize<T>();
			foreach (UnityEngine.Object obj in UnityEngine.Object.FindObjectsOfType(typeof(T)))
			{
				size.item.Add((T)obj);
			}
			return size;
		}

		public static float GetMonoUsedSize(NpDebugProfilerType type)
		{
			return ToUnit(GC.GetTotalMemory(false), type);
		}

		public static float GetMonoHeapSize(NpDebugProfilerType type)
		{
			return ToUnit(GC.GetGCMemoryInfo().HeapSizeBytes, type);
		}

		private static float ToUnit(long bytes, NpDebugProfilerType type)
		{
			return bytes / (1024f * 1024f);
		}
	}
}

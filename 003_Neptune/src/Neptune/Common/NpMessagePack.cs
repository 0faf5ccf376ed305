/*
 * Writes objects to a stream in MessagePack map form and reads them back from the stream's start.
 */
using System.IO;
using SELLEVIK.Chopin.Core;

namespace Neptune.Common
{
	/// <summary>
	/// Packs and unpacks with SELLEVIK's CpInazumaMsgPack.
	/// </summary>
	public static class NpMessagePack
	{
		public static void Pack(object data, Stream stream, NpPackType type)
		{
			// Map mode is set only inside the PushSetting/PopSetting pair around this one Pack
			// call.
			CpInazumaMsgPack.PushSetting();
			CpInazumaMsgPack.PackMode = CpCustomDataPackMode.Map;
			CpInazumaMsgPack.Pack(data, stream);
			CpInazumaMsgPack.PopSetting();
		}

		public static T Unpack<T>(Stream stream)
		{
			stream.Position = 0;
			return CpInazumaMsgPack.Unpack<T>(stream);
		}
	}
}

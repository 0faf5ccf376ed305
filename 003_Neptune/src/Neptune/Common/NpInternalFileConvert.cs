using System.IO;

namespace Neptune.Common
{
	/// <summary>
	/// An encrypted file read into a memory stream. The file's plain contents are in GetStream;
	/// Flush encrypts the stream and writes it over the file.
	/// </summary>
	public class NpInternalFileConvert
	{
		private string path;
		private NpAesConvert aes;
		private MemoryStream stream;

		public NpInternalFileConvert(string path, NpAesConvert aes)
		{
			this.path = path;
			this.aes = aes;
			stream = new MemoryStream();
			if (File.Exists(path))
			{
				byte[] data = aes.DecryptBytes(File.ReadAllBytes(path));
				stream.Write(data, 0, data.Length);
				stream.Position = 0;
			}
		}

		public Stream GetStream()
		{
			return stream;
		}

		public void Flush()
		{
			File.WriteAllBytes(path, aes.Encrypt(stream.ToArray()));
		}

		public void Close()
		{
			stream.Dispose();
		}
	}
}

/*
 * Receives a download's result: the file path or the exception, each with the caller's user_data.
 */
using System;

namespace SELLEVIK.Chopin.Network
{
	/// <summary>
	/// CpWebDownloader の完了通知を受け取ります
	/// </summary>
	public interface ICpWebDownloaderListener
	{
		void OnWebDownloadComplete(string file_path, object user_data);

		void OnWebDownloadError(Exception exception, object user_data);
	}
}

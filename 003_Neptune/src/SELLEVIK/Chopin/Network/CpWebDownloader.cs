using UnityEngine;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.ComponentModel;

namespace SELLEVIK.Chopin.Network
{
	/// <summary>Http request creator.</summary>
	public class HttpRequestCreator : IWebRequestCreate
	{
		/// <summary>Initializes a new instance of the <see cref="SELLEVIK.Chopin.Network.HttpRequestCreator"/> class.</summary>
		public HttpRequestCreator ()
		{
		}

		/// <summary>Create the specified uri.</summary>
		/// <param name="uri">URI.</param>
		public WebRequest Create (Uri uri)
		{
			// Used by the "http" prefix registered in Awake.
			return WebRequest.CreateHttp (uri);
		}
	}

	/// <summary>Cp web downloader.</summary>
	[AddComponentMenu("Chopin/ネットワーク/Webダウンローダ")]
	public class CpWebDownloader : RsSingleton<CpWebDownloader>
	{
		/// <summary>Cp web downloader listener.</summary>
		ICpWebDownloaderListener listener_;

		/// <summary>The web client.</summary>
		WebClient web_client_;

		/// <summary>The progress.</summary>
		double progress_;

		/// <summary>The last progress change time.</summary>
		long last_progress_change_time_;

		/// <summary>The download done.</summary>
		bool download_done_;

		/// <summary>The error exception.</summary>
		Exception error_exception_;

		/// <summary>The user data.</summary>
		object user_data_;

		/// <summary>The download data.</summary>
		Byte[] download_data_;

		/// <summary>The total download size.</summary>
		long total_download_size_;

		/// <summary>The stopwatch.</summary>
		Stopwatch stopwatch_;

		/// <summary>The save file path.</summary>
		string save_file_path_ = string.Empty;

		/// <summary>The time out.</summary>
		[SerializeField]
		int time_out_ = 10000;

		/// <summary>Gets or sets the time out.</summary>
		/// <value>The time out.</value>
		public int TimeOut {
			get { return time_out_; }
			set { time_out_ = value; }
		}

		/// <summary>Gets the progress.</summary>
		/// <value>The progress.</value>
		public double Progress {
			get { return progress_; }
		}

		/// <summary>Gets a value indicating whether this instance is done.</summary>
		/// <value><c>true</c> if this instance is done; otherwise, <c>false</c>.</value>
		public bool IsDone {
			get { return download_done_; }
		}

		/// <summary>Gets the error exception.</summary>
		/// <value>The error exception.</value>
		public Exception ErrorException {
			get { return error_exception_; }
		}

		/// <summary>Gets the download data.</summary>
		/// <value>The download data.</value>
		public Byte[] DownloadData {
			get { return download_data_; }
		}

		/// <summary>Awake this instance.</summary>
		void Awake ()
		{
			// Registers HttpRequestCreator for "http" URLs. The component then starts disabled, so
			// Update polls only while Download or Upload has enabled it.
			WebRequest.RegisterPrefix ("http", new HttpRequestCreator ());
			stopwatch_ = new Stopwatch ();
			enabled = false;
		}

		/// <summary>Raises the destroy event.</summary>
		protected override void  OnDestroy ()
		{
			wwwDispose ();
			base.OnDestroy();
		}

		/// <summary>Opens web parameter.</summary>
		public void wwwOpen ()
		{
			// The client and its handlers are created once and reused until wwwDispose.
			if (web_client_ == null) {
				web_client_ = new WebClient ();
				web_client_.DownloadProgressChanged += OnDownloadProgress;
				web_client_.DownloadFileCompleted += OnDownloadCompleted;
				web_client_.DownloadDataCompleted += OnDownloadDataCompleted;
				web_client_.UploadProgressChanged += OnUploadProgress;
				web_client_.UploadDataCompleted += OnUploadDataCompleted;
			}
		}
		
		/// <summary>Wwws the discard.</summary>
		public void wwwDispose ()
		{
			if (web_client_ != null) {
				web_client_.DownloadProgressChanged -= OnDownloadProgress;
				web_client_.DownloadFileCompleted -= OnDownloadCompleted;
				web_client_.DownloadDataCompleted -= OnDownloadDataCompleted;
				web_client_.UploadProgressChanged -= OnUploadProgress;
				web_client_.UploadDataCompleted -= OnUploadDataCompleted;

				// Cancelling mid-transfer deletes the partly written file. File.Exists returns
				// false for a null path, so in-memory transfers skip this step.
				if (web_client_.IsBusy) {
					web_client_.CancelAsync ();
					if (File.Exists (save_file_path_)) {
						File.Delete (save_file_path_);
					}
				}
				web_client_.Dispose ();
				web_client_ = null;
			}
		}
		
		/// <summary>Update this instance.</summary>
		void Update ()
		{
			if (web_client_ != null || download_done_) {
				// Times out when no progress event has arrived for time_out_ ms (10000 by
				// default). Elapsed time freezes once the stopwatch is stopped below.
				if (!download_done_ && stopwatch_.ElapsedMilliseconds - last_progress_change_time_ >= time_out_) {
					web_client_.CancelAsync ();
					listener_.OnWebDownloadError (new CpWebDownloadFailedException ("WebDownloader Time out."), user_data_);
					enabled = false;
					return;
				}
				if (download_done_) {
					// A finished transfer with known size below full progress counts as an error,
					// and the exception passed on may then be null. For example, 900 of 1000 bytes
					// gives 0.9.
					if (error_exception_ != null || (progress_ > 0.0 && progress_ < 1.0)) {
						listener_.OnWebDownloadError (error_exception_, user_data_);
					}
					else {
						// For in-memory downloads and uploads, save_file_path_ is null; the bytes
						// are in DownloadData.
						listener_.OnWebDownloadComplete (save_file_path_, user_data_);
					}
					enabled = false;
				}
				else {
					if (!web_client_.IsBusy) {
						stopwatch_.Stop ();
					}
				}
			}
		}
		
		/// <summary>Download the specified url, file_path, user_data and listener.</summary>
		/// <param name="url">URL.</param>
		/// <param name="file_path">File path.</param>
		/// <param name="user_data">User data.</param>
		/// <param name="listener">Listener.</param>
		public bool Download (string url, string file_path, object user_data, ICpWebDownloaderListener listener)
		{
			// Throws on an empty url or a null listener. While a transfer is busy it returns false
			// and queues nothing.
			if (string.IsNullOrEmpty(url) || listener == null) {
				throw new ArgumentException();
			}

			wwwOpen ();

			if (web_client_.IsBusy) {
				return false;
			}
			
			InitializeWebParameter (file_path, user_data, listener);
			
			// A null file_path keeps the bytes in memory; otherwise WebClient writes them to that
			// file.
			if (file_path == null) {
				web_client_.DownloadDataAsync(new Uri(url));
			}
			else {
				web_client_.DownloadFileAsync (new Uri (url), file_path);
			}

			// The timeout clock restarts for every new transfer.
			stopwatch_.Reset ();
			stopwatch_.Start ();
			
			enabled = true;
			
			return true;
		}
		
		/// <summary>Upload the specified url, data, user_data and listener.</summary>
		/// <param name="url">URL.</param>
		/// <param name="data">Data.</param>
		/// <param name="user_data">User data.</param>
		/// <param name="listener">Listener.</param>
		public bool Upload (string url, byte[] data, object user_data, ICpWebDownloaderListener listener)
		{
			// Same rules as Download, and data must also be non-null.
			if (string.IsNullOrEmpty(url) || data == null || listener == null) {
				throw new ArgumentException();
			}
			
			wwwOpen ();

			if (web_client_.IsBusy) {
				return false;
			}
			
			// Uploads have no file, so the saved path stays null.
			InitializeWebParameter (null, user_data, listener);
			
			web_client_.UploadDataAsync(new Uri(url), data);
			
			stopwatch_.Reset ();
			stopwatch_.Start ();
			
			enabled = true;
			
			return true;
		}
		
		/// <summary>Initializes the web parameter.</summary>
		/// <param name="file_path">File path.</param>
		/// <param name="user_data">User data.</param>
		/// <param name="listener">Listener.</param>
		void InitializeWebParameter (string file_path, object user_data, ICpWebDownloaderListener listener)
		{
			// Clears all per-transfer state so results never leak from the previous transfer.
			save_file_path_ = file_path;
			user_data_ = user_data;
			listener_ = listener;
			progress_ = 0.0;
			download_done_ = false;
			error_exception_ = null;
			download_data_ = null;
			total_download_size_ = 0;
		}
		
		/// <summary>Raises the download progress event.</summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		void OnDownloadProgress (object sender, DownloadProgressChangedEventArgs e)
		{
			// BytesReceived is cumulative, so the latest value replaces the total in both modes.
			if (save_file_path_ == null) {
				total_download_size_ = e.BytesReceived;
			}
			else {
				total_download_size_ = e.BytesReceived;
			}
			
			// When the total is unknown (0 or less), progress keeps its last value. Otherwise 250
			// of 1000 bytes gives 0.25.
			if (e.TotalBytesToReceive > 0) {
				progress_ = (double)total_download_size_ / (double)e.TotalBytesToReceive;
			}
			
			// Each progress event resets the timeout base.
			last_progress_change_time_ = stopwatch_.ElapsedMilliseconds;
		}

		/// <summary>Raises the download completed event.</summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		void OnDownloadCompleted (object sender, AsyncCompletedEventArgs e)
		{
			// On error or cancellation the client is disposed, and the next Download or Upload
			// builds a new one; on success it is kept.
			download_done_ = true;
			error_exception_ = null;

			if (e.Error != null) {
				error_exception_ = e.Error;
				wwwDispose ();
				return;
			}
			if (e.Cancelled) {
				error_exception_ = new CpWebDownloadFailedException ("Cancelled");
				wwwDispose ();
				return;
			}
		}

		/// <summary>Raises the download data completed event.</summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		void OnDownloadDataCompleted (object sender, DownloadDataCompletedEventArgs e)
		{
			download_done_ = true;
			error_exception_ = null;
			download_data_ = (e.Error == null && !e.Cancelled) ? e.Result : null;
			
			if (e.Error != null) {
				error_exception_ = e.Error;
				wwwDispose ();
				return;
			}
			if (e.Cancelled) {
				error_exception_ = new CpWebDownloadFailedException ("Cancelled");
				wwwDispose ();
				return;
			}
		}
		
		/// <summary>Raises the upload progress event.</summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		void OnUploadProgress (object sender, UploadProgressChangedEventArgs e)
		{
			// ProgressPercentage runs from 0 to 100, so 50 becomes 0.5.
			progress_ = (double)e.ProgressPercentage / 100.0;
			last_progress_change_time_ = stopwatch_.ElapsedMilliseconds;
		}

		/// <summary>Raises the upload data completed event.</summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		void OnUploadDataCompleted (object sender, UploadDataCompletedEventArgs e)
		{
			download_done_ = true;
			error_exception_ = null;
			download_data_ = (e.Error == null && !e.Cancelled) ? e.Result : null;
			
			if (e.Error != null) {
				error_exception_ = e.Error;
				wwwDispose ();
				return;
			}
			if (e.Cancelled) {
				error_exception_ = new CpWebDownloadFailedException ("Cancelled");
				wwwDispose ();
				return;
			}
		}
	}
}

/*
 * Extracts a zip archive, given as a byte array or a file path, to one output file as a background
 * job; Work opens the source, arctive walks the entries, and callers read WorkState and Exception
 * afterwards.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace ZipController {
	public class ZipWork : ThreadManager.Job
	{
		private string writePath;
		private string readPath;
		private byte[] bytes;

		public enum CpWorkState
		{
			None,
			Start,
			Decompressing,		// ZIPファイルの解凍作業中
			Complete,
			WorkEnd,
		}

		/// <summary>
		/// Set to Complete on every exit from Work, success or not; only Exception tells failure
		/// apart.
		/// </summary>
		private CpWorkState work_state_;
		public CpWorkState WorkState { get { return this.work_state_; } }
		private Exception exception_;
		public Exception Exception { get { return this.exception_; } }

		public ZipWork(string writePath, byte[] bytes) {
			this.Name = "Zip archive";
			this.writePath = writePath;
			this.readPath = null;
			this.bytes = bytes;
			this.work_state_ = CpWorkState.None;
			this.exception_ = null;
		}

		public ZipWork(string writePath, string readPath) {
			this.Name = "Zip archive";
			this.writePath = writePath;
			this.readPath = readPath;
			this.bytes = null;
			this.work_state_ = CpWorkState.None;
			this.exception_ = null;
		}

		private void arctive(Stream inStream) {
			using (ZipInputStream zipfile = new ZipInputStream(inStream)) {
				ZipEntry entry;
				if (zipfile.CanRead == false) {
					// An unreadable stream is reported as a message-less exception rather than
					// thrown.
					this.exception_ = new Exception();
					this.work_state_ = CpWorkState.Complete;
					return;
				}
				while ((entry = zipfile.GetNextEntry()) != null) {
					// Each entry reopens writePath with FileMode.Create, which truncates it, so
					// with several entries only the last one's data remains.
					using (FileStream out_stream = new FileStream(this.writePath, FileMode.Create)) {
						StreamUtils.Copy(zipfile,
							             out_stream,
							             new byte[4096]);
						out_stream.Close();
					}
				}
				zipfile.Close();
			}
		}
		
		override public void Work() 
		{
			try {
				if (this.bytes != null) {
					lock(this.bytes) {
						using (System.IO.MemoryStream stream = new System.IO.MemoryStream(this.bytes)){
							this.arctive(stream);
							stream.Close();
						}
					}
				} else {
					using (FileStream stream = new FileStream(this.readPath, FileMode.Open)){
						this.arctive(stream);
						stream.Close();
					}
				}
			}
			catch(Exception e) {
				this.exception_ = e;
				this.work_state_ = CpWorkState.Complete;
				return;
			}
			this.work_state_ = CpWorkState.Complete;
		}
		
	}
}

/*
 * Unpacks a zip archive held in memory and writes it to one file path, either on a low-priority
 * background thread or synchronously. Callers start the work with StartDecompres, then poll IsDone
 * and read Error. The two properties read the state of the latest worker. Each call replaces the
 * previous worker and thread.
 */
using System;
using System.Threading;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;

namespace SELLEVIK.Chopin {
	public class CpThreadedDecompresser : RsSingleton<CpThreadedDecompresser> {
		DecompressWorker worker_;
		Thread thread_;

		/// <summary>
		/// True before any decompression has started. It stays false while a worker's state is
		/// still None and turns true once the worker sets Complete, whether or not it failed.
		/// </summary>
		public bool IsDone {
			get {
				if (worker_ == null) {
					return true;
				}
				if (worker_.WorkState == DecompressWorker.CpWorkState.Complete) {
					return true;
				}
				return false;
			}
		}

		public Exception Error {
			get {
				if (worker_ == null) {
					return null;
				}
				return worker_.Exception;
			}
		}

		public void StartDecompres(string writePath, byte[] bytes) {
			worker_ = new DecompressWorker(writePath, bytes);
			thread_ = new Thread(worker_.DoDecompress);
			thread_.IsBackground = true;
			thread_.Priority = System.Threading.ThreadPriority.BelowNormal;
			thread_.Start();
		}

		/// <summary>
		/// Runs on the calling thread and leaves the singleton's worker alone, so IsDone and Error
		/// do not report this run.
		/// </summary>
		public static void StartDecompresWait(string writePath, byte[] bytes) {
			DecompressWorker worker = new DecompressWorker(writePath, bytes);
			worker.DoDecompress();
		}

		class DecompressWorker {
			public enum CpWorkState {
				None,
				Start,
				Decompressing,
				Complete,
				WorkEnd,
			}			

			CpWorkState work_state_;
			Exception exception_;

			public DecompressWorker(string writePath, byte[] bytes) {
				this.writePath = writePath;
				this.bytes = bytes;
			}

			public CpWorkState WorkState {
				get { return work_state_; }
			}

			public Exception Exception {
				get { return exception_; }
			}

			string writePath;
			byte[] bytes;

			/// <summary>
			/// Every entry is copied to the same writePath with FileMode.Create, so each one
			/// overwrites the last. With entries a.txt then b.txt, the file ends up holding b.txt.
			/// On every exit path the state becomes Complete, and any caught exception is kept for
			/// Error.
			/// </summary>
			public void DoDecompress() {
				try
				{
					using (var ms = new MemoryStream(this.bytes))
					using(var zis = new ZipInputStream(ms))
					{
						ZipEntry entry = null;

						if (zis.CanRead) {
							while((entry = zis.GetNextEntry()) != null){
								using(var fs = new FileStream(this.writePath, FileMode.Create)) {
									StreamUtils.Copy(zis, fs , new byte[4096]);
									fs.Close();
								}
							}
						} else {
							// An unreadable stream is reported as an exception with no message and
							// no inner cause.
							this.exception_ = new Exception();
							this.work_state_ = CpWorkState.Complete;
							return;
						}
						zis.Close();
						ms.Close();
					}
				}
				catch (Exception e) {
					this.exception_ = e;
					this.work_state_ = CpWorkState.Complete;
					return;
				}
				this.work_state_ = CpWorkState.Complete;
			}
		}
	}
}

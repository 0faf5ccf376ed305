using System;

namespace SELLEVIK.Chopin.Network
{
	/// <summary>Web download failed exception.</summary>
	public class CpWebDownloadFailedException : Exception
	{
		/// <summary>Initializes a new instance of the <see cref="SELLEVIK.Chopin.Network.CpWebDownloadFailedException"/> class.</summary>
		public CpWebDownloadFailedException()
		{
		}

		/// <summary>Initializes a new instance of the <see cref="SELLEVIK.Chopin.Network.CpWebDownloadFailedException"/> class.</summary>
		/// <param name="message">Message.</param>
		public CpWebDownloadFailedException (string message) : base(message)
		{
		}

		/// <summary>Initializes a new instance of the <see cref="SELLEVIK.Chopin.Network.CpWebDownloadFailedException"/> class.</summary>
		/// <param name="message">Message.</param>
		/// <param name="inner">Inner.</param>
		public CpWebDownloadFailedException (string message, Exception inner) : base(message, inner)
		{
		}
	}
}

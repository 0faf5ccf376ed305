using UnityEngine;

namespace Neptune.Movie
{
	/// <summary>
	/// 動画再生. There is no movie player here, so a movie ends as soon as it is asked for.
	/// </summary>
	public class NpMovie
	{
		public interface INpMovieListener
		{
			void OnMovieFinish();
		}

		public static bool ControllerEnabled { get; set; }

		public static void PlayStreaming(string url, GameObject gameObject, INpMovieListener listener)
		{
			UnityEngine.Debug.Log("NpMovie PlayStreaming " + url);
			listener.OnMovieFinish();
		}
	}
}

using UnityEngine;
using UnityEngine.Events;

namespace Neptune.ClipBoard
{
	/// <summary>
	/// ネプチューン クリップボード
	/// </summary>
	public class NpClipBoard
	{
		/// <summary>コンストラクタ</summary>
		public NpClipBoard ()
		{

		}

		/// <summary>
		/// 保存
		/// </summary>
		/// <param name="data">対象文字列</param>
		static public void Save( string data ) 
		{
			// Always forwards to the Android implementation, whatever the platform.
			NpClipBoardAndroid.Save( data );
		}

	}
}

using UnityEngine;
using UnityEngine.Events;

namespace Neptune.ClipBoard
{
	/// <summary>
	/// ネプチューン クリップボード/iOS
	/// </summary>
	public class NpClipBoardIOS
	{
		/// <summary>コンストラクタ</summary>
		public NpClipBoardIOS ()
		{

		}
	}

}

using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [TU0010 チュートリアル召喚]
/// </summary>
public class APIRequestTutorialGacha:APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TU0010"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uTutorialGacha); } }

    /// <summary>
    /// Both nullable so they can be left unset when a mode does not use them.
    /// </summary>
    public Nullable<int> cardId;
    public Nullable<int> loopCount;  // loopCount - ループ回数
    public int mode;  // mode - 召喚モード
	/// <summary>
	/// リクエスト要求の直前に行う処理を記述 
	/// </summary>
	public override void PreProc()
	{
    }

}

using System;

/// <summary>
/// Api socket error.
/// </summary>
public class APISocketError
{
	// 致命的なエラー(TOPに強制遷移)
	public bool isWorldTop;

	// マルチ時に発生した致命的なエラー(TOPに強制遷移)
	public bool isMultiTop;

	// ダイアログを表示するか
	public bool isShowDialog;

	// socketのエラーか
	public bool isSocketErr;

	// メンテナンスのエラーか
	public bool isMaintenance;

	// メンテナンスorクローズorブラックリスト
	public bool isClose;

	/// <summary>
	/// Set when the failure was a timeout.
	/// </summary>
	public bool isTimeOut;

	// エラーコード
	public string errorCode;

	// エラーメッセージ
	public string errorMessage;

	// メンテナンスの場合、
	// 0:受付時間外(predetermined_time_out)
	// 1:受付延長(prolong)
	// 2:停止中(stop_now)
	// 3:メンテナンス
	// 4:MaintenanceModePlayingGamesで限定的可プレイ
	// 5:ログイン・回収とスタミナ消費を除くプレイ * 送ってくるのは全員5
	public int maintenanceType;

	// メンテナンスの場合、こちらのURLを表示する
	public string maintenanceUrl;

	/// <summary>
	/// All flags start false and strings empty, so callers can read any field without null checks.
	/// </summary>
	public APISocketError()
	{
		this.isWorldTop = false;
		this.isShowDialog = false;

		this.isMultiTop = false;
		this.isSocketErr = false;
		this.isMaintenance = false;
		this.isClose = false;
		this.isTimeOut = false;

		this.errorCode = String.Empty;
		this.errorMessage = String.Empty;
		this.maintenanceType = 0;
		this.maintenanceUrl = String.Empty;
	}
}

/// <summary>
/// Api socket error param.
/// </summary>
public class APISocketErrorParam
{
	// socketのエラーか
	public bool isSocketErr;

	// socket認証は通っているが、レスポンスが異常な場合
	public bool isResponseErr;

	// 仕様上の閉塞
	public bool isClose;

	/// <summary>
	/// Set when the failure was a timeout.
	/// </summary>
	public bool isTimeOut;

	// エラーコード
	public string errorCode;

	// エラーメッセージ
	public string errorMessage;

	/// <summary>
	/// Defaults mean "no error kind set" until the parsing code fills fields.
	/// </summary>
	public APISocketErrorParam()
	{
		this.isSocketErr = false;
		this.isResponseErr = false;
		this.isClose = false;
		this.isTimeOut = false;

		this.errorCode = String.Empty;
		this.errorMessage = String.Empty;
	}
}

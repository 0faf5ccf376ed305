using System;

/// <summary>
/// APIリクエストクラスベース.
/// </summary>
public abstract class APIRequestBase
{
	/// <summary>
	/// リクエスト属性.
	/// </summary>
	public enum Attribute
	{
		/// <summary>
		/// 無し.
		/// </summary>
		NONE,
		/// <summary>
		/// ユーザー通信
		/// </summary>
		USER,
		/// <summary>
		/// エネミー通信.
		/// </summary>
		ENEMY,
		/// <summary>
		/// その他（バックグラウンド.
		/// </summary>
		OTHER,
	};

	/// <summary>
	/// Being public fields, these flags are also sent by SetRequest; the property RequestAttribute
	/// is not.
	/// </summary>
	public bool isAlwaysSuccess = false;
	public bool isForceRetry = false;

	/// <summary>
	/// リクエスト属性.
	/// </summary>
	/// <value>The request attribute.</value>
	public Attribute RequestAttribute {get; set;}

	/// <summary>
	/// 通信を開始したアクティビティのID. 
	/// 送信先URLの切り替えで使います.
	/// 詳しくは RequestId を .cs.doc の検索窓で検索してください.
	/// </summary>
	/// <value>The activity identifier.</value>
	public abstract string activityId { get; }

	/// <summary>
	/// 対象のレスポンス型.
	/// </summary>
	/// <value>The type of the response.</value>
	public abstract Type responseType { get; }
	
	public virtual void PreProc() {}
	
	/// <summary>
	/// レスポンスパラメータをセットする.
	/// </summary>
	/// <param name="param">Parameter.</param>
	public void SetRequest(APIRequestParam param)
	{
		// Every public instance field, including isAlwaysSuccess and isForceRetry, is sent as a
		// request parameter under its exact field name.
		System.Reflection.FieldInfo[] infos = this.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
		foreach (var info in infos)
		{
			param.AddRequestParam(info.Name, info.GetValue(this));
		}
	}
}

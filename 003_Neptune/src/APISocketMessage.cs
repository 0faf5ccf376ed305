/*
 * Builds one websocket request as two maps: m_preset holds top-level string fields such as me,
 * activityId and sequenceId, and m_dict holds the request parameters. ToJsonString and
 * ToMsgpackByte wrap them the same way: with a header, the preset entries plus a "params" entry go
 * under "content"; without a header, only m_dict goes under "content". Nested parameter objects
 * are built in headerless child messages, and their m_dict is embedded directly.
 */
using System.Collections.Generic;
using MiniJSON;
using MiniMessagePack;
using MsgPack;

/// <summary>
/// Api socket message.
/// </summary>
public class APISocketMessage
{
	#region ソケット送受信用 Message

	// active id meta data :
	private Dictionary<string, string> m_preset;

	// act param data set :
	private Dictionary<string, object> m_dict;
	/// <summary>
	/// Chosen at construction or by Clear, and read by both serializers to decide whether the
	/// preset entries are output.
	/// </summary>
	private bool m_isHeader = true;
	#endregion

	public APISocketMessage(bool is_header = true)
	{
		Clear(is_header);
	}

	/// <summary>
	/// ヘッダを含めるかどうかを、指定してインスタンス化
	/// </summary>
	/// <param name="is_header">If set to <c>true</c> is header.</param>
	public void Clear(bool is_header = true)
	{
		// Clear replaces both maps, so anything added before it is lost.
		m_preset = new Dictionary<string, string>();
		m_dict = new Dictionary<string, object>();

		// A headerless message skips the OAuth lookup, so child messages need no signed-in user.
		if (is_header)
		{
			//内部に使っているのでプロパティと逆
			m_preset["me"] = Neptune.OAuth.NpOAuth.Instance.UserId.ToString();
		}

		m_isHeader = is_header;
	}

	/// <summary>
	/// サーバー側へ渡す IDを固定してインスタンス化 (テスト用)
	/// </summary>
	/// <param name="userId">User identifier.</param>
	public void SetMe(int userId)
	{
		//内部に使っているのでプロパティと逆
		m_preset["me"] = userId.ToString();
	}

	/// <summary>
	/// ヘッダー使わない時はそこに含める
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="value">Value.</param>
	public void AddPreset(string key, string value)
	{
		m_preset[key] = value;
	}

	// ------------------------------------------------------------------------------------
	// 以下 通常の AddXXX はヘッダの値が使えない

	public void SetMessageId(string id)
	{
		m_preset["activityId"] = id; //※位置的に先頭に設定
	}

	public void AddMessageParam(string key, string value)
	{
		m_dict[key] = value;
	}

	public void AddMessageParam(string key, List<object> value)
	{
		m_dict[key] = value;
	}

	public void AddMessageParam(string key, int value)
	{
		// Numbers are stored as strings, so 5 becomes "5"; float.ToString follows the current
		// culture, so 1.5 can become "1,5" under some locales.
		m_dict[key] = value.ToString();
	}

	public void AddMessageParam(string key, float value)
	{
		m_dict[key] = value.ToString();
	}

	public void AddMessageParam(string key, int[] value)
	{
		m_dict[key] = value;
	}

	public void AddMessageParam(string key, int[][] value)
	{
		m_dict[key] = value;
	}

	/// <summary>
	/// Adds the message parameter.
	/// </summary>
	/// <remarks>
	/// 子パラメータを辞書としてネストして格納する
	/// </remarks>
	/// <param name="key">Key.</param>
	/// <param name="value">Value.</param>
	public void AddMessageParam(string key, APISocketParameterBase value)
	{
		APISocketMessage child = new APISocketMessage(false);

		value.SetRequest(child);
		// Only the child's m_dict is kept; its preset is dropped, so nested parameters carry no
		// header fields.
		m_dict[key] = child.m_dict;
	}

	public void AddMessageParam(string key, APISocketParameterBase[] values)
	{
		List<Dictionary<string, object>> all = new List<Dictionary<string, object>>();

		foreach (APISocketParameterBase value in values)
		{
			APISocketMessage child = new APISocketMessage(false);
			value.SetRequest(child);
			all.Add(child.m_dict);
		}

		m_dict[key] = all;
	}

	private string GetString(APISocketParameterBase value)
	{
		APISocketMessage child = new APISocketMessage(false);

		value.SetRequest(child);

		return child.ToJsonString();
	}

	public string ToJsonString()
	{
		if (m_isHeader)
		{
			Dictionary<string, object> message = new Dictionary<string, object>();

			foreach (KeyValuePair<string, string> pairs in m_preset)
			{
				message.Add(pairs.Key, pairs.Value);
			}

			// "params" is added after the preset entries; a preset key named "params" makes this
			// Add throw.
			message.Add("params", m_dict);

			Dictionary<string, object> output = new Dictionary<string, object>();

			output["content"] = message;

			return Json.Serialize(output);
		}
		else
		{
			Dictionary<string, object> message = new Dictionary<string, object>();

			message["content"] = m_dict;
			
			return Json.Serialize(message);
		}
	}

	public byte[] ToMsgpackByte()
	{
		if (m_isHeader)
		{
			Dictionary<string, object> message = new Dictionary<string, object>();

			foreach (KeyValuePair<string, string> pairs in m_preset)
			{
				message.Add(pairs.Key, pairs.Value);
			}

			message.Add("params", m_dict);

			Dictionary<string, object> output = new Dictionary<string, object>();

			output["content"] = message;

			return new BoxingPacker().Pack(output);
		}
		else
		{
			Dictionary<string, object> message = new Dictionary<string, object>();

			message["content"] = m_dict;

			return new BoxingPacker().Pack(message);
		}
	}
}

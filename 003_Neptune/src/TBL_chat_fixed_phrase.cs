using UnityEngine;
using System;

// チャット固定文言テーブルMaster.
[Serializable]
public class ChatFixedPhraseData : response_BASE
{
    // nmUT_ChatFixedPhraseMaster
    public int chatFixedPhraseId;        // チャット固定文言ID

    // nmUT_ChatFixedPhraseMaster
    public int no;        // 番号

    // nmUT_ChatFixedPhraseMaster
    public string phrase;        // 固定文言
}

// Unityから参照できるようにScriptableObjectを継承
[Serializable]
public class ChatFixedPhraseMasterData : UnityEngine.ScriptableObject
{
	/// <summary>
	/// データリスト.
	/// </summary>
	[SerializeField]
	public System.Collections.Generic.List<ChatFixedPhraseData> list = new System.Collections.Generic.List<ChatFixedPhraseData>();
}

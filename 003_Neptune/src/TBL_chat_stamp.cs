/*
 * Holds chat stamp rows (ID, category, name value, free flag) in a ScriptableObject list and can
 * group them by category. CategorizedFreeChatList walks the list in stored order and keeps at most
 * eight stamps per category.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// チャットスタンプテーブルMaster.
[Serializable]
public class ChatStampData : response_BASE
{
    // TBL_chat_stampMaster
    public int chatStampId;          // チャットスタンプID

    // TBL_chat_stampMaster
    public int chatStampCategoryId;        // チャットスタンプカテゴリーID

    // TBL_chat_stampMaster
    public int stampName;        // スタンプ名前

    // TBL_chat_stampMaster
    public int isFree;        // 無料かどうか
}

// Unityから参照できるようにScriptableObjectを継承
[Serializable]
public class ChatStampMasterData : UnityEngine.ScriptableObject
{
    /// <summary>
    /// データリスト.
    /// </summary>
    [SerializeField]
    public System.Collections.Generic.List<ChatStampData> list = new System.Collections.Generic.List<ChatStampData>();

    public Dictionary<int, List<ChatStampData>> CategorizedFreeChatList()
    {
        // Each category gets a key when its first stamp is reached, and an empty list returns an
        // empty dictionary. Every row is considered regardless of isFree.
        Dictionary<int, List<ChatStampData>> dic = new Dictionary<int, List<ChatStampData>>();

        foreach (ChatStampData data in list)
        {
            if (dic.ContainsKey(data.chatStampCategoryId))
            {
                // Rows past the eighth in a category are skipped, so with ten stamps in category 3
                // only the first eight in list order are kept.
                if (dic[data.chatStampCategoryId].Count >= 8) continue;
                dic[data.chatStampCategoryId].Add(data);
            }
            else
            {
                dic.Add(data.chatStampCategoryId, new List<ChatStampData>());
                dic[data.chatStampCategoryId].Add(data);
            }
        }
        return dic;
    }
}

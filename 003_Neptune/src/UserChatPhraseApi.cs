/*
 * Holds the user's saved chat phrases from the response and registers the instance with
 * masterDataManager in PostProc. SetPhrase updates the entry with a matching id, or appends a new
 * entry already marked dirty. SetMessage marks an entry dirty only when its text actually changes.
 * The list-level DirtyFlg reads true when any entry is dirty, and assigning it writes the same
 * value to every entry, so one assignment clears them all.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;

#region 実際にDLするデータ構造

public class uUserChatPhraseList : APIResponseBase
{
    /// <summary> 定型文リスト </summary>
    public List<uUserChatPhraseData> setPhrasesList = null;

    /// <summary> 定型文セット数上限 </summary>
    public int setPhrasesLimit;

    public override void PostProc(string activityId)
    {
        masterDataManager.Instance.UserChatPhraseList = this;
    }

    /// <summary>
    /// 定型文をセットする
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_message"></param>
    public void SetPhrase(int _id, string _message)
    {
        LogHelper.Log("SetPhrase(" + _id + ", " + _message + ")");

        // まずは存在チェック
        var chatPhraseData = setPhrasesList.Find(x => (x.id == _id));
        if (chatPhraseData == null) {
            // A phrase with this id is not stored yet, so a new entry is built and flagged dirty
            // because it does not exist on the server.
            var newData = CreateInstanceMethod<uUserChatPhraseData>(null);
            newData.id = _id;
            newData.message = _message;
            newData.DirtyFlg = true;

            setPhrasesList.Add(newData);
        } else {
            // For an existing entry, SetMessage decides whether the change counts as dirty.
            chatPhraseData.SetMessage(_message);
        }
    }

    /// <summary>
    /// 変更されているかどうか
    /// </summary>
    public bool DirtyFlg
    {
        get {
            // Returns true as soon as one entry is dirty; an empty list gives false.
            if ((setPhrasesList.Find( x => x.DirtyFlg)) == null) {
                return false;
            }
            return true;
        }
        set {
            foreach (var elem in setPhrasesList) {
                elem.DirtyFlg = value;
            }
        }
    }
}

/// <summary>
/// ユーザーチャットフレーズデータ
/// </summary>
public class uUserChatPhraseData : APIResponseBase
{
    /// <summary>定型文ID</summary>
    public int id;

    /// <summary>定型文を入力する場所</summary>
    public string message;

    /// <summary>定型文セットの変更フラグ</summary>
    public bool DirtyFlg;

    /// <summary>
    /// 定型文をセットする
    /// </summary>
    public void SetMessage(string _newMessage) {

        // Setting identical text returns early, so the dirty flag keeps its previous value.
        if (_newMessage == this.message) {
            return;
        }
        this.message = _newMessage;
        this.DirtyFlg = true;
    }
}
#endregion

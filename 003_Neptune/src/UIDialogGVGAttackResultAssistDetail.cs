/*
 * Builds the assist-ability result dialog for a guild battle attack. SetData stores the attack
 * callback, and the Init coroutine later reads it without a null check, so SetData must be called
 * first. Init writes one message that starts with the ability title and lists opponent nicknames,
 * grouped by whether the ability took effect against them (Win) or not (Lose). Nicknames come from
 * TeamResult when Mode is GuildList, and from the guild battle screen's shared GvgStatus
 * otherwise. Init also starts an asynchronous icon load and repositions the table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Network;

/// <summary>
/// ギルド一覧へアシスト効果詳細ダイアログ.
/// </summary>
public class UIDialogGVGAttackResultAssistDetail : UIDialog
{

    /// <summary>
    /// GuildList reads nicknames from TeamResult; any other value reads
    /// UIScreenGuildBattle.GvgStatus, which Init then requires to be non-null.
    /// </summary>
    public UIDialogGVGAttackResult.MODE Mode;

    private APISocketCallbackGvGAttack _attack;

    /// <summary>
    /// Read only when Mode is GuildList, to look up nicknames by user id.
    /// </summary>
    public uGuildbattleHistoryDetail TeamResult;

    [SerializeField]
    private UITable Table_All;

    [SerializeField]
    private UILabel Label_MainMessage;

    [SerializeField]
    private UISprite Sprite_MessageBg;

    [SerializeField]
    private UITexture Texture_AbilityIcon;

    [SerializeField]
    private UILabel Label_AbilityDetail;

    /// <summary>
    /// データ設定.
    /// </summary>
    /// <param name="_attack">攻撃データ</param>
    public void SetData(APISocketCallbackGvGAttack _attack)
    {
        this._attack = _attack;
    }


    /// <summary>
    /// Returns an empty string when the user is missing from the chosen source, so that line of the
    /// message shows an empty colored tag.
    /// </summary>
    private string GetNickname(int _userId)
    {
        if (Mode == UIDialogGVGAttackResult.MODE.GuildList)
        {
            uGuildbattleTeamResultMember _result = TeamResult.GetUser(_userId);
            if (_result != null)
            {
                return _result.nickname;
            }
            else
            {
                return string.Empty;
            }
        }
        else
        {
            // Not null-checked here, because Init aborts before any nickname lookup when this
            // status is null outside GuildList mode.
            GVGStatus _gvgStatus = UIScreenGuildBattle.GvgStatus;
            GVGStatus.User _userStatus = _gvgStatus.GetUserStatus(_userId);
            if (_userStatus != null)
            {
                return _userStatus.nickname;
            }
            else
            {
                return string.Empty;
            }
        }
    }

    protected override IEnumerator Init()
    {
        GVGStatus _gvgStatus = UIScreenGuildBattle.GvgStatus;
        // Indexing [0] requires battleResult to hold at least one entry.
        APISocketCallbackGvGBattleAttackResult _mainResult = _attack.result.battleResult[0];
        AbilityData _abilityData = masterDataManager.Instance.GetAbilityData(_attack.abilityId);
        
        // GuildList mode gets nicknames from TeamResult, so a null shared status is only fatal in
        // the other modes.
        if (Mode != UIDialogGVGAttackResult.MODE.GuildList)
        {
            if ( _gvgStatus == null )
            {
                LogHelper.Log("UIDialogGVGAttackResultAssistDetail.InitFailed() _gvgStatus is null");
                base.InitFailed();
                yield break;
            }
        }



        // Example: title "T", a win against A and B, a loss against C gives
        // "T\nA\nBに発動！\n<effect>\nCに発動できなかった！", with each name wrapped in a color tag.
        string _message = _abilityData.AbilityTitle;

        // Results that are neither Win nor Lose fall into neither list, so those opponents are not
        // named.
        List<APISocketCallbackGvGBattleAttackResult> _successList = _attack.result.battleResult.FindAll(x => x.result == APISocketCallbackGvGBattleAttackResult.eResult.Win);
        List<APISocketCallbackGvGBattleAttackResult> _failedList = _attack.result.battleResult.FindAll(x => x.result == APISocketCallbackGvGBattleAttackResult.eResult.Lose);

        if (_successList.Count > 0)
        {
            foreach (APISocketCallbackGvGBattleAttackResult _attackResult in _successList)
            {
                // Keeps a leading newline off the first name when the ability title is empty.
                if (_message != string.Empty)
                {
                    _message += "\n";
                }
                // NGUI color markup shows the name in orange, and [-] restores the previous color.
                _message += string.Format("[ff9900]{0}[-]", GetNickname(_attackResult.vsUserId));
            }
            _message += "に発動！";
            // The effect text is added only in the success branch, after the "activated" suffix.
            _message += "\n" + _attack.EffectMessageForResult;
        }

        if (_failedList.Count > 0)
        {
            foreach (APISocketCallbackGvGBattleAttackResult _attackResult in _failedList)
            {
                if (_message != string.Empty)
                {
                    _message += "\n";
                }
                _message += string.Format("[ff9900]{0}[-]", GetNickname(_attackResult.vsUserId));
            }
            _message += "に発動できなかった！";
        }

        Label_MainMessage.text = _message;
        // Re-anchors the background after the label text changes, so it follows the new label
        // size.
        Sprite_MessageBg.UpdateAnchors();

        // The texture is assigned in the callback when loading finishes, which may happen after
        // Init has returned.
        RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(_abilityData.AbilityId, (Texture2D x) =>
        {
            Texture_AbilityIcon.mainTexture = x;
        });
        Label_AbilityDetail.text = _abilityData.AbilityDetail;
        // Repositioned last, so the rows use the label heights set above.
        Table_All.Reposition();

        yield break;
    }
}

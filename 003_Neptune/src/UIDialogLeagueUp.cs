/*
 * Shows a league rank-up dialog for either the PVP league or G rank. Init raises both ranks to at
 * least 1 and sets the animation's type toggle. It then loads the old and new rank icons one after
 * the other into the animation's textures. For G rank it also writes a promotion note built from
 * the new rank's league name, and it restarts the animation last. OnShown starts the animation and
 * makes the dialog touchable only 3.5 seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogLeagueUp : UIDialog
{
    #region TYPE

    /// <summary>
    /// リーグタイプ
    /// </summary>
    public enum eLeagueType
    {
        /// <summary>
        /// These values double as the Toggle_Type index, so PVP selects 0 and GRank selects 1.
        /// </summary>
        PVP,  // PVP
        GRank // Gランク
    }

    #endregion // TYPE
    #region EXPORT

    /// <summary>
    /// 旧ランク
    /// </summary>
    public int OldRank { get; set; }

    /// <summary>
    /// 新ランク
    /// </summary>
    public int NewRank { get; set; }

    /// <summary>
    /// リーグタイプ
    /// </summary>
    public eLeagueType LeagueType;

    #endregion // EXPORT


    #region MEMBER

    /// <summary>
    /// Animation component whose toggle, textures and labels Init fills before restarting it.
    /// </summary>
    [SerializeField]
    private UIAnimationPVPLeagueUp Anim;

    /// <summary>
    /// Touch collider that is off through the opening animation and is switched on by
    /// OnShownCoroutine.
    /// </summary>
    [SerializeField]
    private BoxCollider Go_Touch;

    #endregion // MEMBER

    #region FUNCTION

    /// <summary>
    /// このダイアログが初期化に失敗した場合に呼ばれるコールバック。
    /// </summary>
    public Action InitFailedCallback;

    /// <summary>
    /// 初期化
    /// </summary>
    protected override IEnumerator Init()
    {
        // Kept off until OnShownCoroutine turns it on 3.5 s after showing, so taps during the
        // animation do not reach it.
        Go_Touch.enabled = false;

        // A rank of 0 or below, for example -2, becomes 1, so the icon loaders and the league data
        // lookup get a rank of 1 or more.
        if (OldRank < 1)
        {
            OldRank = 1;
        }

        if (NewRank < 1)
        {
            NewRank = 1;
        }

        // リーグ
        if (LeagueType == eLeagueType.PVP)
        {
            // リーグタイプをon
            Anim.Toggle_Type.indexValue = (int)eLeagueType.PVP;

            // 旧リーグアイコン
            yield return RsSingleton<RsAssetManager>.Instance.LoadLeagueRankOrgIconAsync(OldRank,
                delegate (Texture2D x)
                {
                    // Each yield waits for its load, so the old icon is assigned before the new
                    // icon's load starts.
                    Anim.Texture_OldRankIcon.mainTexture = x;
                });

            // 新リーグアイコン
            yield return RsSingleton<RsAssetManager>.Instance.LoadLeagueRankOrgIconAsync(NewRank,
                delegate (Texture2D x)
                {
                    Anim.Texture_NewRankIcon.mainTexture = x;
                });
        }
        // Gランク
        else
        {
            // リーグタイプをon
            Anim.Toggle_Type.indexValue = (int)eLeagueType.GRank;

            // 旧リーグアイコン
            yield return RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankOrgIconAsync(OldRank,
                delegate (Texture2D x)
                {
                    Anim.Texture_OldRankIcon.mainTexture = x;
                });

            // 新リーグアイコン
            yield return RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankOrgIconAsync(NewRank,
                delegate (Texture2D x)
                {
                    Anim.Texture_NewRankIcon.mainTexture = x;
                });

            // 新リーグ名からランク名を作る
            var _name = masterDataManager.Instance.GetGuildbattleLeagueData(NewRank).LeagueName;
            // The separate name label is hidden because the note line below already carries the
            // league name.
            Anim.Label_NewRankName.gameObject.SetActive(false);
            Anim.Label_NewRankNote.text = "Gランク" + _name + "に昇格しました";
        }

        // 演出管理クラス再起動
        Anim.InitializeAnimation();

        // The animation is reinitialised only after both icons and the labels are set, so it
        // starts from the filled state.
        yield break;
    }

    /// <summary>
    /// 開いた
    /// </summary>
    protected override void OnShown()
    {
        base.OnShown();

        // アニメーションスタート
        Anim.StartAnimation();

        RsUtil.StartCoroutineSafe(this, OnShownCoroutine());
    }

    private IEnumerator OnShownCoroutine()
    {
        // After 3.5 s the collider is enabled and the dialog can be touched.
        yield return new WaitForSeconds(3.5f);

        Go_Touch.enabled = true;
    }

    /// <summary>
    /// ボタン押した。
    /// </summary>
    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }

    /// <summary>
    /// Pvp 100位以内に入った時ダイアログ表示.
    /// </summary>
    /// <returns></returns>
    private IEnumerator DelayShowReachTopDialog()
    {
        // After a one-second wait, requests the reach-top dialog and hands it this dialog's
        // NewRank.
        yield return new WaitForSeconds(1f);

        var dialog = RsGUIManager.ReqDialog<UIDialogPVPResultReachTop>("Colosseum/Pvp/UIDialogPVPResultReachTop", true, null);
        dialog.NewRank = this.NewRank;
    }

    /// <summary>
    /// 信長チュートリアルサブ会話
    /// </summary>
    private void SubTutorialTalk()
    {
        // When the LEAGUE_UP talk ends, the callback clears the colosseum sub-tutorial flag and
        // then closes the dialog through the base back-button handler.
        TutorialManager.Instance.SubTutorialTalkColosseum("LEAGUE_UP", this.gameObject, delegate ()
         {
             TutorialManager.Instance.ClrSubTutorialColosseumFlag();

             // 戻す
             base.OnClick_BackButton();
         }, string.Empty);
    }

    #endregion // FUNCTION
}

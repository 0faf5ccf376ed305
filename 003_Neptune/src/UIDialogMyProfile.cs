/*
 * Builds the player's own profile dialog from the shared masterDataManager data and from server
 * requests. Init requests the profile for profileWork.TargetUserId and starts the message-board
 * request. It then fills the job summary, picks the leader-flagged attack and defense cards and
 * starts their icon loads, sets the library toggle, and yields every frame until connectFin is
 * set. leaderAttack and leaderDeffence are shared by Init, the weapon click handlers and
 * checkChangedMyCard. checkChangedMyCard runs when the card inventory closes and moves the leader
 * flag to the cards now named in profileWork. The library publish setting goes through a Yes/No
 * dialog and is written back to the shared option data only after the server accepts it.
 */
using chopin;
using Chopin;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogMyProfile : UIDialog
{
    /// <summary>
    /// Receives the fetched profile in cbSuccessForUserProfile and does the previous/next user
    /// paging used by OnClick_PreUser and OnClick_NextUser.
    /// </summary>
    [SerializeField] private UIViewUserProfileSummary Script_UserProfileSummary;
    [SerializeField] private UILabel labelUserName;   //目プロフィールのユーザー名
    [SerializeField] private UILabel labelComment;    //目プロフィールのコメント
    [SerializeField] private UIViewMyJobSummary myJobSummary;
    [SerializeField] private UITexture textureFavoriteArms;
    [SerializeField] private UITexture textureFavoriteProtect;
    [SerializeField] private UIDragDrawer drawerUserMessage;
    [SerializeField] private UICompactToggle toggleMessageListBack;
    [SerializeField] private UICompositeToggle togglePublishLibrary;
    [SerializeField] private UITable tableMessageList;
    [SerializeField] private UICompositeToggle toggleNoMessage;
    // PRIVATE
    private bool connectFin = false;
    /// <summary>
    /// The user card with the leader flag whose card kind is ATTACK. Init sets it,
    /// checkChangedMyCard replaces it, and OnClick_AttackWeapon uses it to preselect that card in
    /// the inventory.
    /// </summary>
    private uUserCard leaderAttack;
    /// <summary>
    /// Same as leaderAttack, but for the leader card whose kind is DEFENSE.
    /// </summary>
    private uUserCard leaderDeffence;
    /// <summary>
    /// Holds the value picked in OnClick_PublishLibrary while the request is in flight;
    /// cbS_UserPublicLibraryEdit copies it into the shared option data once the server accepts it.
    /// </summary>
    private int new_PublishLibrary;  //活動記録・出撃記録公開設定, 0:非公開  1:公開

    public UIDialogMyProfile()
    {
    }

    /// <summary>
    /// The dialog's setup waits for this coroutine, and only the profile request is waited for. The
    /// message-board request and both card icon loads can still finish after Init has ended.
    /// </summary>
    protected override IEnumerator Init()
    {
        // プロフィールリクエスト
        APIRequestUserProfile request = new APIRequestUserProfile();
        // Targets profileWork.TargetUserId, while ApiAccessForMyMessage uses the logged-in
        // player's own user id.
        request.targetUserId = masterDataManager.profileWork.TargetUserId;
        APIAgent.Instance.Access<uUserProfile>(
            request,
            (res) =>
            {
                // This callback sets connectFin through cbSuccessForUserProfile; the wait loop at the
                // end of Init depends on it.
                cbSuccessForUserProfile();
            },
            (e) =>
            {
                // The error path also sets connectFin, so a failed profile request still ends the
                // wait in Init.
                cbErrorForUserProfile();
                // Set here because cbErrorForUserProfile has an empty body, so without this line a
                // failed request would keep Init looping.
                this.connectFin = true;
            }
        );

        //自ユーザーの'からのメッセージリクエスト
        this.ApiAccessForMyMessage();

        // The job summary widget is optional. Its ids come from cached UserJob data, not from the
        // profile request above.
        if (this.myJobSummary != null)
        {
            int job_id = masterDataManager.Instance.UserJob.jobId;
            int job_avatar_id = masterDataManager.Instance.UserJob.jobAvatarId;
            this.myJobSummary.SetJobAndAvatarId(job_id, job_avatar_id);
        }

        Texture2D emptyTex = null;

        // Collects every card that has the leader flag. The two Find calls below then split them
        // by the kind in the master card data, and each takes the first match in list order.
        var leaderCardList = masterDataManager.Instance.UserCardList.userCardList.FindAll(
            (user_card) =>
            {
                return user_card.statusFlgs.HasFlag(uUserCard.eStatusFlgs.leader);
            }
        );

        if (leaderCardList != null)
        {
            // When no leader card is of kind ATTACK, Find yields null and the empty thumbnail
            // branch below is taken.
            this.leaderAttack = leaderCardList.Find(
                (user_card) =>
                {
                    return masterDataManager.Instance.GetCardData(user_card.cardId).CardKindId == CardData.eCardKind.ATTACK;
                }
            );

            this.leaderDeffence = leaderCardList.Find(
                (user_card) =>
                {
                    return masterDataManager.Instance.GetCardData(user_card.cardId).CardKindId == CardData.eCardKind.DEFENSE;
                }
            );
        }
        if (this.leaderAttack != null)
        {
            // The icon arrives asynchronously, and the lambda assigns it to the texture when it is
            // ready.
            RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(this.leaderAttack.cardId, this.textureFavoriteArms, (x) =>
            {
                this.textureFavoriteArms.mainTexture = x;
            }, true);
        }
        else
        {
            // The fallback thumbnail is loaded from Resources only when no leader card of this
            // kind exists.
            emptyTex = Resources.Load("Images/Card/thum/Empty", typeof(Texture2D)) as Texture2D;
            this.textureFavoriteArms.mainTexture = emptyTex;
        }

        if (this.leaderDeffence != null)
        {
            RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(this.leaderDeffence.cardId, this.textureFavoriteProtect, (x) =>
            {
                this.textureFavoriteProtect.mainTexture = x;
            }, true);
        }
        else
        {
            emptyTex = Resources.Load("Images/Card/thum/Empty", typeof(Texture2D)) as Texture2D;
            this.textureFavoriteProtect.mainTexture = emptyTex;
        }

        ////資料館公開設定
        if (this.togglePublishLibrary)
        {
            uOptionData option = masterDataManager.Instance.UserLogin.optionList;
            // The toggle is on only when publishLibrary is exactly 1; any other stored value shows
            // it as off.
            this.togglePublishLibrary.booleanValue = (option.publishLibrary == 1);
        }

        // リクエスト結果待ち
        while (!this.connectFin)
        {
            // Yields one frame per check. Each callback path sets connectFin, which ends this
            // loop.
            yield return null;
        }
    }

    public override void OnClick_BackButton()
    {
        // Raises this shared flag before the base back-button handling runs.
        masterDataManager.Instance.IsChangedFaceHeader = true;
        base.OnClick_BackButton();
    }

    private void cbSuccessForUserProfile()
    {
        // Reads the profile from masterDataManager.Instance.UserProfile, not from the callback's
        // response object.
        this.Script_UserProfileSummary.UserProfile = masterDataManager.Instance.UserProfile;

        this.connectFin = true;
    }

    private void cbErrorForUserProfile()
    {
    }

    protected override void OnShow()
    {
        LogHelper.Log("devuser blue on.");
    }

    protected override void OnHide()
    {
        LogHelper.Log("devuser blue off.");
    }

    private void OnClick_AreHistory()
    {
        LogHelper.Log("OnClick_AreHistory");
        RsGUIManager.ReqDialog("Profile/UIDialogProfileYellHistory", true);
    }

    private void OnClick_AttackWeapon()
    {
        masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.Profile;
        masterDataManager.Instance.CurrentCardInventoryKind = CardData.eCardKind.ATTACK;

        // Opens the inventory with checkChangedMyCard as its callback, so a change of favorite
        // card is applied when that dialog reports back. The kind set just above selects attack
        // cards.
        var dialog = RsGUIManager.ReqDialog<UIDialogCommonCardInventory>("UIDialogCommonCardInventory", false, checkChangedMyCard);
        // The current leader card is passed as the selection only when one is known.
        if (this.leaderAttack)
        {
            dialog.CurrentUserCardId = this.leaderAttack.userCardId;
        }
    }

    private void OnClick_DefenceWeapon()
    {
        masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.Profile;
        masterDataManager.Instance.CurrentCardInventoryKind = CardData.eCardKind.DEFENSE;

        // Mirrors OnClick_AttackWeapon, with kind DEFENSE and leaderDeffence as the preselected
        // card.
        var dialog = RsGUIManager.ReqDialog<UIDialogCommonCardInventory>("UIDialogCommonCardInventory", false, checkChangedMyCard);
        if (this.leaderDeffence)
        {
            dialog.CurrentUserCardId = this.leaderDeffence.userCardId;
        }
    }

    /// <summary>
    /// Routes on FavoriteCardArmUid alone: with 0 the attack inventory opens, and with any nonzero
    /// value the defense inventory opens.
    /// </summary>
    private void OnClick_WeaponBase()
    {
        // ID≠0:盾UID  0:剣UID
        if (masterDataManager.profileWork.FavoriteCardArmUid != 0)
        {
            // 盾手持ち編集
            this.OnClick_DefenceWeapon();
        }
        else
        {
            // 剣手持ち編集
            this.OnClick_AttackWeapon();
        }
    }

    /// <summary>
    /// Handles the arm and the protect slot separately. A slot acts only when its profileWork UID
    /// is nonzero and differs from the cached leader. Example: leaderAttack.userCardId is 10 and
    /// FavoriteCardArmUid is 12. Card 12 gets its icon loaded and the leader flag, card 10 loses
    /// the flag, a lock request goes out for 12, and leaderAttack becomes card 12. If the UID is 0
    /// or 10, nothing happens for that slot.
    /// </summary>
    private void checkChangedMyCard(int _v)
    {
       Texture2D emptyTex = null;
       // ID≠0:剣UID
       if(masterDataManager.profileWork.FavoriteCardArmUid != 0
            && !(this.leaderAttack != null && this.leaderAttack.userCardId == masterDataManager.profileWork.FavoriteCardArmUid))
       {
           // The UID is dereferenced without a null check, so it must match a card in the user's
           // card list.
           uUserCard user_card = masterDataManager.Instance.GetUserCard(masterDataManager.profileWork.FavoriteCardArmUid);
           RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(user_card.cardId, this.textureFavoriteArms, (x) =>
           {
               this.textureFavoriteArms.mainTexture = x;
           }, true);

            if (this.leaderAttack != null)
            {
                // The leader flags are changed locally right away, whatever the result of the lock
                // request sent below.
                this.leaderAttack.statusFlgs &= ~uUserCard.eStatusFlgs.leader;
            }

            user_card.statusFlgs |= uUserCard.eStatusFlgs.leader;

            APIAccessParameter Accept = new APIAccessParameter();
            //手に持っているUIDを登録
            Accept.m_nBaseCard = user_card.userCardId;
            //装備した剣カードにはチームリーダーロックを設定する
            Accept.m_nCardLockFlg = 2;
            APIRequestCardLock request = new APIRequestCardLock();
            request.userCardId = Accept.m_nBaseCard;
            request.lockFlg = Accept.m_nCardLockFlg;
            // OnSuccess_CardLock and OnFailed_CardLock have empty bodies, so neither outcome
            // changes anything in this dialog.
            APIAgent.Instance.Access<APIResponseCardLock>(request, (res) => { this.OnSuccess_CardLock(); }, (e) => { this.OnFailed_CardLock(); });

            // Caching the new card makes a later call with the same UID skip this block, so no
            // second lock request is sent.
            this.leaderAttack = user_card;
        }

        // ID≠0:盾UID
        if(masterDataManager.profileWork.FavoriteCardProtectUid != 0
            && !(this.leaderDeffence != null && this.leaderDeffence.userCardId == masterDataManager.profileWork.FavoriteCardProtectUid ))
       {
           // Same steps as the arm slot, applied to FavoriteCardProtectUid, textureFavoriteProtect
           // and leaderDeffence.
           uUserCard user_card = masterDataManager.Instance.GetUserCard(masterDataManager.profileWork.FavoriteCardProtectUid);
           RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(user_card.cardId, this.textureFavoriteProtect, (x) =>
           {
               this.textureFavoriteProtect.mainTexture = x;
           }, true);

            if (this.leaderDeffence != null)
            {
                this.leaderDeffence.statusFlgs &= ~uUserCard.eStatusFlgs.leader;
            }

            user_card.statusFlgs |= uUserCard.eStatusFlgs.leader;

            APIAccessParameter Accept = new APIAccessParameter();
            //手に持っているUIDを登録
            Accept.m_nBaseCard = user_card.userCardId;
            //装備した盾カードにはチームリーダーロックを設定する
            Accept.m_nCardLockFlg = 2;
            APIRequestCardLock request = new APIRequestCardLock();
            request.userCardId = Accept.m_nBaseCard;
            request.lockFlg = Accept.m_nCardLockFlg;
            APIAgent.Instance.Access<APIResponseCardLock>(request, (res) => { this.OnSuccess_CardLock(); }, (e) => { this.OnFailed_CardLock(); });

            this.leaderDeffence = user_card;
        }
    }

    private void OnSuccess_CardLock()
    {
    }

    private void OnFailed_CardLock()
    {
    }

    private void OnClick_GuildInfo()
    {
        LogHelper.Log("OnClick_GuildInfo");
        masterDataManager.guildWork.GuildData = null;
        RsGUIManager.ReqScreen("Guild/UIScreenGuildTop", true);
    }

    private void OnClick_PreUser()
    {
        LogHelper.Log("OnClick_PreUser");
        // ApplyParam refreshes the summary only when preUser reports that it moved to another
        // user.
        if (this.Script_UserProfileSummary.preUser() == true)
        {
            this.Script_UserProfileSummary.ApplyParam();
        }
    }
    private void OnClick_NextUser()
    {
        LogHelper.Log("OnClick_NextUser");
        if (this.Script_UserProfileSummary.nextUser() == true)
        {
            this.Script_UserProfileSummary.ApplyParam();
        }
    }

    private void OnClick_ChangeComment()
    {
        LogHelper.Log("OnClick_ChangeComment");
        // Copies the current description into profileWork before the editor dialog is requested.
        masterDataManager.profileWork.UserComment = masterDataManager.Instance.UserProfile.userData.description;


        UIDialogProfileCommentEdit dialog = RsGUIManager.ReqDialog<UIDialogProfileCommentEdit>("Profile/UIDialogProfileCommentEdit", true);
    }

    private void OnClick_ChangeUserName()
    {
        LogHelper.Log("OnClick_ChangeUserName");
        UIDialogProfileChangeUserName dialog = RsGUIManager.ReqDialog<UIDialogProfileChangeUserName>("Profile/UIDialogProfileChangeUserName", true);
        masterDataManager.profileWork.UserName = masterDataManager.Instance.UserProfile.userData.nickname;
    }

    /// <summary>
    /// The label may be unassigned in the scene; in that case the update is ignored.
    /// </summary>
    public void UpdateComment(string comment)
    {
        if (this.labelComment)
        {
            this.labelComment.text = comment;

        }
    }

    public void OnUpdateUserName(string userName)
    {
        LogHelper.Log(RsUtil.Log());
        if (this.labelUserName)
        {
            this.labelUserName.text = userName;
        }
    }

    public void OnClick_SolicitationGuildList()
    {
        RsGUIManager.ReqDialog("Other/UIDialogProfileSolicitingFromGuild", true);
    }

    private void OnClick_MessageListChange()
    {
        if (this.toggleNoMessage)
        {
            // Sets the "no message" element's visibility from the drawer state before it flips.
            // Example: a closed drawer (Opened false) makes it active, then the drawer opens.
            this.toggleNoMessage.gameObject.SetActive(!this.drawerUserMessage.Opened);
        }

        this.drawerUserMessage.Opened = !this.drawerUserMessage.Opened;
    }
    private void OnComplete_MessageListChange()
    {
        // Makes the back toggle match the drawer state once the drawer change has finished.
        this.toggleMessageListBack.actived = this.drawerUserMessage.Opened;
    }

    private void ApiAccessForMyMessage()
    {
        if (this.toggleNoMessage)
        {
            // Cleared before the request so the "no message" state is not shown while the board is
            // loading.
            this.toggleNoMessage.booleanValue = false;
        }

        APIRequestUserBbs request = new APIRequestUserBbs();
        request.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
        request.noSave = 1;
        APIAgent.Instance.Access<uUserBbs>(request, (res) => { this.cbS_UserBbs(); }, (e) => { });
    }
    private void cbS_UserBbs()
    {
        // Reads the shared UserBbs data, not the response. A null or empty receiveList turns the
        // "no message" toggle on.
        if (masterDataManager.Instance.UserBbs.receiveList != null && masterDataManager.Instance.UserBbs.receiveList.Count > 0)
        {
            foreach (uUserBbsData bbs_data in masterDataManager.Instance.UserBbs.receiveList)
            {
                // Creates one message item under tableMessageList for each received entry;
                // repositionNow then asks the table to lay them out again.
                UIPartsProfileMessageItem messageItem = RsGUIManager.CreateUI<UIPartsProfileMessageItem>("UIPartsProfileMessageItem", this.tableMessageList, true);
                messageItem.UserBbsData = bbs_data;
                messageItem.MessageType = 0;
            }

            this.tableMessageList.repositionNow = true;
            if (this.toggleNoMessage)
            {
                this.toggleNoMessage.booleanValue = false;
            }
        }
        else
        {
            if (this.toggleNoMessage)
            {
                this.toggleNoMessage.booleanValue = true;
            }
        }
    }
    private void OnClick_PublishLibrary()
    {
        uOptionData option = masterDataManager.Instance.UserLogin.optionList;
        // The new value is the opposite of the stored one. Example: publishLibrary 0 gives value
        // true, new_PublishLibrary 1 and the "make public" texts; any nonzero value gives 0 and
        // the "make private" texts.
        bool value = (option.publishLibrary == 0);
        this.new_PublishLibrary = (value == true ? 1 : 0);

        string msg1 = (value == true ? "公開してもよろしいですか？" : "非公開にしてもよろしいですか？");
        string msg2 = (value == true
            ? "※公開すると他のユーザーが自分の資料館データを閲覧できるようになります"
            : "※非公開にすると他のユーザーが自分の資料館データを閲覧できなくなります");

        // ダイアログ
        UIDialogMsg.ShowDialog(msg1, msg2, UIDialog.CommandType.YesNo, (x) =>
        {
            // The setting is sent only when the dialog reports 1; any other result leaves
            // everything unchanged.
            if (x == 1)
            {
                // Works on a clone so the shared option data keeps its old value until the server
                // accepts the change in cbS_UserPublicLibraryEdit.
                uOptionData option_store = (uOptionData)masterDataManager.Instance.UserLogin.optionList.Clone();
                option_store.publishLibrary = this.new_PublishLibrary;
                APIAccessParameter param = new APIAccessParameter();
                param.m_OptionSetting = option_store;

                APIAgent.Instance.AccessUserOptionList(
                    param, 
                    (res) =>
                    {
                        this.cbS_UserPublicLibraryEdit();
                    }, 
                    (e) => { },
                    false
                );
            }
        });
    }
    //プレイデータボタン実行メソッド
    private void OnClick_PlayData()
    {
        LogHelper.Log(RsUtil.Log("プレイデータ ボタン実行コールバック"));
        UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=13&isWebViewLaunch=1&id=section01",
            UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }

    private void cbS_UserPublicLibraryEdit()
    {
        uOptionData option = masterDataManager.Instance.UserLogin.optionList;
        // Writing to the shared option data means the next OnClick_PublishLibrary computes its new
        // value from the accepted state.
        option.publishLibrary = this.new_PublishLibrary;

        if (this.togglePublishLibrary)
        {
            this.togglePublishLibrary.booleanValue = (this.new_PublishLibrary == 1);
        }
    }
}

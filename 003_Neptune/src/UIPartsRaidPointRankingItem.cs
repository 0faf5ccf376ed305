/*
 * Renders one row of a raid point ranking, showing score, rank, nickname, avatar and the weapon
 * and shield leader cards. Writing either OwnRankingData or RankingData triggers ApplyParam right
 * away, and that method branches on IsOwn. The own row combines the own score entry with player,
 * job and deck data from masterDataManager, and every other row is drawn solely from its ranking
 * entry. Because IsOwn and IsTop are consulted only at that moment, they need to be set before the
 * data. Avatar and card pictures are filled in later by asynchronous load callbacks.
 */
using UnityEngine;

public class UIPartsRaidPointRankingItem : UIPartsObjectSkelton
{
    #region***** SerializeField *****
    [SerializeField]
    private UILabel labelDamage;                    // ダメージ
    [SerializeField]
    private UITexture textureAvatar;                // アバター：大
    [SerializeField]
    private UILabel labelRanking;                   // ランキング
    [SerializeField]
    private UILabel labelNickname;                  // ニックネーム
    [SerializeField]
    private UITexture textureWeapon;                // 武器ﾏｽﾀ絵
    [SerializeField]
    private UITexture textureGuard;                 // 盾ﾏｽﾀ絵
    [SerializeField]
    private GameObject objectOwnWindow;             // 自分用ウィンドウ
    [SerializeField]
    private GameObject objectPeripheralRankingsButton;  // 周辺ランキングボタン
    #endregion // SerializeField

    #region***** 変数 *****
    /// <summary>
    /// Read only when IsOwn is true, for the score and rank of the player's own row.
    /// </summary>
    private uRaidbossRankingScoreData ownRankingData;  // 自分のランキングデータ
    /// <summary>
    /// Read only when IsOwn is false, for every displayed value of another player's row.
    /// </summary>
    private uRaidbossRankingData rankingData;   // 表示中のランキングデータ
    #endregion // 変数

    #region***** メンバ変数 *****
    public bool IsOwn;                      // 所有者(自分)のデータ
    /// <summary>
    /// Consulted only for the own row, where it decides whether the peripheral rankings button is
    /// shown.
    /// </summary>
    public bool IsTop;                      // 一位か
    public UIButtonTween PeripheralRankingsButton;  // 周辺ランキングボタン
    #endregion // メンバ変数
    #region***** プロパティ *****

    /// <summary>
    /// Assigning either property redraws the whole row from the member IsOwn selects, even when
    /// that is not the member just assigned.
    /// </summary>
    public uRaidbossRankingScoreData OwnRankingData
    {
        get { return this.ownRankingData; }
        set
        {
            this.ownRankingData = value;
            this.ApplyParam();
        }
    }

    public uRaidbossRankingData RankingData
    {
        get { return this.rankingData; }
        set
        {
            this.rankingData = value;
            this.ApplyParam();
        }
    }
    #endregion // プロパティ
    #region***** メンバ関数 *****
    /// <summary>
    /// Apply the param.
    /// </summary>
    public void ApplyParam()
    {
        // 自分のデータならば?
        if (this.IsOwn == true)
        {
            /* ---ﾊﾟﾗﾒｰﾀ設定--- */
            // 攻撃
            if (this.labelDamage != null)
            {
                // "#,0" inserts thousands separators, so 98765 becomes 98,765.
                this.labelDamage.text = string.Format("{0:#,0}", this.OwnRankingData.score);
            }

            // アバター
            if (this.textureAvatar != null)
            {
                // アバターの取得
                RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(masterDataManager.Instance.UserJob.jobAvatarId, delegate (Texture2D obj)
                {
                    this.textureAvatar.mainTexture = obj;
                });
            }

            // ランキング
            if (this.labelRanking != null)
            {
                // A rank of 3 displays as 3位, and 12000 as 12,000位.
                this.labelRanking.text = string.Format("{0:#,0}位", this.OwnRankingData.rank);
            }

            // ニックネーム
            if (this.labelNickname != null)
            {
                // The own nickname, like the avatar above, comes from the player's data in
                // masterDataManager rather than from any ranking entry.
                this.labelNickname.text = masterDataManager.Instance.UserStatus.playerInfo.nickname;
            }

            // カードデッキ取得
            uUserCardDeckSet.DECK_NUM attackDeckNum = masterDataManager.Instance.UserCardDeckInfo.attackDeckNum;
            uUserCardDeckSet.DECK_NUM defenseDeckNum = masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum;

            // The deck number picks a deck within the attack or defense kind; only the first card
            // of each is used below.
            uUserCardDeck userCardDeckAttackData = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(attackDeckNum, uUserCardDeck.DECK_KIND.ATTACK);
            uUserCardDeck userCardDeckDefenceData = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(defenseDeckNum, uUserCardDeck.DECK_KIND.DEFENSE);

            // 武器 : カードリーダー1枚目を取得
            if (this.textureWeapon != null)
            {
                // Own rows use the card image loader and set a material; a null material leaves
                // whatever the texture showed before.
                RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(userCardDeckAttackData.cards[0].cardId, textureWeapon, delegate (Material obj)
                {
                    if (obj != null)
                    {
                        textureWeapon.material = obj;
                    }
                }, true);
            }

            // 盾 : カードリーダー1枚目を取得
            if (this.textureGuard != null)
            {
                RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(userCardDeckDefenceData.cards[0].cardId, textureGuard, delegate (Material obj)
                {
                    if (obj != null)
                    {
                        textureGuard.material = obj;
                    }
                }, true);
            }

            if (this.objectOwnWindow != null)
            {
                this.objectOwnWindow.SetActive(true);
            }

            // 周辺ランキングボタン表示切替
            if (this.IsTop == true)
            {
                this.objectPeripheralRankingsButton.SetActive(true);
            }
            else
            {
                this.objectPeripheralRankingsButton.SetActive(false);
            }
        }
        else
        {
            // 自分以外のデータ
            /* ---ﾊﾟﾗﾒｰﾀ設定--- */
            // 攻撃
            if (this.labelDamage != null)
            {
                // Other rows show the entry's own score with the same thousands grouping.
                this.labelDamage.text = string.Format("{0:#,0}", this.RankingData.score);
            }

            // アバター
            if (this.textureAvatar != null)
            {
                // アバターの取得
                RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(RankingData.jobData.jobAvatarId, delegate (Texture2D obj)
                {
                    this.textureAvatar.mainTexture = obj;
                });
            }

            // ランキング
            if (this.labelRanking != null)
            {
                this.labelRanking.text = string.Format("{0:#,0}位", this.RankingData.rank);
            }

            // ニックネーム
            if (this.labelNickname != null)
            {
                this.labelNickname.text = this.RankingData.userData.nickname;
            }

            // 武器 : カードリーダー1枚目を取得
            if (this.textureWeapon != null)
            {
                // Other rows use the icon loader and set mainTexture from the leader card ids
                // stored on the entry; a null texture is ignored.
                RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(RankingData.leaderEquipment.leaderAttackCardId, textureWeapon, delegate (Texture2D obj)
                {
                    if (obj != null)
                    {
                        textureWeapon.mainTexture = obj;
                    }
                }, true);
            }

            // 盾 : カードリーダー1枚目を取得
            if (this.textureGuard != null)
            {
                RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(RankingData.leaderEquipment.leaderDefenseCardId, textureGuard, delegate (Texture2D obj)
                {
                    if (obj != null)
                    {
                        textureGuard.mainTexture = obj;
                    }
                }, true);
            }

            // 自分用ウィンドウ非表示
            if (this.objectOwnWindow != null)
            {
                // Other rows never show the own window or the peripheral button.
                this.objectOwnWindow.SetActive(false);
            }

            // 周辺ランキングボタン非表示 
            this.objectPeripheralRankingsButton.SetActive(false);
        }
    }
    #endregion // メンバ関数
}

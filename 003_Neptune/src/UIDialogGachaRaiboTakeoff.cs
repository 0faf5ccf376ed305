/*
 * Builds and shows the gacha result screen. On show, SetView clones ListBoxOriginal as a fresh
 * container and clones ListOriginal into it AnimationGachaData.Times times. For each entry it
 * reads AnimationGachaData and GachaPlay.hitCard at the same index to set the new, auto-decompose,
 * avatar and kira marks, and adds the entry's auto-decompose rewards to a mana total. It then sets
 * the decompose button and limit notice, registers the entries for fade-in, waits, and fades the
 * canvas in once CountUpLoadedImage has been called Times times. The touch handler runs Callback
 * and closes; the decompose button opens a mana result dialog or a message.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Name, id and rarity of a newly obtained card above RARE_A, collected per result in SetView.
/// </summary>
public class RaibowOrbCardData
{
    public CardData.eCardRare CardRarelityType;
    public string cardname;
    public int cardId;
}

// ------------------------------------------------------------
/// <summary>
/// ガチャ結果表示ダイアログ.
/// </summary>
public class UIDialogGachaRareResult : UIDialog
{
    // //////////////////////////////////////////////////////////
    #region プロパティ

    /// <summary>
    /// ガチャのテーマID.
    /// </summary>
    public int GachaThemeId = 0;

    /// <summary>
    /// 「叩く」ボタンを押した時のコールバック.
    /// </summary>
    public System.Action Callback = null;

    [SerializeField]
    private TMPro.TextMeshPro TmTitle;

    [SerializeField]
    private UICompositeToggle ToggleTitle;

    /// <summary>
    /// 結果リストのオリジナル.
    /// </summary>
    [SerializeField]
    private GameObject ListOriginal = null;

    /// <summary>
    /// 結果リストの親のオリジナル.
    /// </summary>
    [SerializeField]
    private GameObject ListBoxOriginal = null;

    /// <summary>
    /// 表示を構築する親.
    /// </summary>
    private GameObject ListBox     = null;

    /// <summary>
    /// 自動分解ボタン.
    /// </summary>
    [SerializeField]
    private GameObject AutoManaDecompButton = null;

    /// <summary>
    /// タッチオブジェクト.
    /// </summary>
    [SerializeField]
    private GameObject TouchObject = null;

    [SerializeField]
    UICanvasWidgetBase Canvas = null;

    /// <summary>
    /// Mana total from auto-decompose rewards across all results; set by SetView and passed to the
    /// decompose result dialog.
    /// </summary>
    private int m_manaNum = 0;

    private List<RaibowOrbCardData> rainbowOrbCardDataList;

    [SerializeField]
    GameObject goBgDeco = null;

    [SerializeField]
    GameObject goBgFx = null;

    [SerializeField]
    UILabel labelLimitMaxNotice = null;

    [SerializeField]
    UITable table = null;

    #endregion


    [SerializeField]
    AnimationTransformController AnimController = null;

    // //////////////////////////////////////////////////////////
    #region 初期化.
    protected override IEnumerator Init()
    {

        this.Canvas.CanvasIn();

        yield return null;
    }

    protected override void OnShown()
    {
        base.OnShown();

        this.StartCoroutineSafe(this.SetView());
    }

    private IEnumerator SetView()
    {
        // Without ListOriginal the coroutine returns before building entries or fading the canvas
        // in.
        if (this.ListOriginal == null)
        {
            yield break;
        }
        AnimController.AnimationSequence();

        // Instantiate copies component values, so every clone made below also starts at alpha 0.
        this.ListOriginal.GetComponent<UIWidget>().alpha = 0.0f;
        
        // Destroying the old container keeps repeated shows from stacking result lists.
        if ( this.ListBox != null ){
            Destroy( this.ListBox );
        }
        this.ListBox = GameObject.Instantiate( this.ListBoxOriginal ) as GameObject;
        this.ListBox.transform.parent        = this.gameObject.transform;
        this.ListBox.transform.localPosition = new Vector3( -10.0f ,  130.0f ,  0.0f );
        this.ListBox.transform.localScale    = new Vector3(    1.0f ,    1.0f ,  1.0f );

        // テーマを設定する（完成を通知するテーマ）
        GachaThemeData  _themeData      = masterDataManager.Instance.GetGachaThemeData( this.GachaThemeId );
        int categoryId = _themeData.GachaCategory;

        int resultId                    = _themeData.DisplayData8;
        // DisplayData8 of the theme picks the title toggle index.
        this.ToggleTitle.SetIndexValue( resultId );

        if ( categoryId == 16 ) { // ガチャカテゴリがレイド武具ガチャの場合（1の位が16）は背景装飾系を消す
            this.goBgDeco.SetActive( false );
            this.goBgFx.SetActive( false );
        }

        int total_mana = 0;
        this.rainbowOrbCardDataList = new List<RaibowOrbCardData> ();

        List<UIWidget> listWidgetList = new List<UIWidget>();
        // 結果リストを必要数表示
		bool isWithAvatar = false;
        // Index i is shared by IsOutCardNew, IsCardArray, OutCardID, CardRarelityType and hitCard,
        // so each needs at least Times entries.
        for ( int i = 0 ; i < masterDataManager.AnimationGachaData.Times ; i ++ )
        {
            GameObject            listObj       = GameObject.Instantiate( this.ListOriginal ) as GameObject;
            UIPartsGachaRareResultList listComponent  = listObj.GetComponent< UIPartsGachaRareResultList >();
            listObj.SetActive( true );
            listObj.transform.parent     	  = this.ListBox.transform;
            listObj.transform.localScale      = new Vector3( 1.0f , 1.0f , 1.0f );
            
            // A clone without the component stays active under the container but gets no data,
            // position or fade registration.
            if ( listComponent == null ) { continue; }

			//new カードの演出があるのでここでケアしている
            SceneResultTextureCardGacha2    textureCardGacha = new SceneResultTextureCardGacha2();
            // Both the animation data flag and CheckIsNewCard for this index must be true.
            bool isNew                       = ( masterDataManager.AnimationGachaData.IsOutCardNew[ i ]  && textureCardGacha.CheckIsNewCard( i ));
            listComponent.IsNew              = isNew;                                            // 新規武具チェック

            int  mana                        = this.CheckDecompManaNum( i );

            total_mana += mana;

            // Any positive mana marks the entry as auto-decomposed.
            listComponent.IsAutoDecomp       = ( 0 < mana ) ? true : false;						// 自動分解チェック

            int bonusAvatarId = masterDataManager.Instance.GachaPlay.hitCard[ i ].BonusAvatarId;

			if( 0 < bonusAvatarId )
			{
				listComponent.IsWithAvatar = true;
				isWithAvatar = true;
			}

            listComponent.iconRank = UIPartsGachaRareResultList.IconRank.None;
            // The kira icon is set only for entries flagged as cards whose CardData has KiraFlg;
            // all others keep IconRank.None.
            if ( masterDataManager.AnimationGachaData.IsCardArray[ i ] )
            {
                int cardId          = masterDataManager.AnimationGachaData.OutCardID[ i ];
                CardData cardData   = masterDataManager.Instance.GetCardData( cardId );

                if ( cardData.KiraFlg )
                {
                    listComponent.iconRank  = UIPartsGachaRareResultList.IconRank.IsKira;
                }
            }

            // Each entry gets CountUpLoadedImage as its callback; the wait loop at the end
            // compares the resulting count with Times.
            listComponent.SetView( i , new Action( this.CountUpLoadedImage ) );

            // A new card above RARE_A that also passes CheckIsNewCard is recorded, and its entry
            // gets the avatar mark.
            if( masterDataManager.AnimationGachaData.IsOutCardNew[ i ] && masterDataManager.AnimationGachaData.CardRarelityType[ i ] > CardData.eCardRare.RARE_A
                && textureCardGacha.CheckIsNewCard( i ))
            {
                RaibowOrbCardData data = new RaibowOrbCardData();
                data.CardRarelityType = masterDataManager.AnimationGachaData.CardRarelityType[ i ];

                int cardId          =   masterDataManager.AnimationGachaData.OutCardID[ i ];
                data.cardId         =   masterDataManager.AnimationGachaData.OutCardID[ i ];
                data.cardname       =  masterDataManager.Instance.GetCardData( cardId ).Name;
                this.rainbowOrbCardDataList.Add(  data );
                listComponent.IsWithAvatar       = true;
            }

            int listIntervalHorizontal = 128;
            int listIntervalVertical = 220;

            // Entries fill rows of five placed 128 units apart, and the sixth entry onward sits
            // 220 lower: i = 7 lands at (256, -220, 0). Index 10 and above continue the second row
            // to the right.
            Vector3 targetVal;
            if(i<5){
                targetVal = new Vector3( ( listIntervalHorizontal * i ) , 0f , 0f );
            }
            else{                    
                targetVal = new Vector3( ( listIntervalHorizontal * (i-5)) , -listIntervalVertical , 0f );
            }
            listObj.transform.localPosition = targetVal;

            listWidgetList.Add( listObj.GetComponent< UIWidget >() );
            LogHelper.Log( "AvalonGacha : i : " + i );
        }

        this.m_manaNum = total_mana;
        LogHelper.Log( "AutoDecomp : m_manaNum : " + this.m_manaNum );

        // The decompose button shows when any mana was gained or the play reported flgLimitOver;
        // in the flgLimitOver case its click shows a message instead.
        if ( 0 < this.m_manaNum || masterDataManager.Instance.GachaPlay.flgLimitOver )
        {
            this.AutoManaDecompButton.SetActive( true );
        }
        else
        {
            this.AutoManaDecompButton.SetActive( false );
        }

        // 個数制限超えた結果に入っていたら表記
        labelLimitMaxNotice.gameObject.SetActive( this.CheckIsCardInPresentBox()  );

        // Category 16 uses the raid message key; a missing message or label leaves the text
        // unchanged.
        if ( categoryId == 16 ) { // ガチャカテゴリがレイド武具ガチャの場合（1の位が16）はMAXになった際の告知文言を変更
            SimpleMessageData msg = masterDataManager.Instance.GetSimpleMessageForKey("GACHA_LIMIT_EXCEEDED_RESULT_RAID" );
            if ( msg != null && this.labelLimitMaxNotice != null ){
                this.labelLimitMaxNotice.text = msg.Message;
            }
        }
        else
        {
            SimpleMessageData msg = masterDataManager.Instance.GetSimpleMessageForKey("GACHA_LIMIT_EXCEEDED_RESULT" );
            if ( msg != null && this.labelLimitMaxNotice != null ){
                this.labelLimitMaxNotice.text = msg.Message;
            }
        }
        // Registers the entry widgets in group 0 with FadeInList, which plays the result sound
        // effect.
        Canvas.AddTargetList( 0 , listWidgetList , this.FadeInList , null );


        // i runs from 0 through 5, so this waits six frames before the table reposition.
        for ( int i = 0 ; i <= 5 ; i ++ )
        {
            yield return null;
        }

        table.repositionNow = true;

        yield return null;

        UILayoutOrder.AdjustLayout( this.gameObject );
        yield return new WaitForSeconds( 1.5f );

        // After the 1.5 second pause, the canvas fades in only once CountUpLoadedImage has been
        // called Times times.
        while (this.loadedImage < masterDataManager.AnimationGachaData.Times)
        {
            yield return null;
        }

        this.StartCoroutineSafe(Canvas.FadeIn(false));
    }
    #endregion

    private void FadeInList()
    {
        SoundManager.SeStagingPlay("gacha_result", 1.0f , false);
    }

    /// <summary>
    /// Sums assetNum over divideReward entries whose assetCategoryId is 2; a null autoDivide gives
    /// 0. Rewards (2, 30), (1, 5) and (2, 20) give 50.
    /// </summary>
    private int CheckDecompManaNum( int i )
    {
        int mana = 0;

        if ( masterDataManager.Instance.GachaPlay.hitCard[ i ].autoDivide == null )
        {
            return mana;
        }

        for ( int j = 0 ; j < masterDataManager.Instance.GachaPlay.hitCard[ i ].autoDivide.divideReward.Count ; ++j )
        {
            uGachaAsset gaAsset = masterDataManager.Instance.GachaPlay.hitCard[ i ].autoDivide.divideReward[ j ];

            if ( gaAsset.assetCategoryId == 2 )
            {
                mana += gaAsset.assetNum;
            }
        }

        return mana;
    }

    /// <summary>
    /// Counts entry image callbacks; SetView waits until it reaches Times.
    /// </summary>
    private int loadedImage = 0;
    private void CountUpLoadedImage()
    {
        this.loadedImage++;
    }

    /// <summary>
    /// Returns true at the first hit card with prizeFlg 1, and false when there is none or the list
    /// is empty.
    /// </summary>
    private bool CheckIsCardInPresentBox()
    {
        for ( int i = 0 ; i < masterDataManager.Instance.GachaPlay.hitCard.Count ; ++i )
        {
            if ( masterDataManager.Instance.GachaPlay.hitCard[ i ].prizeFlg == 1 )
            {
                return true;
            }
        }

        return false;
    }

    #region ボタンのコールバック

    /// <summary>
    /// 自動分解したカードと、アイテムの表示ボタン.
    /// </summary>
    private void OnClick_DecompResultButton()
    {
        // On flgLimitOver only the message dialog opens, saying that decomposition failed at the
        // mana cap and the gear went to the present box.
        if ( masterDataManager.Instance.GachaPlay.flgLimitOver )
        {
            string msg = "マナの所持上限数を超えるため武具の自動分解ができませんでした\n自動分解できなかった武具はプレゼントボックスに送られました";
            UIDialogMsg.ShowDialog( "" , msg );

            return;
        }

        UIDialogGachaAutoDecompResult dialog = RsGUIManager.ReqDialog<UIDialogGachaAutoDecompResult>("Gacha/UIDialogGachaAutoDecompResult");

        if ( dialog != null  )
        {
            // manaNum is set only when the request returned a dialog.
            dialog.manaNum  = this.m_manaNum;
        }
    }


    private void OnClick_TouchObject()
    {
        // Callback runs before the close starts.
        if (this.Callback != null)
        {
            this.Callback();
        }
        LogHelper.Log( "AvalonGacha : Callback : " + this.Callback );
        this.OnClick_BackButton();
    }

    // ダイアログを閉じる
    public override void OnClick_BackButton()
    {
        this.StartCoroutineSafe(this.FadeOut());
    }

    private IEnumerator FadeOut()
    {
        base.OnClick_BackButton();

        yield return null;
    }

    #endregion
}

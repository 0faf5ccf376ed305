/*
 * Shows per-slot draw rates for a gacha theme. Boot stores the theme ids, type id, multi count and
 * step numbers, then starts SetView. SetView reads the main theme, its red and blue crystal price
 * flags and its step data from master data, sets the title, and lets DisplayData7 choose which of
 * three slots (single, multi, special) get a theme id. Each slot with a nonzero id is filled from
 * its gacha_local_discharge_m row or hidden, and the table is repositioned one frame after layout.
 * Slot index i ties themeIds, titleArray and gachaProbabilities together.
 */
using System.Collections;
using UnityEngine;

public class UIDialogGachaProbability : UIDialog
{
    public const int PROBABILITY_SINGLE = 0;
    public const int PROBABILITY_MULTI = 1;
    public const int PROBABILITY_SPECIAL = 2;

    int mainThemeId    = 0;
    int specialThemeId = 0;
    int typeId         = 0;
    int mainStepNum    = 0;
    int specialStepNum = 0;

    int multiCount     = 10;

    [SerializeField]
    UICanvasWidgetBase Canvas = null;

    [SerializeField]
    UILabel     labelTitle          = null;

    [SerializeField]
    UITable table = null;

    [SerializeField]
    UIPartsGachaProbability[]   gachaProbabilities  = null;

    /// <summary>
    /// Theme id per slot, in single, multi, special order; 0 means the slot is hidden. Only the
    /// Set* methods write it.
    /// </summary>
    int[]       themeIds                = new int[ 3 ];

    protected override IEnumerator Init()
    {
        Canvas.CanvasIn();
        yield break;
    }

    protected override void OnShown()
    {
        base.OnShown();

        this.StartCoroutineSafe(Canvas.FadeIn(false));
    }

    public void Boot( int mainThemeId , int specialThemeId = 0 , int typeId = 0 , int multiCount = 10 , int mainStepNum = 0, int specialStepNum = 0 )
    {
        this.mainThemeId        = mainThemeId;
        this.mainStepNum        = mainStepNum;
        this.specialThemeId     = specialThemeId;
        this.specialStepNum     = specialStepNum;
        this.typeId             = typeId;
        this.multiCount         = multiCount;

        this.StartCoroutineSafe(SetView());
    }

    bool                isMainRed;
    bool                isMainBlue;
    GachaLocalStepData  mainStepData;

    IEnumerator SetView()
    {
        GachaThemeData  mainTheme               = masterDataManager.Instance.GetGachaThemeData( mainThemeId );

        // 0 fills single and multi (and maybe special), 1 only single, 2 only multi; any other
        // value assigns no slot.
        int             buttonTypeId            = mainTheme.DisplayData7;

        isMainRed                               = (bool)masterDataManager.Instance.GetGachaThemePriceTypeData( mainThemeId , GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL );
        isMainBlue                              = (bool)masterDataManager.Instance.GetGachaThemePriceTypeData( mainThemeId , GachaThemePriceTypeData.ASSET_VALUE.BLUE_CRYSTAL );

        // May be null; SetMulti and SetSingleAndMulti then treat multiButtonType as 0.
        mainStepData                            = masterDataManager.Instance.GetGachaLocalStepData( mainThemeId , mainStepNum , true );

        // タイトル決定
        {
            GachaLocalDischargeData data        = masterDataManager.Instance.MasterGachaLocalDischargeList.Find( ( x ) =>  { return x.GachaThemeId == mainThemeId && x.GachaTypeId == typeId; } );

            // With no matching row the error is logged and labelTitle keeps its current text.
            if ( data == null )
            {
                LogHelper.LogError( "illigal theme id, no exist @ gacha_local_discharge_m : " + mainThemeId );
            }
            else
            {
                labelTitle.text                 = data.GachaTitle;
            }
        }

        // どの方法で引けるかを決定
        switch ( buttonTypeId )
        {
        case 0:
            SetSingleAndMulti();
            break;

        case 1:
            SetSingle();
            break;

        case 2:
            SetMulti();
            break;
        }

        string[]    titleArray  = new string[]  {   "ガチャ"                       ,
                                                    multiCount + "連ガチャ"        ,
                                                    "スペシャル10連ガチャ"    };

        // Counts slots with a positive id; when exactly one is set, its section title is blanked.
        // For example, DisplayData7 = 1 with a red price leaves only slot 0, which is shown
        // untitled.
        int countThemeIds = 0;
        foreach( int id in themeIds )
        {
            if( id > 0 ){
                countThemeIds ++;
            }
        }

        for (int i = 0; i < themeIds.Length; i++)
        {
            int themeId = themeIds[ i ];

            // 該当する抽せんをしないならば非表示
            if ( themeId == 0 )
            {
                gachaProbabilities[ i ].gameObject.SetActive( false );
            }
            else
            {
                // gacha_local_discharge_m からデータを取得
                GachaLocalDischargeData    data        = masterDataManager.Instance.MasterGachaLocalDischargeList.Find( ( x ) =>  { return x.GachaThemeId == themeId && x.GachaTypeId == typeId; } );

                if ( data == null )
                {
                    LogHelper.LogError( "illigal theme id, no exist @ gacha_local_discharge_m : " + themeId );
                    gachaProbabilities[ i ].gameObject.SetActive( false );
                }
                else
                {
                    string title = titleArray[ i ];
                    if(countThemeIds == 1){
                        title = "";
                    }
                    gachaProbabilities[ i ].SetView( title , data.GetCntxList() );
                    gachaProbabilities[ i ].gameObject.SetActive( true );
                }
            }
        }

        UILayoutOrder.AdjustLayout ( this.gameObject );

        // The table reposition is requested one frame after the slots are toggled and the layout
        // adjusted.
        yield return null;

        table.repositionNow = true;
    }

    void SetSingle()
    {
        if ( isMainRed || isMainBlue )
        {
            themeIds[ 0 ]   = mainThemeId;
        }
    }

    void SetMulti()
    {
        if ( isMainRed || isMainBlue )
        {
            int multiIndex  = 1;
            // multiButtonType 1 moves the main theme from the multi slot to the special slot, e.g.
            // step data with type 1 sets themeIds[2] instead of themeIds[1].
            int button4Type = ( mainStepData == null ) ? 0 : mainStepData.multiButtonType;

            if ( button4Type == 1 )
            {
                multiIndex  = 2;
            }

            themeIds[ multiIndex ] = mainThemeId;
        }
    }

    void SetSingleAndMulti()
    {
        if ( isMainRed || isMainBlue )
        {
            themeIds[ 0 ] = mainThemeId;
            themeIds[ 1 ] = mainThemeId;
        }

        // This special-slot branch runs even when the main theme has neither crystal price. A
        // special id of 0, or one equal to the main id, reuses the main theme only for
        // multiButtonType 1; a distinct special id is used only when its own red crystal price
        // data is true.
        if ( mainThemeId == specialThemeId || specialThemeId == 0 )
        {
            int button4Type = ( mainStepData == null ) ? 0 : mainStepData.multiButtonType;

            if ( button4Type == 1 )
            {
                themeIds[ 2 ] = mainThemeId;
            }
        }
        else
        {
            if ( (bool)masterDataManager.Instance.GetGachaThemePriceTypeData( specialThemeId , GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL ) )
            {
                themeIds[ 2 ] = specialThemeId;
            }
        }
    }

    public override void OnClick_BackButton()
    {
        this.StartCoroutineSafe(this.FadeOut());
    }

    private IEnumerator FadeOut()
    {
        base.OnClick_BackButton();

        yield return null;
    }
}

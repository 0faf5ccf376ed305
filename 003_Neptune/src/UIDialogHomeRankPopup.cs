/*
 * Shows the player's rank, experience progress, weapon count, mana and both paid and free
 * crystals. Init requests crystal details and waits for the reply. On success DisplayRankInfo
 * fills every label from masterDataManager, not from the response object, and an error closes the
 * dialog. The canvas then enters, and OnShown fades it in.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;


/// <summary>
/// ランク情報表示用のダイアログ
/// </summary>
public class UIDialogHomeRankPopup : UIDialog 
{
	#region フィールド変数
    [SerializeField] private UICanvasWidgetBase             canvas;
	[SerializeField] protected UILabel						labelRank;
	[SerializeField] protected UIPartsGauge					ExpGauge;
	[SerializeField] private UIBar							barExp;		/// EXPバー
	[SerializeField] protected UILabel						labelNextPoint;
	[SerializeField] protected UILabel						labelWeapons;
	[SerializeField] protected UILabel						labelMana;
    [SerializeField] protected UILabel                      labelTotalCrystal;
    [SerializeField] protected UILabel                      labelFreeCrystal;
    [SerializeField] protected UILabel                      labelChargeCrystal;
    [SerializeField] protected UILabel                      labelPaymentBlueCrystal;
    [SerializeField] protected UILabel                      labelFreeBlueCrystal;
    [SerializeField] protected GameObject                   Obj_Red_Payment;
    [SerializeField] protected GameObject                   Obj_Red_Free;
    [SerializeField] protected GameObject                   Obj_Blue_Payment;
    [SerializeField] protected GameObject                   Obj_Blue_Free;
    [SerializeField] protected UITable                      Table_Red;
    [SerializeField] protected UITable                      Table_Blue;

    #endregion

    #region プロパティ変数
    private int expNum;		/// 加算経験値量
	private int expMaxNum;	/// 必要経験値量
	
	/// <summary>
	/// Setting the value also pushes it to the gauge when one is assigned.
	/// </summary>
	public int ExpNum
	{
		get{ return expNum; }
		set
		{
			expNum = value;
			if(ExpGauge!=null) ExpGauge.GaugeNum = expNum;
		}
	}
	
	/// <summary>
	/// Same pattern for the gauge maximum.
	/// </summary>
	public int ExpMaxNum
	{
		get{ return expMaxNum; }
		set
		{
			expMaxNum = value;
			if(ExpGauge!=null) ExpGauge.GaugeMax = expMaxNum;
		}
	}
	#endregion
	
     /// <summary>
    /// 初期化処理
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator Init()
    {
        // APIアクセス
        APIRequestOptionCrystalDetail request = new APIRequestOptionCrystalDetail();
        // The coroutine waits for the request to finish before the canvas enters.
        yield return APIAgent.Instance.Access<uCrystalDetail>(
            request,
            uCrystalDetail => cbSuccess( uCrystalDetail ),
            error=> cbError( error )
            );

        yield return null;

        canvas.CanvasIn();
    }

    protected override void OnShown()
    {
        base.OnShown();

        RsUtil.StartCoroutineSafe( this, canvas.FadeIn( false ) );
    }

    /// <summary>
    /// The response is not read; the display uses the master data instead.
    /// </summary>
    private void cbSuccess( uCrystalDetail res )
    {
        // 情報更新
        DisplayRankInfo();
    }
	private void cbError( APIError e )
    {
        OnClick_BackButton();
    }

    
	
	#region public関数.
    /// <summary>
    /// ランク情報表示.
    /// </summary>
    protected void DisplayRankInfo()
    {
        /// ランク
        int currentLevel = masterDataManager.Instance.UserStatus.playerInfo.level;
        labelRank.text = currentLevel.ToString();

         //有料無料
        var status          = masterDataManager.Instance.UserStatus.playerInfo;
        // The bar runs from this level's experience threshold to the next level's threshold.
        // Example: thresholds of 1000 and 1500 with 1200 exp give min 1000, max 1500, value 1200,
        // and 300 shown as remaining.
        var currentUserLevel = masterDataManager.Instance.GetUserExperienceData( status.level );
        var nextUserLevel  = masterDataManager.Instance.GetUserExperienceData( status.level+1 );
        if( currentUserLevel != null )
        {
            barExp.ValueMin = currentUserLevel.ExperienceNum;
        }
        // With no data for the next level, the remainder stays 0, ValueMax is left unchanged and
        // the label is cleared.
        int remExperienceNum = 0;
        if( nextUserLevel != null )
        {
            remExperienceNum = nextUserLevel.ExperienceNum - masterDataManager.Instance.UserStatus.playerInfo.exp;
            barExp.ValueMax = nextUserLevel.ExperienceNum;
        }
        barExp.Value = masterDataManager.Instance.UserStatus.playerInfo.exp;

        /// 経験値
        if( remExperienceNum > 0 )
        {
            // [FBD101] and [-] wrap the number in an NGUI color. The format adds thousands
            // separators, so 12345 becomes "12,345".
            labelNextPoint.text = "[FBD101]"+string.Format( "{0:#,0}", remExperienceNum )+"[-]Exp";
        }
        else
        {
            labelNextPoint.text = string.Empty;
        }
        /// 武器
        labelWeapons.text       = masterDataManager.Instance.UserStatus.playerInfo.userCardCount + "/" + masterDataManager.Instance.UserStatus.playerInfo.cardMaxCount;
        /// マナ
        labelMana.text          = string.Format( "{0:#,0}", masterDataManager.Instance.UserStatus.playerInfo.gamemoney );
        /// 有償原石数
        labelChargeCrystal.text = string.Format( "{0:#,0}", masterDataManager.Instance.UserCrystalDetail.paymentCrystalNum );
        /// 無償原石数
        labelFreeCrystal.text   = string.Format( "{0:#,0}", masterDataManager.Instance.UserCrystalDetail.freeCrystalNum );
        /// 有償聖晶石数
        labelPaymentBlueCrystal.text   = string.Format( "{0:#,0}", masterDataManager.Instance.UserCrystalDetail.paymentCrystalNumBlue );
        /// 無償聖晶石数
        labelFreeBlueCrystal.text   = string.Format( "{0:#,0}", masterDataManager.Instance.UserCrystalDetail.freeCrystalNumBlue );

        /// 有償紅表示
        if( Obj_Red_Payment != null )
        {
            Obj_Red_Payment.SetActive( masterDataManager.Instance.UserCrystalDetail.showPaymentCrystal );
        }
        /// 無償紅表示
        if( Obj_Red_Free != null )
        {
            Obj_Red_Free.SetActive( masterDataManager.Instance.UserCrystalDetail.showFreeCrystal );
        }
        /// 有償蒼表示
        if( Obj_Blue_Payment != null )
        {
            Obj_Blue_Payment.SetActive( masterDataManager.Instance.UserCrystalDetail.showPaymentCrystalBlue );
        }
        /// 無償蒼表示
        if( Obj_Blue_Free != null )
        {
            Obj_Blue_Free.SetActive( masterDataManager.Instance.UserCrystalDetail.showFreeCrystalBlue );
        }

        // Tables are laid out again after rows are toggled, so hidden rows leave no gap.
        if( Table_Red != null ) Table_Red.Reposition();
        if( Table_Blue != null ) Table_Blue.Reposition();
    }
	
	#endregion// public関数.
}

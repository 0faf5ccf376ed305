//
// UIScreenGachaTop.cs
//  Created on 2014/12/04.
//

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the gacha top screen. OnAwake sends one batched server request, and Init waits for its
/// success flag before building the theme list, syncing the saved banner slots, creating the banner
/// panels, setting the marquee and filling the currency labels. Master themes get the per-user time
/// windows laid over them, and each theme that is currently visible creates one panel prefab under
/// the table, which is then sorted by display priority. The canvas fades the panels in and
/// schedules one delayed sound per panel, which StopSE can cancel. While IsUpdateGachaBanner is
/// true, OnUpdate runs a cleanup that destroys panels flagged as ended and re-sorts the rest.
/// </summary>
public class UIScreenGachaTop : UIScreen {

  #region define

  private int gachaNum;

  [SerializeField] private UILabel CrystalNum;

  [SerializeField] private UILabel CrystalFreeNum;

  [SerializeField] private UILabel labelStoneNum;

  [SerializeField] private UIPartsGachaTable gachaBannerTable;

  /// <summary>
  /// Holds at most one panel per gachaTopId, because CreateGachaBanner searches it first. Its count
  /// also sets how many card sounds CanvasInit schedules, and UpdateGachaBanner prunes it.
  /// </summary>
  private List<UIPartsGachaPanel> gachaBannerlList = new List<UIPartsGachaPanel>();
  public bool IsUpdateGachaBanner {
    get {
      return this.isUpdateGachaBanner;
    }
    set {
      this.isUpdateGachaBanner = value;
    }
  }
  /// <summary>
  /// Cleared only at the end of UpdateGachaBanner, after its one-frame wait, so OnUpdate can start
  /// that coroutine on more than one frame.
  /// </summary>
  private bool isUpdateGachaBanner;

  private bool isFinishedCanvasFade;

  [SerializeField]
  private UICanvasWidgetBase canvas;

  /// <summary>
  /// Handles of the delayed sound coroutines from CanvasInit, kept so StopSE can stop them. Each
  /// CanvasInit call adds more handles, and only StopSE empties the list.
  /// </summary>
  private List<Coroutine> coroutineSEs = new List<Coroutine>();

  [SerializeField]
  private AnimationTransformController AnimController;

  [SerializeField]
  protected UIScrollStringFont marquee;

  private List<APIResponseGachaTheme> themeList;

  protected List<string> marqueeTextList;

  /// <summary>
  /// The getter returns the first entry, or null before any list is set. The setter replaces the
  /// whole list with a single entry. StartMarquee uses this list when the marquee has no text yet.
  /// </summary>
  protected string DefaultMarquee {
    get {
      return (this.marqueeTextList != null) ? this.marqueeTextList[0] : null;
    }
    set {
      this.marqueeTextList   = new List<string>();
      this.marqueeTextList.Add( value );
    }
  }

  #endregion

  #region OnAwake

  /// <summary>
  /// Set only by the success callback. If the request fails, nothing sets it, so Init keeps waiting
  /// and IsWaitInit stays true.
  /// </summary>
  private bool isLoad;

  protected override void OnAwake() {
    base.OnAwake();

    //
    // load
    //
    this.isLoad   = false;

    //
    // prepare
    //
    this.IsWaitInit = true;

    List<APIRequestBase> requestList  = new List<APIRequestBase>();
    // Passing 0 leaves gachaThemeId unset on the user request.
    RequestGachaThemeList( requestList , 0 );
    requestList.Add( new APIRequestSystemGetTime() );
    APIRequestUserMarquee apiRequestUserMarquee = new APIRequestUserMarquee();
    apiRequestUserMarquee.SetCategory( APIRequestUserMarquee.CATEGORY.GACHA_TOP );
    requestList.Add( apiRequestUserMarquee );

    APIRequestSystemUserMonitor apiRequestSystemUserMonitor = new APIRequestSystemUserMonitor();
    apiRequestSystemUserMonitor.monitorId = 300001;
    requestList.Add( apiRequestSystemUserMonitor );

    APIRequestDatabaseUnityConstList apiRequestDatabaseUnityConstList = new APIRequestDatabaseUnityConstList();
    apiRequestDatabaseUnityConstList.unityKeyList   = new List<string>();
    apiRequestDatabaseUnityConstList.unityKeyList.Add("gachaTopBannerList");
    apiRequestDatabaseUnityConstList.unityKeyList.Add("gachaRaidSuffixWord");
    requestList.Add( apiRequestDatabaseUnityConstList );

    //
    // access
    //
    APIAgent.Instance.Access<APIResponseGacha>(
      requestList,
      delegate( APIResponseGacha res ) {
        this.isLoad     = true;
        this.IsWaitInit   = false;
      },
      delegate( APIError e ) { }
      );
  }

  /// <summary>
  /// The order matters. themeList must exist before UpdateGachaBannerList and SetGachaBanner read
  /// it, and SetView runs last so canvas.CanvasIn starts after the panels are registered with the
  /// canvas.
  /// </summary>
  protected override IEnumerator Init() {
    SoundManager.BgmCrossFade( SoundManager.BGM_ID._BGM017 );
    RsGUIManager.PoolPrefabUI<UIPartsGachaDischargeCatalogList>("UIPartsGachaDischargeCatalogList");
    while( !isLoad ) {
      yield return null;
    }

    themeList = GetGachaThemeList( masterDataManager.Instance.GachaThemeList , masterDataManager.Instance.GachaUserThemeList );
    UpdateGachaBannerList();

    SetGachaBanner();
    SetMarquee();

    SetView();
  }
  #endregion

  /// <summary>
  /// Starts a new cleanup coroutine on every frame while the flag stays set.
  /// </summary>
  protected override void OnUpdate() {
    if ( IsUpdateGachaBanner ) {
      RsUtil.StartCoroutineSafe( this, UpdateGachaBanner() );
    }
  }

  protected override void OnDestroy() {
    base.OnDestroy();

    // Releases the pool that Init sets up with the same prefab name.
    RsGUIManager.ReleasePrefabUI("UIPartsGachaDischargeCatalogList");
  }

  void SetView() {
    this.DefaultMarquee   = "ブルークリスタル・レッドクリスタル・次元石を使って、強力武具や各種アイテムを手に入れよう！";

    CrystalNum.text     = NumberDisp.Instance.ConvNum( masterDataManager.Instance.UserStatus.playerInfo.crystal , 4 , false , true );
    CrystalFreeNum.text   = NumberDisp.Instance.ConvNum( masterDataManager.Instance.UserStatus.playerInfo.crystalFree , 4 , false , true );

    // The stone label shows the owned count over the maximum for item 33. With no user item, the
    // count is 0. For example, 1234 owned with a max of 5000 gives "1,234/5,000". The label is
    // left unchanged when the item data or the label is missing.
    var    useritemdata = masterDataManager.Instance.GetUserItem(33);
    var    nowstonenum  = ( useritemdata == null )? 0 : useritemdata.itemLife;
    var    itemdata     = masterDataManager.Instance.GetItemData(33);
    if ( itemdata != null && labelStoneNum != null ) {
      labelStoneNum.text = string.Format( "{0:#,0}" , nowstonenum ) + string.Format( "/{0:N0}" , ( itemdata.ItemLifeMax ) );
    }

    if ( canvas != null ) {
      canvas.CanvasIn();
    }
  }

  #region Show

  protected override void OnShown() {
    base.OnShown();

    RsUtil.StartCoroutineSafe( this, CanvasInit() );
    if( AnimController != null) {
      AnimController.AnimationSequence();
    }
  }

  /// <summary>
  /// For N panels, i runs from 1 to N, and the canvas gives the delay for each index. Each sound
  /// therefore plays in step with that panel's fade. Nothing is scheduled when canvas is null.
  /// </summary>
  private IEnumerator CanvasInit() {
    if ( canvas != null ) {
      RsUtil.StartCoroutineSafe( this, canvas.FadeIn( false ) );

      for ( int i = 1; i < gachaBannerlList.Count + 1; ++i ) {
        float waitTime = canvas.GetWaitTime( i, false );
        Coroutine coroutine = RsUtil.StartCoroutineSafe( this, PlaySE( waitTime, "gacha_card_01") );
        coroutineSEs.Add( coroutine );
      }
    }

    yield break;
  }

  #endregion

  void OnClick_ToShop() {
    UISupporter.OnClick_ToShop( this.ShopCallback );
  }

  /// <summary>
  /// Runs after the shop closes. It refreshes the currency labels, which may have changed, and
  /// replays the fade and the sounds.
  /// </summary>
  void ShopCallback() {
    this.SetView();
    RsUtil.StartCoroutineSafe( this, this.CanvasInit() );
  }

  #region gachaBanner

  /// <summary>
  /// Resolves each theme to its theme data, then uses DisplayData1 as the top id to find the top
  /// data. Themes missing either record are skipped. SetNewGachaBanner must run before SortTable,
  /// because OnReposition reads newMark.
  /// </summary>
  private void SetGachaBanner() {
    foreach ( var gachaTheme in this.themeList ) {
      int gachaThemeId    = gachaTheme.gachaThemeId;
      var gachaThemeData  = masterDataManager.Instance.GetGachaThemeData( gachaThemeId );
      if ( gachaThemeData == null ) {
        continue;
      }
      int gachaTopId    = gachaThemeData.DisplayData1;
      var gachaTopData  = masterDataManager.Instance.GetGachaTopData( gachaTopId );
      if ( gachaTopData == null ) {
        continue;
      }

      this.CreateGachaBanner( gachaTopData , gachaThemeData , gachaTheme );
    }
    this.SetNewGachaBanner();
    this.SortTable();
    this.SetCanvas();
  }

  public void CreateGachaBanner( GachaTopData gachaTopData , GachaThemeData gachaThemeData , APIResponseGachaTheme gachaTheme ) {
    // DateTime.Parse throws a FormatException if the server time string cannot be parsed.
    System.DateTime now   = System.DateTime.Parse( masterDataManager.Instance.UserTime.dateTime );

    // Any empty time string skips the theme. The exec times are only checked for emptiness here
    // and are never compared with now.
    if ( gachaTheme.displayStartTime == string.Empty || gachaTheme.displayEndTime == string.Empty ||
        gachaTheme.execStartTime == string.Empty || gachaTheme.execEndTime == string.Empty ) {
      return;
    }

    // If a panel for this top id already exists, only its theme is replaced. Two themes that share
    // one top data therefore produce a single panel, and the last theme wins.
    UIPartsGachaPanel gachaBanner  = this.gachaBannerlList.Find( x => x.gachaTopId == gachaTopData.GachaTopId );
    if ( gachaBanner == null ) {
      //
      // get times
      //
      System.DateTime displayStartTime  = System.DateTime.Parse( gachaTheme.displayStartTime );
      System.DateTime displayEndTime    = System.DateTime.Parse( gachaTheme.displayEndTime );

      //
      // check exclusion
      //
      if ( now.CompareTo( displayStartTime ) < 0 || now.CompareTo( displayEndTime ) > 0 ) {
        return;
      }

      if ( gachaTheme.forceNotDisplayFlg == 1 || gachaTheme.forceNotExecFlg == 1 ) {
        return;
      }


      //
      // create
      //
      int bannerNo    = RsSingleton<masterDataManager>.Instance.GachaTopBannerList.GetSize(gachaTheme.gachaThemeId);
      if ( bannerNo < 0 ) {
        bannerNo = gachaTopData.DisplayData2;
      }

      string prefabName   = string.Format( "Gacha/UIPartsGachaPanel_{0:000}" , bannerNo );
      gachaBanner       = RsGUIManager.CreateUI<UIPartsGachaPanel>( prefabName , gachaBannerTable.transform );
      // If the prefab fails to load, no panel is added to the list.
      if ( gachaBanner != null ) {
        gachaBanner.SetView( this , gachaTopData , gachaThemeData , gachaTheme );
        this.gachaBannerlList.Add( gachaBanner );
      }
    } else {
      gachaBanner.gachaTheme    = gachaTheme;
    }
  }

  /// <summary>
  /// Runs the same visibility checks as CreateGachaBanner, but without the panel lookup or
  /// creation. It is static, so other screens can call it with only a theme.
  /// </summary>
  public static bool IsGachaOpen(APIResponseGachaTheme gachaTheme) {
    System.DateTime now   = System.DateTime.Parse( RsSingleton<masterDataManager>.Instance.UserTime.dateTime );

    if (gachaTheme.displayStartTime == string.Empty || gachaTheme.displayEndTime == string.Empty ||
        gachaTheme.execStartTime == string.Empty || gachaTheme.execEndTime == string.Empty) {
      return false;
    }


    System.DateTime displayStartTime  = System.DateTime.Parse(gachaTheme.displayStartTime);
    System.DateTime displayEndTime    = System.DateTime.Parse(gachaTheme.displayEndTime);

    //
    // check exclusion
    //
    if (now.CompareTo(displayStartTime) < 0 || now.CompareTo(displayEndTime) > 0) {
      return false;
    }

    if (gachaTheme.forceNotDisplayFlg == 1 || gachaTheme.forceNotExecFlg == 1) {
      return false;
    }

    return true;
  }

  public void SetNewGachaBanner() {
    foreach ( var gachaBanner in this.gachaBannerlList ) {
      gachaBanner.newMark   = gachaBanner.IsNewGachaBanner();
    }
  }

  public IEnumerator UpdateGachaBanner() {
    //
    // delete
    //
    this.gachaBannerlList.RemoveAll(
      delegate( UIPartsGachaPanel banner ) {
        if ( banner.isDisplayEnd ) {
          // Unity destroys objects at the end of the frame. The one-frame yield below lets these
          // children leave the table before SortTable repositions it.
          DestroyObject( banner.gameObject );
          return  true;
        }
        return  false;
      }
      );

    yield return null;

    //
    // sort
    //
    this.SortTable();

    this.IsUpdateGachaBanner    = false;
  }

  /// <summary>
  /// Clears the badges before the table repositions, and OnReposition restores them afterwards.
  /// </summary>
  private void SortTable() {
    //
    // reset view
    //
    foreach ( var gachaBanner in this.gachaBannerlList ) {
      gachaBanner.SetUiCommonNew(false);
      gachaBanner.SetOval(false);
    }

    //
    // sort
    //
    this.gachaBannerTable.onCustomSort  = delegate( Transform a , Transform b ) {
      UIPartsGachaPanel aBanner = a.GetComponent<UIPartsGachaPanel>();
      UIPartsGachaPanel bBanner = b.GetComponent<UIPartsGachaPanel>();
      // Sorts in descending order of displayPriority, and children without a panel count as -1.
      // For example, with a at 10 and b at 20, 20.CompareTo(10) is 1, so a is placed after b.
      return  ( ( bBanner == null ? -1 : bBanner.displayPriority ) ).CompareTo( ( aBanner == null ? -1 : aBanner.displayPriority ) );
    };
    this.gachaBannerTable.onReposition = new UITable.OnReposition(OnReposition);
    this.gachaBannerTable.Reposition();
  }

  private void OnReposition() {
    //
    // reset view
    //
    foreach ( var gachaBanner in this.gachaBannerlList ) {
      gachaBanner.SetUiCommonNew(gachaBanner.newMark);
      // The oval shows only when a panel is both new and has its oval mark set.
      gachaBanner.SetOval(gachaBanner.newMark && gachaBanner.ovalMark);
    }

  }

  /// <summary>
  /// Registers the widget of every table child that has a panel with canvas group 0, in child
  /// order. This order is what GetWaitTime indexes later.
  /// </summary>
  private void SetCanvas() {
    List<UIWidget>  widgetList = new List<UIWidget>();
    List<Transform> childList = this.gachaBannerTable.GetChildList();
    foreach ( var child in childList ) {
      UIPartsGachaPanel gachaBanner = child.GetComponent<UIPartsGachaPanel>();
      if ( gachaBanner == null ) continue;

      widgetList.Add( child.GetComponent<UIWidget>() );
    }

    canvas.AddTargetList( 0, widgetList );
  }

  private IEnumerator PlaySE(float waitTime, string id) {
    yield return new WaitForSeconds(waitTime);
    SoundManager.SeStagingPlay( id );
  }

  /// <summary>
  /// Stops every pending delayed sound, then stops any card sound that is already playing.
  /// </summary>
  public void StopSE() {
    foreach (Coroutine coroitineSE in coroutineSEs) {
      RsUtil.StopCoroutineSafe(this, coroitineSE);
    }
    coroutineSEs.Clear();
    SoundManager.SeStop( "gacha_card_01" );
  }

  #endregion

  #region gachaBannerKeyList

  /// <summary>
  /// Keeps the saved banner slots in step with the current themes. A key of 0 marks an empty slot.
  /// Themes not found in the slots are added with value 0, and slots whose theme is gone have their
  /// key, version and op flag reset. The save is written only when something changed.
  /// </summary>
  private void UpdateGachaBannerList() {
    bool  isUpdated   = false;
    var saveDataManager = RsSingleton<SaveDataManager>.Instance;
    List<int> gachaThemeId  = new List<int>();
    foreach ( var theme in this.themeList ) {
      gachaThemeId.Add( theme.gachaThemeId );
      if ( saveDataManager.SearchGachaBannerList( theme.gachaThemeId ) < 0 ) {
        saveDataManager.GachaBannerListAdd( theme.gachaThemeId , 0 );
        isUpdated = true;
      }
    }
    for ( int i = 0; i < saveDataManager.localSaveData.gachaBannerKey.Length; ++i ) {
      if ( saveDataManager.localSaveData.gachaBannerKey[i] == 0 ) {
        continue;
      }
      if ( gachaThemeId.Contains( (int)saveDataManager.localSaveData.gachaBannerKey[i] ) == false ) {
        saveDataManager.localSaveData.gachaBannerKey[i] = 0;
        saveDataManager.localSaveData.gachaBannerVer[i] = 0;
        saveDataManager.localSaveData.gachaBannerOp[i] = false;
        isUpdated = true;
      }
    }
    if ( isUpdated ) {
      saveDataManager.Save();
    }
  }

  #endregion

  #region marquee

  protected void SetMarquee() {
    this.SetMarquee( masterDataManager.Instance.UserMarquee.MarqueeTextList );
  }

  /// <summary>
  /// If the marquee tween is running, the new list is handed over through TextBuilder to be picked
  /// up later. Otherwise it is applied at once and any pending builder is cleared.
  /// </summary>
  protected void SetMarquee( List<string> list ) {
    if ( this.marquee == null ) {
      return;
    }
    if ( this.marquee.IsTweenRunning(this.marquee.gameObject) ) {
      this.marquee.TextBuilder    = delegate {
        return  list;
      };
    } else {
      this.marquee.TextBuilder    = null;
      this.marquee.SetTextList( list );
    }
  }

  protected void StartMarquee() {
    if ( this.marquee == null ) {
      return;
    }
    if ( this.marquee.text == null ) {
      this.marquee.SetTextList( this.marqueeTextList );
    }
    LogHelper.Log(" ############################## StartMarquee " + this.marquee.text);
    this.marquee.ReStart();
  }


  #endregion


  /// <summary>
  /// A gachaThemeId of 0 or less leaves the user request's id at its default.
  /// </summary>
  public static void RequestGachaThemeList( List<APIRequestBase> requestList , int gachaThemeId = 0 ) {
    requestList.Add( new APIRequestGacha() );
    APIRequestGachaUser apiRequestGachaUser  = new APIRequestGachaUser();
    if ( gachaThemeId > 0 ) {
      apiRequestGachaUser.gachaThemeId   = gachaThemeId;
    }
    requestList.Add( apiRequestGachaUser );
  }

  /// <summary>
  /// Returns an empty list when gacha is null, and the base times when gachaUser is null. Each
  /// master theme passes through Clone, and matching user themes then overwrite all four time
  /// fields. User themes with no matching id are ignored.
  /// </summary>
  public static List<APIResponseGachaTheme> GetGachaThemeList( APIResponseGacha gacha , APIResponseGachaUser gachaUser ) {
    List<APIResponseGachaTheme> themeList = new List<APIResponseGachaTheme>();
    if ( gacha == null ) {
      return themeList;
    }

    foreach ( var gachaTheme in gacha.themeList ) {
      themeList.Add( gachaTheme.Clone() );
    }
    if ( gachaUser != null ) {
      foreach ( var userTheme in gachaUser.themeList ) {
        var  data = themeList.Find( x => x.gachaThemeId == userTheme.gachaThemeId );
        if ( data == null ) {
          continue;
        }

        data.displayStartTime    = userTheme.displayStartTime;
        data.displayEndTime      = userTheme.displayEndTime;
        data.execStartTime     = userTheme.execStartTime;
        data.execEndTime       = userTheme.execEndTime;
      }
    }

    return themeList;
  }
}

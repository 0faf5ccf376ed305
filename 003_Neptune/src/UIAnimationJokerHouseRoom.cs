/*
 * Presents the reward room. SetCard records which cards have a nonzero num and deactivates those
 * in the card tables. OpenCard then fades and slides the whole area, item area, card area and
 * button area in one after another, flashes a white overlay on each recorded card and calls back.
 * State passes between the two through isCardOpenedList, so SetCard or the debug reset must run
 * before OpenCard. Both calls first hide all four areas, and every step is scheduled at call time
 * with AMTween delays and AMInvoke.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIAnimationJokerHouseRoom : AnimatorBase
{
  #region Member variables
  /// <summary>
  /// 全体表示エリア
  /// </summary>
  [SerializeField]
  private UIWidget AllArea;

  /// <summary>
  /// アイテム表示エリア
  /// </summary>
  [SerializeField]
  private UIWidget ItemArea;

  /// <summary>
  /// カード表示エリア
  /// </summary>
  [SerializeField]
  private UIWidget CardArea;

  /// <summary>
  /// 中央の詳しくアイコンと戻るボタン表示エリア
  /// </summary>
  [SerializeField]
  private UIWidget BtnArea;

  [SerializeField]
  private List<GameObject> ToggleCardList;

  [SerializeField]
  private List<UISprite> CardBaseList;

  [SerializeField]
  private List<UISprite> CardBackList;

  [SerializeField]
  private List<Transform> CardFrontList;

  /// <summary>
  /// Flashed by OpenCard and indexed in step with isCardOpenedList, so its count must not exceed
  /// that array's length.
  /// </summary>
  [SerializeField]
  private List<UITexture> CardWhiteList;

  [SerializeField]
  private List<UICompositeToggle> ToggleMarkList;

  [SerializeField]
  private List<UILabel> NumberRightList;

  [SerializeField]
  private List<UILabel> NumberLeftList;

  [SerializeField]
  private List<UITexture> TextureItemList;

  [SerializeField]
  private UITable[] tables;

  /// <summary>
  /// Replaced by SetCard with 14 entries indexed by assetValue - 1, so any serialized value is
  /// discarded.
  /// </summary>
  [SerializeField]
  private bool[] isCardOpenedList;

  [SerializeField]
  private int m_roomMarkId;

  /// <summary>
  /// Set by OpenCard on every call, even to null, and left in place after ExecuteCallback runs it.
  /// </summary>
  private Action m_Callback;
  #endregion

  public void Start()
  {
    this.InitializeAnimation();
  }

  /// <summary>
  /// All four areas start fully transparent until OpenCard fades them in.
  /// </summary>
  private void InitializeAnimation()
  {
    this.AllArea.alpha = 0f;
    this.ItemArea.alpha = 0f;
    this.CardArea.alpha = 0f;
    this.BtnArea.alpha = 0f;
  }

  /// <summary>
  /// assetValue is 1-based and must be 1 to 14 to fit the array. Example: an entry with assetValue
  /// 3 and num 2 sets isCardOpenedList[2] and deactivates ToggleCardList[2]. Entries with num 0 are
  /// skipped, so those cards keep whatever active state they already had.
  /// </summary>
  public void SetCard(List<uJokerRewardStatusData> cardDataList , int roomMarkId)
  {
    // 0 ~ 替わるもの
    isCardOpenedList = new bool[14];
    m_roomMarkId = roomMarkId - 1;

    this.InitializeAnimation();

      LogHelper.Log(">@>@>@>@> isCardOpenedList.Count : " +  isCardOpenedList.Length);

    foreach(uJokerRewardStatusData _cardData in cardDataList)
    {

        LogHelper.Log(">@>@>@>@> SetCard _cardData.num : " + _cardData.num + "  value : " + _cardData.assetValue);
      bool isOpened = (_cardData.num ==0) ? false : true;
      if (!isOpened)
      {
        continue;
      }
        isCardOpenedList[_cardData.assetValue - 1] = isOpened;

      if (isOpened)
      {
        //非アクティブ
        this.ToggleCardList[_cardData.assetValue - 1].gameObject.SetActive(false);
      }
    }
    // Repositioning after deactivation lets the tables lay out the cards that are still active.
    for (int i = 0; i < this.tables.Length; ++i)
    {
      this.tables[i].Reposition();
    }
  }

  /// <summary>
  /// カードをめくっていく演出再生
  /// </summary>
  /// <param name="callback"></param>
  public void OpenCard (Action callback = null)
  {
    // Timeline from the call: the whole area fades in at 0.2 s. The item area at 0.6 s, card area
    // at 0.8 s and button area at 1.0 s each fade in over 0.4 s.
    m_Callback = callback;

    this.InitializeAnimation();

    for (int i = 0; i < this.tables.Length; ++i)
    {
      this.tables[i].Reposition();
    }

    float startDelayTime;
    float startMoveTime;
    Vector3 startPosition;
    Vector3 endPosition;

    startMoveTime = 0.4f;
    //全体エリア
    startDelayTime = 0.2f;
    Component t = this.AllArea;
    PropertyInfo p = t.GetType().GetProperty("alpha");
    AMTween.PropertyTo(t, AMTween.Hash("delay", startDelayTime, "time", startMoveTime, "propertyinfo", p, "from", 0, "to", 1, "easetype", "easeInQuad"));

    //アイテムエリア
    startDelayTime = 0.6f;
    Component t2 = this.ItemArea;
    PropertyInfo p2 = t2.GetType().GetProperty("alpha");
    AMTween.PropertyTo(t2, AMTween.Hash("delay", startDelayTime, "time", startMoveTime, "propertyinfo", p2, "from", 0, "to", 1, "easetype", "easeInQuad"));

    // Each area slides from x = 500 to 0 at a fixed height (190, -111, -361), so it always ends at
    // those coordinates; a slide sound plays 0.1 s after each start.
    startPosition = new Vector3(500f, 190f, 0f);
    endPosition = new Vector3(0f, 190f, 0f);
    Component t3 = this.ItemArea.transform;
    PropertyInfo p3 = t3.GetType().GetProperty("localPosition");
    AMTween.PropertyTo(t3, AMTween.Hash("delay", startDelayTime, "time", startMoveTime, "propertyinfo", p3, "from", startPosition, "to", endPosition, "easetype", "easeInQuad"));
    AMInvoke(this.PlaySeSlideIn, startDelayTime+0.1f);

    //カードエリア
    startDelayTime = 0.8f;
    Component t4 = this.CardArea;
    PropertyInfo p4 = t4.GetType().GetProperty("alpha");
    AMTween.PropertyTo(t4, AMTween.Hash("delay", startDelayTime, "time", startMoveTime, "propertyinfo", p4, "from", 0, "to", 1, "easetype", "easeInQuad"));

    startPosition = new Vector3(500f, -111f, 0f);
    endPosition = new Vector3(0f, -111f, 0f);
    Component t5 = this.CardArea.transform;
    PropertyInfo p5 = t5.GetType().GetProperty("localPosition");
    AMTween.PropertyTo(t5, AMTween.Hash("delay", startDelayTime, "time", startMoveTime, "propertyinfo", p5, "from", startPosition, "to", endPosition, "easetype", "easeInQuad"));
    AMInvoke(this.PlaySeSlideIn, startDelayTime+0.1f);

    //中央のボタン
    startDelayTime = 1f;
    Component t6 = this.BtnArea;
    PropertyInfo p6 = t6.GetType().GetProperty("alpha");
    AMTween.PropertyTo(t6, AMTween.Hash("delay", startDelayTime, "time", startMoveTime, "propertyinfo", p6, "from", 0, "to", 1, "easetype", "easeInQuad"));

    startPosition = new Vector3(500f, -361f, 0f);
    endPosition = new Vector3(0f, -361f, 0f);
    Component t7 = this.BtnArea.transform;
    PropertyInfo p7 = t7.GetType().GetProperty("localPosition");
    AMTween.PropertyTo(t7, AMTween.Hash("delay", startDelayTime, "time", startMoveTime, "propertyinfo", p7, "from", startPosition, "to", endPosition, "easetype", "easeInQuad"));
    AMInvoke(this.PlaySeSlideIn, startDelayTime+0.1f);


    //近い順にフラッシュ
    startDelayTime = 1.6f;
    // At 1.6 s each opened card's overlay rises to 0.8 alpha in 0.2 s and falls back to 0 over the
    // next 0.2 s; the flash sound plays at 1.7 s even when no card is opened.
    startMoveTime = 0.2f;
    for ( int i = 0 ; i < CardWhiteList.Count; ++i ) {
      if (!isCardOpenedList[i])
      {
        continue;
      }

      UITexture texture = this.CardWhiteList[i];
      PropertyInfo property = texture.GetType().GetProperty("alpha");
      AMTween.PropertyTo(texture, AMTween.Hash("delay", startDelayTime, "time", startMoveTime, "propertyinfo", property, "from", 0, "to", 0.8f, "easetype", "easeInQuad"));

      AMTween.PropertyTo(texture, AMTween.Hash("delay", startDelayTime + startMoveTime, "time", startMoveTime, "propertyinfo", property, "from", 0.8f, "to", 0, "easetype", "easeOutQuad"));
    }
    AMInvoke(this.PlaySeCardFlash, startDelayTime+0.1f);


    //リターン設定
    startDelayTime = 1.8f;
    // The callback runs at 1.8 + 0.2 = 2.0 s, when the flash fade-out ends.
    startMoveTime = 0.2f;
    AMInvoke(this.ExecuteCallback, startDelayTime + startMoveTime);
  }

  /// <summary>
  /// Marks every card opened, sizing the array to CardBackList, and turns backs and fronts face
  /// down so Debug Open Cards flashes all of them.
  /// </summary>
  [ContextMenu("Debug Reset Cards")]
  private void Debug_ResetCard()
  {
    this.isCardOpenedList = new bool[this.CardBackList.Count];
    this.InitializeAnimation();
    for ( int i = 0; i < this.CardBackList.Count; ++i) {
      this.CardBackList[i].alpha = 1;
        this.isCardOpenedList[i] = true;
      this.CardBackList[i].transform.localEulerAngles = Vector3.zero;
      this.CardFrontList[i].transform.localEulerAngles = Vector3.zero;
    }
  }

  [ContextMenu("Debug Open Cards")]
  private void Debug_OpenCard()
  {
    OpenCard();
  }

  private void PlaySeSlideIn() {
    SoundManager.SeStagingPlay("ui_status_win", 1f, false);
  }

  private void PlaySeCardFlash() {
    SoundManager.SeStagingPlay("gvg_kunsho_shine", 1f, false);
  }

  private void PlaySeCardRotate() {
    SoundManager.SeStagingPlay("card_03", 1f, false);
  }

  /// <summary>
  /// m_Callback is not cleared here, so the same action runs again if this is scheduled again.
  /// </summary>
  private void ExecuteCallback()
  {
    if (null != m_Callback)
    {
      m_Callback();
    }
  }

}

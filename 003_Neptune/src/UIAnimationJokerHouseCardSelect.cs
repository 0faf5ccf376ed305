/*
 * Drives the card-picking presentation. A grid of card slots slides in, the chosen slot is swapped
 * for a result card that flies to the center and spins open, and when the result is the joker the
 * slots still face down flip over. SetCard fills in slots already picked according to
 * BattleManager and starts a per-card coroutine. The rest is scheduled at call time through
 * AMTween delays and AMInvoke rather than chained. The debug menu entries show the expected order:
 * InitializeAnimation, SetCard and StartCardEnterAnimation, then SetResultCard before
 * StartCardSelectAnimation. The three public animation methods share one pending callback that
 * ExecuteCallback fires once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIAnimationJokerHouseCardSelect : AnimatorBase
{
  #region Member variables

  /// <summary>
  /// Its local y is used by GetResultCardStartPosition to move a grid row into the result card's
  /// coordinate space.
  /// </summary>
  [SerializeField]
  private GameObject CardSet;

  /// <summary>
  /// Indexed in step with CardSetList, CardBackList, CardFrontList, ToggleMarkList and both number
  /// label lists; loops run to CardSetList.Count, so each of these needs at least that many
  /// entries. A slot widget alpha of 0 marks the card chosen in MoveCard, and OpenAllCards skips
  /// it.
  /// </summary>
  [SerializeField]
  private List<GameObject> ToggleCardList;

  [SerializeField]
  private List<UIWidget> CardSetList;

  /// <summary>
  /// A back alpha of 0 means the slot is already face up; SetCard and OpenAllCards set it, and
  /// OpenAllCards reads it to skip slots.
  /// </summary>
  [SerializeField]
  private List<UISprite> CardBackList;

  [SerializeField]
  private List<Transform> CardFrontList;

  [SerializeField]
  private List<UICompositeToggle> ToggleMarkList;

  [SerializeField]
  private List<UILabel> NumberRightList;

  [SerializeField]
  private List<UILabel> NumberLeftList;

  [SerializeField]
  private List<UITexture> TextureItemList;

  [SerializeField]
  private UICompositeToggle ToggleResultCard;

  [SerializeField]
  private GameObject ResultCardSet;

  [SerializeField]
  private GameObject ResultCardBack;

  [SerializeField]
  private UICompositeToggle ToggleResultCardMark;

  [SerializeField]
  private UILabel ResultCardNumberRight;

  [SerializeField]
  private UILabel ResultCardNumberLeft;

  [SerializeField]
  private UITexture ResultCardTextureItem;

  [SerializeField]
  private UICompositeToggle ResultToggle;

  [SerializeField]
  private ParticleActivation EffectHit;

  [SerializeField]
  private ParticleActivation EffectMiss;

  /// <summary>
  /// Repositioned whenever slot state changes so the tables lay out their current contents.
  /// </summary>
  [SerializeField]
  private UITable[] TableCardLists;

  [SerializeField]
  private GameObject InfoText;

  /// <summary>
  /// Used only by DebugSelectAnimation, as the slot to launch from and the card number for the
  /// result.
  /// </summary>
  [SerializeField]
  private int m_Debug_SelectedCardId = 10;

  [SerializeField]
  private int m_Debug_ResultCardId = 14;

  /// <summary>
  /// Zero-based mark index, overwritten by SetCard with roomMarkId - 1 and applied to every mark
  /// that is shown, including the result card's.
  /// </summary>
  [SerializeField]
  private int m_roomMarkId;

  private Action _callback;
  #region var {"カードリスト"}
  /// <summary>
  /// Holds the caller's list reference, so the entry OpenAllCards removes also disappears from the
  /// caller's list.
  /// </summary>
  private List<uQuestActionData> m_cardDataList;
  /// <summary>
  /// Set by SetResultCard and read later by the scheduled ResultEffect.
  /// </summary>
  private bool isJoker;
  #endregion
  #endregion

  /// <summary>
  /// Turns true once SetRewardItemTexture has stepped through every card entry; InitializeAnimation
  /// sets it back to false.
  /// </summary>
  public bool IsLoading
  {
    get
    {
      return m_isLoading;
    }
    set
    {
      m_isLoading = value;
    }
  }

  public void Start()
  {
    this.InitializeAnimation();
  }

  /// <summary>
  /// Returns every slot to its pre-entry state: scale 1, parked at x = -640 (half of 1280), face
  /// down with back and front unrotated, full alpha. It also hides the result card, stops both
  /// effects and parks InfoText at x = 600 so StartCardEnterAnimation can slide it in.
  /// </summary>
  private void InitializeAnimation()
  {
    for (int i = 0; i < this.CardSetList.Count; i++)
    {
      this.CardSetList[i].transform.localScale = Vector3.one;
      this.CardSetList[i].transform.localPosition = new Vector3(-1280/2, 0, 0);
      this.ToggleCardList[i].GetComponent<UIWidget>().alpha = 1f;
      this.CardBackList[i].alpha = 1f;
      this.CardBackList[i].transform.localEulerAngles = Vector3.zero;
      this.CardFrontList[i].transform.localEulerAngles = Vector3.zero;
      this.ToggleResultCard.GetComponent<UIWidget>().alpha = 0f;
    }

    this.EffectHit.PlayOneShot(false);
    this.EffectMiss.PlayOneShot(false);


    for (int i =0;i< CardSetList.Count; ++i)
    {

      CardSetList[i].transform.localPosition = new Vector3(-1280 / 2, 0, 0);

    }

    this.InfoText.transform.localPosition = new Vector3(600f , InfoText.transform.localPosition.y,0);

    for (int i = 0; i < this.TableCardLists.Length; ++i)
    {
      this.TableCardLists[i].Reposition ();

    }
    m_isLoading = false;
  }

  /// <summary>
  /// A slot counts as opened when alreadyPickedNumberList contains that slot's entry in
  /// choicedCardPattern, so choicedCardPattern needs at least CardSetList.Count entries. An opened
  /// slot loses its back, shows the room mark and its pattern number on both corner labels, and has
  /// its UIButtonTween child deactivated so it cannot be picked again.
  /// </summary>
  public void SetCard( List<uQuestActionData> cardDataList , int roomMarkId, bool isCardClose = false)
  {
    m_cardDataList = cardDataList;
    // 0 ~ 替わるもの
    m_roomMarkId = roomMarkId - 1;
    LogHelper.LogWarning("@@@ cardDataList : " + cardDataList.Count);
    foreach(uQuestActionData _qData in cardDataList){
      LogHelper.LogWarning("@@@ card:::" + _qData.assetValue );
    }
      
    soundCount = cardDataList.Count;

    for (int i = 0; i < this.CardSetList.Count; i++)
    {
      this.CardSetList[i].alpha = 1f;
      var isOpened = RsSingleton<BattleManager>.Instance.alreadyPickedNumberList.Contains( RsSingleton<BattleManager>.Instance.choicedCardPattern[i] ) ? true : false;
      this.CardBackList[i].alpha = isOpened ? 0 : 1f;
      if(isOpened)
      {
        LogHelper.Log(">@>@>@>@> SetCard m_roomMarkId : " + m_roomMarkId);
        this.ToggleMarkList[i].indexValue = m_roomMarkId;
        string number = RsSingleton<BattleManager>.Instance.choicedCardPattern[i].ToString();
        this.NumberRightList[i].text = number;
        this.NumberLeftList[i].text = number;
        UIButtonTween btn = this.CardSetList[i].GetComponentInChildren<UIButtonTween>();
        if (btn != null)
        {
          btn.gameObject.SetActive(false);
        }
      }
    }

    for (int i = 0; i < this.TableCardLists.Length; ++i)
    {
      this.TableCardLists[i].Reposition ();

    }

    // The coroutine is passed by name, so renaming SetRewardItemTexture breaks this call.
    RsUtil.StartCoroutineSafe(this, "SetRewardItemTexture");
  }

  /// <summary>
  /// Advances m_cardIdx from 0 to the card count, waiting for co_SetRewardItemTexture to finish
  /// each index before the next one, then raises m_isLoading. With an empty list the flag is raised
  /// immediately.
  /// </summary>
  public IEnumerator SetRewardItemTexture()
  {
    m_cardIdx = 0;
    while ( m_cardIdx < m_cardDataList.Count )
    {
      yield return RsUtil.StartCoroutineSafe( this, "co_SetRewardItemTexture" );
      m_cardIdx++;
    }
    m_isLoading = true;

  }
  #region var {"テクスチャセット処理に使う"}
  private bool m_isLoading;
  private int m_cardIdx;
  private int soundCount;
  #endregion


  public IEnumerator co_SetRewardItemTexture()
  {
    yield break;
  }

  /// <summary>
  /// カードがめくれて並ぶ演出再生
  /// </summary>
  /// <param name="callback"></param>
  public void StartCardEnterAnimation(Action callback = null)
  {
    //最初の遅延時間
    var hensa = 1f;
    // Every timing is divided by hensa, so a larger value speeds the whole entry up; at 1 the
    // first delay is 0.2 s and each slide lasts 0.4 s.
    float startDelayTime = 0f + 0.2f / hensa;
    //移動時間
    float startMoveTime = 0.4f / hensa ;
    //カード開始地点
    Vector3 startPosition = new Vector3(-1280/2, 0f, 0f);
    Vector3 endPosition = Vector3.zero;
    // Per-card stagger added before each tween, so the first card starts at 0.3 s, the second at
    // 0.4 s, and so on.
    float time = 0.1f / 1;
    //残りカード表示
    for (int i = 0; i < this.TableCardLists.Length; ++i)
    {
      this.TableCardLists[i].Reposition ();

    }

    // Scheduled once at the first delay rather than per card; its coroutine then spaces the
    // repeated sounds on its own timer.
    AMInvoke(this.PlaySeCardSlide, startDelayTime);

    for (int i = 0; i <this.CardSetList.Count; i++)
    {
      startDelayTime += time;

      int randomX;
      //最初の2行
      if (i < 5 * 2)
      {
        randomX = 5;
      }
      //最後の行
      else
      {
        randomX = 4;
      }

      //scatter
      int scatter = (randomX - 1) - (i % 5);
      //くずれた場合
      scatter += i / 5 * 5;
      
      // localPosition is tweened through reflection, from x = -640 to local zero.
      Component t = this.CardSetList[scatter].GetComponent("Transform");
      PropertyInfo p = t.GetType().GetProperty("localPosition");
      AMTween.PropertyTo(t, AMTween.Hash("delay", startDelayTime, "time", startMoveTime, "propertyinfo", p, "from", startPosition, "to", endPosition, "easetype", "easeInQuad"));
    }

    
    //最初の遅延時間
    startDelayTime = 2f;
    startMoveTime = 0.2f;
    //残りカード表示
    this.InfoText.GetComponent<UIWidget>().alpha = 1f;
    // InfoText slides from x = 600 to 0 at its current height, starting 2 s after the call and
    // lasting 0.2 s; its sound plays 0.1 s after the slide begins.
    startPosition = new Vector3(600f, this.InfoText.transform.localPosition.y, 0);
    endPosition = new Vector3(0f, this.InfoText.transform.localPosition.y, 0f);

    Component t2 = this.InfoText.GetComponent("Transform");
    PropertyInfo p2 = t2.GetType().GetProperty("localPosition");
    AMTween.PropertyTo(t2, AMTween.Hash("delay", startDelayTime, "time", startMoveTime, "propertyinfo", p2, "from", startPosition, "to", endPosition, "easetype", "easeInQuad"));

    AMInvoke(this.PlaySeTextSlide, startDelayTime+0.1f);

    //リターン設定
    if (null != callback)
    {
      // Fires at 2 + 0.2 + 0 = 2.2 s, when InfoText stops. Another animation call made before then
      // replaces this stored action.
      _callback = callback;
      //遅延時間
      float adjustTime = 0f * (1 / hensa);
      AMInvoke(this.ExecuteCallback, startDelayTime + startMoveTime + adjustTime);
    }
  }

  /// <summary>
  /// Replays initialization, SetCard and the entry animation, using one generated entry per slot
  /// and the inspector room mark.
  /// </summary>
  [ContextMenu("Debug Start Animation")]
  private void DebugStartAnimation()
  {
    this.InitializeAnimation();
    this.SetCard(CreateDebugData(),m_roomMarkId,false);
    this.StartCardEnterAnimation();
  }

  /// <summary>
  /// Builds one entry per ToggleCardList slot, with assetValue equal to its index starting at 0.
  /// </summary>
  private List<uQuestActionData> CreateDebugData () {
    List<uQuestActionData> dataList = new List<uQuestActionData>();
    for (int i = 0; i < this.ToggleCardList.Count; ++i)
    {
      uQuestActionData instance = APIResponseBase.CreateInstance<uQuestActionData>();
      instance.assetValue = i;
      dataList.Add(instance);
    }
    return dataList;
  }

  /// <summary>
  /// カードがめくれて並ぶ演出のリザルトのカードをセットする
  /// </summary>
  /// <param name="cardNo"></param>
  public void SetResultCard (int cardNo, int _category, int _value, int _num)
  {
      // Card number 14 sets isJoker. The joker selects face index 1, the hit effect, a gold sound
      // and a flip of the remaining slots. Any other number selects index 0, the miss effect and a
      // silver sound. Effects, ResultEffect and OpenAllCards run at 2 s, and the rotate sound runs
      // 0.4 s earlier at 1.6 s.
      isJoker = (cardNo == 14) ?  true :false;
      this.ToggleResultCard.indexValue = isJoker ? 1 : 0;
      // Uses the mark index stored by SetCard, so SetCard has to run first.
      this.ToggleResultCardMark.indexValue = m_roomMarkId;
      string number = cardNo.ToString();
      this.ResultCardNumberRight.text = number;
      this.ResultCardNumberLeft.text = number;
      // The texture loads asynchronously, and the callbacks assign the texture and material
      // whenever they arrive.
      AssetSupport.LoadAsync( this.ResultCardTextureItem, (masterDataManager.eAssetCategory)_category, _value, texture => {this.ResultCardTextureItem.mainTexture = texture ;return;} , null , material => {this.ResultCardTextureItem.material=material;return;} , 0 , true );
      var effectDelayTime = 2f;
      AMInvoke(this.ResultEffect, effectDelayTime);
      if (isJoker)
      {
        AMInvoke(this.PlayEffectHit, effectDelayTime);
        AMInvoke(this.PlaySeCardRotateGold, effectDelayTime-0.4f);
      }
      else
      {
        AMInvoke(this.PlayEffectMiss, effectDelayTime);
        AMInvoke(this.PlaySeCardRotateSilver, effectDelayTime-0.4f);
      }
      if (isJoker)
      {
        AMInvoke(this.OpenAllCards, effectDelayTime);
      }
  }

  /// <summary>
  /// Shows the result toggle with its boolean true for a miss and false for the joker.
  /// </summary>
  private void ResultEffect()
  {
    this.ResultToggle.gameObject.SetActive(true);
    this.ResultToggle.booleanValue = !isJoker;
  }

  /// <summary>
  /// カードがめくれて並ぶ演出のリザルトのカードを選択したカードに動かし回転する演出再生
  /// </summary>
  /// <param name="cardId"></param>
  /// <param name="callback"></param>
  public void StartCardSelectAnimation(int cardId, Action callback = null)
  {
    //カードアニメーション初期化
    this.InitializeSelectAnimation();
    //カードアニメーションスタート
    this.MoveCard(cardId);
    //カード回転開始はじめ遅延時間
    float showResultCardDelayTime = 0.6f;
    // ShowResultCard starts at 0.6 s, after MoveCard's 0.4 s flight has ended. The result card
    // should already be filled by SetResultCard, as in DebugSelectAnimation.
    AMInvoke(this.ShowResultCard, showResultCardDelayTime);

    //リターン設定
    if (null != callback)
    {
      // Fires at 0.6 + ((2 - 1) / 2 + 0.4) = 1.5 s.
      _callback = callback;
      //カード回転開始後遅延時間
      float resultDelayTime = (2f - 1f) / 2 + 0.4f;
      AMInvoke(this.ExecuteCallback, showResultCardDelayTime + resultDelayTime);
    }
  }

  [ContextMenu("Debug Select Animation")]
  private void DebugSelectAnimation()
  {
    this.SetResultCard(this.m_Debug_ResultCardId, 3,1,1);
    this.InitializeSelectAnimation();
    this.MoveCard(m_Debug_SelectedCardId);
    this.AMInvoke(this.ShowResultCard, 0.6f);
  }

  /// <summary>
  /// Unlike InitializeAnimation, this leaves positions, back alpha and InfoText alone, so slots
  /// opened by SetCard stay face up; it only resets scale, rotation and visibility and stops the
  /// effects.
  /// </summary>
  private void InitializeSelectAnimation()
  {
    //エフェクトを非表示
    this.EffectHit.PlayOneShot(false);
    this.EffectMiss.PlayOneShot(false);

    for (int i = 0; i < this.CardSetList.Count; i++)
    {
      this.CardSetList[i].transform.localScale = Vector3.one;
      this.ToggleCardList[i].GetComponent<UIWidget>().alpha = 1f;
      this.ToggleResultCard.GetComponent<UIWidget>().alpha = 0f;
      this.CardBackList[i].transform.localEulerAngles = Vector3.zero;
      this.CardFrontList[i].transform.localEulerAngles = Vector3.zero;
    }
  }
  /// <summary>
  /// カードを選んだ演出
  /// </summary>
  /// <param name="selectedCardId"></param>
  private void MoveCard(int selectedCardId)
  {
    //カードを非表示
    this.ToggleCardList[selectedCardId].GetComponent<UIWidget>().alpha = 0f;
    //選んだカード表示
    this.ToggleResultCard.GetComponent<UIWidget>().alpha = 1f;
    // Hiding the chosen slot also makes OpenAllCards skip it later. The result card appears in its
    // place face down, and selectedCardId must be a valid index into the slot lists.
    this.ResultCardBack.GetComponent<UISprite>().alpha = 1f;

    //残りカードを非表示
    float startDelayTime = 0f;
    float startMoveTime = 0.1f;

    // InfoText fades out over 0.1 s as the card lifts.
    Component t = this.InfoText.GetComponent("UIWidget");
    PropertyInfo p = t.GetType().GetProperty("alpha");
    AMTween.PropertyTo(t, AMTween.Hash("delay", startDelayTime, "time", startMoveTime, "propertyinfo", p, "from", 1, "to", 0, "easetype", "easeInQuad"));
    
    //移動
    startMoveTime = 0.4f;
    //カード開始地点
    Vector3 startPosition = this.GetResultCardStartPosition(selectedCardId);
    Vector3 endPosition = Vector3.zero;

    // The card flies in a straight line from the slot to the center over 0.4 s while growing from
    // 0.65 to full scale.
    this.ResultCardSet.transform.localPosition = startPosition;
    //移動タイプ：カードがめくれて並ぶ演出のリザルトのカードが直線に移動
    Component t2 = this.ResultCardSet.GetComponent("Transform");
    PropertyInfo p2 = t2.GetType().GetProperty("localPosition");
    AMTween.PropertyTo(t2, AMTween.Hash("delay", startDelayTime, "time", startMoveTime, "propertyinfo", p2, "from", startPosition, "to", endPosition, "easetype", "easeInQuad"));

    startPosition = new Vector3(0.65f, 0.65f, 1f);
    endPosition = Vector3.one;
    this.ResultCardSet.transform.localScale = startPosition;
    Component t3 = this.ResultCardSet.GetComponent("Transform");
    PropertyInfo p3 = t3.GetType().GetProperty("localScale");
    AMTween.PropertyTo(t3, AMTween.Hash("delay", startDelayTime, "time", startMoveTime, "propertyinfo", p3, "from", startPosition, "to", endPosition, "easetype", "easeInQuad"));

    AMInvoke(this.PlaySeCardSelect, startDelayTime);
  }

  /// <summary>
  /// カードがめくれて並ぶ演出のリザルトのカードを回転して中のカードを見せる演出
  /// </summary>
  private void ShowResultCard()
  {
    //アニメーション再生遅延時間
    //最初の遅延時間
    var startDelayTime = 0f;
    //回転開始時間
    var startMoveTime = 1f;
    // Spins 450 degrees on y over 1 s with easeOut, which ends edge-on at 90 degrees.
    Vector3 startPosition = Vector3.zero;
    Vector3 endPosition =new Vector3(0f, 450, 0f);
    Component t = this.ResultCardSet.GetComponent("Transform");
    PropertyInfo p = t.GetType().GetProperty("localEulerAngles");
    AMTween.PropertyTo(t, AMTween.Hash("delay", startDelayTime, "time", startMoveTime, "propertyinfo", p, "from", startPosition, "to", endPosition, "easetype", "easeOutQuad"));

    //回転開始後遅延時間
    startDelayTime = 1f;
    startMoveTime = 0.1f;
    // Restarts from -90, which is also edge-on, and turns to 0 in 0.1 s, so the jump from 450 is
    // not visible and the face ends toward the viewer.
    startPosition = new Vector3(0f, -90f, 0);
    endPosition = Vector3.zero;
    Component t2 = this.ResultCardSet.GetComponent("Transform");
    PropertyInfo p2 = t2.GetType().GetProperty("localEulerAngles");
    AMTween.PropertyTo(t2, AMTween.Hash("delay", startDelayTime, "time", startMoveTime, "propertyinfo", p2, "from", startPosition, "to", endPosition, "easetype", "easeInQuad"));

    //リザルトカードのカードの裏絵を見せる
    //表示遅延
    startDelayTime = 0.9f;
    // The back is hidden instantly at 0.9 s, when the eased spin is close to edge-on.
    startMoveTime = 0f;
    Component t3 = this.ResultCardBack.GetComponent("UIWidget");
    PropertyInfo p3 = t3.GetType().GetProperty("alpha");
    AMTween.PropertyTo(t3, AMTween.Hash("delay", startDelayTime, "time", startMoveTime, "propertyinfo", p3, "from", 1, "to", 0, "easetype", "easeInQuad"));
  }

  /// <summary>
  /// カード裏返して中のカードを見える
  /// </summary>
  private void OpenAllCards()
  {
    // Flips each slot that is still face down and was not chosen, starting 0.1 s after the
    // previous one. The back turns 0 to -180 on y while the front turns -180 to 0 over 0.2 s, and
    // the back is hidden 0.14 s into the turn, past halfway. Nothing happens when the list has one
    // entry or fewer.
    if (m_cardDataList.Count <= 1)
    {
        return;
    }
    //アニメーション再生遅延時間
    //最初の遅延時間
    var startDelayTime = 0f;
    //回転開始時間
    var startMoveTime = 0.2f;
    Vector3 startPosition = Vector3.zero;
    Vector3 endPosition = new Vector3(0f, -180f, 0f);
    float hensa = 0.1f;
    int max =0;
    // Removes only the first entry with assetValue 14. The break leaves the loop before the
    // enumerator advances over the changed list.
    foreach (uQuestActionData value in m_cardDataList)
    {
        if (value.assetValue == 14)
        {
            m_cardDataList.Remove(value);
            break;
        }
    }

    for (int i = 0; i < this.CardSetList.Count; i++)
    {
      // A back alpha of 0 means SetCard already opened the slot; a slot alpha of 0 means MoveCard
      // hid it as the chosen card.
      if (this.CardBackList[i].alpha == 0f || this.ToggleCardList[i].GetComponent<UIWidget>().alpha <= 0f)
      {
        continue;
      }

      startDelayTime = startDelayTime + hensa; ;
      startPosition = Vector3.zero;
      endPosition = new Vector3(0f, -180f, 0f);
      Component t = this.CardBackList[i].GetComponent("Transform");
      PropertyInfo p = t.GetType().GetProperty("localEulerAngles");
      AMTween.PropertyTo(t, AMTween.Hash("delay", startDelayTime, "time", startMoveTime, "propertyinfo", p, "from", startPosition, "to", endPosition, "easetype", "easeInQuad"));

      startPosition = new Vector3(0f, -180f, 0f);
      endPosition = Vector3.zero;
      Transform t2 = this.CardFrontList[i];
      PropertyInfo p2 = t2.GetType().GetProperty("localEulerAngles");
      AMTween.PropertyTo(t2, AMTween.Hash("delay", startDelayTime, "time", startMoveTime, "propertyinfo", p2, "from", startPosition, "to", endPosition, "easetype", "easeInQuad"));

      startPosition = Vector3.zero;
      endPosition = new Vector3(0f, -180f, 0f);

      var opendTime = startDelayTime + 0.14f ;
      UISprite t3 = this.CardBackList[i];
      PropertyInfo p3 = t3.GetType().GetProperty("alpha");
      AMTween.PropertyTo(t3, AMTween.Hash("delay", opendTime, "time", 0, "propertyinfo", p3, "from", 1, "to", 0, "easetype", "easeInQuad"));

      //皆で足し合わせた
      UICompositeToggle mark = this.ToggleMarkList[i].GetComponent<UICompositeToggle>();
      mark.indexValue = m_roomMarkId;
      // The number comes from the same BattleManager pattern, by slot index, that SetCard uses.
      var number = RsSingleton<BattleManager>.Instance.choicedCardPattern[i].ToString();
      this.NumberRightList[i].text = number;
      this.NumberLeftList[i].text = number;
      if( max < m_cardDataList.Count - 1)
      {
          max +=1; ;
      }
        // One rotate sound per flipped card, timed with the back being hidden.
        AMInvoke(this.PlaySeCardRotate, opendTime);
    }
  }

  private void PlayEffectHit()
  {
    this.EffectHit.PlayOneShot(true);
  }

  private void PlayEffectMiss()
  {
    this.EffectMiss.PlayOneShot(true);
  }

  /// <summary>
  /// カードがめくれて並ぶ演出のリザルトのカード開始地点
  /// </summary>
  /// <param name="selectedCardId"></param>
  /// <returns></returns>
  private Vector3 GetResultCardStartPosition(int selectedCardId)
  {
    // Converts a slot index into the result card's starting position. Slots 0-9 form two rows of
    // five, 124.75 apart around x = -8, and slots 10 and up form a row of four at half-width
    // offsets. Rows sit at y = 168, 0 and -175. Example: slot 11 gives x = -62.375 - 8 = -70.375,
    // y = -175; slot 0 gives x = -257.5, y = 168. In the last row a remainder of 4 matches no case
    // and keeps x = 0.
    Vector3 startPosition = Vector3.zero;
    //カード幅（境界線込み）
    var width = 124.75f;
    //X座標の補正
    var offsetX = -8f;

    //最初の2行選んだ場合
    if (selectedCardId < 10)
    {
      switch (selectedCardId % 5)
      {
        case 0:
          startPosition.x = width * -2 + offsetX ;
          break;
        case 1:
          startPosition.x = width * -1 + offsetX ;
          break;
        case 2:
          startPosition.x = offsetX ;
          break;
        case 3:
          startPosition.x = width * 1 + offsetX ;
          break;
        case 4:
          startPosition.x = width * 2 + offsetX ;
          break;
      }
    }
    //最後のに行選んだ場合
    else
    {
      switch (selectedCardId % 5)
      {
        case 0:
          startPosition.x = width / 2 * -3 + offsetX ;
          break;
        case 1:
          startPosition.x = width / 2 * -1 + offsetX ;
          break;
        case 2:
          startPosition.x = width / 2 * 1 + offsetX ;
          break;
        case 3:
          startPosition.x = width / 2 * 3 + offsetX ;
          break;
      }
    }

    //選んだカードの行
    //高さ
    var height = 171.5f;
    //Y座標の補正
    var panelSizeY = -3.5f;
    if (selectedCardId < 5)
    {
      startPosition.y = height + panelSizeY;
    }
    else if (selectedCardId < 10)
    {
      startPosition.y =  0;
    }
    else
    {
      startPosition.y = height * -1 + panelSizeY;
    }
    
    // Shifts the row height from CardSet's space into the space of the result card's parent.
    startPosition.y += this.CardSet.transform.localPosition.y - this.ToggleResultCard.transform.localPosition.y;
    return startPosition;
  }
  
  /// <summary>
  /// Hands off to a coroutine so the sounds can be spaced out over time.
  /// </summary>
  private void PlaySeCardSlide()
  {
    RsUtil.StartCoroutineSafe (this, PlaySeCardSlide_Play());
  }

  /// <summary>
  /// Queues the slide sound seven times with ids 1 to 7, 0.2 s apart, then plays the closing sound
  /// after one more 0.2 s wait, about 1.6 s after starting.
  /// </summary>
  IEnumerator PlaySeCardSlide_Play()
  {

    for (int i = 0; i < 7; ++i) {
        SoundManager.SeStagingQueuePlay((uint)(i+1), "joker_card_set_020", 1f);
        yield return new WaitForSeconds(0.2f);
    }

    yield return new WaitForSeconds(0.2f);
    SoundManager.SeStagingPlay("joker_house_card_02", 1f, false);

  }

  private void PlaySeTextSlide()
  {
    SoundManager.SeStagingPlay("ui_status_win", 1f, false);
  }

  private void PlaySeCardSelect()
  {
    SoundManager.SeStagingPlay("gacha_card_01", 1f, false);
  }

  private void PlaySeCardRotateSilver()
  {
    SoundManager.SeStagingPlay("cristal_01_mana", 1f, false);
  }

  private void PlaySeCardRotateGold()
  {
    SoundManager.SeStagingPlay("gacha_item", 1f, false);
  }

  private void PlaySeCardRotate()
  {
    SoundManager.SeStagingPlay("card_03", 1f, false);
  }

  /// <summary>
  /// アニメーション終了させる
  /// </summary>
  /// <param name="callback"></param>
  public void EndAnimation(Action callback = null)
  {
    //開始遅延
    float hensa = 1f;
    // Starts no tween; with a callback, it only schedules it 0.6 s later through the shared
    // _callback.
    var startDelayTime = 0f / hensa;
    //時間
    float startMoveTime = 0.6f/hensa;
    var adjustTime = 0f / hensa;

    //リターン設定
    if (null != callback)
    {
      _callback = callback;
      AMInvoke(this.ExecuteCallback, startDelayTime + startMoveTime+adjustTime);
    }
  }

  private void HideBarrier(float delayTime, float moveTime)
  {
  }

  /// <summary>
  /// Clears the callback before it runs so a later scheduled invoke cannot fire it twice.
  /// </summary>
  private void ExecuteCallback()
  {
    if (null != _callback)
    {
      Action callback = _callback;
      _callback = null;
      callback();
    }
  }

}

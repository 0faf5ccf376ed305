/*
 * A rank-up reward notice with two layouts: friend-limit gain plus power, or power only. Boot
 * picks the layout through toggleType and must run before Init, since the canvas property reads
 * the toggle. Init hides the touch object and starts auto-play. FadeIn waits for the canvas fade,
 * plays a sound, shows the touch object and ends auto-play. During the tutorial, until the rank-up
 * lecture flag is set, it also plays a talk whose end saves step 33 and sets that flag. Closing
 * runs the callback first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UIDialogNoticeRankup : UIDialog
{
  [SerializeField]
  private UICompositeToggle toggleType;
  [SerializeField]
  private UICanvasWidgetBase canvasFriend;
  [SerializeField]
  private UICanvasWidgetBase canvasPower;
  [SerializeField]
  private UILabel labelFriendBefore;
  [SerializeField]
  private UILabel labelFriendAfter;
  [SerializeField]
  private GameObject touchObject;
  [SerializeField]
  private List<TextMeshPro> rankLabelList;
  private Action callback;
  [SerializeField]
  private UILabel labelPowerBefore;
  [SerializeField]
  private UILabel labelPowerAfter;
  [SerializeField]
  private TextMeshPro labelPowerAfter2;

  private UICanvasWidgetBase canvas
  {
    get
    {
      if (this.toggleType.indexValue == 0)
        return this.canvasFriend;
      return this.canvasPower;
    }
  }

  /// <summary>
  /// Every label in rankLabelList gets the same text built around rank.
  /// </summary>
  private void SetRankLabel(int rank)
  {
    foreach (TMP_Text rankLabel in this.rankLabelList)
      rankLabel.text = "ランク" + (object) rank + "達成報酬";
  }

  public void Boot(Action callback, int rank, int addFriendCost, int beforePower, int afterPower)
  {
    this.SetRankLabel(rank);
    this.callback = callback;
    // A cost of zero or less picks index 1, the power-only canvas. Example: friendLimitMax 30 and
    // cost 5 show "30" and "35"; cost 0 would show "30" twice, on the canvas that is not used.
    if (addFriendCost <= 0)
      this.toggleType.indexValue = 1;
    else
      this.toggleType.indexValue = 0;
    int friendLimitMax = masterDataManager.Instance.UserStatus.playerInfo.friendLimitMax;
    this.labelFriendBefore.text = friendLimitMax.ToString();
    this.labelFriendAfter.text = (friendLimitMax + addFriendCost).ToString();
    this.labelPowerBefore.text = string.Format("{0:#,0}", (object) beforePower);
    this.labelPowerAfter.text = string.Format("{0:#,0}", (object) afterPower);
    // The second power label copies the already-formatted text, so both show the same grouped
    // number.
    this.labelPowerAfter2.text = this.labelPowerAfter.text;
  }

  protected override IEnumerator Init()
  {
    this.canvas.CanvasIn();
    this.touchObject.gameObject.SetActive(false);
    RsSingleton<UISupporter>.Instance.StartAutoPlay();
    yield break;
  }

  protected override void OnShown()
  {
    base.OnShown();
    RsUtil.StartCoroutineSafe((MonoBehaviour) this, this.FadeIn());
  }

  private IEnumerator FadeIn()
  {
    yield return RsUtil.StartCoroutineSafe((MonoBehaviour) this, this.canvas.FadeIn(false));
    SoundManager.SePlay(SoundManager.SE_ID._se_ui_green_click, 1f, false);
    this.touchObject.gameObject.SetActive(true);
    RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    // The lecture plays only while the tutorial is active and its flag is unset. The talk callback
    // sets the flag, so the lecture does not play again once it has run.
    if (RsSingleton<TutorialManager>.Instance.IsTutorial && !RsSingleton<TutorialManager>.Instance.GetMainTutorialFlag(TutorialManager.MAIN_TUTORIAL_FLAG.QUEST_RANKUP_LECTURE))
      TutorialManager.PlaySceneTalk(this.gameObject.transform, "TALK_QUEST_RANKUP_LECTURE", (Action<int>) (x =>
      {
        TutorialManager.SaveStepByAPI(33);
        RsSingleton<TutorialManager>.Instance.SetMainTutorialFlag(TutorialManager.MAIN_TUTORIAL_FLAG.QUEST_RANKUP_LECTURE, true);
      }), TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, 0.0f);
  }

  public override void OnClick_BackButton()
  {
    if (this.callback != null)
      this.callback();
    base.OnClick_BackButton();
  }

  /// <summary>
  /// The values match the indexValue that Boot sets: 0 for the friend layout, 1 for power only.
  /// </summary>
  private enum TOGGLE_TYPE
  {
    WITH_FRIEND,
    ONLY_POWER,
  }
}

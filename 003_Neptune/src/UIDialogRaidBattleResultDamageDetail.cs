/*
 * Fills the raid battle damage breakdown dialog from the user deck stored in the raid boss attack
 * result. It shows the total power, six signed bonus values and one skill row for each card whose
 * skill activated. Once the rows are built, it lays the tables out again, shrinks the scroll
 * panel's clip height when the content is shorter than the view, and resets the scroll position.
 * The canvas fades in when the dialog is shown.
 */
using TMPro;
using UnityEngine;
using System.Collections;

public class UIDialogRaidBattleResultDamageDetail : UIDialog 
{
  protected override IEnumerator Init()
  {
    canvas.CanvasIn();
    
    // 結果画面の編成を元に算出
    uRaidbossAttackResultDamageData resultDeck = masterDataManager.Instance.UserRaidbossAttack.battleResult.userDeck;
    uRaidbossAttackResultValues mergeValues    = resultDeck.mergeValues;
    
    // 総合
    TMPro_TotalPower.text = mergeValues.total.ToString("#,0");
    
    // 表示
    Label_PowerBase.text      = mergeValues.Base.ToString(       "+#,0;-#,0;0");
    Label_PowerTypePlus.text  = mergeValues.jobLevelBonus.ToString(   "+#,0;-#,0;0");
    Label_WeakPlus.text       = mergeValues.weakBonus.ToString( "+#,0;-#,0;0");
    Label_PowerOtherPlus.text = mergeValues.otherBonus.ToString("+#,0;-#,0;0");
    Label_ChainPlus.text      = mergeValues.chainBonus.ToString(     "+#,0;-#,0;0");
    Label_PowerSkillPlus.text = mergeValues.skillBonus.ToString("+#,0;-#,0;0");
    
    // The choice between the no-skill label and the rows depends on SkillExecCount, but the rows
    // come from the skillActivateFlg of each card in mergeDeck.
    if (resultDeck.SkillExecCount > 0)
    {
      Label_NoSkill.gameObject.SetActive(false);
      var cards = resultDeck.mergeDeck.FindAll(x => x.skillActivateFlg);
      foreach(var card in cards)
      {
        UIPartsGVGAttackResultCardSkill parts = RsGUIManager.CreateUI<UIPartsGVGAttackResultCardSkill>("UIPartsGVGAttackResultCardSkill", Table_CardSkill.gameObject);
        parts.SetData(card, false);
      }
      Table_CardSkill.Reposition();
      // The background grows by 60 for each created row, so three activated cards give a height of
      // 180.
      Sprite_TableBg.height = 60 * cards.Count;
    }
    else
    {
      Label_NoSkill.gameObject.SetActive(true);
    }
    
    // This is laid out after the skill rows are added so that the scroll bounds include them.
    Table_All.Reposition();
    // When the content is shorter than the view, the clip height is set to the content height
    // while the offset and width are kept. For example, content 300 tall in a view 500 tall gives
    // a clip height of 300.
    if (Scroll_All.bounds.size.y < Scroll_All.panel.GetViewSize().y)
    {
      Scroll_All.panel.SetRect(Scroll_All.panel.clipOffset.x, Scroll_All.panel.clipOffset.y, Scroll_All.panel.GetViewSize().x, Scroll_All.bounds.size.y);
    }
    // This comes after the possible resize so that the scroll view starts at its beginning within
    // the new rect.
    Scroll_All.ResetPosition();
    yield break;
  }
  
  protected override void OnShown()
  {
    RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
  }


//// Inspectorで設定する変数
  [SerializeField]      private UICanvasWidgetBase canvas;
  
  [SerializeField]      private UIScrollView Scroll_All;
  [SerializeField]      private UITable Table_All;
  
  [SerializeField]      private TextMeshPro TMPro_TotalPower;
  [SerializeField]      private UILabel Label_PowerBase;            // 基礎ステータス
  [SerializeField]      private UILabel Label_PowerTypePlus;        // タイプマッチ補正
  [SerializeField]      private UILabel Label_WeakPlus;             // 弱点補正
  [SerializeField]      private UILabel Label_PowerOtherPlus;       // 他の補正
  [SerializeField]      private UILabel Label_ChainPlus;            // 連鎖補正
  [SerializeField]      private UILabel Label_PowerSkillPlus;       // スキル補正
  [SerializeField]      private UILabel Label_NoSkill;              // スキル補正が0の時
  
  [SerializeField]      private UITable Table_CardSkill;
  [SerializeField]      private UISprite Sprite_TableBg;
}

/*
 * Shows the card after an enhance, limit-break or skill-enhance process and fades it in.
 * CreateUIParts has to run before Unity calls Start. Start boots the card detail view that
 * CreateUIParts created, using the card id from whichever smith work data matches the current card
 * inventory process type, then hides the panel and disables the back button. TriggerStart begins a
 * fade that Update runs after a short frame delay. PlayAnimation starts BootIn and re-enables the
 * back button two seconds later.
 */
using UnityEngine;
using System.Collections;

public class UIPartsSmithCommonResult : MonoBehaviour
{
    [SerializeField]
    private UIWidget cardSummaryPos;

    public UIViewCardEnhanceSummary viewCardEnhanceSummary;				// カード

    public UIButtonTween backButton; // 戻るボタン

    private UIPartsCardDetailStatus cardDetail;

    private uUserCard __userCard;
    private CardData __cardData;

    [SerializeField]
    private GameObject Bg;
    private UIPanel panel;

    /// <summary>
    /// The number of frames Update keeps the panel at alpha 0 before fading starts; TriggerStart
    /// sets it to 3.
    /// </summary>
    private int dulay=0;
    private bool triggerEffect = false;

    public void TriggerStart(){
        triggerEffect = true;
        dulay = 3;
    }

    /// <summary>
    /// Creates the user interface parts.
    /// </summary>
    public void CreateUIParts()
    {
        // The detail view is created as a child of cardSummaryPos, and its icon table is hidden
        // for this screen.
        cardDetail = RsGUIManager.CreateUI<UIPartsCardDetailStatus>( "UIPartsCardDetailStatus", cardSummaryPos.gameObject, true );
        
        cardDetail.tableIcons.gameObject.SetActive( false );
    }

    // Use this for initialization
    void Start()
    {
		// Always false here, and every BootAsSmith call below receives this same value.
		bool isDavistPalaceMode_ = false;
        // The cases boot the view from different work records: enhanceData for Enhance,
        // limitBreakData for the two limit-break types and skillUpData for SkillEnhance. Any type
        // not listed skips booting and leaves Bg active.
        switch (masterDataManager.Instance.CurrentCardInventoryType)
        {
            case masterDataManager.ProcessType.Enhance:
                // 強化で育てるカードを選択
                this.viewCardEnhanceSummary = this.cardDetail.BootAsSmith(
                    masterDataManager.smithWork.enhanceData.userCardId,
					isDavistPalaceMode_,
                    true,
                    false
                );

                this.cardDetail.MaskCardButton( false );

                // カードIDを設定
                this.__userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.enhanceData.userCardId);
                this.__cardData = masterDataManager.Instance.GetCardData(this.__userCard.cardId);

                // リミットブレイクの状態を設定
                this.viewCardEnhanceSummary.LimitLastCount = this.__userCard.cardData.LastEvolutionStep;
                this.viewCardEnhanceSummary.UpdateLimit = 0;

                // Gives the summary the BeforeUserCard held in the same work record that supplied
                // the card id.
                this.viewCardEnhanceSummary.SetAnimByBeforeCard(masterDataManager.smithWork.enhanceData.BeforeUserCard);

                Bg.SetActive(false);

                break;

            // This case sets UserCardId and the before card but does not look up __userCard, so
            // the limit counters keep their previous values.
            case masterDataManager.ProcessType.None:

                this.viewCardEnhanceSummary = this.cardDetail.BootAsSmith(
                    masterDataManager.smithWork.enhanceData.userCardId,
					isDavistPalaceMode_,
                    true,
                    false
                );

                this.cardDetail.MaskCardButton( false );

                // カードIDを設定
                this.viewCardEnhanceSummary.UserCardId = masterDataManager.smithWork.limitBreakData.userCardId;

                this.viewCardEnhanceSummary.SetAnimByBeforeCard(masterDataManager.smithWork.limitBreakData.BeforeUserCard);

                Bg.SetActive(false);

                break;

            case masterDataManager.ProcessType.LimitBreakMaterial:
                // リミットブレイクで育てるカードを選択
                this.viewCardEnhanceSummary = this.cardDetail.BootAsSmith(
                    masterDataManager.smithWork.limitBreakData.userCardId,
					isDavistPalaceMode_,
                    true,
                    false
                );

                this.cardDetail.MaskCardButton( false );

                // カードIDを設定
                this.viewCardEnhanceSummary.UserCardId = masterDataManager.smithWork.limitBreakData.userCardId;

                // リミットブレイクの状態を設定
                this.__userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.limitBreakData.userCardId);
                this.__cardData = masterDataManager.Instance.GetCardData(this.__userCard.cardId);

                this.viewCardEnhanceSummary.LimitLastCount = this.__userCard.cardData.LastEvolutionStep;
                // For a card at evolution step 2 whose last step is 4, the summary gets
                // UpdateLimit 2 against LimitLastCount 4.
                this.viewCardEnhanceSummary.UpdateLimit = this.__userCard.cardData.EvolutionStep;

                this.viewCardEnhanceSummary.SetAnimByBeforeCard(masterDataManager.smithWork.limitBreakData.BeforeUserCard);

                Bg.SetActive(false);
                break;

            case masterDataManager.ProcessType.LimitBreak:
                // リミットブレイクで選択したリミットブレイク後の状態を設定
                this.viewCardEnhanceSummary = this.cardDetail.BootAsSmith(
                    masterDataManager.smithWork.limitBreakData.userCardId,
					isDavistPalaceMode_,
                    true,
                    false
                );

                this.cardDetail.MaskCardButton( false );

                // カードIDを設定
                this.viewCardEnhanceSummary.UserCardId = masterDataManager.smithWork.limitBreakData.userCardId;

                // リミットブレイクの状態を設定
                this.__userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.limitBreakData.userCardId);
                this.__cardData = masterDataManager.Instance.GetCardData(this.__userCard.cardId);

                this.viewCardEnhanceSummary.UpdateLimit = this.__userCard.cardData.EvolutionStep;
                this.viewCardEnhanceSummary.LimitLastCount = this.__userCard.cardData.LastEvolutionStep;

                this.viewCardEnhanceSummary.SetAnimByBeforeCard(masterDataManager.smithWork.limitBreakData.BeforeUserCard);

                Bg.SetActive(false);
                break;
            case masterDataManager.ProcessType.SkillEnhance:
                // スキル強化で育てるカードを選択
                this.viewCardEnhanceSummary = this.cardDetail.BootAsSmith(
                    masterDataManager.smithWork.skillUpData.userCardId,
				    isDavistPalaceMode_,
					true,
                    false
                );

                this.cardDetail.MaskCardButton( false );

                // カードIDを設定
                this.viewCardEnhanceSummary.UserCardId = masterDataManager.smithWork.skillUpData.userCardId;

                // スキル強化の状態を設定
                this.__userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.skillUpData.userCardId);
                this.__cardData = masterDataManager.Instance.GetCardData(this.__userCard.cardId);

                this.viewCardEnhanceSummary.LimitLastCount = this.__userCard.cardData.LastEvolutionStep;
                // Skill enhance, like Enhance, leaves UpdateLimit at 0.
                this.viewCardEnhanceSummary.UpdateLimit = 0;

                this.viewCardEnhanceSummary.SetAnimByBeforeCard(masterDataManager.smithWork.skillUpData.BeforeUserCard);

                Bg.SetActive(false);

                break;

        }

        // Alpha 0 keeps the result hidden until TriggerStart and Update fade it in, and the back
        // button stays disabled until DelayEnableBtn runs.
        panel = this.GetComponent<UIPanel>();
        panel.alpha = 0;
        UISupporter.SetEnableButtonTween(backButton, false);
    }

    // 演出終了何秒後に戻るボタンを有効化するか
    private IEnumerator DelayEnableBtn()
    {
        // WaitForSeconds counts scaled time, so a time scale of 0 also holds back the button.
        yield return new WaitForSeconds(2.0f);
        UISupporter.SetEnableButtonTween(backButton, true);
    }

    public void Update()
    {
        if (triggerEffect)
        {
            // Trace with dulay at 3: for three frames alpha stays 0 while dulay counts down to 0,
            // then alpha rises by 0.1 per frame and reaches 1 about ten frames later, where the
            // clamp holds it.
            if (panel != null && dulay <= 0)
            {
                panel.alpha += 0.1f;
                if (panel.alpha > 1f)
                {
                    panel.alpha = 1;
                }
            }
            else
            {
                panel.alpha = 0;
                dulay--;
            }
        }
    }

    public void PlayAnimation(){
        // BootIn is started first, and the back button is enabled by a fixed two-second timer
        // rather than by anything BootIn reports.
        this.cardDetail.BootIn();

        // 演出終了何秒後に戻るボタンを有効化
        RsUtil.StartCoroutineSafe(this, this.DelayEnableBtn());
    }

	/// <summary>
	/// Raises the shown event.
	/// </summary>
	private void OnShown() {
	}
	
	/// <summary>
	/// Raises the hidden event.
	/// </summary>
	private void OnHidden() {
	}
}

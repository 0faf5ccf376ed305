/*
 * Shows a card-type stat bonus. Callers set the public fields before Init runs, Init builds the
 * message and labels from them, and OnShown fades the canvas in.
 */
using UnityEngine;
using System.Collections;

public class UIDialogMyStatusBonus:UIDialog 
{
	// 外部から設定できる情報
	[HideInInspector] public CardData.eCardType CardType;
	[HideInInspector] public CardData.eCardKind	CatdKind;
	[HideInInspector] public float BonusNum;
	[HideInInspector] public JobData				jobData;

    [SerializeField]
    private UILabel LabelMessage;
	[SerializeField]
    private UILabel LavelKind;
    [SerializeField]
    private UILabel LabelType;
    [SerializeField]
    private UILabel LabelNum;
    [SerializeField]
    private UICompositeToggle ToggleIcon;

	[SerializeField]
	private UICanvasWidgetBase	canvasAnim;

	// 初期化
	protected override IEnumerator Init()
	{
        string type = CardType.GetAlias();
        // Any kind other than ATTACK is treated as defence, so the message names both the physical
        // and magical stat of that one kind.
        string kind = CatdKind == CardData.eCardKind.ATTACK ? "攻" : "防";
        string bonusText = JobAvatarData.BonusRatingStr(BonusNum, true, true);
        LabelMessage.text = "闘技場バトル・ギルドバトル攻撃時に\n装備している全ての" + type + "タイプの\n【物" + kind + "】と【魔" + kind + "】を常に\n" + bonusText + "アップする"; 
        LavelKind.text = CatdKind == CardData.eCardKind.ATTACK ? "攻撃" : "防御";
        LabelType.text = type + "タイプ";
        LabelNum.text = bonusText.ToString();
        //type
        ToggleIcon.indexValue = (int)CardType-1;
		canvasAnim.CanvasIn();

		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();

		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		yield return	RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));
	}
}

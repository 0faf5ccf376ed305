/*
 * Builds an animated prize grid. SetView hides the ListOriginal template, replaces any previous
 * ListBox with a new copy of ListBoxOriginal under this dialog, and fills it with copies of the
 * template whose image id, new flag, rank and avatar flag come from Random.Range. Each entry
 * slides into a five-column grid while fading in, with a staggered start. The buttons open the
 * auto-decompose result or a limit message, open the rainbow orb dialog with this dialog's
 * Callback, or close.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;

public class UIDialogGachaAdditionalPrize : UIDialog

{
	public System.Action Callback;

	[SerializeField]
	private GameObject ListOriginal;

	[SerializeField]
	private GameObject ListBoxOriginal;

	[SerializeField]
	private GameObject TouchObject;

	private GameObject ListBox;

	protected override void OnShown()
	{
		base.OnShown();
	}

	public void SetView()
	{
		if (ListOriginal == null) return;

		// The template itself stays invisible; each clone is set to alpha 0 again before its fade.
		ListOriginal.GetComponent<UIWidget>().alpha = 0;

		if (ListBox != null)
		{
			Destroy(ListBox);
		}
		ListBox = Instantiate(ListBoxOriginal) as GameObject;
		ListBox.transform.parent = this.gameObject.transform;
		ListBox.transform.localPosition = new Vector3(-14, 120, 0);
		ListBox.transform.localScale = new Vector3(1, 1, 1);

		// Unity's integer Random.Range excludes the upper bound, so the count is 1 to 10, which
		// fits the two rows of five.
		int rand = Random.Range(1, 11);
		int itemCount = rand;
		LogHelper.Log("LimitGacha : rand : " + rand);
		for (int i = 0; i < itemCount; i++)
		{
			LogHelper.Log("LimitGacha : top : i : " + i);
			GameObject listInstance = Instantiate(ListOriginal) as GameObject;
			UIPartsGachaAdditionalPrizeList listComponent = listInstance.GetComponent<UIPartsGachaAdditionalPrizeList>();
			listInstance.transform.parent = ListBox.transform;
			listInstance.transform.localScale = new Vector3(1, 1, 1);
			LogHelper.Log("LimitGacha : listComponent : " + listComponent);
			// A clone without the list component stays in ListBox with no data, position or tween.
			if (listComponent == null) continue;
			LogHelper.Log("LimitGacha : continue : i : " + i);
			rand = Random.Range(0, 100);
			listComponent.imageId = rand;
			rand = Random.Range(0, 2);
			listComponent.isNew = (rand == 1) ? true : false;
			rand = Random.Range(0, 2);
			listComponent.isNew = (rand == 1) ? true : false;
			rand = Random.Range(0, 6);
			listComponent.prizeRankId = rand;
			rand = Random.Range(0, 2);
			listComponent.isWithAvatar = (rand == 1) ? true : false;

			listComponent.SetView(i);

			LogHelper.Log("LimitGacha : animation : i : " + i);

			Vector3 vs, vp;
			int wt = 128;
			int ht = 200;
			float wo = 40;
			// Worked layout: i=2 starts at (296,0) and ends at (256,0); i=7 goes to the second
			// row, from (296,-200) to (256,-200).
			if (i < 5)
			{
				vs = new Vector3((float)(wt * i) + wo, 0, 0);
				vp = new Vector3((float)(wt * i), 0, 0);
			}
			else
			{
				vs = new Vector3((float)((int)wt * (i - 5)) + wo, (float)(-ht), 0);
				vp = new Vector3((float)(wt * (i - 5)), (float)(-ht), 0);
			}

			float animationTime = 0.2f;

			// Entry i starts after 2 + 0.1*i seconds and runs 0.2 seconds, so entry 9 starts at
			// 2.9s and ends at 3.1s.
			float animationDelay = 2;
			float animationInterval = 0.1f;

			listInstance.transform.localPosition = vs;
			var positioner = listInstance.transform;
			PropertyInfo pi = positioner.GetType().GetProperty("localPosition");
			// AMTween sets the transform's localPosition through reflection, moving it from vs to
			// vp with the same timing as the alpha tween below.
			AMTween.PropertyTo(positioner,
				AMTween.Hash(
					"delay", animationDelay + animationInterval * i,
					"time", animationTime,
					"propertyinfo", pi,
					"from", vs,
					"to", vp,
					"easetype", "easeInQuad"));
			listInstance.GetComponent<UIWidget>().alpha = 0;
			var alpher = listInstance.GetComponent<UIWidget>();
			PropertyInfo pi2 = alpher.GetType().GetProperty("alpha");
			AMTween.PropertyTo(	alpher,
				AMTween.Hash(
					"delay", animationDelay + animationInterval * i,
					"time", animationTime,
					"propertyinfo", pi2,
					"from", 0,
					"to", 1,
					"easetype", "easeInQuad"));

			LogHelper.Log("LimitGacha : end : i : " + i);
		}
		LogHelper.Log("LimitGacha : end");
	}

	private void OnClick_DecompResultButton()
	{
		// When the play hit the mana limit, a message saying the armor went to the present box
		// replaces the decompose result dialog.
		if(masterDataManager.Instance.GachaPlay.flgLimitOver){
			string msg = "マナの所持上限数を超えるため武具の自動分解ができませんでした\n自動分解できなかった武具はプレゼントボックスに送られました";
			UIDialogMsg.ShowDialog(string.Empty, msg);
		} else {
			RsGUIManager.ReqDialog("Gacha/UIDialogGachaAutoDecompResult");
		}
	}

	private void OnClick_RainbowOrbButton()
	{
		UIDialogGachaRainbowOrbAdd ui = RsGUIManager.ReqDialog<UIDialogGachaRainbowOrbAdd>("Gacha/UIDialogGachaRainbowOrbAdd");
		ui.Callback = Callback;
	}

	public override void OnClick_BackButton()
	{
		LogHelper.Log("LimitGacha : OnClick_BackButton");
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	/// <summary>
	/// Calls the base back handler at once and then waits one frame; no fade animation runs here.
	/// </summary>
	private IEnumerator FadeOut()
	{
		base.OnClick_BackButton();

		yield return null;
	}
}

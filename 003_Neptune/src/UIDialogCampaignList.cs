/*
 * Dialog that fills its text slots from the guild campaign list and offers buttons to the
 * colosseum and story top screens. Init writes campaign names to both the TextMeshPro and UILabel
 * name lists and category names to the title list, pairing slot i with campaign i. Nothing is
 * written when CampaignListGuild is null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;

public class UIDialogCampaignList : UIDialog {
	[SerializeField]
	private List<TextMeshPro> campaignName = new List<TextMeshPro>();
	[SerializeField]
	private List<TextMeshPro> campaignTitle = new List<TextMeshPro>();
	[SerializeField]
	private List<UILabel> campaignNameLabel = new List<UILabel>();


	protected override void OnEnable() {
		base.OnEnable();
	}

	protected override void OnDisable() {
		base.OnDisable();
	}

	protected override void OnShown() {
		base.OnShown();
	}

	protected override void OnHidden() {
		base.OnHidden();
	}

	protected override IEnumerator Init() {
		if( masterDataManager.Instance.CampaignListGuild == null ) { yield break; }

		int index = 0;
		foreach( var m in campaignName ) {
			// Label i shows campaign i; labels beyond the campaign count keep their inspector text.
			if( index >= masterDataManager.Instance.CampaignListGuild.campaignList.Count() ) { break; }
			m.text = masterDataManager.Instance.CampaignListGuild.campaignList[index].name;
			index++;
		}

		index = 0;
		foreach( var m in campaignNameLabel ) {
			// An empty campaign list breaks out at once, so every slot keeps its inspector text.
			if( index >= masterDataManager.Instance.CampaignListGuild.campaignList.Count() ) { break; }
			m.text = masterDataManager.Instance.CampaignListGuild.campaignList[index].name;
			index++;
		}

		index = 0;
		foreach( var m in campaignTitle ) {
			if( index >= masterDataManager.Instance.CampaignListGuild.campaignList.Count() ) { break; }
			m.text = masterDataManager.Instance.CampaignListGuild.campaignList[index].categoryName;
			index++;
		}
		yield break;
	}

	private void OnClick_BackButton() {
		base.OnClick_BackButton();
	}

	private void OnClick_Colosium() {
		// Both buttons request a new screen without closing this dialog first.
		RsGUIManager.ReqScreen( "Colosseum/UIScreenColosseumTop", true, false, false, null );
	}
	private void OnClick_Story() {
		RsGUIManager.ReqScreen( "Story/UIScreenStoryTop", true, false, false, null );
	}
}

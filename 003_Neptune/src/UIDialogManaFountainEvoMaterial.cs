/*
 * Fills a read-only material overview with the held count, title and description of seven items.
 * Four of them are full-moon items with ids 13 to 16, routed through SetFullMoonCountLabel. The
 * other three use the ids in the Item region and are written directly in Init. All data comes from
 * masterDataManager's master item data and the user's item list. A missing entry shows as a zero
 * count or empty text. The only interaction is the back button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogManaFountainEvoMaterial : UIDialog {

	/// <summary>
	/// Count labels. The four full-moon ones are picked by item id in SetFullMoonCountLabel, and
	/// the other three are set directly in Init.
	/// </summary>
	[SerializeField] private UILabel RFullMoon;
	[SerializeField] private UILabel RRFullMoon;
	[SerializeField] private UILabel SRFullMoon;
	[SerializeField] private UILabel SSRFullMoon;

	[SerializeField] private UILabel Proof;
	[SerializeField ]private UILabel Oracle;
	[SerializeField] private UILabel Thousand;


	[SerializeField] private UILabel RFullMoonName;
	[SerializeField] private UILabel RRFullMoonName;
	[SerializeField] private UILabel SRFullMoonName;
	[SerializeField] private UILabel SSRFullMoonName;

	[SerializeField] private UILabel ProofName;
	[SerializeField ]private UILabel OracleName;
	[SerializeField] private UILabel ThousandName;

	[SerializeField] private UILabel RFullMoonExplain;
	[SerializeField] private UILabel RRFullMoonExplain;
	[SerializeField] private UILabel SRFullMoonExplain;
	[SerializeField] private UILabel SSRFullMoonExplain;

	[SerializeField] private UILabel ProofExplain;
	[SerializeField ]private UILabel OracleExplain;
	[SerializeField] private UILabel ThousandExplain;

	[SerializeField] UICanvasWidgetBase canvas;

	#region Item

	/// <summary>
	/// Item ids used to fetch master and user data for the Oracle, Proof and Thousand rows.
	/// </summary>
	readonly int ID_ORACLE = 44;
	readonly int ID_HERO_PROOF = 45;
	readonly int ID_THOUSAND = 111;

	#endregion Item
	/// <summary>
	/// Builds three id-to-label maps on every call and writes the formatted count, the name and the
	/// description into the labels for itemId. An id outside 13 to 16 matches no key and changes
	/// nothing.
	/// </summary>
	private void SetFullMoonCountLabel(int itemId , int count, string name, string explain)
	{
		Dictionary<int, UILabel> labelDict = new Dictionary<int, UILabel> () {
			{13, RFullMoon},
			{14, RRFullMoon},
			{15, SRFullMoon},
			{16, SSRFullMoon}
		};

		Dictionary<int, UILabel> nameLableDict = new Dictionary<int, UILabel>()
		{
			{13 ,RFullMoonName},
			{14 ,RRFullMoonName},
			{15 ,SRFullMoonName},
			{16 ,SSRFullMoonName}
		};

		Dictionary<int, UILabel> explainLableDict = new Dictionary<int, UILabel>()
		{
			{13 ,RFullMoonExplain},
			{14 ,RRFullMoonExplain},
			{15 ,SRFullMoonExplain},
			{16 ,SSRFullMoonExplain}
		};


		if (labelDict.ContainsKey (itemId)) 
		{
			labelDict [itemId].text = NumberDisp.Instance.ConvNumItem(count, itemId);
		}

		if(nameLableDict.ContainsKey(itemId))
		{
			nameLableDict[itemId].text = name;
		}

		if(explainLableDict.ContainsKey(itemId))
		{
			explainLableDict[itemId].text = explain;
		}

	}
	protected override IEnumerator Init ()
	{
		canvas.CanvasIn();

		// These ids must match the keys used in SetFullMoonCountLabel's maps.
		int[] fullmoonItemIdArray = new int[]{13,14,15,16};

		foreach (int itemId in fullmoonItemIdArray ) 
		{
			ItemData item_data = masterDataManager.Instance.GetItemData (itemId);
			uUserItemListData item_list_data = masterDataManager.Instance.GetUserItem (itemId);

			// No user entry gives a count of 0, and no master entry gives an empty name and
			// description.
			SetFullMoonCountLabel(itemId, (item_list_data == null)?0:item_list_data.itemLife, 
				(item_data == null)?string.Empty:item_data.ItemTitle, 
				(item_data == null)?string.Empty:item_data.ItemDescription);
		}


		ItemData itemDataProof = masterDataManager.Instance.GetItemData( ID_HERO_PROOF );
		uUserItemListData itemListDataProof = masterDataManager.Instance.GetUserItem( ID_HERO_PROOF );

		// Without a user entry the label is set to a literal "0" rather than going through
		// ConvNumItem.
		if(itemListDataProof != null  )
		{
			Proof.text = NumberDisp.Instance.ConvNumItem( itemListDataProof.itemLife, itemListDataProof.itemId);
		}
		else
		{
			Proof.text = "0";
		}


		// Missing master data blanks both the name and the description instead of leaving the
		// prefab text.
		if(itemDataProof !=null)
		{
			ProofName.text = itemDataProof.ItemTitle;
			ProofExplain.text = itemDataProof.ItemDescription;
		}
		else
		{
			ProofName.text = string.Empty;
			ProofExplain.text = string.Empty;
		}


		// The Oracle and Thousand rows below repeat the Proof pattern with their own ids and
		// labels.
		ItemData itemDataOracle = masterDataManager.Instance.GetItemData( ID_ORACLE );
		uUserItemListData itemListDataOracle = masterDataManager.Instance.GetUserItem( ID_ORACLE );

		if(itemListDataOracle != null  )
		{
			Oracle.text = NumberDisp.Instance.ConvNumItem( itemListDataOracle.itemLife, itemListDataOracle.itemId);
		}
		else
		{
			Oracle.text = "0";
		}

		if(itemDataOracle !=null)
		{
			OracleName.text = itemDataOracle.ItemTitle;
			OracleExplain.text = itemDataOracle.ItemDescription;
		}
		else
		{
			OracleName.text = string.Empty;
			OracleExplain.text = string.Empty;
		}


		ItemData itemDataThousand = masterDataManager.Instance.GetItemData( ID_THOUSAND );
		uUserItemListData itemListDataThousand = masterDataManager.Instance.GetUserItem( ID_THOUSAND );

		if(itemListDataThousand != null  )
		{
			Thousand.text = NumberDisp.Instance.ConvNumItem( itemListDataThousand.itemLife, itemListDataThousand.itemId);
		}
		else
		{
			Thousand.text = "0";
		}

		if(itemDataThousand !=null)
		{
			ThousandName.text = itemDataThousand.ItemTitle;
			ThousandExplain.text = itemDataThousand.ItemDescription;
		}
		else
		{
			ThousandName.text = string.Empty;
			ThousandExplain.text = string.Empty;
		}

		// Nothing is awaited, so all labels are filled before the first yield returns.
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		// The fade-in starts once the dialog is shown.
		RsUtil.StartCoroutineSafe (this, StartInitAnim ());
	}

	IEnumerator StartInitAnim ()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
}

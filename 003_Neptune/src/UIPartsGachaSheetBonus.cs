/*
 * Plays the bonus card sequence at the top of a gacha sheet result. Init must run first: it
 * registers the nine card layouts and picks the one that fits the number of sheet items. SetView
 * then puts the unhit rewards on that layout's cards and the won bonus on the result card, starts
 * the animator control, and waits for the animation's end callback followed by a touch. Rewards
 * are resolved from extend reward data by category, and their images arrive asynchronously as
 * materials or textures.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#region Namespaces

#endregion // Namespaces

/// <summary>
/// ガチャ結果一覧トップ部ボーナスカード演出パーツ.
/// </summary>
public class UIPartsGachaSheetBonus : UIParts
{
	#region Member
	
	/// <summary>
	/// Number of cards on a full sheet. The layouts run from nine cards down to one.
	/// </summary>
	public const int MAX_SELECT_CARD = 9;

	[SerializeField]
	private Animator animator;
	
	[SerializeField]
	private AnimatorGachaControl animatorControl;

	[SerializeField]
	private UICompositeToggle toggleSelectCard;

	[SerializeField]
	private MeshRenderer[] meshSelectCards_9;
	
	[SerializeField]
	private MeshRenderer[] meshSelectCards_8;
	
	[SerializeField]
	private MeshRenderer[] meshSelectCards_7;
	
	[SerializeField]
	private MeshRenderer[] meshSelectCards_6;

	[SerializeField]
	private MeshRenderer[] meshSelectCards_5;
	
	[SerializeField]
	private MeshRenderer[] meshSelectCards_4;

	[SerializeField]
	private MeshRenderer[] meshSelectCards_3;

	[SerializeField]
	private MeshRenderer[] meshSelectCards_2;

	[SerializeField]
	private MeshRenderer[] meshSelectCards_1;

	[SerializeField]
	private MeshRenderer meshResultCard;

	[SerializeField]
	private UILabel labelResultCard;

	/// <summary>
	/// Layouts in order from nine cards down to one, so index 0 is the nine-card layout.
	/// </summary>
	private List<MeshRenderer[]> meshes = new List<MeshRenderer[]>();
	
	int indexSelectCard;
	
	int resultExendRewardId;

	int[] selectExtendRewardIds;

	bool isWait;

	bool[] getFlags;
	
	MeshRenderer meshSelectCards;

	List<APIResponseGachaSheetItem> gachaSheetItems;
	uGachaBonus gachaBonus;

	#endregion // Member
	
	#region Method
	
	public void Init(List<APIResponseGachaSheetItem> gachaSheetItems, uGachaBonus gachaBonus)
	{
		meshes.Add(meshSelectCards_9);
		meshes.Add(meshSelectCards_8);
		meshes.Add(meshSelectCards_7);
		meshes.Add(meshSelectCards_6);
		meshes.Add(meshSelectCards_5);
		meshes.Add(meshSelectCards_4);
		meshes.Add(meshSelectCards_3);
		meshes.Add(meshSelectCards_2);
		meshes.Add(meshSelectCards_1);
		// A null list counts as a full sheet. With 6 items the index is 9 - 6 = 3, which selects
		// the six-card layout both in meshes and in the select-card toggle.
		int itemCount = gachaSheetItems == null ? MAX_SELECT_CARD : gachaSheetItems.Count;
		indexSelectCard = MAX_SELECT_CARD - itemCount;
		this.gachaSheetItems = gachaSheetItems;
		this.gachaBonus = gachaBonus;
	}
	
	public IEnumerator SetView()
	{
		if (toggleSelectCard != null)
		{
			toggleSelectCard.SetIndexValue(indexSelectCard);
		}
		RsUtil.StartCoroutineSafe(this, SetSelectCards());
		RsUtil.StartCoroutineSafe(this, SetResultCard());
		
		// Only EndAnimation clears this flag, so SetView finishes only after the animation end
		// callback and a touch.
		isWait = true;

		animatorControl.SkipOnNoDialog(0);
		animatorControl.endCallback = delegate() {
			RsUtil.StartCoroutineSafe(this, EndAnimation());
		};
		while (isWait)
		{
			yield return null;
		}
	}
	
	private IEnumerator EndAnimation()
	{
		var wait = true;
		// Waits until the touch controller's enable callback fires before letting SetView return.
		TouchController.Instance.Enable(()=>
		{
			wait = false;
		});
		while (wait)
		{
			yield return null;
		}
		
		isWait = false;
	}
	
	private IEnumerator SetSelectCards()
	{
	    var meshSelectCards = meshes[indexSelectCard];

		// メッシュの位置を設定
		var viewList = masterDataManager.Instance.GachaSheetViewList.viewList;
		
		for (int i = 0; i < gachaSheetItems.Count; ++i)
		{
			var item = gachaSheetItems[i];
			// viewList maps each item's order to a card position in the layout, so item i is drawn
			// on card viewList[i].
			int index = viewList[i];
			// Cards whose item was already hit are hidden, so only unhit rewards are drawn.
			meshSelectCards[index].gameObject.SetActive(item.isHit ? false : true);
			if (item.isHit)
			{
				continue;
			}
			// DefaultErrorの可能性があったので、修正を行います
			var extendRewardData = UISupporter.GetExtendRewardGachaData(item.extendRewardId);
			
			// A missing reward hides its card and is logged, and the loop continues with the next
			// item.
			if(extendRewardData == null){
				meshSelectCards[index].gameObject.SetActive(false);
				LogHelper.LogError("#### UIPartsGachaSheetBonus : no extend_reward_id : " + item.extendRewardId);
				continue;
			}
			var categoryId = extendRewardData.AssetCategoryId;
			var assetValue = extendRewardData.AssetValue;
			var assetNum = extendRewardData.AssetNum;
			// アイテム表示
			SetAsset(meshSelectCards[index].gameObject, null, categoryId, assetValue, assetNum,false);
		}
	    yield break;
	}
	
	private IEnumerator SetResultCard()
	{
		if (gachaBonus == null)
		{
			yield break;
		}
		
		// bonusは必ず1個入ってくるのでisHitとか見ない。
		var extendRewardData = UISupporter.GetExtendRewardGachaData(gachaBonus.extendRewardId);
		if(extendRewardData == null){
			meshResultCard.gameObject.SetActive(false);
			LogHelper.LogError("#### UIPartsGachaSheetBonus : no extend_reward_id : " + gachaBonus.extendRewardId);
			yield break;
		}
		
		meshResultCard.gameObject.SetActive(true);
		var categoryId = extendRewardData.AssetCategoryId;
		var assetValue = extendRewardData.AssetValue;
		var assetNum = extendRewardData.AssetNum;
		
		SetAsset(meshResultCard.gameObject, labelResultCard, categoryId, assetValue, assetNum,false);
	}
	
	private void SetAsset(GameObject go, UILabel title, masterDataManager.eAssetCategory categoryId, int assetValue, int assetNum, bool isEffect = true)
	{
		// Each category fills the optional title and starts an async image load. Categories not
		// listed here leave the object untouched.
		if (go == null)
		{
			return;
		}
		switch (categoryId)
		{
		case masterDataManager.eAssetCategory.CARD:
			if (title != null) {
				var data = masterDataManager.Instance.GetCardData(assetValue);
				if (data == null)
				{
					LogHelper.LogWarning("Invalid Card Id : " + assetValue);
					title.text = string.Empty;
				}
				else {
					title.text = data.Name;
				}
			}
			RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(assetValue, null, delegate(Material x) {
				SetMaterial(go, x);
			}, isEffect);
			break;
					
		case masterDataManager.eAssetCategory.MONEY:
			if (title != null) {
				title.text = string.Format("{0}マナ", assetNum);
			}
			RsSingleton<RsAssetManager>.Instance.LoadMoneyImageAsync(delegate(Material x) {
				SetMaterial(go, x);
			});
			break;
						
		case masterDataManager.eAssetCategory.ITEM:
			if (title != null) {
                var itemData = masterDataManager.Instance.GetItemData(assetValue);
				if (itemData == null)
				{
					LogHelper.LogWarning("Invalid Item Id : " + assetValue);
					title.text = string.Empty;
				}
				else {
					title.text = string.Format("{0}×{1}", itemData.ItemTitle, assetNum);
				}
			}
			RsSingleton<RsAssetManager>.Instance.LoadItemImageAsync(assetValue, delegate(Material x) {
				SetMaterial(go, x);
			});
			break;

        case masterDataManager.eAssetCategory.STAR_PIECE:
			// The crystal message key ends in the asset value padded to two digits, so value 3
			// gives a key ending in "03".
			string messageKey = string.Format("KURISUTARU_MEISY{0:00}", assetValue);
			if (title != null) {
	            title.text = string.Format("{0}×{1}", masterDataManager.Instance.MessageForKey(messageKey), assetNum);
			}
            // Crystals arrive as a texture that is put on the existing material, while the other
            // categories replace the material.
            RsSingleton<RsAssetManager>.Instance.LoadCristalImageAsync(assetValue, delegate(Texture2D x) {
                SetTexture(go, x);
            });
            break;
		}
	}
	
	// マテリアル設定
	private void SetMaterial(GameObject go, Material materialNew)
	{
		if (go == null)
		{
			return;
		}
        
		var meshRenderer = go.GetComponent<MeshRenderer>();
		// The renderer's current material is destroyed before the loaded one is assigned.
		var material = meshRenderer.material;
		if (material != null)
		{
			Destroy(material);
		}
		meshRenderer.material = materialNew;
		
        materialNew.SetTexture("_MainTex", meshRenderer.material.mainTexture);
	}

    // テクスチャ設定
    private void SetTexture(GameObject go, Texture texture)
    {
	    if (go == null)
	    {
	        return;
	    }
		// A null texture is logged and leaves the current material unchanged.
		if (texture == null)
    	{
      		LogHelper.Log("Texture is null " + go);
      		return;
    	}
        var meshRenderer = go.GetComponent<MeshRenderer>();
        if (meshRenderer != null)
        {
            var material = meshRenderer.material;
            if (material != null)
            {
                material.SetTexture("_MainTex", texture);
            }
        }
    }
	#endregion // Method

}

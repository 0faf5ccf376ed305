/*
 * Shows one gacha result tile. The caller sets the public flags and rank, then SetView(index,
 * countUp) reads the result at that index from the shared animation gacha data to choose the
 * badges, the effect variant and the card image. Badges to show are collected in iconList: one is
 * shown steadily, and two or more are cross-faded in turn by a coroutine that OnDestroy stops. The
 * countUp callback is called once the tile's image is set or its load is requested, so the caller
 * can count finished tiles.
 */
#region Namespaces

using UnityEngine;

using System.Collections;
using System.Collections.Generic;

#endregion // Namespaces

public class UIPartsGachaRareResultList : UIParts {

	#region Member

	[SerializeField]
	private UITexture	Texture_Card;

	[SerializeField]
	private GameObject	Icon_AutoDecomp;
	[SerializeField]
	private GameObject Icon_New;

	[SerializeField]
	private UICompositeToggle	Icon_Rank;

	[SerializeField]
	private GameObject	Icon_PlusAvatar;

	[HideInInspector]
	public int ImageId = 0;

	[HideInInspector]
	public bool IsAutoDecomp = false;
	[HideInInspector]
	public bool IsNew = false;

	[HideInInspector]
	public bool IsWithAvatar;

	/// <summary>
	/// Values above None map to the rank toggle's indices from zero, so IsMoreSR selects index 0
	/// and IsOmega72 index 3.
	/// </summary>
	public enum IconRank {
		None = 0,
		IsMoreSR,
		IsMoreSSR,
		IsKira,
		IsOmega72
	}
	[HideInInspector]
	public IconRank iconRank;
	
	Coroutine coroutineIcon;
	
	/// <summary>
	/// Seconds each badge stays shown before the next one fades in.
	/// </summary>
	public float waitForSecond = 3.0f;
	#endregion // Member
	#region Constructor
	
	private List<GameObject> iconList = new List<GameObject>();
	#endregion // Constructor

	#region UnityMethod

	[SerializeField]
	UICompositeToggle toggleEffect;

	/// <summary>
	/// Detaches the card material and stops the badge cycle so the coroutine does not keep running
	/// once the tile is gone.
	/// </summary>
	private void OnDestroy()
	{
		if (Texture_Card != null)
		{
			Texture_Card.material = null;
		}

		if (coroutineIcon != null)
		{
			RsUtil.StopCoroutineSafe(this, coroutineIcon);
			coroutineIcon = null;
		}
	}
	#endregion // UnityMethod

	#region Method
	public void SetView(int _i, System.Action _countUp)
	{
		// The list is rebuilt on each call, so calling SetView again replaces the badges instead
		// of adding to them.
		iconList.Clear();
		
		Icon_AutoDecomp.SetActive(IsAutoDecomp);
		Icon_New.SetActive(IsNew);
		switch (this.iconRank) {
		case IconRank.IsMoreSR:
		case IconRank.IsMoreSSR:
		case IconRank.IsKira:
		case IconRank.IsOmega72:
			Icon_Rank.gameObject.SetActive(true);
			Icon_Rank.SetIndexValue((int)this.iconRank - 1);
			this.iconList.Add(Icon_Rank.gameObject);
			break;
		case IconRank.None:
		default:
			Icon_Rank.gameObject.SetActive(false);
			break;
		}
		this.Icon_PlusAvatar.SetActive(this.IsWithAvatar);
		if (this.IsWithAvatar) {
			this.iconList.Add(this.Icon_PlusAvatar);
		}

		//ここでアイコンのセットを実施
		SetIcon();

		// エフェクトのセット
		switch(masterDataManager.AnimationGachaData.AssetCategoryArray[_i])
		{
		case masterDataManager.eAssetCategory.CARD:
			int rarity = (int)masterDataManager.AnimationGachaData.CardRarelityType[_i];
			// Card results use their rarity as the effect index, and every other asset category
			// uses effect 0.
			toggleEffect.SetIndexValue(rarity);
		break;

		default:
			toggleEffect.SetIndexValue(0);
		break;
		}
		if (Texture_Card == null) {
			return;
		}
		// Widths above 150 are treated as the large view, which takes a ready material from the
		// result data. Smaller tiles load a thumbnail or icon instead.
		if (Texture_Card.width > 150)
		{
			Texture_Card.material = masterDataManager.AnimationGachaData.OutCardMaterial[_i];
			LogHelper.Log("GachaResult : "+_i+" : material : "+Texture_Card.material);
			
			var button = Texture_Card.GetComponent<UIAnimationCardDetailButton>();
			if(button){
				button.CardId = masterDataManager.AnimationGachaData.OutCardID[_i];	
			}
			button.cardIndex = _i;
			// Here countUp runs at once because the material is already available.
			_countUp();
		}
		else
		{
			// 小さい画像はシンプルにしとく。
			if (masterDataManager.AnimationGachaData.IsCardArray[_i])
			{
				// For cards, countUp is only called in the load callback, after the texture is
				// applied (or the empty placeholder when none is found).
				RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(masterDataManager.AnimationGachaData.OutCardID[_i], Texture_Card,(Texture2D tex) => { 
					if(tex==null){
						LogHelper.LogWarning("no exist image!! cardId = " + masterDataManager.AnimationGachaData.OutCardID[_i]);
						tex = Resources.Load("Images/Card/thum/Empty", typeof(Texture2D)) as Texture2D;
					}
					Texture_Card.mainTexture = tex;
					_countUp();
				});
				var AnimationCardDetailButton = Texture_Card.GetComponent<UIAnimationCardDetailButton>();
				AnimationCardDetailButton.IsCard = true;
				AnimationCardDetailButton.CardId = masterDataManager.AnimationGachaData.OutCardID[_i];	
				AnimationCardDetailButton.AssetCategory = masterDataManager.AnimationGachaData.AssetCategoryArray[_i];
				AnimationCardDetailButton.IsCardNew = masterDataManager.AnimationGachaData.IsOutCardNew[_i];
				AnimationCardDetailButton.cardIndex = _i;
			}
			else
			{
				AssetSupport.LoadIconAsync(this.Texture_Card, masterDataManager.AnimationGachaData.AssetCategoryArray[_i], masterDataManager.AnimationGachaData.OutCardID[_i], 0, true);
				var AnimationCardDetailButton = Texture_Card.GetComponent<UIAnimationCardDetailButton>();
				AnimationCardDetailButton.IsCard = false;
				AnimationCardDetailButton.CardId = masterDataManager.AnimationGachaData.OutCardID[_i];	
				AnimationCardDetailButton.AssetCategory = masterDataManager.AnimationGachaData.AssetCategoryArray[_i];
				AnimationCardDetailButton.IsCardNew = false;
				AnimationCardDetailButton.cardIndex = _i;
			    // Non-card icons load without a callback, so countUp runs right after the load is
			    // requested, not when it finishes.
			    _countUp();
			}
			
			LogHelper.LogWarning("GachaResult : i : "+ _i);
			LogHelper.LogWarning("GachaResult : masterDataManager.AnimationGachaData.OutCardID.Length : "+ masterDataManager.AnimationGachaData.OutCardID.Length);
			LogHelper.LogWarning("GachaResult : masterDataManager.AnimationGachaData.OutCardID[i] : "+ masterDataManager.AnimationGachaData.OutCardID[_i]);
		}
	}

	private void SetIcon()
	{
		//リストアイテムがない時は何もない処理
		if (this.iconList.Count == 0)
		{
		    return;
		}
		if (this.iconList.Count == 1)
		{
			//リストアイテムが1つならSwitchしない
			this.iconList[0].SetActive(true);
			return;
		}

		coroutineIcon = RsUtil.StartCoroutineSafe(this, SwitchIcon());
	}
	
	IEnumerator SwitchIcon()
	{
		int now = 0;
		int next = 0;
		//表示を更新してフェードインを開始
		for (int index = 0; index < this.iconList.Count; index++) {
			//最初のアイコンは1.0
			UIWidget widget = this.iconList[index].GetComponent<UIWidget>();
			// Badge 0 starts opaque and every other badge starts near-transparent at 1/255.
			widget.alpha =  now == index ? 1f : 1f / 255f;
		}
		
		while(true)
		{
			yield return new WaitForSeconds(waitForSecond);
			// The index wraps with modulo, so with three badges the order is 0, 1, 2, 0 and so on.
			// Each step fades the next badge in and the current one out at the same time over 0.5
			// seconds.
			next = (now + 1) % this.iconList.Count;
			TweenAlpha.Begin(this.iconList[next], 0.5f, 1f);
			TweenAlpha.Begin(this.iconList[now], 0.5f, 1f / 255f);
			
			now = next;
		}
	}
	#endregion // Method
}

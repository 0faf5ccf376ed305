/*
 * Fills a user summary panel from player status. LateUpdate calls ApplyParam whenever changed is
 * true and isSetDataMode is false, and ApplyParam clears changed only after it has written every
 * assigned label. Without passed data it reads the master player info plus medal item counts, card
 * lists and team info; with passed data it uses that status instead. Each label is written only if
 * it is assigned, so one component can serve panels with different sets of labels, and the avatar
 * textures arrive later through asynchronous load callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIViewUserSummary : MonoBehaviour
{
	#region SERIALIZED

	/// <summary>表示してるユーザ名のラベル</summary>
	[SerializeField] public UILabel UserName;
	/// <summary>ユーザーコード</summary>
	[SerializeField]
	protected UILabel labelUserCode;
	/// <summary>所持ゲーム内通貨数のラベル</summary>
	[SerializeField] public UILabel GameMoney;
	/// <summary>所持ゲーム内通貨数のラベル：上限値まで(上限値込み)</summary>
	[SerializeField] public UILabel GameMoneyIsLimit;
	/// <summary>レベル値のラベル</summary>
	[SerializeField] public UILabel Level;
	/// <summary>戦士/武器所持数のラベル</summary>
	[SerializeField] public UILabel OwnedCardNumAll;
	[SerializeField] public UILabel OwnedCardNumArms;
	[SerializeField] public UILabel OwnedCardNumDeffence ;
	/// <summary>所持数のラベル</summary>
	[SerializeField] public UILabel OwnedCardNum;
	/// <summary>所持数MAXのラベル</summary>
	[SerializeField] public UILabel OwnedCardNumMax;
	/// <summary>プロフィール画像</summary>
	[SerializeField] public UITexture textureAvatar;
	/// <summary>プロフィール画像(縦長)</summary>
	[SerializeField] public UITexture textureTallAvatar;
	/// <summary>クリスタル数のラベル</summary>
	[SerializeField] public UILabel OwnedCrystalNum;
	/// <summary>無料クリスタル数のラベル</summary>
	[SerializeField] public UILabel OwnedFreeCrystalNum;
	/// <summary>チーム名</summary>
	[SerializeField] public UILabel labelTeamName;

	[SerializeField]
	private UILabel labelGoldMedalNum;

	[SerializeField]
	private UILabel labelPlatinaMedalNum;

	[SerializeField]
	private UILabel labelBlackMedalNum;

	[SerializeField]
	private UILabel labelMaxTotalStatus;
	#endregion

	/// <summary>
	/// When true, LateUpdate stops refreshing, and ApplyParam without passed data does not read
	/// master data.
	/// </summary>
	public bool isSetDataMode = false;

	/// <summary>
	/// Starts true so the first LateUpdate fills the labels.
	/// </summary>
	public bool changed = true;
	public int userId = -1;
	private string nicknameText;
	private string gameMoneyText;
	public string levelText = string.Empty;
	private string ownedCardCountText;

	private int ownedCardNum = 0;
	private int ownedCardNumMax = 0;
	//大闘技場の各ランク最大のトータルステータス
	private int maxTotalStatusNum = 0;
	private int goldMedalNum = 0;
	private int platinaMedalNum = 0;
	private int blackMedalNum = 0;
	/// <summary>
	/// Money above this cap is shown as the cap itself in GameMoneyIsLimit.
	/// </summary>
	private int limitManaValue = 99999999;
	private int limitCrystalValue = 999;
	void Start()
	{ 
		this.changed = true;
	}

	protected virtual void Update()
	{
	}
	
	protected virtual void LateUpdate()
	{
		// Runs after the Update calls each frame; a refresh that returned early keeps changed true
		// and is tried again on the next frame.
		if ( this.changed && !this.isSetDataMode)
		{
			this.ApplyParam();
		}
	}

	/// <summary>
	/// Unity calls Reset in the editor when the component is added or reset; it clears the cached
	/// texts and userId.
	/// </summary>
	void Reset()
	{
		this.userId = -1;
		this.nicknameText = string.Empty;
		this.gameMoneyText = string.Empty;
		this.levelText = string.Empty;
		this.ownedCardCountText = string.Empty;
	}

	protected virtual void ApplyParam(uUserStatusData _data = null)
	{
        uUserStatusData status = null;

        if(_data != null)
        {
            status = _data;
        }
        else if(!this.isSetDataMode)
        {
            status = masterDataManager.Instance.UserStatus == null ? null : masterDataManager.Instance.UserStatus.playerInfo;

			// Returning here leaves changed true, so LateUpdate retries every frame until player
			// info exists.
			if (status == null) { return; }


			// メダル情報取得
			uUserItemListData _itemData = masterDataManager.Instance.GetUserItem(67);
			// A missing item leaves the previous medal count in place rather than zeroing it. The
			// medal counts are read only on this master-data path.
			if (_itemData != null) { goldMedalNum = _itemData.itemLife; }

			_itemData = masterDataManager.Instance.GetUserItem(69);
			if (_itemData != null) { platinaMedalNum = _itemData.itemLife; }

			_itemData = masterDataManager.Instance.GetUserItem(72);
			if (_itemData != null) { blackMedalNum = _itemData.itemLife; }
		}
			
		string teamName = string.Empty;
		// The team name is filled only for the logged-in player's own status; any other user gets
		// an empty team label.
		if(status.userId == masterDataManager.Instance.UserStatus.playerInfo.userId){
			// チーム名表示
			if(masterDataManager.Instance.UserTeamInfo != null && masterDataManager.Instance.UserTeamInfo.teamData != null){
				teamName = "[ffff00]" + masterDataManager.Instance.UserTeamInfo.teamData.teamName;
			}else{
				teamName = "[aaaaaa]未所属";
			}
		}
		
		this.userId = status.userId;
		this.nicknameText = status.nickname;
		this.gameMoneyText = NumberDisp.Instance.ConvNum(status.gamemoney, 7, true, false);
		// Amounts below 1, including negatives, are shown as a plain 0 instead of the converted
		// text.
		if (status.gamemoney < 1)
		{
			this.gameMoneyText = "0";
		}

		//レベル
		this.levelText = status.level.ToString();

		// カード.
		this.ownedCardNumMax = 0;
		// ownedCardNumMax was reset to 0 above, so with no card list the panel shows 0/0.
		var cards = masterDataManager.Instance.UserCardList == null ? null : masterDataManager.Instance.UserCardList.userCardList;
        if(cards!=null){
            ownedCardNum = cards.Count;
            this.ownedCardNumMax = status.cardMaxCount;
		}else{
			ownedCardNum = 0;
		}

		//最高トータルステータス
		if ( status.userCardStatus != null)
		{
			maxTotalStatusNum = status.userCardStatus.maxTotalStatus;
		}
		//所持戦士と所持武器取得
		List<uUserCard> ReturnuserAttackCardListSort = masterDataManager.userAttackCardListSort;
		List<uUserCard> ReturnuserDefenseCardListSort = masterDataManager.userDefenseCardListSort;

		if(this.UserName)
			this.UserName.text = this.nicknameText;
		//ユーザーコード設定
		if (this.labelUserCode)
		{
			this.labelUserCode.text = status.userCode;
		}
		if(this.GameMoney)
			this.GameMoney.text = this.gameMoneyText;
		//ゲーム内Gを上限値まで表示
		if (this.GameMoneyIsLimit) 
		{
			// Example: 123456789 exceeds 99999999 and is shown as 99,999,999; amounts at or under
			// the cap reuse gameMoneyText.
			if (status.gamemoney > limitManaValue) {
				this.GameMoneyIsLimit.text = string.Format("{0:#,###}", limitManaValue);
                
			} else {
				this.GameMoneyIsLimit.text = this.gameMoneyText;
                
			}
		}
		if(this.Level)
			this.Level.text = this.levelText;
		//全カード枚数
		if(this.OwnedCardNumAll)
			this.OwnedCardNumAll.text = string.Format("[ffffff]{0:D}[ffffff]/{1:D}", this.ownedCardNum, this.ownedCardNumMax);
		if(this.OwnedCardNum)
			this.OwnedCardNum.text  = string.Format("{0:D}", this.ownedCardNum);
		if(this.OwnedCardNumMax)
			this.OwnedCardNumMax.text  = string.Format("{0:D}", this.ownedCardNumMax);
		//アバター
		if (this.textureAvatar && status.jobData != null)
		{
			// The texture is assigned in the load callback, so it may appear after ApplyParam has
			// returned and changed is already false.
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(status.jobData.jobAvatarId, (x)=>
				{
					this.textureAvatar.mainTexture = x;
				});
		}
		//大アバター
		if (this.textureTallAvatar && status.jobData != null)
		{
			RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync(status.jobData.jobAvatarId, (x)=>
				{
					this.textureTallAvatar.mainTexture = x;
				}, true);
		}
		//クリスタル数
		if (this.OwnedCrystalNum)
			this.OwnedCrystalNum.text = NumberDisp.Instance.ConvNum(Mathf.Max(0, status.crystal), 4,false,true);
		
		if (this.OwnedFreeCrystalNum)
			this.OwnedFreeCrystalNum.text = NumberDisp.Instance.ConvNum(Mathf.Max(0, status.crystalFree), 4,false,true);

		//戦士数と武器数
		if(this.OwnedCardNumArms)
			this.OwnedCardNumArms.text = string.Format("{0}", ReturnuserAttackCardListSort.Count);
		if(this.OwnedCardNumDeffence)
			this.OwnedCardNumDeffence.text = string.Format("{0}", ReturnuserDefenseCardListSort.Count);
		//チーム名
		if(this.labelTeamName)
			this.labelTeamName.text = teamName;

		//金メダル枚数
		if (this.labelGoldMedalNum)
			this.labelGoldMedalNum.text = string.Format("{0}", this.goldMedalNum);
		//白金メダル枚数
		if (this.labelPlatinaMedalNum)
			this.labelPlatinaMedalNum.text = string.Format("{0}", this.platinaMedalNum);
		//黒金メダル枚数
		if (this.labelBlackMedalNum)
			this.labelBlackMedalNum.text = string.Format("{0}", this.blackMedalNum);
		//大闘技場ランク最高のトータルステータス
		if (this.labelMaxTotalStatus)
			this.labelMaxTotalStatus.text = string.Format("{0:N0}", this.maxTotalStatusNum);
		this.changed = false;
	}
}

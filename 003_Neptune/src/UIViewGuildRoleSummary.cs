/*
 * Shows one guild store item, which can be a role, an extra member slot or an effect, or shows a
 * role together with the member assigned to it. Each property setter stores its value and sets the
 * inherited isChanged flag, and the work happens in the CoApplyParam override. That method turns
 * store ids into master data and fills the assigned member's name, icon and effect text. It also
 * derives the price, whether the guild's battle points cover it, and whether the role is a
 * level-up, then writes the labels and starts async image loads. The results also stay in public
 * fields for other code to read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class UIViewGuildRoleSummary : UIView
{
	[SerializeField]
	private UILabel labelItemName;
	[SerializeField]
	private UITexture textureIcon;
	[SerializeField]
	private UITexture textureIconLarge;
	[SerializeField]
	private UILabel labelItemPrice;
	[SerializeField]
	private UILabel labelItemDescription;
	[SerializeField]
	private UILabel labelRoleAbilityName;
	[SerializeField]
	private UITexture textureRoleAbilityIcon;
	[SerializeField]
	private UIToggleGroup toggleRoleTitleBg;
	[SerializeField]
	private TextMeshPro TmRoleTitle;
	/// <summary>
	/// ロール設定者：アイコン
	/// </summary>
	[SerializeField]
	private UITexture textureUserIcon;
	/// <summary>
	/// ロール設定者：名前
	/// </summary>
	[SerializeField]
	private UILabel LabelUserName;
	/// <summary>
	/// ロール設定者：副次効果 
	/// UIToggleGroup ElementがON/OFF時の背景切り替えができないので、UICompositeToggleで
	/// </summary>
	[SerializeField]
	private UICompositeToggle toggleEffect;

	/// <summary>
	///  ロール設定者：副次効果：ラベル
	/// </summary>
	[SerializeField]
	private UILabel LabelEffect;
	/// <summary>
	/// ロール設定者：副次効果：ラベルグロー
	/// </summary>
	[SerializeField]
	private UILabel LabelEffectGlow;

	private uTeamRoleListData roleUserData;
	private TeamRoleData roleData;
	private TeamEffectData effectData;
	private TeamAdditionalMemberData additionalMemberData;

	private uTeamStorePurchasableRoleData storeRoleData;
	private uTeamStorePurchasableMemberData storeMemberData;
	private uTeamStorePurchasableEffectData storeEffectData;

	/// <summary>
	/// These public results are filled by CoApplyParam. IsCanBuy and IsSetRole are only ever set to
	/// true there, so a true value from an earlier run carries over.
	/// </summary>
	[System.NonSerialized]
	public int ItemPrice;
	[System.NonSerialized]
	public bool IsAbility = false;
	[System.NonSerialized]
	public bool IsRoleLvUp = false;
	[System.NonSerialized]
	public bool IsCanBuy = false;
	[System.NonSerialized]
	public int RoleId;
	[System.NonSerialized]
	public int RoleAbilityId = 0;
	[System.NonSerialized]
	public bool IsSetRole = false;
	[System.NonSerialized]
	public string ItemName = string.Empty;
	[System.NonSerialized]
	public string ItemDescription = string.Empty;
	[System.NonSerialized]
	public string RoleUserName = string.Empty;
	[System.NonSerialized]
	public Texture2D UserIconTexture = null;

	private void OnEnable()
	{
		
	}
	
	private void OnDisable()
	{
		
	}
	
	private void viewUpdate()
	{
		isChanged = true;
	}
	
	public uTeamRoleListData RoleUserData
	{
		get{ return roleUserData; }
		set{ 
			roleUserData = value; 
			isChanged = true;
		}
	}

	public TeamRoleData RoleData
	{
		get{ return roleData; }
		set{ 
			roleData = value; 
			isChanged = true;
		}
	}
	
	public TeamEffectData EffectData
	{
		get{ return effectData; }
		set{ 
			effectData = value; 
			isChanged = true;
		}
	}
	
	public TeamAdditionalMemberData AdditionalMemberData
	{
		get{ return additionalMemberData; }
		set{ 
			additionalMemberData = value; 
			isChanged = true;
		}
	}

	public uTeamStorePurchasableRoleData StoreRoleData
	{
		get{ return storeRoleData; }
		set{ 
			storeRoleData = value; 
			isChanged = true;
		}
	}

	public uTeamStorePurchasableMemberData StoreMemberData
	{
		get{ return storeMemberData; }
		set{ 
			storeMemberData = value; 
			isChanged = true;
		}
	}

	public uTeamStorePurchasableEffectData StoreEffectData
	{
		get{ return storeEffectData; }
		set{ 
			storeEffectData = value; 
			isChanged = true;
		}
	}

	protected override IEnumerator CoApplyParam() 
	{
		// ストア情報取得
		if (StoreRoleData != null) {
			// Store entries carry only an id; the master data supplies the name, detail and price.
			// This overwrites any RoleData that was assigned directly.
			roleData = masterDataManager.Instance.GetTeamRoleData (StoreRoleData.id);
		}
		if (StoreMemberData != null) {
			additionalMemberData = masterDataManager.Instance.GetTeamAdditionalMemberData (StoreMemberData.id);
		}
		if (StoreEffectData != null) {
			effectData = masterDataManager.Instance.GetTeamEffectData (StoreEffectData.id);
		}

		// ロール設定者情報
		if (RoleUserData != null) {
			// This step runs after the store lookup, so when both RoleUserData and StoreRoleData
			// are set, the role from RoleUserData wins.
			roleData = masterDataManager.Instance.GetTeamRoleData (RoleUserData.teamRoleId);
			if (RoleUserData.roleUser != null) {
				RoleUserName = RoleUserData.roleUser.userData.nickname;
				IsSetRole = true;
				// The icon arrives through a callback, which can run after the coroutine has
				// finished; the texture is applied only if the widget exists.
				RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync (RoleUserData.roleUser.userData.jobData.jobAvatarId, (Texture2D x)=>{ 
					UserIconTexture = x;
					if(textureUserIcon){				
						textureUserIcon.mainTexture = UserIconTexture;
					}
				});
				// A null or empty effect string turns the effect toggle off and leaves the effect
				// labels with their previous text.
				if(RsUtil.IsNullOrEmpty(RoleUserData.roleEffectStr)) {
					if(toggleEffect != null) {
						toggleEffect.booleanValue = false;
					}
				} else {
					if(toggleEffect != null) {
						toggleEffect.booleanValue = true;
					}
					if(LabelEffect != null) {
						LabelEffect.text = RoleUserData.roleEffectStr;
					}
					if(LabelEffectGlow != null) {
						LabelEffectGlow.text = RoleUserData.roleEffectStr;
					}
				}

			} else {
				RoleUserName = "未設定";
			}
		}

		// A player whose teamId is not positive owns 0 points, so only an item priced 0 or less
		// counts as affordable.
		int ownedGP = masterDataManager.Instance.UserStatus.playerInfo.teamId > 0 ? masterDataManager.Instance.UserTeamInfo.teamData.guildbattlePoint : 0;

		if (RoleData != null) {
			ItemName = RoleData.Name;
			ItemDescription = RoleData.Detail;
			RoleId = RoleData.TeamRoleId;
			ItemPrice = roleData.Price;
			// With a price of 500 and 300 owned points, IsCanBuy keeps its previous value, which
			// starts as false.
			if (roleData.Price <= ownedGP) {
				IsCanBuy = true;
			}
			if (RoleData.RoleAbilityId > 0) {
				IsAbility = true;
				RoleAbilityId = RoleData.RoleAbilityId;
			} else {
				IsAbility = false;
			}
			// 同レベルが複数いたらレベルアップすることができるので
			List<TeamRoleData> isRoleList = masterDataManager.Instance.MasterTeamRoleList.FindAll (x => x.TeamRoleSeriesId == RoleData.TeamRoleSeriesId);
			TeamRoleData isFirstRoleData = masterDataManager.Instance.MasterTeamRoleList.Find (x => x.TeamRoleSeriesId == RoleData.TeamRoleSeriesId);
			if (isRoleList.Count > 1 && isFirstRoleData.TeamRoleId != RoleData.TeamRoleId) {
				IsRoleLvUp = true;
			} else {
				IsRoleLvUp = false;
			}
		}

		// The role, member and effect blocks run in that order, so the last non-null source sets
		// the name, description and price. IsCanBuy is true if any one of them is affordable.
		if (AdditionalMemberData != null) {
			ItemName = AdditionalMemberData.Name;
			ItemDescription = AdditionalMemberData.Detail;
			ItemPrice = AdditionalMemberData.Price;
			if (AdditionalMemberData.Price <= ownedGP) {
				IsCanBuy = true;
			}
		}
		if (this.EffectData != null) {
			ItemName = this.EffectData.Name;
			ItemDescription = this.EffectData.Detail;
			ItemPrice = this.EffectData.Price;
			if (this.EffectData.Price <= ownedGP) {
				IsCanBuy = true;
			}
		}

		// ラベル情報
		if (labelItemName) {
			labelItemName.text = ItemName;
		}
		if (labelItemPrice) {
			// "N0" adds group separators and no decimals, so 12345 becomes "12,345" in a
			// comma-grouping culture.
			labelItemPrice.text = string.Format ("{0:N0}", ItemPrice);
		}
		if (labelItemDescription) {
			labelItemDescription.text = ItemDescription;
		}
		if (LabelUserName) {
			LabelUserName.text = RoleUserName;
		}

		if (TmRoleTitle) {
			TmRoleTitle.text = ItemName;
		}

		if (toggleRoleTitleBg) {
			// RoleId is only set from RoleData and otherwise stays 0. Values 0 to 2 are used as
			// the index directly, and anything above 2 is capped at 3.
			if (RoleId > 2) {
				toggleRoleTitleBg.indexValue = 3;
			} else {
				toggleRoleTitleBg.indexValue = RoleId;
			}
		}

		// 画像情報
		if (textureIcon) {
			// A role image takes priority over the member-slot image, and an effect-only item
			// loads no image.
			if (RoleData != null) {
				RsSingleton<RsAssetManager>.Instance.LoadRoleIconAsync (RoleData.TeamRoleId, (Texture2D x)=>{
					textureIcon.mainTexture = x;
				});
			} else if (StoreMemberData != null) {
				RsSingleton<RsAssetManager>.Instance.LoadRoleMemberIconAsync((Texture2D x)=>{
					textureIcon.mainTexture = x;
				});
			}
		}

		if (textureIconLarge) {
			if (RoleData != null) {
				RsSingleton<RsAssetManager>.Instance.LoadRoleImageAsync (RoleData.TeamRoleId, (Texture2D x)=>{
					textureIconLarge.mainTexture = x;
				});
			} else if (StoreMemberData != null) {
				RsSingleton<RsAssetManager>.Instance.LoadRoleMemberImageAsync((Texture2D x)=>{
					textureIconLarge.mainTexture = x;
				});
			}
		}

		yield break;
	}
}

using System;
using System.Collections.Generic;

/// <summary>
/// アビリティ(マテリアル)編成の作業データ
/// </summary>
[Serializable]
public class AbilityEditData
{
	/// <summary>
	/// The range popup casts its index to this: all, single, multi. SELF is set by the sort dialog.
	/// </summary>
	public enum FILTER_RANGE
	{
		ALL		= 0,
		[RsEnumAlias("単体")]
		SINGLE	= 1,
		[RsEnumAlias("範囲")]
		MULTI	= 2,
		SELF	= 3,
	}

	/// <summary>
	/// The category popup casts its index to this: all, then "後衛効果有".
	/// </summary>
	public enum FILTER_CATEGORY
	{
		ALL		= 0,
	}

	public enum FILTER_POSITION
	{
		ALL		= 0,
		FRONT,
		BACK,
		DOUBLE,
	}

	public CollectionUserAbility UserAbility;
	public uAbilityDeck.eDeckCategory SelectingDeckCategory = uAbilityDeck.eDeckCategory.Regular;
	public int MainDeckNumAction;
	public int MainDeckNumSupport;
	public int ColosseumDeckNum;

	public AbilityData.eType editAbilityType;
	public int editAbilityIndex;
	public int SetAbilityId;
	public bool AbilityChangeFlag;

	public FILTER_RANGE FilterRange;
	public bool FilterRange_SELF;
	public bool FilterRange_SINGLE;
	public bool FilterRange_MULTI;
	public FILTER_POSITION FilterPosition;
	public bool FilterPosition_FRONT;
	public bool FilterPosition_BACK;
	public bool FilterPosition_BOTH;
	public FILTER_CATEGORY FilterCategory;
	public AbilityData.FILTER_TYPE FilterType;

	public void CreateUserAbility()
	{
		UserAbility = new CollectionUserAbility();
	}

	/// <summary>
	/// Every filter back to showing all abilities.
	/// </summary>
	public void SortClear()
	{
		FilterRange = FILTER_RANGE.ALL;
		FilterRange_SELF = FilterRange_SINGLE = FilterRange_MULTI = false;
		FilterPosition = FILTER_POSITION.ALL;
		FilterPosition_FRONT = FilterPosition_BACK = FilterPosition_BOTH = false;
		FilterCategory = FILTER_CATEGORY.ALL;
		FilterType = AbilityData.FILTER_TYPE.ALL;
	}

	public void Copy(AbilityEditData o)
	{
		UserAbility = o.UserAbility;
		SelectingDeckCategory = o.SelectingDeckCategory;
		MainDeckNumAction = o.MainDeckNumAction;
		MainDeckNumSupport = o.MainDeckNumSupport;
		ColosseumDeckNum = o.ColosseumDeckNum;
		editAbilityType = o.editAbilityType;
		editAbilityIndex = o.editAbilityIndex;
		SetAbilityId = o.SetAbilityId;
		AbilityChangeFlag = o.AbilityChangeFlag;
		FilterRange = o.FilterRange;
		FilterRange_SELF = o.FilterRange_SELF;
		FilterRange_SINGLE = o.FilterRange_SINGLE;
		FilterRange_MULTI = o.FilterRange_MULTI;
		FilterPosition = o.FilterPosition;
		FilterPosition_FRONT = o.FilterPosition_FRONT;
		FilterPosition_BACK = o.FilterPosition_BACK;
		FilterPosition_BOTH = o.FilterPosition_BOTH;
		FilterCategory = o.FilterCategory;
		FilterType = o.FilterType;
	}

	/// <summary>
	/// The user's abilities of the type that pass the range and effect filters. The range flags
	/// match the ability's target; an effect matches when the ability's SearchGroup1 has one of
	/// the FilterType bits.
	/// </summary>
	public List<AbilityData> GetAbilityFilterCheck(AbilityData.eType type)
	{
		var result = new List<AbilityData>();
		uAbilityListData owned = masterDataManager.Instance.GetUserAbilityData(type);
		if (owned == null || owned.abilityList == null)
		{
			return result;
		}
		bool anyRange = FilterRange_SELF || FilterRange_SINGLE || FilterRange_MULTI;
		foreach (int abilityId in owned.abilityList)
		{
			AbilityData data = masterDataManager.Instance.GetAbilityData(abilityId);
			if (data == null)
			{
				continue;
			}
			if (FilterType != AbilityData.FILTER_TYPE.ALL && (data.SearchGroup1 & (int)FilterType) == 0)
			{
				continue;
			}
			if (type == AbilityData.eType.Action && anyRange)
			{
				bool self = data.Target == AbilityData.eTarget.Self;
				bool single = data.Target == AbilityData.eTarget.AllySingle || data.Target == AbilityData.eTarget.EnemySingle;
				if (!(FilterRange_SELF && self || FilterRange_SINGLE && single || FilterRange_MULTI && !self && !single))
				{
					continue;
				}
			}
			result.Add(data);
		}
		return result;
	}
}

/*
 * Builds the display model for the ability deck-edit screen. Change finds the user's job and
 * avatar through masterDataManager, then rebuilds AbilityCategoryList with a JOB category and a
 * MYSET category. Each category holds one CollectionUserAbilityType for every non-zero
 * AbilityData.eType value, and each type holds a padded list of CollectionUserAbilityData slots
 * whose flags mark mastered abilities, slots past the avatar's slot count, and locked slots. The
 * getters walk this tree by category and then by type, so Change must run before them; until it
 * does, AbilityCategoryList is null. UserJobId, UserJobAvatarId, DeckCategory and the two
 * CurrentDeckNum fields choose what Change reads, so they are set beforehand.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// アビリティ編成画面の表示用のデータクラス
/// </summary>
public class CollectionUserAbility
{
	/// <summary>
	/// Change pads each JOB type with placeholder abilities up to this count, so a job with fewer
	/// abilities still shows this many slots.
	/// </summary>
	public const int ABILITY_MIN_SLOT_JOB	= 2;//jobアビリティの初期配置数　リストの初期配置数
	/// <summary>
	/// Change pads each MYSET type with placeholder abilities up to this count.
	/// </summary>
	public const int ABILITY_MIN_SLOT_MYSET	= 6;//mysetアビリティの初期配置数　リストの初期配置数
	/// <summary>
	/// Change passes this deck number to GetUserAbilityTypeList only for the Action type of the
	/// MYSET category.
	/// </summary>
	public int					CurrentDeckNumAction = 0;//現在のデッキ番号
	/// <summary>
	/// Change uses this deck number for every MYSET type other than Action.
	/// </summary>
	public int					CurrentDeckNumSupport = 0;//現在のデッキ番号
	public List<CollectionUserAbilityCategory>	AbilityCategoryList;//大分類リスト	追加時の順番は定数とする。
	/// <summary>
	/// Only used when UserJobId is 0: Regular reads UserJob, and any other category reads
	/// UserJobColosseum.
	/// </summary>
	public uAbilityDeck.eDeckCategory			DeckCategory = uAbilityDeck.eDeckCategory.Regular;
	/// <summary>
	/// When non-zero, Change and CheckAbilityOverlapMySetToJob look this job up through
	/// GetUserJobData instead of taking the current job for DeckCategory.
	/// </summary>
	public int					UserJobId;			//武器編成のユーザーの選択したjobID
	/// <summary>
	/// Read by Change only when UserJobId is non-zero; 0 means use the job's own jobAvatarId.
	/// </summary>
	public int					UserJobAvatarId;
	public CollectionUserAbility()
	{
	}
	/// <summary>
	/// jobアビリティを取得
	/// </summary>
	/// <returns>The ability list job.</returns>
	/// <param name="Type">Type.</param>
	public List<CollectionUserAbilityData> GetAbilityListJob(AbilityData.eType Type)
	{
		return GetAbilityList( CollectionUserAbilityCategory.CATEGORY.JOB, Type );
	}
	/// <summary>
	/// mysetアビリティを取得
	/// </summary>
	/// <returns>The ability list myset.</returns>
	/// <param name="Type">Type.</param>
	public List<CollectionUserAbilityData> GetAbilityListMySet(AbilityData.eType Type)
	{
		return GetAbilityList( CollectionUserAbilityCategory.CATEGORY.MYSET, Type );
	}

	/// <summary>
	/// Returns true when any MYSET slot of the given type holds AbilityId, stopping at the first
	/// match. It scans the list built by Change, so Change must have built that type first.
	/// </summary>
	public bool IsEquipAbility(AbilityData.eType Type, int AbilityId)
	{
		bool result = false;
		List<CollectionUserAbilityData> list = GetAbilityListMySet(Type);
		foreach (CollectionUserAbilityData data in list)
		{
			if (AbilityId == data.Data.AbilityId )
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Linear search for the first category with a matching Category, which then does its own
	/// per-type lookup. Returns null when no category matches, and the inner lookup returns null
	/// when no type matches.
	/// </summary>
	public List<CollectionUserAbilityData> GetAbilityList(CollectionUserAbilityCategory.CATEGORY Category, AbilityData.eType Type)
	{
		foreach( CollectionUserAbilityCategory AbilityCategory in AbilityCategoryList )
		{
			if( AbilityCategory.Category == Category )
			{
				return AbilityCategory.GetAbilityList(Type);
			}
		}
		return null;
	}

	/// <summary>
	/// アビリティ編成の表示を変更する
	/// </summary>
	public void Change()
	{
		uJobListData				jobData;
		JobAvatarData				jobAvatarData;
		// A non-zero UserJobId selects an explicit job; otherwise the current job for DeckCategory
		// is used.
		if( UserJobId != 0 )
		{
			jobData = masterDataManager.Instance.GetUserJobData(UserJobId);
			// An avatar id of 0 falls back to the avatar stored on the job itself.
			if(UserJobAvatarId == 0)
			{
				jobAvatarData = masterDataManager.Instance.GetJobAvatarData(jobData.jobAvatarId);
			}
			else
			{
				jobAvatarData = masterDataManager.Instance.GetJobAvatarData( UserJobAvatarId );
			}
			// Only logs the missing avatar; no other avatar is chosen in its place.
			if (null == jobAvatarData)
			{
				Debug.LogError("illigal, no avatar data, user_job_data.jobAvatarId = " + jobData.jobAvatarId + " | UserJobAvatarId = " + UserJobAvatarId);
			}
		}
		else
		{
			// Regular decks read UserJob and its jobAvatarId; any other DeckCategory reads
			// UserJobColosseum and its pvpAvatarId.
			jobData = DeckCategory == uAbilityDeck.eDeckCategory.Regular ? masterDataManager.Instance.UserJob : masterDataManager.Instance.UserJobColosseum;
			int jobAvatarId = DeckCategory == uAbilityDeck.eDeckCategory.Regular ? jobData.jobAvatarId : jobData.pvpAvatarId;
			jobAvatarData = masterDataManager.Instance.GetJobAvatarData( jobAvatarId );
			if (null == jobAvatarData)
			{
				Debug.LogError("illigal, no avatar data, user_job_data.jobAvatarId = " + jobData.jobAvatarId);
			}
		}

		// A new list replaces the old one on every call, so a list a caller obtained earlier keeps
		// its old contents. JOB is added first, then MYSET.
		AbilityCategoryList = new List<CollectionUserAbilityCategory>();
		CollectionUserAbilityCategory AbilityCategory;

		{
			//jobアビリティの作成
			AbilityCategory = new CollectionUserAbilityCategory();
			AbilityCategory.Category = CollectionUserAbilityCategory.CATEGORY.JOB;
			AbilityCategory.AbilityTypeList = new List<CollectionUserAbilityType>();
			// Casts the integers 1 to count-1 to eType and skips 0. This matches the enum's
			// members only when they are numbered contiguously from 0.
			for( int Type = 0;Type < System.Enum.GetValues(typeof(AbilityData.eType)).Length;Type++ )
			{
				if( Type <= 0 ) continue;
				CollectionUserAbilityType AbilityType = new CollectionUserAbilityType();
				// When this returns null, the AbilityType is still added, but it keeps its default
				// Type and a null DataList, so later lookups for that type return null.
				List<AbilityData>				Abilitys = masterDataManager.Instance.GetAbilityTypeList(jobData.jobId, (AbilityData.eType)Type );
				if( Abilitys != null )
				{
					AbilityType.Type = (AbilityData.eType)Type;
					AbilityType.DataList = new List<CollectionUserAbilityData>();
					// The slot count is the larger of ABILITY_MIN_SLOT_JOB and the ability count.
					// For example, 1 ability gives 2 slots with the second one blank, and 5
					// abilities give 5 slots.
					for( int i = 0;i < Mathf.Max(ABILITY_MIN_SLOT_JOB,Abilitys.Count);i++ )
					{
						AbilityData				Ability = null;
						CollectionUserAbilityData Data = new CollectionUserAbilityData();
						if( i < Abilitys.Count )
						{
							Ability = Abilitys[i];
						}
						if( Ability != null )
						{
							Data.Data = Ability ;
						}
						else
						{
							// A blank slot gets a placeholder AbilityData from
							// response_BASE.CreateInstanceMethod, called with a null argument.
							Data.Data = response_BASE.CreateInstanceMethod<AbilityData>( null );
						}
						// A slot is mastered when the job's level reaches the ability's
						// MaterialJobLevel. For example, level 10 against 10 counts and level 9
						// does not; blank slots are never mastered.
						if( jobData != null && Ability != null && jobData.level >= Ability.MaterialJobLevel )
						{
							Data.IsMaster = true;
						}
						// Action slots at or past ActiveAbilitySlot and Support slots at or past
						// PassiveAbilitySlot are invalid. For example, ActiveAbilitySlot 2 leaves
						// indices 0 and 1 valid. Other types get no slot check.
						switch (Type)
						{
						case (int)AbilityData.eType.Action:
							if (i >= jobAvatarData.ActiveAbilitySlot)
							{
								Data.IsSlotInvalid = true;
							}
							break;
						case (int)AbilityData.eType.Support:
							if (i >= jobAvatarData.PassiveAbilitySlot)
							{
								Data.IsSlotInvalid = true;
							}
							break;
						}
						AbilityType.DataList.Add(Data);
					}
				}
				AbilityCategory.AbilityTypeList.Add(AbilityType);
			}
			AbilityCategoryList.Add(AbilityCategory);
		}

		{
			//mysetアビリティの作成
			AbilityCategory = new CollectionUserAbilityCategory();
			AbilityCategory.Category = CollectionUserAbilityCategory.CATEGORY.MYSET;
			AbilityCategory.AbilityTypeList = new List<CollectionUserAbilityType>();
			for( int Type = 0;Type < System.Enum.GetValues(typeof(AbilityData.eType)).Length;Type++ )
			{
				if( Type <= 0 ) continue;
				CollectionUserAbilityType AbilityType = new CollectionUserAbilityType();
				uAbilityTypeList				Abilitys;
				
				int currentDeckNum;
				// Action reads its own deck number, and all other types share
				// CurrentDeckNumSupport.
				if (Type == (int)AbilityData.eType.Action)
				{
					currentDeckNum = CurrentDeckNumAction;
				}
				else
				{
					currentDeckNum = CurrentDeckNumSupport;
				}
				Abilitys = masterDataManager.Instance.GetUserAbilityTypeList(currentDeckNum, (AbilityData.eType)Type );

				AbilityType.Type = (AbilityData.eType)Type;
				AbilityType.DataList = new List<CollectionUserAbilityData>();
                // Only MYSET types carry a deck name; JOB types leave DeckName null.
                AbilityType.DeckName = Abilitys.DeckName;
				// Gives at least ABILITY_MIN_SLOT_MYSET slots. For example, 3 saved abilities give
				// 6 slots, 3 of them blank.
				for( int i = 0;i < Mathf.Max(ABILITY_MIN_SLOT_MYSET,Abilitys.abilityList.Count);i++ )
				{
					uAbilityListSingle			Ability = null;
					AbilityData					AbilityData = null;
					CollectionUserAbilityData Data = new CollectionUserAbilityData();
					if( i < Abilitys.abilityList.Count )
					{
						Ability = Abilitys.abilityList[i];
						// If the master lookup yields null, the slot shows as blank even though a
						// saved entry exists, and that entry's lock flag still applies.
						AbilityData = masterDataManager.Instance.GetAbilityData(Ability.abilityId);
					}
					if( AbilityData != null )
					{
						Data.Data = AbilityData ;
					}
					else
					{
						Data.Data = response_BASE.CreateInstanceMethod<AbilityData>( null );
					}
					// In MYSET, every slot whose ability data was found counts as mastered; no
					// level is checked.
					if( AbilityData != null )
					{
						Data.IsMaster = true;
					}
					switch (Type)
					{
					case (int)AbilityData.eType.Action:
						if (i >= jobAvatarData.ActiveAbilitySlot)
						{
							Data.IsSlotInvalid = true;
						}
						break;
					case (int)AbilityData.eType.Support:
						if (i >= jobAvatarData.PassiveAbilitySlot)
						{
							Data.IsSlotInvalid = true;
						}
						break;
					}
					// A slot is locked only when it has a saved entry whose lockFlg is 1, so
					// padding slots are never locked.
					Data.IsSlotLock = Ability != null && Ability.lockFlg == 1 ? true : false;
					
					AbilityType.DataList.Add(Data);
				}
				AbilityCategory.AbilityTypeList.Add(AbilityType);
			}
			AbilityCategoryList.Add(AbilityCategory);
		}
	}

	/// <summary>
	/// Resolves the job the same way Change does, then returns true at the first JOB slot of any
	/// non-zero type whose AbilityId matches. It reads the lists built by Change.
	/// </summary>
	private bool CheckAbilityOverlapMySetToJob( int AbilityId )
	{
		uJobListData			jobData;
		List<AbilityData>		jobabilityDataArr;
		bool					result = false;

		if (UserJobId != 0)
		{
			jobData = masterDataManager.Instance.GetUserJobData( UserJobId );
		}
		else
		{
			jobData = DeckCategory == uAbilityDeck.eDeckCategory.Regular ? masterDataManager.Instance.UserJob : masterDataManager.Instance.UserJobColosseum;
		}
		jobabilityDataArr = masterDataManager.Instance.GetAbilityList( jobData.jobId );


		for( int Type = 0;Type < System.Enum.GetValues(typeof(AbilityData.eType)).Length;Type++ )
		{
			if( Type <= 0 ) continue;
			List<CollectionUserAbilityData> collectionUserDatas = GetAbilityListJob((AbilityData.eType)Type);

            foreach (CollectionUserAbilityData data in collectionUserDatas)
            {
                if (AbilityId == data.Data.AbilityId)
                {
                    return true;
                }
            }
        }

		return result;
	}
}

/// <summary>
/// アビリティ情報
/// </summary>
public class CollectionUserAbilityCategory
{
	/// <summary>
	/// Change adds only JOB and MYSET; MAX follows those two, so EQUIP's value lies past it.
	/// </summary>
	public enum CATEGORY
	{
		JOB,//jobセット
		MYSET,//mysetデッキ
		MAX,
		EQUIP,//装備スロット (not built by Change)
	}
	
	public CATEGORY						Category;
	public List<CollectionUserAbilityType>	AbilityTypeList;

	/// <summary>
	/// The first AbilityType with a matching Type wins. Returns null when none matches, or the
	/// type's DataList when that list was never set, which is also null.
	/// </summary>
	public List<CollectionUserAbilityData> GetAbilityList( AbilityData.eType Type )
	{
		foreach( CollectionUserAbilityType AbilityType in AbilityTypeList )
		{
			if( AbilityType.Type == Type )
			{
				return AbilityType.DataList;
			}
		}
		return null;
	}
}

/// <summary>
/// アビリティ情報
/// </summary>
public class CollectionUserAbilityType
{
	public AbilityData.eType			Type;
	public List<CollectionUserAbilityData> DataList;
    public string DeckName;
}

/// <summary>
/// アビリティ情報
/// </summary>
public class CollectionUserAbilityData
{
	/// <summary>
	/// Change always sets this, either to master data or to a blank placeholder.
	/// </summary>
	public AbilityData					Data;
	/// <summary>
	/// Change sets this when the slot index is at or past the avatar's Action or Support slot
	/// count.
	/// </summary>
	public bool							IsSlotInvalid;
	public bool							IsSlotLock;
	public bool							IsInvalid;
	public bool							IsMaster;
}

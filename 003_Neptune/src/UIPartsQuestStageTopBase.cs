/*
 * Base for a quest stage top panel that slides its parts in and out and shows mission progress and
 * a reward. SetList caches the starting positions of the slide parts and the area info, refreshes
 * AP and the raid marker, and calls the RefreashForAreaList hook for subclasses. It then puts each
 * part back at its cached position and slides it in. Subclasses set the reward asset and frame
 * style before calling ApplyMissionData, which reads them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UIPartsQuestStageTopBase : UIPartsQuestBase
{
	[SerializeField]
	private List<GameObject> slideList;
	[SerializeField]
	private UIPartsStatusAP statusAP;
	/// <summary>
	/// Starting local positions of slideList, in the same order. They are captured once on the
	/// first SetupPosInfo call and reused to reset the parts before each slide-in.
	/// </summary>
	private List<Vector2> posSlideList;
	[SerializeField]
	private UISprite raidSprite;
	[SerializeField]
	protected UILabel questLabel;
	[SerializeField]
	private UIProgressBar progressBar;
	[SerializeField]
	private UILabel progressLabel;
	[SerializeField]
	private UILabel rewardLabel;
	[SerializeField]
	private UITexture rewardTexture;
	[SerializeField]
	private GameObject areaInfoObject;
	private Vector2 areaInfoPos;
	protected uQuestMissionListData latestMissionData;
	private bool isNoFlame;
	private int assetCategoryId;
	private int assetValue;
	private int assetNum;

	
	protected void SetRewardNoFlame( bool isNoFlame )
	{
		this.isNoFlame = isNoFlame;
	}

	protected void SetRewardAsset( int categoryId, int value, int num )
	{
		assetCategoryId = categoryId;
		assetValue		= value;
		assetNum		= num;
	}

	protected void SetupPosInfo()
	{
		if( posSlideList == null )
		{
			posSlideList = new List<Vector2>();
			foreach( GameObject slideObject in slideList )
			{
				Vector2 vec;
				vec		= new Vector2();
				vec.x	= slideObject.transform.localPosition.x;
				vec.y	= slideObject.transform.localPosition.y;
				posSlideList.Add( vec );
			}
		}
		// Unlike the slide positions, the area info position is captured again on every call.
		if( areaInfoObject != null )
		{
			areaInfoPos		= new Vector2();
			areaInfoPos.x	= areaInfoObject.transform.localPosition.x;
			areaInfoPos.y	= areaInfoObject.transform.localPosition.y;
		}

		if ( raidSprite != null )
		{
			raidSprite.enabled = IsExistRaid();
		}
	}
	
	protected void UpdateStausAP()
	{
		if ( statusAP != null )
		{
			statusAP.UpdateStatusAP();
		}
	}

	public override IEnumerator SetList( bool toRightPage, bool isNoTime)
	{
		SetupPosInfo();
		UpdateStausAP();

		RefreashForAreaList();

		yield return RsUtil.StartCoroutineSafe( this, DelayReposition( toRightPage, isNoTime));
	}

	public virtual void RefreashForAreaList()
	{
	}

	private bool IsExistRaid()
	{
		// Returns true as soon as one of the four checked lists has an entry.
		uRaidbossListData data = masterDataManager.Instance.UserRaidbossList.raidbossList;
		if ( data.areaRaidList.assistRaidboss.Count > 0 )
		{
			return true;
		}
		if ( data.rareRaidList.ownerRaidboss.Count > 0 )
		{
			return true;
		}
		if ( data.rareRaidList.assistRaidboss.Count > 0 )
		{
			return true;
		}
		if ( data.rareRaidList.cpuRaidboss.Count > 0 )
		{
			return true;
		}
		return false;
	}

	protected virtual void ApplyMissionData( uQuestMissionListData missionData, bool isPrev = false )
	{
		// When isPrev is set, the bar shows as complete whatever the data holds. Example: progress
		// 45 sets the bar to 0.45 and the label to 45.
		int progress = isPrev ? 100 : missionData.progress;

		progressBar.value = ( progress / 100.0f );
		progressLabel.text = progress.ToString();

		if ( rewardLabel != null )
			rewardLabel.text = AssetSupport.GetAssetNameAndNum( (masterDataManager.eAssetCategory)assetCategoryId, assetValue, assetNum );

		if ( rewardTexture != null )
		{
			// The icon is applied whenever the load calls back with a texture; a null result
			// leaves the current texture in place.
			if ( isNoFlame )
			{
				RsSingleton<RsAssetManager>.Instance.LoadItemIconNoFlameAsync( assetValue, ( ( x ) =>
				{
					if ( x != null )
						rewardTexture.mainTexture = x;
				} ) );
			}
			else
			{
				RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync( assetValue, ( ( x ) =>
				{
					if ( x != null )
						rewardTexture.mainTexture = x;
				} ) );
			}
		}

		latestMissionData = missionData;
	}
	
	protected IEnumerator DelayReposition( bool toRightPage, bool isNoTime )
	{
		int index =	0;
		for( int i = 0; i < slideList.Count; ++i )
		{
			// Each part is put back at its starting position first, so the slide-in begins from
			// the same place every time. A running index, starting at 0, is passed for each part
			// in turn.
			slideList[i].transform.localPosition = posSlideList[i];
			SlideIn( slideList[i], index++, toRightPage, isNoTime, 0 );
		}
		yield break;
	}

	public override IEnumerator SwitchIn( bool toRightPage, bool isNoTime)
	{
		yield return RsUtil.StartCoroutineSafe( this, base.SwitchIn( toRightPage, isNoTime));
	}

	public override IEnumerator SwitchOut( bool toRightPage, bool isNoTime)
	{
		yield return RsUtil.StartCoroutineSafe( this, SwitchOut( slideList, toRightPage, isNoTime));
	}
		
	public IEnumerator SwitchOutMissionInfo()
	{
		SlideOut( areaInfoObject, 0, true, false, 0 );
		yield return new WaitForSeconds( 0.01f );
	}
	
	public IEnumerator SwitchInMissionInfo()
	{
		// The area info is reset to the position saved by SetupPosInfo, so SetupPosInfo must have
		// run before this.
		areaInfoObject.transform.localPosition = areaInfoPos;
		SlideIn( areaInfoObject, 0, true, false, 0 );
		yield return new WaitForSeconds( 0.25f );
	}
}

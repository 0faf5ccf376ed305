/*
 * Handles an opening sequence step by step. Boot reads master data with a filtered boss ID to get
 * the scale and offsets. It passes the raw ID to the base, gives the avatar and both sound players
 * the same derived avatar ID, and keeps the raw ID for later. PostProc then waits for a click at
 * index 0 and plays talk labels built from the boss's area at indices 1 and 2.
 */
using System.Collections;
using UnityEngine;

public class UIAnimationParts_SubdueMission_OP3 : UIAnimationSubdueBase
{
	[SerializeField] NGUIForSpine raidAvatar;
	[SerializeField] AnimationPlaySE playSE_appear_1st;
	[SerializeField] AnimationPlaySE playSE_threat;
	int raidbossId;

	public override void Boot( int raidbossId )
	{
		int filterd	= UISupporter.FilterRaidbossId( raidbossId );
		// The lookup uses the filtered ID, while base.Boot and the avatar ID use the unfiltered
		// one.
		RaidbossData		raidbossData = masterDataManager.Instance.GetRaidbossData( filterd ); // スケールファクターはフィルターで変わる
		base.Boot( raidbossId );

		// A Scale2 of zero or less leaves the avatar's existing scale factor unchanged.
		if( raidbossData.Scale2 > 0 ) {
			raidAvatar.ScaleFactor = raidbossData.Scale2;
		}
		// For example, raidbossId 5 gives avatar ID 10005, and both sound players receive that
		// same value.
		raidAvatar.AvatarId = raidbossId+10000;
		playSE_appear_1st.avatarId = this.raidAvatar.AvatarId;
		playSE_threat.avatarId = this.raidAvatar.AvatarId;

		Vector3 localPos = this.raidAvatar.transform.localPosition;
		localPos.x += raidbossData.opAdjustX;
		localPos.y += raidbossData.opAdjustY;
		this.raidAvatar.transform.localPosition = localPos;

		// Stored for GetTalkLabel, which runs later during PostProc.
		this.raidbossId = raidbossId;
	}

	private string GetTalkLabel( int id )
	{
		int areaId = UISupporter.GetAreaIdFromRaidbossId( raidbossId );
		// Area 0 falls back to a label without the area part and logs a warning. For example, id 2
		// gives "EVT_02".
		if( areaId == 0 )
		{
			Debug.LogWarning( "@@@ illigal no raidbossId = " + raidbossId + ", @ world_area_m");
			return "EVT_" + string.Format( "{0:D2}", id );
		}
		// D2 pads each number to two digits. For example, area 3 and id 1 give "EVT_03_01".
		return "EVT_" + string.Format( "{0:D2}", areaId ) + "_" + string.Format( "{0:D2}", id );
	}

	protected override IEnumerator PostProc( int index )
	{
		if( index == 0 )
		{
			yield return RsUtil.StartCoroutineSafe( this, this.WaitClick() );
		}
		else if( index == 1 )
		{
			yield return RsUtil.StartCoroutineSafe( this, this.WaitTalk( GetTalkLabel(1) ) );
		}
		else if( index == 2 )
		{
			yield return RsUtil.StartCoroutineSafe( this, this.WaitTalk( GetTalkLabel(2) ) );
		}

		yield break;
	}

}

/*
 * Handles one opening sequence step by step. Boot runs the base setup, then shifts the avatar by
 * per-boss X/Y offsets from master data. PostProc receives a step index: step 0 waits for a click,
 * steps 1–4 each wait on one fixed talk label, and any other index ends at once.
 */
using System.Collections;
using UnityEngine;

public class UIAnimationParts_SubdueMission_DamoOP : UIAnimationSubdueBase
{
	[SerializeField] NGUIForSpine raidAvatar;

	public override void Boot( int raidbossId )
	{
		base.Boot( raidbossId );

		RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData( raidbossId );

		Vector3 localPos = raidAvatar.transform.localPosition;
		// The offsets are added to the current position, so a second Boot call on the same
		// instance shifts the avatar again.
		localPos.x += raidbossData.opAdjustX;
		localPos.y += raidbossData.opAdjustY;
		raidAvatar.transform.localPosition = localPos;
	}

	protected override IEnumerator PostProc( int index )
	{
		// Each index yields on its own coroutine, so that step does not finish until the click or
		// talk wait does.
		if( index == 0 )
		{
			yield return RsUtil.StartCoroutineSafe( this, this.WaitClick() );
		}
		else if( index == 1 )
		{
			yield return RsUtil.StartCoroutineSafe( this, this.WaitTalk( "EVT_DAMO_01" ) ); // ほうって おいて くれないか？
		}
		else if( index == 2 )
		{
			yield return RsUtil.StartCoroutineSafe( this, this.WaitTalk( "EVT_DAMO_02" ) ); // これから めいそうしたいんだが……
		}
		else if( index == 3 )
		{
			yield return RsUtil.StartCoroutineSafe( this, this.WaitTalk( "EVT_DAMO_03" ) ); // きみ が みていると めいそうが できない……
		}
		else if( index == 4 )
		{
			yield return RsUtil.StartCoroutineSafe( this, this.WaitTalk( "EVT_DAMO_04" ) ); // ……きみ に危害を加える つもりはないから……そこで しばらく おとなしく していてくれ。
		}

		yield break;
	}

}

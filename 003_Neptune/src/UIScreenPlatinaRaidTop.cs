/*
 * Runs a timed attack screen in which a small circle sweeps a figure-eight around a fixed base
 * circle, and the player attacks while it is inside or outside. Init fills the labels from the
 * user raid record and master boss data and sizes the sprites. OnUpdate then ticks the countdown,
 * moves and recolors the circle, and times the success banner. The inFlg value computed by the
 * motion picks the attack type sent to the server and the toggle index of the result groups.
 * attackFlg is shared state: it freezes the motion and lets the countdown raise the time-out
 * dialog.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIScreenPlatinaRaidTop : UIScreen
{
	[SerializeField]
	private GameObject object_MoveCircle;
	private UISprite sprite_MoveCircle;
	[SerializeField]
	private GameObject object_BaseCircle;
	private UISprite sprite_BaseCircle;

	[SerializeField]
	private UITexture texture_RaidImage;
	[SerializeField]
	private UILabel label_RaidName;
	[SerializeField]
	private UILabel label_EscapeTime;
	[SerializeField]
	private UILabel label_ChainNum;
	[SerializeField]
	private UISprite sprite_AttackAreaBG;
	[SerializeField]
	private GameObject object_AttackMessage;
	[SerializeField]
	private UISprite sprite_AttackButton;

	[SerializeField]
	private GameObject object_SuccessGroup;
	[SerializeField]
	private UIToggleGroup toggleGroup_Success;
	private bool successActiveFlg;
	private float successActiveStartTime;
	[SerializeField]
	private float successActiveTime = 1.5f;
	[SerializeField]
	private UITexture texture_RewardImage;
	[SerializeField]
	private UILabel label_RewardName;
	[SerializeField]
	private UILabel label_RewardNum;

	[SerializeField]
	private GameObject object_RewardGroup;
	[SerializeField]
	private UIToggleGroup toggleGroup_Reward;
	private bool rewardActiveFlg;

	[SerializeField]
	private GameObject object_Barrier;

	/// <summary>
	/// startTime holds the last whole second of Time.time already counted, and escapeTime holds the
	/// seconds remaining.
	/// </summary>
	private int startTime;
	private int escapeTime;

	[SerializeField]
	private float angel;
	[SerializeField]
	private int moveCircleDiameter = 100;
	[SerializeField]
	private int baseCircleDiameter = 200;
	[SerializeField]
	private float moveCircleAlpha = 0.5f;
	[SerializeField]
	private float baseCircleAlpha = 0.5f;
	[SerializeField]
	private float speed = 3.0f;
	[SerializeField]
	private int yDistance;
	[SerializeField]
	private int baseDistance = 150;
	[SerializeField]
	private int xDistance = -50;
	[SerializeField]
	private int hitDistance = 100;
	private float positionX;
	private float positionY;

	/// <summary>
	/// Set when an attack is sent and cleared only on a failed request; while it is set, CircleMove
	/// returns early, so inFlg keeps the value that was sent.
	/// </summary>
	private bool attackFlg;

	private PlatinaRaidbossData masterPlatinaRaidbossData;

	public uUserPlatinaRaidData UserPlatinaRaidData;

	/// <summary>
	/// Setting this to true shows the group, selects toggle 0 when inside and 1 when outside, and
	/// restarts the clock that SuccessActiveTimeCount reads. Setting it to false only hides the
	/// group.
	/// </summary>
	private bool SuccessActiveFlg
	{
		get
		{
			return( successActiveFlg );
		}
		set
		{
			successActiveFlg = value;
			if( object_SuccessGroup != null )
			{
				object_SuccessGroup.SetActive( successActiveFlg );
			}
			if( successActiveFlg )
			{
				if( toggleGroup_Success != null )
				{
					toggleGroup_Success.indexValue = ( inFlg == true ) ? 0 : 1;
				}
				successActiveStartTime = Time.time;
			}
		}
	}

	private bool RewardActiveFlg
	{
		get
		{
			return( rewardActiveFlg );
		}
		set
		{
			rewardActiveFlg = value;
			if( object_RewardGroup != null )
			{
				object_RewardGroup.SetActive( rewardActiveFlg );
			}
			if( rewardActiveFlg )
			{
				if( toggleGroup_Reward != null )
				{
					toggleGroup_Reward.indexValue = ( inFlg == true ) ? 0 : 1;
				}
			}
		}
	}

	private bool rotationDirectionFlg = true;

	private bool inFlg = true;
	[SerializeField]
	private float infinityAngleAdjustment = 0.01f;

	protected override IEnumerator Init()
	{
		RsGUIManager.HideFace( true );
		SoundManager.BgmCrossFade( SoundManager.BGM_ID._BGM003_a, SoundManager.BGM_ID._BGM003_b, 1.5F, true );

		masterPlatinaRaidbossData = masterDataManager.Instance.GetPlatinaRaidbossData( UserPlatinaRaidData.platinaRaidbossId );

		label_RaidName.text = masterPlatinaRaidbossData.RaidData.RaidbossName;

		startTime = (int)Time.time;
		escapeTime = UserPlatinaRaidData.reminderTimeEnd;
		// Formats seconds as two-digit hours:minutes:seconds; for example, 3725 gives 3725/3600 =
		// 1, (3725/60)%60 = 2 and 3725%60 = 5, shown as 01:02:05.
		label_EscapeTime.text = string.Format( "{0:D2}", escapeTime / ( 60 * 60 ) ) + ":" + string.Format( "{0:D2}", ( escapeTime / 60) % 60) + ":" + string.Format( "{0:D2}", escapeTime % 60);
		label_ChainNum.text = UserPlatinaRaidData.chainNum.ToString();

		if( sprite_AttackAreaBG )
		{
			sprite_AttackAreaBG.spriteName = "PlatinumRaid_Button_BG";
		}
		if( object_AttackMessage )
		{
			object_AttackMessage.SetActive( true );
		}
		if( sprite_AttackButton )
		{
			sprite_AttackButton.spriteName = "PlatinumRaid_Button";
		}


		object_SuccessGroup.SetActive( false );
		SuccessActiveFlg = false;
		object_RewardGroup.SetActive( false );
		RewardActiveFlg = false;

		if( object_Barrier )
		{
			object_Barrier.SetActive( false );
		}

		sprite_MoveCircle = object_MoveCircle.GetComponent<UISprite>();
		sprite_MoveCircle.alpha = moveCircleAlpha;
		sprite_MoveCircle.width = moveCircleDiameter;
		sprite_MoveCircle.height = moveCircleDiameter;

		sprite_BaseCircle = object_BaseCircle.GetComponent<UISprite>();
		sprite_BaseCircle.alpha = baseCircleAlpha;
		sprite_BaseCircle.width = baseCircleDiameter;
		sprite_BaseCircle.height = baseCircleDiameter;

		yield break;
	}

	private void EscapeTimeCount()
	{
		// Runs only after a new whole second has passed, so the label changes at most once a
		// second and only integer seconds are subtracted.
		if( escapeTime >= 0 && startTime < (int)Time.time )
		{
			escapeTime = escapeTime + startTime - (int)Time.time;
			startTime = (int)Time.time;

			// During an attack, a negative time opens the dialog; escapeTime then stays negative,
			// so the guard above stops later ticks and the dialog is raised once. Without an
			// attack, the time is clamped at zero.
			if( attackFlg && escapeTime < 0 )
			{
				UIDialogMsg.ShowDialog( string.Empty, "討伐時間が過ぎました\nホームに戻ります", UIDialog.CommandType.OK, delegate(int x)
				{
					UISupporter.ReqScreenMyPage( null );
				} );
			}
			else
			{
				escapeTime = ( escapeTime < 0 ) ? 0 : escapeTime;
				label_EscapeTime.text = string.Format( "{0:D2}", escapeTime / ( 60 * 60 ) ) + ":" + string.Format( "{0:D2}", ( escapeTime / 60 ) % 60 ) + ":" + string.Format( "{0:D2}", escapeTime % 60 );
			}
		}
	}

	/// <summary>
	/// Compares the squared distance with the squared sum of the radii plus hitDistance, which
	/// avoids a square root. Example: centres 300 apart, radii 50 and 100, and hitDistance 100 give
	/// 90000 against 62500, so the result is false.
	/// </summary>
	private bool CircleAndCircleHit( float px1, float py1, float r1, float px2, float py2, float r2 )
	{
		if( ( ( px1 - px2 )*( px1 - px2 ) + ( py1 - py2 )*( py1 - py2 ) <= (r1+r2+hitDistance)*(r1+r2+hitDistance) ) )
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Counts the small circle as inside when its centre distance plus rS is no more than rL plus
	/// hitDistance. With the defaults the radii are 50 and 100, so any centre within 150 of the
	/// base counts.
	/// </summary>
	private bool CircleInCircle( float pxS, float pyS, float rS, float pxL, float pyL, float rL )
	{
		if( Mathf.Sqrt( ( pxL - pxS ) * ( pxL - pxS ) + ( pyL - pyS ) * ( pyL - pyS ) ) + rS <= ( rL + hitDistance ) )
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	private void CircleMove()
	{
		if( attackFlg )
		{
			return;
		}

		// Cos(a) with Sin(2a) traces a figure-eight around the base circle. The angle is kept in
		// degrees and converted to radians for Mathf, so speed 3.0 per frame is 3 degrees a step.
		positionX = ( baseDistance + xDistance ) * Mathf.Cos( angel * Mathf.Deg2Rad ) + object_BaseCircle.transform.localPosition.x;
		positionY = ( baseDistance + yDistance ) * Mathf.Sin( 2 * angel * Mathf.Deg2Rad ) + object_BaseCircle.transform.localPosition.y;

		object_MoveCircle.transform.localPosition = new Vector2( positionX, positionY );

		angel += speed;

		// The wrap at 360 keeps the angle in degrees; it only toggles rotationDirectionFlg,
		// which nothing here reads.
		if( angel > 360 )
		{
			angel -= 360;

			rotationDirectionFlg = !rotationDirectionFlg;
		}

		// Integer division halves the diameters. With the defaults, angle 0 puts the circle at
		// offset (100, 0), distance 100, which is inside; 45 degrees gives about (70.7, 150),
		// distance about 166, which is outside.
		inFlg = CircleInCircle( positionX, positionY, moveCircleDiameter / 2, object_BaseCircle.transform.localPosition.x, object_BaseCircle.transform.localPosition.y, baseCircleDiameter / 2 );
	}

	/// <summary>
	/// Reapplies the serialized sizes and alphas every frame, so edits made to them while running
	/// take effect. The moving circle is red when inFlg is true and blue otherwise.
	/// </summary>
	private void InspectorUpdate()
	{
		sprite_MoveCircle.width = moveCircleDiameter;
		sprite_MoveCircle.height = moveCircleDiameter;

		sprite_BaseCircle.width = baseCircleDiameter;
		sprite_BaseCircle.height = baseCircleDiameter;

		if( inFlg )
		{
			sprite_MoveCircle.color = new Color( 1.0f, 0.0f, 0.0f );
		}
		else
		{
			sprite_MoveCircle.color = new Color( 0.0f, 0.0f, 1.0f );
		}
		sprite_MoveCircle.alpha = moveCircleAlpha;
		sprite_BaseCircle.alpha = baseCircleAlpha;
	}

	private void SuccessActiveTimeCount()
	{
		if( SuccessActiveFlg )
		{
			// Subtracts the time since the last frame from successActiveTime; once it drops below
			// zero, the banner is hidden and the next reward is shown.
			successActiveTime += successActiveStartTime - Time.time;
			successActiveStartTime = Time.time;

			if( successActiveTime < 0.0f )
			{
				SuccessActiveFlg = false;

				OnClick_RewardButton();
			}
		}
	}

	private int rewardCount;

	/// <summary>
	/// Within a frame, CircleMove updates inFlg before InspectorUpdate colors the circle from it.
	/// </summary>
	protected override void OnUpdate()
	{
		EscapeTimeCount();

		CircleMove();

		InspectorUpdate();

		SuccessActiveTimeCount();
	}

	public override void OnClick_BackButton() 
	{
		base.OnClick_BackButton();
	}

	/// <summary>
	/// The barrier and attackFlg are set before the request, so the circle stops and inFlg stays at
	/// the value sent.
	/// </summary>
	private void OnClick_AttackButton()
	{
		LogHelper.Log( "OnClick_AttackButton inFlg = " + inFlg );
		if( object_Barrier )
		{
			// The barrier is turned on before the request; it stays on after success and is
			// turned off again on error.
			object_Barrier.SetActive( true );
		}
		attackFlg = true;

		var request = new APIRequestRaidbossPlatinaAttack();
		request.platinaRaidbossId = UserPlatinaRaidData.platinaRaidbossId;
		// Sends 2 when the circle is inside and 1 when it is outside.
		request.attackType = ( inFlg == true ) ? 2 : 1;

		APIAgent.Instance.Access<uRewardList>( request ,
			(res) => //s
			{
				cbSuccessForPlatinaRaidbossAttack();
			},
			delegate( APIError e ) //f
			{
				cbErrorForPlatinaRaidbossAttack();
			}
		);
	}

	/// <summary>
	/// The response body is not read here; rewards are taken later from the master data manager's
	/// reward list. The attack area is darkened and the button switches to its off sprite.
	/// </summary>
	private void cbSuccessForPlatinaRaidbossAttack()
	{
		LogHelper.Log( "cbSuccessForPlatinaRaidbossAttack" );
		SuccessActiveFlg = true;

		if( sprite_AttackAreaBG )
		{
			sprite_AttackAreaBG.color = new Color( 0.0f, 0.0f, 0.0f );
		}
		if( object_AttackMessage )
		{
			object_AttackMessage.SetActive( false );
		}
		if( sprite_AttackButton )
		{
			sprite_AttackButton.spriteName = "PlatinumRaid_Button_Off";
		}
	}

	/// <summary>
	/// Clearing attackFlg resumes the circle motion so another attack can be made.
	/// </summary>
	private void cbErrorForPlatinaRaidbossAttack()
	{
		LogHelper.Log( "cbErrorForPlatinaRaidbossAttack" );
		if( object_Barrier )
		{
			object_Barrier.SetActive( false );
		}
		attackFlg = false;
	}

	private void OnClick_RewardButton()
	{
		var dataArray = masterDataManager.Instance.RewardList.rewardList;

		// Each call shows the reward at index rewardCount and then advances it; when the list is
		// null or exhausted, the screen goes back instead.
		if( dataArray == null || dataArray.Count <= rewardCount )
		{
			OnClick_BackButton();
			return;
		}

		RewardActiveFlg = true;

		if( texture_RewardImage )
		{
			dataArray[ rewardCount ].GetRewardTexture( texture_RewardImage,
				( tex ) =>
				{
					texture_RewardImage.mainTexture = tex;
				} );
		}
		if( label_RewardName )
		{
			label_RewardName.text = dataArray[ rewardCount ].GetRewardName();
		}
		if( label_RewardNum )
		{
			label_RewardNum.text = "×" + dataArray[ rewardCount ].AssetNum;
		}

		++rewardCount;
	}
}

/*
 * Fills one row of a raid boss attack log from LogData, which must be assigned before ApplyParam
 * is called. A skillId of 0 is shown as a normal attack: the skill icon is hidden and the name
 * label sits further left. Any other id shows the icon and the ability title from master data. The
 * chain group appears only when chainCount is positive.
 */
using UnityEngine;

public class UIViewRaidBattleHistory : MonoBehaviour
{
	[SerializeField]
	public UITexture AvatarThumbneil;
	[SerializeField]
	private UILabel LabelUserName;
	[SerializeField]
	private UILabel LabelTime;
	[SerializeField]
	private UILabel LabelAttackName;
	[SerializeField]
	private UILabel LabelDamage;
	[SerializeField]
	private GameObject ObjectChainGroup;
	[SerializeField]
	private UILabel LabelChainNum;
	[SerializeField]
	private GameObject ObjectAttackIcon;

	/// <summary>
	/// Must be non-null when ApplyParam runs, because it is read without a check.
	/// </summary>
	public uRaidbossAttackLogData LogData;

	public void ApplyParam()
	{
		if( AvatarThumbneil != null )
		{
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync( LogData.jobAvatarId, (Texture2D x) => {
				AvatarThumbneil.mainTexture = x;
			} );
		}

		if( LabelUserName != null )
		{
			LabelUserName.text = LogData.nickname;
		}
		
		if( LabelTime != null )
		{
			LabelTime.text = LogData.createTime;
		}

		// The label position changes with the icon's visibility: x is -172 without the icon and
		// -90 with it.
		if( LogData.skillId == 0 )
		{
			// 通常攻撃.
			if( ObjectAttackIcon != null )
			{
				ObjectAttackIcon.SetActive( false );
			}
			if( LabelAttackName != null )
			{
				LabelAttackName.text = "通常攻撃";
				LabelAttackName.transform.localPosition = new Vector2( -172, -3 );
			}
		}
		else
		{
			if( ObjectAttackIcon != null )
			{
				ObjectAttackIcon.SetActive( true );
			}
			if( LabelAttackName != null )
			{
				LabelAttackName.text = masterDataManager.Instance.GetAbilityData( LogData.skillId ).AbilityTitle;
				LabelAttackName.transform.localPosition = new Vector2( -90, -3 );
			}
		}
		
		if( LabelDamage != null )
		{
			// Damage uses grouping, so 98765 shows as "98,765".
			LabelDamage.text = string.Format( "{0:#,0}", LogData.damage );
		}

		if( LogData.chainCount > 0 )
		{
			if( ObjectChainGroup )
			{
				ObjectChainGroup.SetActive( true );
			}

			if( LabelChainNum )
			{
				LabelChainNum.text = string.Format( "{0:#,0}", LogData.chainCount );
			}
		}
		else
		{
			if( ObjectChainGroup )
			{
				ObjectChainGroup.SetActive( false );
			}
		}
	}
}

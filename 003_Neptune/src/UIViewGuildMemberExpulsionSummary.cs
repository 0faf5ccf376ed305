/*
 * Fills an expulsion confirmation panel for one guild member. The title area depends on the
 * member's role, then the name, level, battle tower rank name, total power, login time and avatar
 * icon go to fixed labels.
 */
using UnityEngine;

public class UIViewGuildMemberExpulsionSummary : MonoBehaviour
{
	[SerializeField]
	private UISprite	Sprite_Title = null;
	[SerializeField]
	private UILabel		Label_Title = null;
	[SerializeField]
	private GameObject	GameObject_LabelSummary = null;
	
	[SerializeField]
	private UILabel	Label_UserName = null;
	[SerializeField]
	private UILabel	Label_UserRank = null;
	[SerializeField]
	private UILabel	Label_BattleTowerRank = null;
	[SerializeField]
	private UILabel	Label_TotalPower = null;
	[SerializeField]
	private UILabel	Label_Login = null;
	[SerializeField]
	private UITexture	Texture_UserIcon = null;
	
	public void ApplyParam( TeamRoleData _roleData, uTeamMemberList _userData )
	{
		// With no role, the title sprite is hidden, the summary moves to (0, 20), and the icon
		// drops 25 units from its current position.
		if( _roleData == null ){
			Sprite_Title.gameObject.SetActive( false );
			GameObject_LabelSummary.transform.localPosition = new Vector2( 0, 20 );
			Texture_UserIcon.transform.localPosition = new Vector2( Texture_UserIcon.transform.localPosition.x, Texture_UserIcon.transform.localPosition.y - 25 );
		}
		else if( _roleData.TeamRoleId == 2 ){
			Sprite_Title.spriteName = "_3";
			Label_Title.text = _roleData.Name;
		}
		else {
			Label_Title.text = _roleData.Name;
		}
		
		Label_UserName.text = _userData.userData.nickname;
		Label_UserRank.text = _userData.userData.level.ToString();
		// The rank name comes from master data looked up by the member's battle tower rank.
		Label_BattleTowerRank.text = (masterDataManager.Instance.GetBattleTowerRankData( _userData.battleTowerStatus.rank ) as BattleTowerRankData).RankName;
		Label_TotalPower.text = string.Format( "{0:#,0}", _userData.totalStatus );
		Label_Login.text = _userData.userData.loginTime;
		
		RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync( _userData.userEquipJob.jobAvatarId, ( _tex )=>{ this.Texture_UserIcon.mainTexture = ( Texture2D )_tex; } );
	}
}

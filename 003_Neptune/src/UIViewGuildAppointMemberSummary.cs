/*
 * Fills one member row with an optional role title and the user's name, level, battle tower rank
 * name, total status, login time and avatar icon. When no role is given, the title sprite is
 * hidden and the name block and icon are moved to fill the gap. The icon loads asynchronously and
 * is assigned when the load callback runs.
 */
using UnityEngine;
using TMPro;

using Rendaren;

public class UIViewGuildAppointMemberSummary : MonoBehaviour
{
	[SerializeField]
	private UISprite			Sprite_Title;
	[SerializeField]
	private UILabel				Label_Title;
	[SerializeField]
	private GameObject			GameObject_LabelSummary;
	[SerializeField]
	private UILabel				Label_UserName;
	[SerializeField]
	private UILabel				Label_UserRank;
	[SerializeField]
	private UILabel				Label_BattleTowerRank;
	[SerializeField]
	private UILabel				Label_TotalPower;
	[SerializeField]
	private UILabel				Label_Login;
	[SerializeField]
	private UITexture			Texture_UserIcon;

	public void ApplyParam( TeamRoleData _roleData, uTeamMemberList _userData )
	{
		if( _roleData == null )
		{
			// 役職画像が無かったら
			if( Sprite_Title )
			{
				Sprite_Title.gameObject.SetActive( false );
			}
			// 名前部分の位置変更
			if( GameObject_LabelSummary )
			{
				// Sets an absolute position for the name block.
				GameObject_LabelSummary.transform.localPosition = new Vector2( 0.0f, 20.0f );
			}
			// アイコン部分の位置変更
			if( Texture_UserIcon )
			{
				// Moves the icon relative to where it is, so each call with no role shifts it
				// another 25 units down.
				Texture_UserIcon.transform.localPosition = new Vector2( Texture_UserIcon.transform.localPosition.x, Texture_UserIcon.transform.localPosition.y - 25.0f );
			}
		}
		else
		{
			// 役職画像が有ったら
			if( _roleData.TeamRoleId == 2 )
			{
				if( Sprite_Title ) Sprite_Title.spriteName = "_2";
			}
			if( Label_Title )
			{
				Label_Title.text = _roleData.Name;
			}
		}

		if( Label_UserName )
		{
			Label_UserName.text = _userData.userData.nickname;
		}
		if( Label_UserRank )
		{
			Label_UserRank.text = _userData.userData.level.ToString();
		}

		if( Label_BattleTowerRank != null )
		{
			// The rank name comes from the master data entry for the user's battle tower rank.
			Label_BattleTowerRank.text = masterDataManager.Instance.GetBattleTowerRankData( _userData.battleTowerStatus.rank ).RankName;
		}
		if( Label_TotalPower )
		{
			Label_TotalPower.text = string.Format("{0:#,0}",_userData.totalStatus );
		}
		if( Label_Login )
		{
			Label_Login.text = _userData.userData.loginTime;
		}
		if( Texture_UserIcon )
		{
			// The texture is set inside the callback, so the icon changes only after the
			// asynchronous load finishes.
			RsSingleton< RsAssetManager >.Instance.LoadAvatarIconAsync( _userData.userEquipJob.jobAvatarId, (x) => { Texture_UserIcon.mainTexture = x; });
		}
	}
}

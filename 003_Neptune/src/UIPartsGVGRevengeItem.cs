/*
 * Fills one revenge-list row from an attack history item: the attacking enemy's avatar and name,
 * what was used on which ally, the medals taken and the time. ApplyParam resolves both users from
 * the current guild battle status. It returns false, leaving the row untouched, when the status or
 * either user is missing.
 */
using UnityEngine;

public class UIPartsGVGRevengeItem : MonoBehaviour
{
	public UIButtonTween buttonRevenge;

	[SerializeField] private UITexture Texture_EnemyAvatar;
	[SerializeField] private UILabel Label_EnemyNickname;
	[SerializeField] private UILabel Label_ActionMessage;
	[SerializeField] private UILabel Label_PointMessage;
	[SerializeField] private UILabel Label_Time;

	private APISocketCallbackGvGAttackHistoryItem _historyItem;
	public APISocketCallbackGvGAttackHistoryItem HistoryItem
	{
		get { return _historyItem; }
		set { _historyItem = value; }
	}

	//データ情報を表示に反映させます
	public bool ApplyParam()
	{
		GVGStatus status = UIScreenGuildBattle.GvgStatus;
		if( status == null )
		{
			return false;
		}

		// The history's vsUserId is looked up among allies and its userId among enemies.
		GVGStatus.User vsUser = status.FriendStatus( HistoryItem.vsUserId );
		GVGStatus.User user = status.EnemyStatus( HistoryItem.userId );

		if( vsUser == null )
		{
			return false;
		}

		if( user == null )
		{
			return false;
		}

		if( Texture_EnemyAvatar )
		{
			// 敵ユーザのアバター
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync( user.jobAvatarId, ( x ) =>
			 {
				 Texture_EnemyAvatar.mainTexture = x;
			 } );
		}

		if( Label_EnemyNickname )
		{
			Label_EnemyNickname.text = user.nickname;
		}
		if( Label_ActionMessage )
		{
			AbilityData masterData = masterDataManager.Instance.GetAbilityData( HistoryItem.abilityId );
			// An ability missing from master data is worded like a normal attack. Otherwise its
			// title is shown in red through the label's [ff0000]…[-] color tags.
			if( masterData == null || masterData.IsNormalAttack )
			{
				string format = "{0}に攻撃!";
				string message = string.Format( format, vsUser.nickname );

				Label_ActionMessage.text = message;
			}
			else
			{
				string format = "{0}に[ff0000]{1}[-]発動!";
				string message = string.Format( format, vsUser.nickname, masterData.AbilityTitle );

				Label_ActionMessage.text = message;
			}
		}
		if( Label_PointMessage )
		{
			string format = "勲章を[ffff00]{0}個[-]奪った!";
			string message = string.Format( format, HistoryItem.movePoint );

			Label_PointMessage.text = message;
		}
		if( Label_Time )
		{
			Label_Time.text = UtilsOmega.ToTimeFormat( HistoryItem.createTime, "MM/dd HH:mm" );
		}

		return true;
	}
}

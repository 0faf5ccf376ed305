/*
 * Shows a job avatar's icon, looked up from master data by avatar id whenever AvatarId or
 * AvatarData changes.
 */
using UnityEngine;

public class UIViewJobAvatarItemSummary : MonoBehaviour
{
	[SerializeField]
	private UITexture textureIcon;
	[SerializeField]
	private UILabel labelName;

	private JobAvatarData _avatarData;
	[SerializeField]
	private int _avatarId = -1;
	public int AvatarId
	{
		get
		{
			return _avatarId;
		}
		set
		{
			if( _avatarId != value )
			{
				_avatarId = value;
				ApplyParam();
			}
		}
	}
	public JobAvatarData AvatarData
	{
		get
		{
			return _avatarData;
		}
		set
		{
			if( _avatarData != value )
			{
				// Only the id is kept. ApplyParam reloads _avatarData from master data, so the
				// getter returns that record rather than the object passed in.
				_avatarId = value.JobAvatarId;
				ApplyParam();
			}
		}
	}

	private void ApplyParam()
	{
		_avatarData = masterDataManager.Instance.GetUserJobAvatarDataFromMaster (_avatarId);
		if ( _avatarData != null && textureIcon ) {
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync( _avatarData.JobAvatarId , delegate(Texture2D x){
				textureIcon.mainTexture = x;
			});
		}			
	}
}

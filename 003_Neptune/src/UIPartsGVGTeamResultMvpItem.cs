/*
 * Shows one MVP slot with a member's avatar and nickname, or, when no member is given, a grey
 * placeholder name with the icon for avatar id 0. Both widgets are used without checks, so both
 * must be assigned.
 */
using UnityEngine;

public class UIPartsGVGTeamResultMvpItem : MonoBehaviour
{
	[SerializeField] UITexture Texture_AvatarIcon;
	[SerializeField] UILabel Label_Nickname;

	/// <summary>
	/// データセット
	/// </summary>
	public void SetData(uGuildbattleTeamResultMember _member, bool _isEnemy = false)
	{
		// A null member takes this branch; _isEnemy still mirrors the placeholder icon so it faces
		// the same way as its side.
		if(_member == null)
		{
			Label_Nickname.color = new Color(0.8f, 0.8f, 0.8f);
			Label_Nickname.text = "該当者なし";

			Texture_AvatarIcon.flip = _isEnemy ? UIBasicSprite.Flip.Horizontally : UIBasicSprite.Flip.Nothing;
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(0, delegate(Texture2D x) 
			{
				Texture_AvatarIcon.mainTexture = x;
			});
		}
		else
		{
			Texture_AvatarIcon.flip = _isEnemy ? UIBasicSprite.Flip.Horizontally : UIBasicSprite.Flip.Nothing;
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(_member.jobAvatarId, delegate(Texture2D x) 
			{
				Texture_AvatarIcon.mainTexture = x;
			});
			
			Label_Nickname.text = _member.nickname;
		}
	}
}

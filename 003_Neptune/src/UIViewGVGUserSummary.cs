/*
 * Fills a guild-versus-guild member card from a GVGStatus.User: points, BP, tension, avatar images
 * and Spine animation, name, league, power, level, defence cost, post, comment, join state and
 * ability icons. Every widget is optional and is skipped when it is not assigned. ApplyParamEmpty
 * instead blanks the name, league, power, level and point texts and writes a fixed maximum into
 * Label_PointMax. It leaves the avatar, toggles and effect grid as they were.
 */
using Network;
using Network.ApiRequestEnum;
using UnityEngine;
using TMPro;
using VikingProject;


public class UIViewGVGUserSummary : MonoBehaviour
{
	[Header("User Data")]
	[SerializeField] UITexture				Texture_AvatarIcon;
	[SerializeField] UITexture				Texture_AvatarTallIcon;
	[SerializeField] public NGUIForSpine	Spine_SkeletonAvatar;
	[SerializeField] UILabel				Label_Nickname;
	[SerializeField] UILabel				Label_LeagueName;
	[SerializeField] UILabel				Label_BattlePower;
	[SerializeField] UILabel				Label_Level;
	[SerializeField] UILabel				Label_DefenseCost;
	[SerializeField] UILabel				Label_Comment;
	[SerializeField] UICompositeToggle		Toggle_Post;

	[Header("User Status")]
	[SerializeField]
	TextMeshPro TMPro_Point;

	[SerializeField]
	UILabel                 Label_Point;
	[SerializeField]
	UILabel                 Label_PointMax;
	[SerializeField]
	UILabel                 Label_Bp;
	[SerializeField]
	UILabel                 Label_BpMax;
	[SerializeField]
	UILabel                 Label_Tension;
	[SerializeField]
	UILabel                 Label_TensionMax;
	[SerializeField]
	UICompositeToggle		Toggle_JoinOr;
	[SerializeField]
	UICompositeToggle		Toggle_BackOr;
	[SerializeField]
	UILabel                 Label_ElixerNum;
	[SerializeField]
	UIGrid					Grid_EffectList;

	[Header("Ability Effect")]
	[SerializeField] UICompositeToggle		Toggle_Kakuremi;

	public void ApplyParamEmpty()
	{
		if(Label_Nickname)
		{
			Label_Nickname.text = string.Empty;
		}

		if(Label_LeagueName)
		{
			Label_LeagueName.text = string.Empty;
		}
		
		if(Label_BattlePower)
		{
			Label_BattlePower.text = string.Empty;
		}
		
		if(Label_Level)
		{
			Label_Level.text = string.Empty;
		}
		
		if(TMPro_Point)
		{
			TMPro_Point.text = string.Empty;
		}
		
		if(Label_Point)
		{
			Label_Point.text = string.Empty;
		}
		
		if(Label_PointMax)
		{
			Label_PointMax.text = "200";
		}
	}

    public void ApplyParam(GVGStatus.User _member)
    {
		if (TMPro_Point)
		{
			// In TextMeshPro the <i> tag makes the text italic, and #,0 adds separators, so 1500
			// shows as an italic 1,500.
			TMPro_Point.text = string.Format("<i>{0:#,0}", _member.point);
		}
		
		if(Label_Point)
		{
			Label_Point.text = _member.point.ToString();
		}

        if(Label_PointMax)
        {
			Label_PointMax.text = _member.maxPoint.ToString();
		}
		
		if(Label_Bp)
		{
			Label_Bp.text = _member.BP.ToString();
		}
		
		if(Label_BpMax)
		{
			Label_BpMax.text = _member.BpMax.ToString();
		}
		
		if(Label_Tension)
		{
			Label_Tension.text = _member.Tension.ToString();
		}
		
		if(Label_TensionMax)
		{
			Label_TensionMax.text = _member.TensionMax.ToString();
		}
		
		if( Texture_AvatarIcon )
		{
			// Enemy avatars are mirrored horizontally. The flip is only set here, never reset.
			if(_member.IsEnemy)
			{
				Texture_AvatarIcon.flip = UIBasicSprite.Flip.Horizontally;
			}

			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync( _member.jobAvatarId,(x) =>
			{
				Texture_AvatarIcon.mainTexture = x;
			});
		}
		
		if( Texture_AvatarTallIcon )
		{
			if(_member.IsEnemy)
			{
				Texture_AvatarTallIcon.flip = UIBasicSprite.Flip.Horizontally;
			}

			RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync( _member.jobAvatarId,(x) =>
			{
				Texture_AvatarTallIcon.mainTexture = x;
			}, true);
			
		}

		if( Spine_SkeletonAvatar ){
			Spine_SkeletonAvatar.AvatarId = _member.jobAvatarId;
			Spine_SkeletonAvatar.SetMotion( "idle_battle_lp", true );
		}		
		
		if(Label_Nickname)
		{
			Label_Nickname.text = _member.nickname;
		}
		
		if(Label_LeagueName)
		{
			Label_LeagueName.text = _member.PvpRankName;
		}
		
		if(Label_BattlePower)
		{
			Label_BattlePower.text = _member.totalStatus.ToString("#,0");
		}
		
		if(Label_Level)
		{
			Label_Level.text = _member.level.ToString();
		}
		
		if(Label_DefenseCost)
		{
			Label_DefenseCost.text = _member.defenseCost.ToString();
		}

		if(Toggle_JoinOr)
		{
			// Enemies have their join toggle hidden. For allies it is on when joinFlg equals the
			// JOIN value of GvGActionDecideApi.SELF_METHOD.
			if(_member.IsEnemy)
			{
				Toggle_JoinOr.gameObject.SetActive(false);
			}
			else
			{
				Toggle_JoinOr.gameObject.SetActive(true);
                Toggle_JoinOr.booleanValue = _member.joinFlg == (int)GvGActionDecideApi.SELF_METHOD.JOIN;
			}
		}

        if (Toggle_BackOr)
        {
            Toggle_BackOr.booleanValue = _member.IsBack;
        }

        if (Toggle_Post)
		{
			// Post is used directly as the toggle's index.
			Toggle_Post.indexValue = _member.Post;
		}
		
		if(Label_Comment)
		{
			Label_Comment.text = _member.comment;
		}
		
		if(Grid_EffectList)
		{
			// i pairs each grid child with the effect at the same index. Children beyond the
			// effect count, or all children when effectList is null, become empty slots.
			int i = 0;
			foreach(Transform item in Grid_EffectList.GetChildList())
			{
				// 表示コネクト
				if(_member.effectList != null && _member.effectList.Count > i)
				{
					// 表示
					item.gameObject.SetActive(true);

					// 張り付け
					UITexture texture = item.GetComponent<UITexture>();
					if(texture != null)
					{
						// The previous icon asset is unloaded before the asynchronous load assigns
						// the new one, so a reused slot does not keep the old texture loaded.
						if (texture.mainTexture != null)
						{
						    Resources.UnloadAsset(texture.mainTexture);
						}

						RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(_member.effectList[i].abilityId, (x) =>
						{
							texture.mainTexture = x;
						});
					}
				}
				// 空欄
				else
				{
					// Only slots that are still active are cleared, so each slot is unloaded and
					// hidden once rather than on every call.
					if(item.gameObject.activeSelf == true)
					{
						// テクスチャ解放
						UITexture texture = item.GetComponent<UITexture>();
						if( texture != null && texture.mainTexture != null)
						{
							Resources.UnloadAsset(texture.mainTexture);
						}

						item.gameObject.SetActive(false);
					}
				}
                // 次のアイテム
				i++;
			}
		}

		// The Kakuremi toggle is only switched on, and only for an enemy with IsKakuremi. This
		// method never sets it to false.
		if( _member.IsEnemy == true && _member.IsKakuremi == true ){
			if(Toggle_Kakuremi)
			{
				Toggle_Kakuremi.booleanValue = true;
			}
		}
    }

}

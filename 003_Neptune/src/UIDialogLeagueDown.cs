/*
 * Shows a league demotion from OldRank to NewRank, which are read by Init, for either the PVP
 * battle tower or guild-battle G ranks. Init sets the type toggle, loads both rank icons one after
 * the other, and fills in the rank names and the banner message before starting the animation. For
 * G rank 3 and above the message comes from a keyed lookup with a fixed fallback, and rank 3 alone
 * also shows a sub-line when that label exists.
 */
using System.Collections;
using UnityEngine;

public class UIDialogLeagueDown : UIDialog
{
	public enum eLeagueType
	{
		PVP,
		GRank
	}

	public eLeagueType LeagueType;

	[SerializeField]
	private AnimationTransformController Anim;

	[SerializeField]
	public UICompositeToggle Toggle_Type;

	[SerializeField]
	private UISprite Sprite_BG;

	[SerializeField]
	private UITexture TextureBeforeLeagueIcon;

	[SerializeField]
	private UITexture TextureAfterLeagueIcon;

	[SerializeField]
	private UILabel Label_BeforeRankName;

	[SerializeField]
	private UILabel Label_AfterRankName;

	[SerializeField]
	private UILabel Label_Belt;

	[SerializeField]
	private UILabel Label_BeltSub;

	[SerializeField]
	private UITable Table_Belt;

	public System.Action InitFailedCallback;

	public int OldRank
	{
		get;
		set;
	}

	public int NewRank
	{
		get;
		set;
	}

	protected override IEnumerator Init()
	{
		if (LeagueType == eLeagueType.PVP)
		{
			Toggle_Type.indexValue = 0;
			BattleTowerRankData oldRankData = masterDataManager.Instance.GetBattleTowerRankData(OldRank);
			BattleTowerRankData newRankData = masterDataManager.Instance.GetBattleTowerRankData(NewRank);
			// Each icon load is awaited in turn, so the names and the banner are set only after
			// both textures have been assigned.
			yield return RsSingleton<RsAssetManager>.Instance.LoadLeagueRankOrgIconAsync(OldRank, delegate(Texture2D x)
			{
				TextureBeforeLeagueIcon.mainTexture = x;
			});
			yield return RsSingleton<RsAssetManager>.Instance.LoadLeagueRankOrgIconAsync(NewRank, delegate(Texture2D x)
			{
				TextureAfterLeagueIcon.mainTexture = x;
			});
			Label_BeforeRankName.text = oldRankData.RankName;
			Label_AfterRankName.text = newRankData.RankName;
			Label_Belt.text = "バトルを挑まれ敗北したため\nリーグが降格しました";
		}
		else
		{
			Toggle_Type.indexValue = 1;
			GuildbattleLeagueData oldRankData2 = masterDataManager.Instance.GetGuildbattleLeagueData(OldRank);
			GuildbattleLeagueData newRankData2 = masterDataManager.Instance.GetGuildbattleLeagueData(NewRank);
			yield return RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankOrgIconAsync(OldRank, delegate(Texture2D x)
			{
				TextureBeforeLeagueIcon.mainTexture = x;
			});
			yield return RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankOrgIconAsync(NewRank, delegate(Texture2D x)
			{
				TextureAfterLeagueIcon.mainTexture = x;
			});
			Label_BeforeRankName.text = "Gランク" + oldRankData2.LeagueName;
			Label_AfterRankName.text = "Gランク" + newRankData2.LeagueName;
			// For example, NewRank 4 looks up "GUILD_RANK_DOWN_REASON_4" and uses the generic
			// demotion text if that key is missing. Ranks below 3 always get the generic text.
			if (NewRank >= 3)
			{
				SimpleMessageData _message = masterDataManager.Instance.GetSimpleMessageForKey("GUILD_RANK_DOWN_REASON_" + NewRank);
				if (_message != null)
				{
					Label_Belt.text = _message.Message;
				}
				else
				{
					Label_Belt.text = "Gランク" + newRankData2.LeagueName + "に降格しました";
				}
				// Only rank 3 exactly shows the sub-line, and only when Label_BeltSub exists.
				if (NewRank == 3)
				{
					if (Label_BeltSub != null)
					{
						SimpleMessageData _sub = masterDataManager.Instance.GetSimpleMessageForKey("GUILD_RANK_DOWN_REASON_SUB");
						if (_sub != null)
						{
							Label_BeltSub.text = _sub.Message;
						}
						else
						{
							Label_BeltSub.text = "※メンバー8名以上で再びGランクが上がります";
						}
						Label_BeltSub.gameObject.SetActive(true);
					}
					// The code waits one frame after enabling the sub-line before the table is
					// repositioned.
					yield return null;
				}
				if (Table_Belt != null)
				{
					Table_Belt.Reposition();
				}
			}
			else
			{
				Label_Belt.text = "Gランク" + newRankData2.LeagueName + "に降格しました";
			}
		}
		// The animation starts only after the icons and all texts are in place.
		Anim.AnimationSequence();
	}
}

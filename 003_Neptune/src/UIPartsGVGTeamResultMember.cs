/*
 * Fills one member row of a guild battle team result from a uGuildbattleTeamResultMember. Every
 * serialized widget is optional: SetData checks each one before writing, so a prefab can wire only
 * the fields its layout shows and leave the rest empty. Counts and points use the "#,0" format,
 * and the avatar icon loads asynchronously and is mirrored for enemy members.
 */
using UnityEngine;

public class UIPartsGVGTeamResultMember : MonoBehaviour
{
	[HeaderAttribute("Common")]
	[SerializeField] UITexture Texture_AvatarIcon;
	[SerializeField] UILabel Label_Nickname;
	[SerializeField] UILabel Label_ActionCnt;

	[SerializeField]
	[HeaderAttribute("Ranking")]
	UICompositeToggle Toggle_AttackRank;
	[SerializeField] UILabel Label_AttackRank;
	[SerializeField] UICompositeToggle Toggle_RevengeRank;
	[SerializeField] UILabel Label_RevengeRank;
	[SerializeField] UICompositeToggle Toggle_SupportRank;
	[SerializeField] UILabel Label_SupportRank;
	[SerializeField]
	[HeaderAttribute("Attack")]
	UILabel Label_AttackPt;
	[SerializeField] UILabel Label_TotalGetPt;
	[SerializeField] UILabel Label_RevengeGetPoint2;
	[SerializeField]
	[HeaderAttribute("Revenge")]
	UILabel Label_RevengePt;
	[SerializeField] UILabel Label_RevengeGetPoint3;
	[SerializeField]
	[HeaderAttribute("Support")]
	UILabel Label_SupportPt;
	[SerializeField]
	[HeaderAttribute("Others")]
	UILabel Label_AttackCnt;
	[SerializeField] UILabel Label_LastPoint;
	[SerializeField] UILabel Label_AttackWinPoint;
	[SerializeField] UILabel Label_AttackLosePoint;
	[SerializeField] UILabel Label_PointAvg;
	[SerializeField] UILabel Label_PointMax;
	[SerializeField] UILabel Label_OverDriveCnt;
	[SerializeField] UILabel Label_RevengeCnt;
	[SerializeField] UILabel Label_RevengeGetPoint;
	[SerializeField] UILabel Label_SupportCnt;
	[SerializeField] UILabel Label_CheerCnt;
	[SerializeField] UILabel Label_CheerAllCnt;
    [SerializeField] UILabel Label_Cannon;
	[SerializeField] UILabel Label_ChainAddCnt;

	public void SetData(uGuildbattleTeamResultMember _data)
	{
		// 共通
		if(Texture_AvatarIcon)
		{
			Texture_AvatarIcon.flip = _data.IsEnemy ? UIBasicSprite.Flip.Horizontally : UIBasicSprite.Flip.Nothing;
			// The icon is assigned inside the callback, so it appears once the asset manager
			// finishes loading, not when SetData returns.
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(_data.jobAvatarId, delegate(Texture2D x) 
			{
				Texture_AvatarIcon.mainTexture = x;
			});
		}
		if(Label_Nickname){ Label_Nickname.text = _data.nickname; }
		// "#,0" adds group separators and drops decimals, so an actionCount of 12345 shows as
		// "12,345" with the current culture's separator.
		if(Label_ActionCnt){ Label_ActionCnt.text = _data.actionCount.ToString("#,0"); }
		
		// ランキング
		if(Toggle_AttackRank){ Toggle_AttackRank.indexValue = _data.frontRanking <= 3 ? _data.frontRanking : 0; }
		if(Label_AttackRank){ Label_AttackRank.text = _data.frontRanking.ToString(); }
		if(Toggle_RevengeRank){ Toggle_RevengeRank.indexValue = _data.revengeRanking <= 3 ? _data.revengeRanking : 0; }
		if(Label_RevengeRank){ Label_RevengeRank.text = _data.revengeRanking.ToString(); }
		if(Toggle_SupportRank){ Toggle_SupportRank.indexValue = _data.supportRanking <= 3 ? _data.supportRanking : 0; }
		if(Label_SupportRank){ Label_SupportRank.text = _data.supportRanking.ToString(); }

		// 攻撃
		if(Label_AttackPt){ Label_AttackPt.text = _data.attackMvpPoint.ToString("#,0"); }
		if(Label_TotalGetPt){ Label_TotalGetPt.text = _data.totalAddPoint.ToString("#,0"); }
		// revengePoint also feeds Label_RevengeGetPoint3 and Label_RevengeGetPoint, so one value
		// can appear in the attack, revenge and other sections of the same row.
		if(Label_RevengeGetPoint2){ Label_RevengeGetPoint2.text = _data.revengePoint.ToString("#,0"); }

		// 反撃
		if(Label_RevengePt){ Label_RevengePt.text = _data.revengeMvpPoint.ToString("#,0"); }
		if(Label_RevengeGetPoint3){ Label_RevengeGetPoint3.text = _data.revengePoint.ToString("#,0"); }

		// 支援
		if(Label_SupportPt){ Label_SupportPt.text = _data.supportMvpPoint.ToString("#,0"); }

		// その他
		if(Label_AttackCnt){ Label_AttackCnt.text = _data.attackCount.ToString("#,0"); }
		if(Label_LastPoint){ Label_LastPoint.text = _data.point.ToString("#,0"); }
		// Label_AttackWinPoint shows the same totalAddPoint as Label_TotalGetPt.
		if(Label_AttackWinPoint){ Label_AttackWinPoint.text = _data.totalAddPoint.ToString("#,0"); }
		if(Label_AttackLosePoint){ Label_AttackLosePoint.text = _data.totalSubPoint.ToString("#,0"); }
		if(Label_OverDriveCnt){ Label_OverDriveCnt.text = _data.overDriveCount.ToString("#,0"); }
		if(Label_PointAvg){ Label_PointAvg.text = _data.addPointAvg.ToString("#,0"); }
		// The maximum label reads impactAttackMax, not a maximum over addPointAvg's samples.
		if(Label_PointMax){ Label_PointMax.text = _data.impactAttackMax.ToString("#,0"); }
		if(Label_ChainAddCnt){ Label_ChainAddCnt.text = _data.totalAddChain.ToString("#,0"); }
		if(Label_RevengeCnt){ Label_RevengeCnt.text = _data.revengeCount.ToString("#,0"); }
		if(Label_RevengeGetPoint){ Label_RevengeGetPoint.text = _data.revengePoint.ToString("#,0"); }
		if(Label_SupportCnt){ Label_SupportCnt.text = _data.supportCount.ToString("#,0"); }
		if(Label_CheerCnt){ Label_CheerCnt.text = _data.cheerCount.ToString("#,0"); }
		if(Label_CheerAllCnt){ Label_CheerAllCnt.text = _data.allCheerCount.ToString("#,0"); }
        // The cannon label is driven by backAttackCount.
        if(Label_Cannon){ Label_Cannon.text = _data.backAttackCount.ToString("#,0"); }
	}
}

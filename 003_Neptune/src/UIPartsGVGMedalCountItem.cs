/*
 * Shows one guild battle member: name, league icon and name, avatar, points, level, join state, a
 * hidden-enemy mark and the member's active effects. The member comes either as a status object
 * through SetData or as an id that Refresh resolves each time against the battle status. Effects
 * are filtered by master data for the ally or enemy side. The icon containers are rebuilt only
 * when that filtered list differs from the one on display. When effects fill more than one
 * container page, a coroutine cross-fades the pages in turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsGVGMedalCountItem : MonoBehaviour
{
	// コンポーネント
	[SerializeField] private UILabel Label_Nickname;
	[SerializeField] private UITexture Texture_PvpLeagueIcon;

	// 自軍敵軍
	[Header("Main View")]
	[SerializeField] private UICompositeToggle Toggle_join;	// 参加状態
	[SerializeField] private UITexture Texture_AvatarIcon;
	[SerializeField] private UILabel Label_Point;
	[SerializeField] private UILabel Label_PointMax;
	[SerializeField] private UILabel Label_LeagueName;
	[SerializeField] private UILabel Label_Rank;
	[SerializeField] private UICompositeToggle Toggle_Kakuremi;
	[SerializeField] private UILabel Label_NoEffectIconView;
	[SerializeField] private List<UIPartsGVGTargetItemEffectContainer> EffectIconContainer;

	// Data
	/// <summary>
	/// 表示用の効果情報。Refreshを呼ぶまで更新されない
	/// </summary>
	List<APISocketCallbackGvGEffectData> DisplayEffects;

	bool IsMyTeam = true;
	bool ModeCheer;
	GVGStatus.User targetUserStatus;
	/// <summary>
	/// Zero means no id was given; Refresh then keeps using the status passed to SetData.
	/// </summary>
	int targetUserId;

	/// <summary>
	/// Index of the page currently shown by the fade cycle; it is reset to 0 whenever the
	/// containers are rebuilt.
	/// </summary>
	int EffectIconAnimIndex;
	/// <summary>
	/// Kept so that a rebuild can stop the running fade cycle before starting a new one.
	/// </summary>
	Coroutine EffectIconAnimCoroutine;

	private enum eTeamMode : int
	{
		our = 0,
		enemy = 1,
		notjoin = 2,
	}

	public void SetData( GVGStatus.User targetUserStatus, bool isMyTeam )
	{
		// targetUserId is left unchanged, so after an earlier SetTarget the id lookup in Refresh
		// replaces the status passed here.
		this.targetUserStatus = targetUserStatus;
		this.IsMyTeam = isMyTeam;
		Refresh();
	}

	/// <summary>
	/// Shows the member with this id; every Refresh looks it up again in the battle's current
	/// status (UIScreenGuildBattle.GvgStatus), so a replaced member record is followed.
	/// </summary>
	public void SetTarget( bool isMyTeam, int userId )
	{
		this.IsMyTeam = isMyTeam;
		this.targetUserId = userId;
		Refresh();
	}

	public void Refresh()
	{
		if( targetUserId != 0 && UIScreenGuildBattle.GvgStatus != null )
		{
			Dictionary<int, GVGStatus.User> members = IsMyTeam ? UIScreenGuildBattle.GvgStatus.MyMembers : UIScreenGuildBattle.GvgStatus.VsMembers;
			GVGStatus.User user;
			// If the id is not in the current member table, the previously held status is kept.
			if( members != null && members.TryGetValue( targetUserId, out user ) )
			{
				targetUserStatus = user;
			}
		}
		// With neither a status nor a resolvable id, nothing is drawn and the old display stays.
		if( targetUserStatus == null )
		{
			return;
		}

		List<APISocketCallbackGvGEffectData> newEffects = new List<APISocketCallbackGvGEffectData>();

		// 加入状態
		if( Toggle_join )
		{
			// Index 2 means not joined; a joined member gets 0 on its own team and 1 on the enemy
			// team.
			if( targetUserStatus.joinFlg == 0 )
			{
				// 未参加
				Toggle_join.indexValue = 2;
			}
			else
			{
				// 参加
				Toggle_join.indexValue = IsMyTeam ? 0 : 1;
			}
		}

		// 効果
		if( targetUserStatus.effectList != null )
		{
			foreach( var effect in targetUserStatus.effectList )
			{
				// マスタデータがついてなければ表示できない
				AbilityData abilityData = masterDataManager.Instance.GetAbilityData( effect.abilityId );
				// An effect is kept only if its ability and its effect type both exist in master
				// data and the effect master allows showing it on this member's side, ally or
				// enemy.
				if( abilityData == null )
				{
					continue;
				}

				// 効果の表示制御
				AbilityEffectData data = masterDataManager.Instance.GetAbilityEffectData( effect.effectType );
				if( data == null )
				{
					continue;
				}

				// 味方に効果を表示
				if( !targetUserStatus.IsEnemy && !data.ShowInAllyEffects )
				{
					continue;
				}

				// 敵に効果を表示
				if( targetUserStatus.IsEnemy && !data.ShowInEnemyEffects )
				{
					continue;
				}

				newEffects.Add( effect );
			}
		}

		// 更新されたか
		bool hasChanged = HasChangedEffects( newEffects );
		// Comparing first avoids rebuilding the icons and restarting the fade cycle on every
		// refresh when nothing changed.
		if( hasChanged )
		{
			DisplayEffects = newEffects;
		}

		// Nickname
		if( Label_Nickname )
		{
			this.Label_Nickname.text = targetUserStatus.nickname;
		}

		if( Texture_PvpLeagueIcon )
		{
			RsSingleton<RsAssetManager>.Instance.LoadLeagueRankIconAsync( targetUserStatus.pvpRank, ( x ) =>
			 {
				 Texture_PvpLeagueIcon.mainTexture = x;
			 } );
		}

		// Icon
		if( Texture_AvatarIcon )
		{
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync( targetUserStatus.jobAvatarId, ( x ) =>
			 {
				 Texture_AvatarIcon.mainTexture = x;
			 } );

			// Enemy avatars are mirrored horizontally; members who have not joined are drawn with
			// the grayscale shader.
			if( targetUserStatus.IsEnemy )
			{
				Texture_AvatarIcon.flip = UIBasicSprite.Flip.Horizontally;
			}
			else
			{
				Texture_AvatarIcon.flip = UIBasicSprite.Flip.Nothing;
			}

			if( targetUserStatus.joinFlg == 0 )
			{
				Texture_AvatarIcon.shader = masterDataManager.Instance.ShaderRef( masterDataManager.ShaderType.GrayScale );
			}
			else
			{
				Texture_AvatarIcon.shader = masterDataManager.Instance.ShaderRef( masterDataManager.ShaderType.TransparentColored );
			}
		}



		if( Label_Point )
		{
			Label_Point.text = targetUserStatus.point.ToString();
		}
		if( Label_PointMax )
		{
			Label_PointMax.text = targetUserStatus.maxPoint.ToString();
		}
		if( Label_LeagueName )
		{
			Label_LeagueName.text = targetUserStatus.PvpRankName;
		}
		if( Label_Rank )
		{
			Label_Rank.text = targetUserStatus.level.ToString();
		}
		// The hidden toggle is on only for a hidden enemy and is cleared otherwise.
		if( targetUserStatus.IsEnemy && targetUserStatus.IsKakuremi )
		{
			// 隠れ身補正
			if( Toggle_Kakuremi )
			{
				Toggle_Kakuremi.booleanValue = true;
			}
		}
		else if( Toggle_Kakuremi )
		{
			Toggle_Kakuremi.booleanValue = false;
		}

		if( hasChanged )
		{
			RefreshEffectIcon();
		}
	}

	/// <summary>
	/// リフレッシュ時に変更があったか比較する
	/// </summary>
	private bool HasChangedEffects( List<APISocketCallbackGvGEffectData> _newEffects )
	{
		// The first call has nothing on display and counts as a change. Otherwise the lists are
		// compared by count and then by Equals position by position, so the same effects in
		// another order count as changed.
		if( DisplayEffects == null )
		{
			return true;
		}

		if( _newEffects.Count != DisplayEffects.Count )
		{
			return true;
		}

		for( int i = 0 ; i < _newEffects.Count ; i++ )
		{
			if( !_newEffects[i].Equals( DisplayEffects[i] ) )
			{
				return true;
			}
		}

		return false;
	}

	private void RefreshEffectIcon()
	{
		EffectIconAnimIndex = 0;

		// 該当効果なしメッセージ
		Label_NoEffectIconView.gameObject.SetActive( DisplayEffects.Count == 0 );

		// ページごとの効果数
		int itemsPerContainer = EffectIconContainer[0].ItemSize;

		// 表示ページ数
		int containerCount = DisplayEffects.Count / itemsPerContainer;
		// Ceiling division: with ItemSize 4 and 9 effects, 9 / 4 = 2 with remainder 1, giving 3
		// containers.
		if( DisplayEffects.Count % itemsPerContainer > 0 )
		{
			containerCount++;
		}

		// コンテナを確保
		for( int i = 0 ; i < containerCount ; i++ )
		{
			if( EffectIconContainer.Count > i )
			{
				EffectIconContainer[i].gameObject.SetActive( true );
				EffectIconContainer[i].Reset();
			}
			else
			{
				// Missing containers are cloned from the first one and placed under the same
				// parent at the same scale and position, so the pages overlap and differ only by
				// alpha.
				UIPartsGVGTargetItemEffectContainer clone = Instantiate( EffectIconContainer[0] );
				clone.transform.parent = EffectIconContainer[0].transform.parent;
				clone.transform.localScale = EffectIconContainer[0].transform.localScale;
				clone.transform.localPosition = EffectIconContainer[0].transform.localPosition;
				EffectIconContainer.Add( clone );
			}
		}
		//余分なコンテナを破棄
		for( int i = EffectIconContainer.Count - 1 ; i >= 0 ; i-- )
		{
			if( i >= containerCount )
			{
				// The first container is hidden rather than destroyed because later clones are
				// made from it. With no effects, every other container is removed and this one is
				// hidden.
				if( i == 0 )
				{
					// インスタンスが一つは必要(なので非表示)
					EffectIconContainer[i].gameObject.SetActive( false );
				}
				else
				{
					Destroy( EffectIconContainer[i].gameObject );
					EffectIconContainer.RemoveAt( i );
				}
			}
		}
		// データを割り当てる
		for( int i = 0 ; i < DisplayEffects.Count ; i++ )
		{
			// Effect i goes to container i / ItemSize at slot i % ItemSize; with ItemSize 4,
			// effect 5 lands in container 1, slot 1.
			EffectIconContainer[i / itemsPerContainer].SetData( i % itemsPerContainer, DisplayEffects[i] );
		}
		StartEffectIconAnim();
	}

	private void StartEffectIconAnim()
	{
		if( EffectIconAnimCoroutine != null )
		{
			StopCoroutine( EffectIconAnimCoroutine );
		}

		// The first page is fully visible and the others sit at alpha 1/255, nearly transparent.
		// With fewer than two containers no cycle starts.
		EffectIconContainer[0].GetComponent<UIWidget>().alpha = 1.0f;

		for( int i = 1 ; i < EffectIconContainer.Count ; i++ )
		{
			EffectIconContainer[i].GetComponent<UIWidget>().alpha = 1.0f / 255.0f;
		}

		if( EffectIconContainer.Count < 2 ) return;

		EffectIconAnimCoroutine = RsUtil.StartCoroutineSafe( this, SwitchEffectIconAnim() );
	}

	private IEnumerator SwitchEffectIconAnim()
	{
		while( true )
		{
			int _currentIndex = EffectIconAnimIndex;
			// The index moves on before the wait, so with 3 pages the cycle shows 0, 1, 2 and then
			// 0 again.
			EffectIconAnimIndex = ( EffectIconAnimIndex + 1 ) % EffectIconContainer.Count;

			int _nextIndex = EffectIconAnimIndex;
			// Each page stays 4 seconds, fades out over 0.3 seconds, and the next page then fades
			// in over 0.3 seconds.
			yield return new WaitForSeconds( 4.0f );

			TweenAlpha.Begin( EffectIconContainer[_currentIndex].gameObject, 0.3f, 1f / 255.0f );
			yield return new WaitForSeconds( 0.3f );
			TweenAlpha.Begin( EffectIconContainer[_nextIndex].gameObject, 0.3f, 1f );
		}
	}
}

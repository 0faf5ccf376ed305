/*
 * Fills a gacha item that stacks a card icon and an avatar icon, then can cross-fade between them
 * on a loop. The public SetData and SetAssetData overloads all lead into the _SetData coroutine,
 * which records the ids, loads the textures, picks the shader by owned state and sets the starting
 * alphas. StartAnim launches SwitchAnim and keeps its handle in AnimCoroutine, which StopAnim and
 * the next _SetData use to stop it. The loop fades the textures that _SetData loads, so SetData is
 * run before StartAnim.
 */
using System.Collections;
using UnityEngine;

public class UIPartsGachaAvatarItemBase : MonoBehaviour
{
	/// <summary>
	/// value is read as a card series id when isCardSeriesId is true and otherwise as an asset
	/// value of categoryId; it is stored in CardSeriesId or CardId to match, leaving the other
	/// field unchanged.
	/// </summary>
	private IEnumerator _SetData(masterDataManager.eAssetCategory categoryId, int value, int _avatarId, bool _got, bool isShowTypeBonus, bool isCardSeriesId)
	{
		// Stops a running cross-fade so it cannot change alphas while this call resets them.
		if (this.AnimCoroutine != null)
		{
			base.StopCoroutine(this.AnimCoroutine);
		}
		this.AvatarId = _avatarId;
		if (isCardSeriesId)
		{
			this.CardSeriesId = value;
		}
		else
		{
			this.CardId = value;
		}
		this.Got = _got;
		if (this.Texture_CardIcon)
		{
			// Series ids go through the series-specific icon loader; other values load by
			// categoryId, e.g. the CARD category with a card id when called from SetData.
			if (isCardSeriesId)
			{
				yield return RsSingleton<RsAssetManager>.Instance.LoadCardIconAsyncBySeriesId(value, delegate(Texture2D x)
				{
					this.Texture_CardIcon.mainTexture = x;
				});
			}
			else
			{
				yield return AssetSupport.LoadTextureAsync(this.Texture_CardIcon, categoryId, value, 0, true, true);
			}
		}
		// The avatar icon is loaded only for a positive avatar id; otherwise its texture keeps
		// whatever it showed before.
		if (this.Texture_AvatarIcon && _avatarId > 0)
		{
			yield return RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(_avatarId, delegate(Texture2D x)
			{
				this.Texture_AvatarIcon.mainTexture = x;
			});
		}
		// Owned items are drawn in grayscale; an unowned call restores the normal shader.
		if (_got)
		{
			if (this.Texture_CardIcon)
			{
				this.Texture_CardIcon.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);
			}
			if (this.Texture_AvatarIcon)
			{
				this.Texture_AvatarIcon.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);
			}
			if (this.Obj_GotIcon)
			{
				this.Obj_GotIcon.SetActive(true);
			}
		}
		else
		{
			if (this.Texture_CardIcon)
			{
				this.Texture_CardIcon.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.TransparentColored);
			}
			if (this.Texture_AvatarIcon)
			{
				this.Texture_AvatarIcon.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.TransparentColored);
			}
			if (this.Obj_GotIcon)
			{
				this.Obj_GotIcon.SetActive(false);
			}
		}
		// With an avatar the card icon is set to a near-zero alpha and the avatar to full at once;
		// without one, zero-duration tweens set the card to full and the avatar to near-zero.
		if (_avatarId > 0)
		{
			if (this.Texture_CardIcon)
			{
				this.Texture_CardIcon.alpha = 0.003921569f;
			}
			if (this.Texture_AvatarIcon)
			{
				this.Texture_AvatarIcon.alpha = 1f;
			}
		}
		else
		{
			if (this.Texture_CardIcon)
			{
				global::TweenAlpha.Begin(this.Texture_CardIcon.gameObject, 0f, 1f);
			}
			if (this.Texture_AvatarIcon)
			{
				global::TweenAlpha.Begin(this.Texture_AvatarIcon.gameObject, 0f, 0.003921569f);
			}
		}
		JobAvatarData avatarData = null;
		if (_avatarId > 0)
		{
			avatarData = masterDataManager.Instance.GetJobAvatarData(_avatarId);
		}
		// The type bonus shows only when asked for, job avatar data exists for the id and the
		// avatar is not flagged special; in every other case the bonus object is hidden.
		if (this.JobTypeBonus && isShowTypeBonus && avatarData != null && !avatarData.SpecialAvatarFlg)
		{
			this.JobTypeBonus.Apply(avatarData.JobId, 0, true);
		}
		else if (this.JobTypeBonus)
		{
			this.JobTypeBonus.gameObject.SetActive(false);
		}
		if (_avatarId > 0)
		{
			// If no job avatar data exists for a positive id, avatarData is null and JobId is not
			// logged.
			global::LogHelper.Log("AvatarGacha : UIPartsGachaAvatarItem : _avatarId : " + _avatarId);
			if (avatarData != null)
			{
				global::LogHelper.Log("AvatarGacha : UIPartsGachaAvatarItem : avatarData.JobId : " + avatarData.JobId);
			}
		}
		yield break;
	}

	/// <summary>
	/// Shows an extend reward's asset as the card-side icon: not owned, no type bonus, and the
	/// value treated as an asset value of the reward's category.
	/// </summary>
	public virtual IEnumerator SetAssetData(int extendRewardId, int avatarId)
	{
		ExtendRewardData extendRewardGachaData = UISupporter.GetExtendRewardGachaData(extendRewardId);
		// When the looked-up data tests false through its response_BASE conversion, the method
		// returns null rather than a coroutine, so nothing is loaded.
		if (!(response_BASE)extendRewardGachaData)
		{
			return null;
		}
		return this._SetData(extendRewardGachaData.AssetCategoryId, extendRewardGachaData.AssetValue, avatarId, false, false, false);
	}

	/// <summary>
	/// Same as the overload above, with the category and value given directly.
	/// </summary>
	public virtual IEnumerator SetAssetData(masterDataManager.eAssetCategory assetCategoryId, int assetValue, int avatarId)
	{
		return this._SetData(assetCategoryId, assetValue, avatarId, false, false, false);
	}

	/// <summary>
	/// Card entry point: the category is CARD, so with isCardSeriesId false the value is loaded as
	/// a card id.
	/// </summary>
	public virtual IEnumerator SetData(int _cardSeriesId, int _avatarId, bool _got, bool isShowTypeBonus, bool isCardSeriesId = true)
	{
		return this._SetData(masterDataManager.eAssetCategory.CARD, _cardSeriesId, _avatarId, _got, isShowTypeBonus, isCardSeriesId);
	}

	/// <summary>
	/// Stores the handle so StopAnim and the next _SetData can stop the loop.
	/// </summary>
	public virtual void StartAnim()
	{
		this.AnimCoroutine = RsUtil.StartCoroutineSafe(this, this.SwitchAnim());
	}

	public void StopAnim()
	{
		if (this.AnimCoroutine != null)
		{
			RsUtil.StopCoroutineSafe(this, this.AnimCoroutine);
			this.AnimCoroutine = null;
		}
	}

	/// <summary>
	/// Endless cycle: after 4 seconds the card fades in and the avatar fades to near-zero over 0.5
	/// seconds, after another 4 seconds the reverse. With an avatar, which _SetData shows first,
	/// each icon stays on screen about 4 seconds at a time. It ends only when its coroutine is
	/// stopped.
	/// </summary>
	private IEnumerator SwitchAnim()
	{
		for (;;)
		{
			yield return new WaitForSeconds(4f);
			global::TweenAlpha.Begin(this.Texture_CardIcon.gameObject, 0.5f, 1f);
			global::TweenAlpha.Begin(this.Texture_AvatarIcon.gameObject, 0.5f, 0.003921569f);
			yield return new WaitForSeconds(4f);
			global::TweenAlpha tweenAlpha = global::TweenAlpha.Begin(this.Texture_CardIcon.gameObject, 0.5f, 0.003921569f);
			global::TweenAlpha.Begin(this.Texture_AvatarIcon.gameObject, 0.5f, 1f);
		}
		yield break;
	}

	[SerializeField]
	private UITexture Texture_CardIcon;

	[SerializeField]
	private UITexture Texture_AvatarIcon;

	[SerializeField]
	private GameObject Obj_GotIcon;

	[SerializeField]
	private UIPartsJobTypeBonus JobTypeBonus;

	private Coroutine AnimCoroutine;

	/// <summary>
	/// AvatarId, CardSeriesId, CardId and Got hold the last _SetData input and are read by
	/// subclasses, e.g. for the detail dialog.
	/// </summary>
	protected int AvatarId;

	protected int CardSeriesId;

	protected int CardId;

	protected bool Got;
}

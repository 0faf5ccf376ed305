/*
 * Plays an item reward animation: a treasure box Spine opens and an item image flies up, spins and
 * settles, with sound and particle cues on timers. StartAnimation runs InitTreasureBox, which
 * first waits for Initialize to fill the labels, hide objects, move the item image down, spawn the
 * shared result-light effect and make sure the box skeleton is ready. Then the box animations are
 * queued and StartCoin is scheduled after 0.5 s; it sets the texture and tweens the item's scale,
 * position and rotation. The public text fields must be set before StartAnimation, because
 * Initialize copies them into the labels.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class UIAnimationGetCoin : AnimatorTakeBase
{
	/// <summary>
	/// The text title
	/// </summary>
	[HideInInspector]
	public string TitleText = "アイテムGET!";
	/// <summary>
	/// The text item
	/// </summary>
	[HideInInspector]
	public string ItemText = "レアコイン × 1";
	/// <summary>
	/// The text note
	/// </summary>
	[HideInInspector]
	public string NoteText = "※プレゼントボックスに送られました";

	[HideInInspector]
	public string DescriptionText = string.Empty;
	[SerializeField]
	private UILabel m_label_CenterText;
	[SerializeField]
	private GameObject m_texture_ItemImage;
	[SerializeField]
	private GameObject m_trailParticle;
	[SerializeField]
	private GameObject _Texture_ItemImage;
	[SerializeField]
	private GameObject _Texture_ItemParent;
	[SerializeField]
	private GameObject _AnimController;
	[SerializeField]
	private UILabel m_label_NoteText;
	[SerializeField]
	public Texture2D TextureImage;

	/// <summary>
	/// ジュエル宝箱
	/// </summary>
	[SerializeField]
	private GameObject _TreasureBox;

	[SerializeField]
	private GameObject _TouchObject;
	
	/// <summary>
	/// ドロップ表示用追加/ Added for displaying drop
	/// </summary>
	[SerializeField]
	private UILabel labelDescription;

	/// <summary>
	/// Runs the same FX child cleanup that Initialize calls before spawning the result light.
	/// </summary>
	private void OnDestroy()
	{
		AnimatorBase.DestroyFXChild(base.gameObject);
	}

	private IEnumerator Initialize()
	{
		base.gameObject.GetComponent<UIPanel>().sortingOrder = 5;
		this.m_label_CenterText.text = this.ItemText;
		this.m_label_NoteText.text = this.NoteText;
		this.labelDescription.text = this.DescriptionText;
		this._AnimController.SetActive(false);
		this.m_trailParticle.SetActive(false);
		this._TouchObject.SetActive(false);

		PropertyInfo _property;
		// The Transform is set through reflection; -800 places the item image far below the height
		// of 158 it settles at in StartCoin.
		Component _Texture_ItemImage = this._Texture_ItemImage.GetComponent("Transform");
		_property = _Texture_ItemImage
			.GetType()
			.GetProperty("localPosition");
		_property.SetValue(_Texture_ItemImage, new Vector3(0f, -800f, 0f),null);

		AnimatorBase.DestroyFXChild(base.gameObject);

		// The prefab must be loaded before GetCacheInstance can create the light; the instance
		// goes into a static field, so StartCoin replays the same object later.
		yield return LoadPrefab(this, AnimatorTakeBase.FX_UI_COMMON_RESULT_LIGHT);

		AnimatorTakeBase._UICommon_ResultLight = GetCacheInstance(base.gameObject, AnimatorTakeBase.FX_UI_COMMON_RESULT_LIGHT, Vector3.zero, false, 0f);
		AnimatorBase.PlayOneShotParticle(AnimatorTakeBase._UICommon_ResultLight, 0f, false);
		SkeletonAnimation _skel = this._TreasureBox.GetComponent<SkeletonAnimation>();

		// One frame is yielded for the skeleton to initialise; if its state is still null it is
		// reset.
		yield return null;

		if(null == _skel.state)
		{
			// 再描画
			_skel.Reset();
		}

		// Waits while a data asset exists but no state is built yet; without a data asset the loop
		// exits at once and the asset is loaded by path below, then the skeleton is reset to apply
		// it.
		while (_skel.state == null && _skel.skeletonDataAsset != null)
		{
			yield return null;
		}

		if (_skel.skeletonDataAsset == null)
		{
			yield return RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync(
				"Spine/Effect_Treasure/treasure_SkeletonData",
				(SkeletonDataAsset obj) =>
				{
					// データ反映
					_skel.skeletonDataAsset = obj;
					_skel.Reset();
				}
			);
		}

		yield break;
	}

	[ContextMenu("StartAnimation")]
	public void StartAnimation()
	{
		RsUtil.StartCoroutineSafe(this, this.InitTreasureBox());
	}

	private IEnumerator InitTreasureBox()
	{

		// 初期化待機
		yield return RsUtil.StartCoroutineSafe(this, this.Initialize());

		// From here: box sound at 0.2 s and StartCoin at 0.5 s, while the box animation is set to
		// treasure_close at once and to treasure_a_all 0.1 s later.
		yield return null;
		// アニメ開始
		this.AMInvoke(new Action(this.StartCoin), 0.5f);
		
		this.AMInvoke(new Action<string>(this.PlayStagingSE), 0.2f, "box");

		Component Treasure_C18 = this._TreasureBox.GetComponent("SkeletonAnimation");
		// The AnimationName setter is fetched by reflection so AMTween can call it with a delay.
		MethodInfo Treasure_M18_1 = Treasure_C18.GetType().GetMethod("set_AnimationName");
		AMTween.InvokeMethod(Treasure_C18, AMTween.Hash("delay", 0f, "methodinfo", Treasure_M18_1, "parameters", new object[]
		{
			"treasure_close"
		}));
		AMTween.InvokeMethod(Treasure_C18, AMTween.Hash("delay", 0.1f, "methodinfo", Treasure_M18_1, "parameters", new object[]
		{
			"treasure_a_all"
		}));
	}

	private void Trail()
	{
		this.m_trailParticle.SetActive(true);
	}

	private void DispTouch()
	{
		this._TouchObject.SetActive(true);
	}

	/// <summary>
	/// Timings relative to this call: light sound at 0.1 s, trail at 0.3 s, item sound at 0.6 s,
	/// light replay at 1.7 s and touch prompt at 2.5 s.
	/// </summary>
	public void StartCoin()
	{
		this.m_texture_ItemImage.GetComponent<UITexture>().mainTexture = this.TextureImage;
		this._AnimController.SetActive(true);
		this.AMInvoke(new Action<string>(this.PlayStagingSE), 0.1f, "light01");
		this.AMInvoke(new Action<string>(this.PlayStagingSE), 0.6f, "gacha_item");
		this.AMInvoke(new Action(this.Trail), 0.3f);
		this.AMInvoke(new Action(this.DispTouch), 2.5f);
		AnimatorBase.PlayOneShotParticle(AnimatorTakeBase._UICommon_ResultLight, 1.7f, true);
		PropertyInfo _property;

		Component _Texture_ItemParent = this._Texture_ItemParent.GetComponent("Transform");
		_property = _Texture_ItemParent
			.GetType()
			.GetProperty("localScale");
		// Scale is forced to 0.2 first, then grows linearly to full size from 0.1 s to 0.9 s.
		_property.SetValue(_Texture_ItemParent, new Vector3(0.2f, 0.2f, 1f), null);
		AMTween.PropertyTo(_Texture_ItemParent, AMTween.Hash(
				"delay", 0.1f,
				"time", 0.8f,
				"propertyinfo", _property,
				"from", new Vector3(0.2f, 0.2f, 1f),
				"to", new Vector3(1f, 1f, 1f),
				"easetype", "linear"
				)
		);

		Component _Texture_ItemImage = this._Texture_ItemImage.GetComponent("Transform");
		_property = _Texture_ItemImage
			.GetType()
			.GetProperty("localPosition");
		// Vertical path: from -640 up to 700 between 0.1 and 0.6 s, down to 150 by 1.1 s, then an
		// elastic tween from 110 that ends at 158 at 2.0 s.
		_property.SetValue(_Texture_ItemImage, new Vector3(0f, -640f, 0f), null);
		AMTween.PropertyTo(_Texture_ItemImage, AMTween.Hash(
				"delay", 0.1f,
				"time", 0.5f,
				"propertyinfo", _property,
				"from", new Vector3(0f, -640f, 0f),
				"to", new Vector3(0f, 700, 0f),
				"easetype", "easeInOutCirc"
				)
		);
		AMTween.PropertyTo(_Texture_ItemImage, AMTween.Hash(
				"delay", 0.6f,
				"time", 0.5f,
				"propertyinfo", _property,
				"from", new Vector3(0f, 700, 0f),
				"to", new Vector3(0f, 150, 0f),
				"easetype", "easeInOutCirc"
				)
		);
		AMTween.PropertyTo(_Texture_ItemImage, AMTween.Hash(
				"delay", 1.1f,
				"time", 0.9f,
				"propertyinfo", _property,
				"from", new Vector3(0f, 110, 0f),
				"to", new Vector3(0f, 158f, 0f),
				"easetype", "easeOutElastic"
				)
		);

		Component Texture_ItemImage = this._Texture_ItemImage.GetComponent("Transform");
		PropertyInfo property = Texture_ItemImage.GetType().GetProperty("localEulerAngles");
		// Spin around Y: -720 to -1000 in 0.2 s with ease-in, then a 1 s ease-out to 0 that ends
		// at 1.3 s.
		property.SetValue(Texture_ItemImage, new Vector3(0f, -720f, 0f), null);
		AMTween.PropertyTo(Texture_ItemImage, AMTween.Hash(
				"delay", 0.1f,
				"time", 0.2f,
				"propertyinfo", property,
				"from", new Vector3(0f, -720f, 0f),
				"to", new Vector3(0f, -1000f, 0f),
				"easetype", "easeInSine"
				)
		);
		AMTween.PropertyTo(Texture_ItemImage, AMTween.Hash(
				"delay", 0.3f,
				"time", 1f,
				"propertyinfo", property,
				"from", new Vector3(0f, -1000f, 0f),
				"to", new Vector3(0f, 0f, 0f),
				"easetype", "easeOutSine"
				)
		);
	}
}

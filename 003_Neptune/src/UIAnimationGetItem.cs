/*
 * Plays the reveal shown right after an item is obtained, started by one call to StartAnimation
 * once the public fields are set. The item image and the Spine character are handled by two
 * independent checks, so both can run in one call. When both run, the Spine part runs second and
 * undoes parts of the first: it hides the under box again and replaces the spawned light. Each
 * animated value is first forced to its start state and then tweened by AMTween or iTween with a
 * delay, so every step sits on one timeline measured from the call. OnClick_BackButton closes the
 * screen, and OnDestroy clears the effect children spawned here.
 */
using System;
using UnityEngine;

/// <summary>
/// ガチャ引いた直後のアニメーション
/// </summary>
public class UIAnimationGetItem : AnimatorTakeBase
{
	/// <summary>
	/// アニメーションの種類
	/// </summary>
	public enum eAnimType
	{
		/// <summary>
		/// 未定義.
		/// </summary>
		NONE,

		/// <summary>
		/// オーブ交換アニメーション.
		/// </summary>
		AUBE
	}

	[SerializeField]
	private UITexture Texture_ItemImage;   //アイテムの画像

	[SerializeField]
	private UISprite Sprite_BG;	//アルバムを見せてくれモードの背景

	[SerializeField]
	public TMPro.TextMeshPro TMPro_TopText;	

	[SerializeField]
	public TMPro.TextMeshPro TMPro_TopTextSP0; // SPキャラの場合1行目
	
	[SerializeField]
	public TMPro.TextMeshPro TMPro_TopTextSP1; // SPキャラの場合2行目

	[SerializeField]
	public TMPro.TextMeshPro TMPro_TopTextSP2; // SPキャラの場合特別枠

	[SerializeField]
	public UILabel Label_CenterText;	//ゲット説明文

	[SerializeField]
	public UILabel Label_UnderText;	//オーブ個数

	/// <summary>
	/// Null-checked at every use, so it may be left unassigned; it is shown when an item image is
	/// set and hidden again when a Spine avatar is shown.
	/// </summary>
	[SerializeField]
	public GameObject Label_UnderBox;

	//以下、NGUI spine対応で追加

	[SerializeField]
	private GameObject titleBarObject;

	/// <summary>
	/// Activated and animated only when SpineAvatarId is nonzero; otherwise it is deactivated.
	/// </summary>
	[SerializeField]
	private NGUIForSpine Spine_Character;

	/// <summary>
	/// テクスチャマテリアル
	/// </summary>
	public Material TextureMaterial;

	/// <summary>
	/// テクスチャ
	/// </summary>
	public Texture2D Texture;
	
	/// <summary>
	/// Spineアバターの ID を取得 or 設定します.
	/// 0 の場合は Spine ではないキャラ（顔抜き等）
	/// </summary>
	public int SpineAvatarId;

	/// <summary>
	/// Spine で再生するアニメーション名
	/// </summary>
	public string SpineAnimationName = string.Empty;

	/// <summary>
	/// オーブ交換か
	/// </summary>
	public eAnimType AnimType;

	/// <summary>
	/// 音を再生するかどうか
	/// </summary>
	public bool PlaySound = true;

	/// <summary>
	/// パーティクルを再生するかどうか.
	/// </summary>
	public bool PlayParticle = true;

	/// <summary>
	/// タイトルバーを表示するかどうか.
	/// </summary>
	public bool isEnableTitleBar = true;

	/// <summary>
	/// 再生終了時のコールバック.
	/// </summary>
	public Action Callback;

	/// <summary>
	/// 演出オプション用フラグ
	/// </summary>
	[SerializeField]
	private bool isOptionalAnimation = false;
	
	/// <summary>
	/// Clears the effect instances that StartAnimation spawned under this object through
	/// GetCacheInstance.
	/// </summary>
	void OnDestroy()
	{
		AnimatorBase.DestroyFXChild(this.gameObject);
	}

	/// <summary>
	/// Editor context-menu entry that forces the Spine branch of StartAnimation with a fixed avatar
	/// ID.
	/// </summary>
	[ContextMenu("DebugAvatarStart")]
	public void DebugAvatarStart()
	{
		this.SpineAvatarId = 29;
		this.StartAnimation();
	}

	[ContextMenu("StartAnimation")]
	public void StartAnimation()
	{
		// With the optional staging on, the image steps start 0.25 s later and the light 0.25 s
		// earlier. For example, the image fade begins at 0.95 s instead of 0.7 s, and the light
		// plays at 0.65 s instead of 0.9 s. The Spine character and SP text tweens do not use this
		// offset.
		float delay_time = this.isOptionalAnimation == true ? 0.25f : 0f;
		
		if (this.isEnableTitleBar == false)
		{
			this.titleBarObject.SetActive(false);
		}

		// With neither a material nor a texture there is nothing to reveal, so the image object is
		// hidden and this branch spawns no light.
		if ((null == this.TextureMaterial) && (null == this.Texture))
		{
			this.Texture_ItemImage.gameObject.SetActive(false);
		}
		else
		{
			if(Label_UnderBox)
			{
				this.Label_UnderBox.SetActive(true);
			}

			// Existing effect children are cleared before the result light is spawned 100 units
			// below this object.
			AnimatorBase.DestroyFXChild(this.gameObject);
			// 光挿入.
			_UICommon_ResultLight = GetCacheInstance(this.gameObject,
				FX_UI_COMMON_RESULT_LIGHT, Vector3.down * 100.0f,
				true, 0.0f);
			// The light plays at 0.9 s, the moment the image finishes fading in (0.7 s plus 0.2
			// s).
			AnimatorBase.PlayOneShotParticle(_UICommon_ResultLight, 0.8f + 0.1f - (delay_time), true);

			// A material takes priority; Texture is used only when TextureMaterial is null.
			if (this.TextureMaterial != null)
			{
				this.Texture_ItemImage.material = this.TextureMaterial;
			}
			else
			{
				this.Texture_ItemImage.mainTexture = this.Texture;
			}

			//image
			Component _targetImage = Texture_ItemImage;
			// AMTween animates through a PropertyInfo, so the property is looked up by name.
			// Setting alpha to 0 first keeps the image invisible during the delay before the fade.
			System.Reflection.PropertyInfo _targetImagePropInfo = _targetImage.GetType().GetProperty("color");
			_targetImagePropInfo.SetValue(_targetImage, new Color(1f, 1f, 1f, 0f), null);
			AMTween.PropertyTo(_targetImage ,AMTween.Hash(
				"delay", 0.7f + delay_time,
				"time", 0.2f,
				"propertyinfo", _targetImagePropInfo,
				"from", new Color(1f, 1f, 1f, 0),
				"to", new Color(1f, 1f, 1f, 1f),
				"easetype","linear"
			));
			
			//localscaleの変更
			Component _Trans = Texture_ItemImage.gameObject.GetComponent("Transform");
			System.Reflection.PropertyInfo _TransPropInfo = _Trans.GetType().GetProperty("localScale");
			// The scale steps are chained by their delays. The image goes from 5 to 0.95 during
			// 0.7 to 0.9 s, then to 1.05 during 0.9 to 1.0 s, then to 1.0 during 1.0 to 1.1 s.
			// Each step's delay equals the previous delay plus its time; if they drift apart, the
			// steps overlap or leave gaps.
			_TransPropInfo.SetValue(_Trans, new Vector3(5f, 5f, 1f), null);
			AMTween.PropertyTo(_Trans ,AMTween.Hash(
				"delay", 0.7f + delay_time,
				"time", 0.2f,
				"propertyinfo", _TransPropInfo,
				"from", new Vector3(5f, 5f, 1f),
				"to", new Vector3(0.95f, 0.95f, 1f),
				"easetype","easeInOutQuad"
			));
			AMTween.PropertyTo(_Trans ,AMTween.Hash(
				"delay", 0.7f + 0.2f + delay_time,
				"time", 0.1f,
				"propertyinfo", _TransPropInfo,
				"from", new Vector3(0.95f, 0.95f, 1f),
				"to", new Vector3(1.05f, 1.05f, 1f),
				"easetype","linear"
			));
			AMTween.PropertyTo(_Trans ,AMTween.Hash(
				"delay", 0.7f + 0.3f + delay_time,
				"time", 0.1f,
				"propertyinfo", _TransPropInfo,
				"from", new Vector3(1.05f, 1.05f, 1f),
				"to", new Vector3(1f, 1f, 1f),
				"easetype","linear"
			));
		}
		
		// This check is independent of the image branch. With both an image and an avatar, the
		// steps below hide the under box and replace the light spawned above.
		if (this.SpineAvatarId != 0)
		{
			if(Label_UnderBox)
			{
				this.Label_UnderBox.SetActive(false);
			}

			this.Spine_Character.gameObject.SetActive(true);

			// Removes any light spawned by the image branch, so the new light sits 50 units lower
			// than the image's light.
			AnimatorBase.DestroyFXChild(this.gameObject);
			
			Vector3 _posi = new Vector3(0, -150, 0);	
			// 光挿入.
			_UICommon_ResultLight = GetCacheInstance(this.gameObject,
				FX_UI_COMMON_RESULT_LIGHT, _posi,
				true, 0.0f);
			AnimatorBase.PlayOneShotParticle(_UICommon_ResultLight, 0.8f + 0.1f  - (delay_time), true);


			this.Spine_Character.AvatarId = this.SpineAvatarId;
			// Only a non-empty name is applied as the initial motion.
			if (this.SpineAnimationName != string.Empty)
			{
				this.Spine_Character.SetMotion(this.SpineAnimationName, false);
			}
			
			//---------------------------------------------------------------------
			//spine Character
			Component _targetChara = this.Spine_Character;
			System.Reflection.PropertyInfo _targetCharaPropInfo = _targetChara.GetType().GetProperty("color");
			// The character alpha starts at 0 and fades in during 0.8 to 1.0 s, after the slide-in
			// has stopped.
			_targetCharaPropInfo.SetValue(_targetChara, new Color(1f, 1f, 1f, 0f), null);
			AMTween.PropertyTo(_targetChara ,AMTween.Hash(
				"delay", 0.8f,
				"time", 0.2f,
				"propertyinfo", _targetCharaPropInfo,
				"from", new Color(1f, 1f, 1f, 0),
				"to", new Color(1f, 1f, 1f, 1f),
				"easetype","linear"
			));
			
			//localPositionの変更
			Component _Trans = this.Spine_Character.gameObject.GetComponent("Transform");
			System.Reflection.PropertyInfo _TransPropInfo = _Trans.GetType().GetProperty("localPosition");
			// The character slides from x -640 to -150 during 0 to 0.3 s, pauses, then drifts to x
			// 0 over 1 s from 0.8 s; y stays at -150 throughout.
			_TransPropInfo.SetValue(_Trans, new Vector3(-640f, -150f, 0f), null);
			AMTween.PropertyTo(_Trans ,AMTween.Hash(
				"delay", 0f,
				"time", 0.3f,
				"propertyinfo", _TransPropInfo,
				"from", new Vector3(-640f, -150f, 0f),
				"to", new Vector3(-150f, -150f, 0f),
				"easetype","easeInCubic"
			));
			AMTween.PropertyTo(_Trans ,AMTween.Hash(
				"delay", 0.8f,
				"time", 1f,
				"propertyinfo", _TransPropInfo,
				"from", new Vector3(-150f, -150f, 0f),
				"to", new Vector3(0f, -150f, 0f),
				"easetype","linear"
			));
			
			
			//SpineAnimation
			Component _targetSpine = this.Spine_Character.gameObject.GetComponent("SkeletonAnimation");
			// The AnimationName setter is fetched as a method so AMTween can call it on a delay:
			// skill_A_03 at 0 s, win at 1.3 s, and win_lp from 2.6 s on.
			System.Reflection.MethodInfo _targetSpineAnimMethod = _targetSpine.GetType().GetMethod("set_AnimationName");
			
			AMTween.InvokeMethod(_targetSpine ,AMTween.Hash(
				"delay", 0f,
				"methodinfo", _targetSpineAnimMethod,
				"parameters", new object[] { "skill_A_03" }
			));

			AMTween.InvokeMethod(_targetSpine ,AMTween.Hash(
				"delay", 1.3f,
				"methodinfo", _targetSpineAnimMethod,
				"parameters", new object[] { "win" }
			));
			
			AMTween.InvokeMethod(_targetSpine ,AMTween.Hash(
				"delay", 2.6f,
				"methodinfo", _targetSpineAnimMethod,
				"parameters", new object[] { "win_lp" }
			));

			// SP1 and SP2 take the place of these plain texts in the avatar layout.
			this.TMPro_TopText.gameObject.SetActive(false);
			this.Label_CenterText.gameObject.SetActive(false);
			if (Label_UnderText)
			{
				Label_UnderText.gameObject.SetActive(false);
			}

			//top1行目
			this.TMPro_TopTextSP1.transform.localPosition = new Vector3(-600f, this.TMPro_TopTextSP1.transform.localPosition.y, 0f);
			// SP1 enters from x -600 to 0 during 0.2 to 0.55 s and keeps its authored y.
			iTween.MoveTo(TMPro_TopTextSP1.gameObject, iTween.Hash("x", 0, "islocal", true, "delay", 0.2f, "time", 0.35f, "easetype", "easeInOutQuad"));

			Component _targetTopText3 = TMPro_TopTextSP2;
			// SP2 fades through its FaceColor property and grows from scale 0 to 1 with an elastic
			// overshoot; both tweens run during 1.5 to 2.2 s.
			System.Reflection.PropertyInfo _targetTopText3PropInfo = _targetTopText3.GetType().GetProperty("FaceColor");
			_targetTopText3PropInfo.SetValue(_targetTopText3, new Color(1f, 1f, 1f, 0.0f), null);
			AMTween.PropertyTo(_targetTopText3, AMTween.Hash(
				 "delay", 1.5f,
				"time", 0.7,
				"propertyinfo", _targetTopText3PropInfo,
				"from", new Color(1f, 1f, 1f, 0),
				"to", new Color(1f, 1f, 1f, 1),
				"easetype", "easeOutExpo"
			));

			Component _targetTopText3Trans = this.TMPro_TopTextSP2.gameObject.GetComponent("Transform");
			System.Reflection.PropertyInfo __targetTopText3TransPropInfo = _targetTopText3Trans.GetType().GetProperty("localScale");
			__targetTopText3TransPropInfo.SetValue(_targetTopText3Trans, new Vector3(0.0f, 0f,  0.0f), null);
			AMTween.PropertyTo(_targetTopText3Trans, AMTween.Hash(
				"delay", 1.5f,
				"time", 0.7f,
				"propertyinfo", __targetTopText3TransPropInfo,
				"from", new Vector3(0.0f, 0f,  0.0f),
				"to", new Vector3(1.0f, 1.0f, 1.0f),
				"easetype", "easeOutElastic"
			));

		}
		else
		{
			// The SP texts are null-checked here, so they may be left unassigned when no avatar is
			// used.
			this.Spine_Character.gameObject.SetActive(false);

			if (this.TMPro_TopTextSP0 != null){
				this.TMPro_TopTextSP0.gameObject.SetActive(false);
			}
			
			if (this.TMPro_TopTextSP1 != null){
				this.TMPro_TopTextSP1.gameObject.SetActive(false);
			}
			
			if (this.TMPro_TopTextSP2 != null){
				this.TMPro_TopTextSP2.gameObject.SetActive(false);
			}

			this.TMPro_TopText.transform.localPosition = new Vector3(-600f, this.TMPro_TopText.transform.localPosition.y, 0f);
			iTween.MoveTo(TMPro_TopText.gameObject, iTween.Hash("x", 0, "islocal", true, "delay", 0.2f, "time", 0.35f, "easetype", "easeInOutQuad"));

			// ゲット説明文
			Component _targetTopText = Label_CenterText.GetComponent("UIWidget");
			System.Reflection.PropertyInfo _targetTopTextPropInfo = _targetTopText.GetType().GetProperty("color");
			_targetTopTextPropInfo.SetValue(_targetTopText, new Color(1f, 1f, 1f, 0.0f), null);
			AMTween.PropertyTo(_targetTopText ,AMTween.Hash(
				"delay", 1f,
				"time", 0.35f,
				"propertyinfo", _targetTopTextPropInfo,
				"from", new Color(1f, 1f, 1f, 0),
				"to", new Color(1f, 1f, 1f, 1f),
				"easetype","linear"
			));

			//下の方の白いテキスト
			Component _targetTopText2 = this.Label_UnderText.GetComponent("UIWidget");
			System.Reflection.PropertyInfo _targetTopText2PropInfo = _targetTopText2.GetType().GetProperty("color");
			_targetTopText2PropInfo.SetValue(_targetTopText2, new Color(1f, 1f, 1f, 0.0f), null);
			AMTween.PropertyTo(_targetTopText2 ,AMTween.Hash(
				"delay", 1.3f,
				"time", 0.35f,
				"propertyinfo", _targetTopText2PropInfo,
				"from", new Color(1f, 1f, 1f, 0),
				"to", new Color(1f, 1f, 1f, 1f),
				"easetype","linear"
			));
		}
		if (isOptionalAnimation == true)
		{
			// アルバム背景アニメ追加
			Component _targetBG = this.Sprite_BG;
			// The album background fades from alpha 0 to 0.8 during 0.5 to 1.5 s, so it never
			// becomes fully opaque.
			System.Reflection.PropertyInfo _targetBGPropInfo = _targetBG.GetType().GetProperty("alpha");
			_targetBGPropInfo.SetValue(_targetBG, 0f, null);
			AMTween.PropertyTo(_targetBG, AMTween.Hash(
				"delay", 0.5f,
				"time", 1f,
				"propertyinfo", _targetBGPropInfo,
				"from", 0f,
				"to", 0.8f,
				"easetype", "linear"
			));
		}

		if (this.PlaySound)
		{
			// The sound fires at 0.7 s, when the image fade and shrink begin without the optional
			// offset.
			AMInvoke(new Action<string>(this.PlayStagingSE), 0.7f, "gacha_item");
		}
	}

	/// <summary>
	/// 戻るボタンが押された時.
	/// </summary>
	private void OnClick_BackButton()
	{
		// For an orb exchange, the screen fades to black over 0.8 s. Inside the fade's completion
		// it runs Callback, re-enables RsGUIManager.currentScreen2, exits the exchange stage and
		// closes the dialog. Callback is invoked on this path only.
		if (this.AnimType == eAnimType.AUBE)
		{
			// オーブ交換だったら、ダイアログを閉める
			RsGUIManager.CameraFadeBlackOut(0.8f, () =>
			{
				if (null != this.Callback) { this.Callback(); }
				RsGUIManager.currentScreen2.gameObject.SetActive(true);
				AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.EXCHANGE_AUBE);
				RsGUIManager.BackDialog();
			}
			, false); 
		}
		else
		{
			RsGUIManager.BackDialog();
		}
	}

}

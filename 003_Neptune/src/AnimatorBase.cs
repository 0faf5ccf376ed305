/*
 * Base MonoBehaviour for staging scripts: it loads prefabs and Spine avatar skeletons into the
 * AnimatorManager cache, clones cached prefabs into the scene tagged "AnimFX", and wraps sound,
 * camera fade, texture, particle and text helpers. Each loading coroutine starts a callback-based
 * asset load and polls a local flag once per frame until the callback fires, so a later
 * GetCacheInstance finds the object in the cache. Avatar swaps run as a coroutine on the
 * AnimatorManager singleton and reactivate the target object once the new skeleton is applied.
 * Delayed calls go through AMTween with a reflected MethodInfo, and the end of a sequence is
 * reported to the AnimatorEditorController on the scene object named "AnimatorEvent".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;
using Material = UnityEngine.Material;

/// <summary>
/// アニメーション演出
/// </summary>
public class AnimatorBase : MonoBehaviour
{
	public bool IsPreLoading
	{
		get { return m_isPreLoading;}
	}

	#region ロード処理

	protected Coroutine LoadPrefab(MonoBehaviour monoBehaviour, string filename = "")
	{
		// The coroutine runs on the caller-supplied MonoBehaviour, so it lives and dies with that
		// component rather than with this one.
		return RsUtil.StartCoroutineSafe(monoBehaviour, LoadPrefabForYield(filename));
	}
	protected IEnumerator LoadPrefabForYield(string filename = "")
	{
		// A cache hit makes the whole coroutine finish at once, so the AutoDestoryMaterial step
		// below runs only on the first load of a given filename.
		if (AnimatorManager.GetCacheObject<GameObject>(filename) != null)
		{
			//すでにキャッシュされている場合はロードしない
			yield break;
		}
		// This flag is captured by the lambda, and the loop below yields one frame at a time until
		// the asset manager's callback clears it.
		bool isLoad = true;
		RsSingleton<RsAssetManager>.Instance.LoadAsync(filename, (obj) =>
		{
			LogHelper.LogFormat("LoadPrefab / Load Async = {0}", filename);
			AnimatorManager.AddCacheObject(filename, obj);
			isLoad = false;
		});
		
		while (isLoad)
			yield return null;

		// Shaderの方のMaterialをインスタンス化して書き換えるためにAutoDestoryMaterialを参照して登録しておく
		GameObject prefabCache = AnimatorManager.GetCacheObject<GameObject>(filename);
		if (prefabCache != null)
		{
			// The component is added to the cached prefab itself, so every clone made later by
			// InstantiateGo carries it.
			prefabCache.AddComponent<AutoDestoryMaterial>();
		}
	}

	protected Coroutine LoadPrefabSkeleton(MonoBehaviour monoBehaviour, string filename = "")
	{
		return RsUtil.StartCoroutineSafe(monoBehaviour, LoadPrefabSkeletonForYield(filename));
	}
	protected IEnumerator LoadPrefabSkeletonForYield(string filename = "")
	{
		if (AnimatorManager.GetCacheObject<GameObject>(filename) != null)
		{
			//すでにキャッシュされている場合はロードしない
			yield break;
		}
		bool isLoad = true;
		// This mirrors LoadPrefabForYield but goes through the avatar skeleton loader and adds no
		// AutoDestoryMaterial afterwards.
		RsSingleton<RsAssetManager>.Instance.LoadAvatarSkeletonAsync(filename, (obj) =>
		{
		    LogHelper.LogFormat("LoadPrefabSkeleton / Load Async = {0}", filename);
		    AnimatorManager.AddCacheObject(filename, obj);
		    isLoad = false;
		});

		while (isLoad)
			yield return null;

	}

	#endregion	// ロード処理

	/// <summary>
	/// キャッシュ用のゲームオブジェクト
	/// </summary>
	/// <param name="Cache">キャッシュ</param>
	/// <param name="parentGo">親</param>
	/// <param name="vector3">ポジション</param>
	/// <param name="isActivationAttached">パーティクルの拡縮？再生を制御するコンポーネント特に指定ない場合は見えない</param>
	protected GameObject InstantiateGo(GameObject Cache, GameObject parentGo,
		Vector3 vector3 = new Vector3(), bool isActivationAttached = false)
	{
		GameObject go = GameObject.Instantiate(Cache);
		// DestroyFXChild finds clones by this tag, so changing it here means those clones are no
		// longer cleaned up.
		go.tag = "AnimFX";
		if (parentGo)
		{
			// Assigning transform.parent keeps the world position, rotation and scale, so the
			// values below are rewritten in the parent's local space.
			go.transform.parent = parentGo.transform;
		}
		// FX_BY_YOURSELF is the sentinel (-9999, -9999, -9999). With it, the world position kept
		// by the reparenting is copied into localPosition, so the prefab's own position is reused
		// as an offset from the parent.
		if (vector3 == FX_BY_YOURSELF)
		{
			go.transform.localPosition = go.transform.position;
		}
		else
		{
			go.transform.localPosition = vector3;
		}
		// After a world-preserving reparent, lossyScale equals the prefab's own scale, so this
		// resets localScale to that value instead of the parent-compensated one.
		go.transform.localScale = go.transform.lossyScale;
		
		// If a ParticleActivation is already present, emission and rendering on start are switched
		// off. One is added only when the caller asks for it; without one the flags are left as
		// the prefab has them.
		ParticleActivation activation = go.GetComponent<ParticleActivation>();
		if (activation != null)
		{
			go.GetComponent<ParticleActivation>().enableEmissionOnStart = false;
			go.GetComponent<ParticleActivation>().enableRendererOnStart = false;
		}

		if(activation == null && isActivationAttached)
		{
			go.AddComponent<ParticleActivation>();
			go.GetComponent<ParticleActivation>().enableEmissionOnStart = false;
			go.GetComponent<ParticleActivation>().enableRendererOnStart = false;
		}
		return go;
	}

	/// <summary>
	/// ParticleScaleを指定するとcacheしたデータの大きさを柔軟にきめられる
	/// </summary>
	/// <param name="parentGo">インスタンス先</param>
	/// <param name="filename">パス付きでのファイルネーム</param>
	/// <param name="vector3">インスタンスの位置</param>
	/// <param name="isActivationAttached">アクティブになる指定</param>
	/// <param name="resizeScale">スケール, 0以上で指定</param>
	public GameObject GetCacheInstance(GameObject parentGo, string filename,
		Vector3 vector3 = new Vector3(), bool isActivationAttached = false,float resizeScale = 0.0f)
	{
		// Unlike GetPrefabInstance, a cache miss here never loads anything; the caller must have
		// run LoadPrefab first.
		GameObject io = AnimatorManager.GetCacheObject<GameObject>(filename);

		if (io == null)
		{
			LogHelper.LogWarningFormat("LoadPrefab / Cache = NULL, ---- {0}", filename);
			LogHelper.Break();
			// On a miss an empty GameObject is created and then cloned by InstantiateGo, so the
			// caller still receives a non-null object.
			GameObject go = new GameObject();
			io = go;
		}
		else
		{
			LogHelper.LogFormat("LoadPrefab T/ Cache = {0}", filename);
			//再生する前にここで Particle のScale を適用しておく
			if (resizeScale >= 0)
			{
				ParticleSizer pSizer = io.GetComponent<ParticleSizer>() ?? io.AddComponent<ParticleSizer>();
				pSizer.particleScale = resizeScale;
			}
		}

		return InstantiateGo(io, parentGo, vector3 , isActivationAttached);
	}

	public GameObject GetPrefabInstance(GameObject parentGo, string filename = "",
		Vector3 vector3 = new Vector3(), bool isActivationAttached = false)
	{
		GameObject io = AnimatorManager.GetCacheObject<GameObject>(filename);

		if (io == null)
		{
			// On a cache miss this falls back to a synchronous load and caches the result. If that
			// load fails it returns null rather than a placeholder, so callers must check.
			io = RsSingleton<RsAssetManager>.Instance.Load<GameObject>(filename);
			if (io)
			{
				LogHelper.LogFormat("LoadPrefab / Resource = {0}, AddCache", filename);
				AnimatorManager.AddCacheObject(filename, io);
			}
			else
			{
				LogHelper.LogErrorFormat("LoadPrefab / Resource = NULL, ---- {0}", filename);
				LogHelper.Break();
				return null;
			}
		}
		else
		{
			LogHelper.LogFormat("LoadPrefab / Resource Cache = {0}", filename);
		}

		return InstantiateGo(io, parentGo, vector3 , isActivationAttached);
	}

	protected void ClearCacheObject()
	{
		AnimatorManager.ClearCacheObject();
	}

	/// <summary>
	/// 指定されたFX属性をもつ子供を削除する
	/// </summary>
	/// <param name="go"></param>
	public static void DestroyFXChild(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		// Enumerating a Transform visits only direct children; grandchildren tagged "AnimFX" are
		// not removed. Destroy is deferred to the end of the frame, so the enumeration is not
		// disturbed.
		foreach (var child in go.gameObject.transform)
		{
			var tc = (Transform)child;

			if (tc.tag == "AnimFX")
			{
				Destroy(tc.gameObject);
			}
		}
	}

	/// <summary>
	/// Card画像をDLする（存在チェックなら内部でやる）
	/// </summary>
	/// <param name="monoBehaviour"></param>
	/// <param name="cardId"></param>
	/// <returns></returns>
	protected Coroutine LoadCardIcon(MonoBehaviour monoBehaviour, int cardId)
	{
		return RsUtil.StartCoroutineSafe(monoBehaviour, LoadCardIconForYield(cardId));
	}

	protected IEnumerator LoadCardIconForYield(int cardId)
	{
		bool isDone = false;
		// The callback argument is ignored; the coroutine only waits until the download reports
		// completion.
		RsSingleton<RsAssetManager>.Instance.DownLoadCardIcon(cardId, (x) =>
		{
			isDone = true;
		});
		while (!isDone)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Avatar画像をDLする（存在チェックなら内部でやる）
	/// </summary>
	/// <param name="monoBehaviour"></param>
	/// <param name="avatarId"></param>
	/// <returns></returns>
	protected Coroutine LoadAvatarById(MonoBehaviour monoBehaviour, int avatarId)
	{
		return RsUtil.StartCoroutineSafe(monoBehaviour, LoadAvatarForYield(avatarId));
	}

	protected IEnumerator LoadAvatarForYield(int avatarId)
	{
		// The coroutine finishes at once when master data has no skeleton entry for this avatarId,
		// without starting a load.
		AvatarSkeletonData sklData = masterDataManager.Instance.GetAvatarSkeletonData(avatarId);
		if(sklData == null)
		{
			LogHelper.LogFormat("SetAvatar / AvatarSkeletonData = null, avatarId = {0}",avatarId);
			yield break;
		}
		bool isLoaded = false;

		RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync(avatarId, (x) =>
		{
			isLoaded = true;
		});
		while (!isLoaded)
			yield return null;
	}

	/// <summary>
	/// Avatarの設定
	/// </summary>
	/// <param name="go"></param>
	/// <param name="avatarId"></param>
	/// <param name="isGuildTop"></param>
	protected Coroutine SetAvatar(GameObject go, int avatarId, bool isGuildTop = false)
	{
		if (go == null)
		{
			return null;
		}

		// 着せ替えアニメーションが別クラスに移行したので、呼び出すクラスを変更
		return RsUtil.StartCoroutineSafe(RsSingleton<AnimatorManager>.Instance, this.co_SetAvatar(go, avatarId, isGuildTop));
	}

	protected IEnumerator co_SetAvatar(GameObject go, int avatarId, bool isGuildTop)
	{
		// IsAvaterChanging reports this flag, which is cleared after the new skeleton has been
		// applied.
		m_isAvaterChanging = true;
		SkeletonDataAsset sklData = null;
		if (go == null)
		{
			yield break;
		}

		LogHelper.Log("dev_log @@@@@ go.name = " + go.name + " | avatarId = " + avatarId);

		// For guild top the avatar is cleared and deactivated first, and one frame is yielded
		// before the new data is looked up.
		if (isGuildTop)
		{
			ResetAvatar(go);
			yield return null;
		}

		AvatarSkeletonData sklData2 = masterDataManager.Instance.GetAvatarSkeletonData(avatarId);

		if (sklData2 == null)
		{
			//Spineのデータがない
			LogHelper.LogWarningFormat("SetAvatar / AvatarSkeletonData = null, avatarId = {0}", avatarId);
			yield break;
		}

		bool isLoaded = false;

		// The loaded SkeletonDataAsset is captured into sklData, and the loop below waits until
		// the callback has run.
		RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync(avatarId, (x) =>
		{
		    if (go != null)
			{
				sklData = x;
				isLoaded = true;
		    }
		});
		while (!isLoaded)
			yield return null;

		//非表示になってアクティブになれないのでSpineオブジェクトを取得する
		SkeletonAnimation _sklAnim = null;
		_sklAnim = go.GetComponent<SkeletonAnimation>();

		if (isGuildTop)
		{
			// This polls once per frame until a SkeletonAnimation appears on go; outside the guild
			// top path there is no wait, and _sklAnim is used as found.
			while (_sklAnim == null)
			{
				yield return null;
				_sklAnim = go.GetComponent<SkeletonAnimation>();
			}
		}

		if (sklData != null)
		{
			_sklAnim.skeletonDataAsset = sklData;
			// Reset rebuilds the Spine skeleton and state from the newly assigned data asset.
			_sklAnim.Reset();
		}
		else
		{
			LogHelper.LogWarningFormat("SetAvatar / skeletonDataAsset = null, avatarId = {0}, FileName = {1}", avatarId, sklData2.Filename);
		}

		m_isAvaterChanging = false;

		ClipYForShader clipYForShader = go.GetComponent<ClipYForShader>();
		if (clipYForShader != null)
		{
			// Stored materials are reset after the skeleton swap because the reset has rebuilt the
			// renderer's materials.
			clipYForShader.ResetSroredMaterials();
		}
		else
		{
			LogHelper.LogWarningFormat("SetAvatar / clipYForShader = null, avatarId = {0}", avatarId);
		}
		yield return null;
		// The object is activated one frame after the swap, which undoes the SetActive(false) done
		// by ResetAvatar.
		go.SetActive(true);
	}

	public bool IsAvaterChanging { get { return m_isAvaterChanging; } }

	/// <summary>
	/// SpineAnimationを消す 着せ替えに使用
	/// </summary>
	/// <param name="go"></param>
	public static void ResetAvatar(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		// A SkeletonAnimation component is required here; only go itself is null-checked.
		SkeletonAnimation sa	    = go.GetComponent<SkeletonAnimation>();
		sa.skeletonDataAsset = null;

		//AnimationNameを持っていないstateが存在する状態でResetをするとエラーになる
		if (sa.state != null)
		{
			sa.AnimationName	    = null;
		}
		sa.Reset();
		// Clearing state after Reset and then deactivating the object leaves it blank until
		// co_SetAvatar assigns new data and reactivates it.
		sa.state			    = null;
		go.SetActive(false);
	}

	protected bool isLoadedScene
	{
		get;
		set;
	}

	/// <summary>
	/// 別シーンを読み込む
	/// </summary>
	/// <param name="_sceneName"></param>
	protected void LoadLevelAdditiveAsync(string _sceneName)
	{
		// Subclasses poll isLoadedScene for success. On failure _AnimatorEvent is raised instead,
		// so the sequence is ended rather than left waiting for the scene.
		isLoadedScene = false;
		RsAssetManager.LoadLevelAdditiveAsync(_sceneName, (x) =>
		{
			if (x)
			{
				isLoadedScene = true;
			}
			else
			{
				_AnimatorEvent();
			}
		}, false, true);
	}

	#region SE関係

	protected void CameraFadeWhiteOut(float time = 1f)
	{
		RsGUIManager.CameraFadeWhiteOut(time, null, true);
	}

	protected void CameraFadeWhiteIn(float time = 1f)
	{
		RsGUIManager.CameraFadeWhiteIn(time, null, true);
	}

	protected void CameraFadeBlackOut(float time = 1f)
	{
		RsGUIManager.CameraFadeBlackOut(time, null, true);
	}

	protected void CameraFadeBlackIn(float time = 1f, Action _callback = null)
	{
		RsGUIManager.CameraFadeBlackIn(time, _callback, true);
	}

	/// <summary>
	/// CSVで指定したSE_IDを再生
	/// </summary>
	/// <param name="id">tbsound.csvのKey</param>
	protected void PlayDirectNameSE(string id)
	{
		SoundManager.SePlay(id, 1f, false);
	}

	/// <summary>
	/// 指定したNameのSEを再生
	/// ・"SE_FOOT01"とか
	/// Sound.bytes/se_voice_animation_sheet01
	/// </summary>
	/// <param name="id">tbsound.csvのKey</param>
	protected void PlayStagingSE(string id)
	{
		SoundManager.SeStagingPlay(id, 1f, false);
	}

	/// <summary>
	/// 指定したアバターの声を再生する
	/// </summary>
	/// <param name="avatarId"></param>
	/// <param name="kind"></param>
	/// <param name="volume"></param>
	protected void PlayAvatarSE(int avatarId, string kind, float volume = 1)
	{
		SoundManager.SeAvatarKindPlay(avatarId, kind, volume);
	}

	/// <summary>
	/// 演出用ループSE
	/// </summary>
	/// <param name="id"></param>
	protected void PlayLoopStagingSE(string id)
	{
		SoundManager.SeStagingPlay(id, 1, true);
	}

	/// <summary>
	/// ループSE停止
	/// </summary>
	/// <param name="id"></param>
	protected void StopStagingSE(string id)
	{
		SoundManager.SeStagingStop(id, 1f);
	}

	#endregion

	#region パーティクル操作

	public static void PlayOneShotParticle(GameObject go, float delay = 0f, bool param = false)
	{
		if (go == null)
		{
			return;
		}
		ParticleActivation particleActivation = go.GetComponent<ParticleActivation>();
		if (particleActivation)
		{
		    MethodInfo methodInfo = particleActivation.GetType().GetMethod("PlayOneShot");
		    // AMTween calls the reflected PlayOneShot after delay seconds, passing param as its
		    // single argument.
		    AMTween.InvokeMethod(particleActivation, AMTween.Hash("delay", delay, "methodinfo", methodInfo, "parameters", new object[] { param }));
		}
	}

	public static void SetEnableEmittion(GameObject go, float delay = 0f, bool param = false)
	{
		if (go == null)
		{
			return;
		}

		ParticleActivation particleActivation = go.GetComponent<ParticleActivation>();
		if (particleActivation)
		{
		    MethodInfo methodInfo = particleActivation.GetType().GetMethod("SetEnableEmittion");
		    // Like PlayOneShotParticle, but it calls SetEnableEmittion through the same delayed
		    // reflection path.
		    AMTween.InvokeMethod(particleActivation, AMTween.Hash("delay", delay, "methodinfo", methodInfo, "parameters", new object[] { param }));
		}
	}

	public static void SetUILabelText(GameObject go, string text)
	{
		if (go == null)
		{
			return;
		}
		UILabel label = go.GetComponent<UILabel>();
		if (label == null)
		{
			return;
		}
		label.text = text;
	}

	/// <summary>
	/// カスタマイズ用に共通化
	/// </summary>
	/// <param name="go"></param>
	/// <param name="text"></param>
	public static void SetTextMeshProText(GameObject go, string text)
	{
		if (go == null)
		{
			return;
		}
		// Despite the method name, this writes to a legacy TextMesh component; a TextMeshPro
		// component on go is not looked up.
		TextMesh textMesh = go.GetComponent<TextMesh>();

		if (textMesh == null)
		{
			return;
		}
		textMesh.text = text;
	}

	#endregion

	protected void SetCardTexture(GameObject go, int cardId, bool isNoKira = false, Action<Material> callback = null)
	{
		if (go == null)
		{
			return;
		}

		//DLしていないかチェック
		if (!(RsSingleton<RsAssetManager>.Instance.CardIconIsCached(cardId)))
		{
			//デフォ画像
			Texture defTex = Resources.Load("Images/Card/thum/Empty", typeof(Texture)) as Texture;
			SetTexture(go, defTex);
		}

		// isNoKira is passed inverted to the loader. The caller's callback receives the material
		// before it is applied to go.
		RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(cardId, null, (x) =>
		{
			if (callback != null)
				callback(x);
			SetMaterial(go, x, cardId, isNoKira);
		}, !isNoKira);

	}
	/// <summary>
	/// カードアイコン画像取得
	/// </summary>
	/// <param name="go"></param>
	/// <param name="cardId"></param>
	/// <param name="isNoKira"></param>
	/// <param name="callback"></param>
	protected void SetCardIconTexture(GameObject go, int cardId, 
		bool isNoKira = false,
		Action<Material> callback = null)
	{
		if (go == null)
		{
			return;
		}

		//DLしていないかチェック
		if (!(RsSingleton<RsAssetManager>.Instance.CardIconIsCached(cardId)))
		{
			//デフォ画像
			Texture defTex = Resources.Load("Images/Card/thum/Empty", typeof(Texture)) as Texture;
			SetTexture(go, defTex);
		}

		// Same flow as SetCardTexture, but it loads the icon material instead of the full card
		// image.
		RsSingleton<RsAssetManager>.Instance.LoadCardIconMaterialAsync(cardId, null, (x) =>
		{
			if (callback != null)
				callback(x);
			SetMaterial(go, x, cardId, isNoKira);
		}, !isNoKira);

	}

	/// <summary>
	/// MeshRendererのTextuerを置き換えるのではなく、Materialそのものを
	/// 置き換える。CGMaterialによってはBlendSettingの問題で、
	/// Textuerを置き換えただけでは 認識してくれない
	/// </summary>
	protected void SetMaterial(GameObject go, Material materialNew, int cardId, bool isNoKira = false)
	{
		if (go == null)
		{
			return;
		}

		MeshRenderer meshRenderer = go.GetComponent<MeshRenderer>();
		// Reading .material returns the renderer's own instance, creating one from the shared
		// material if needed. Destroying it before the swap stops these instances from piling up
		// on repeated card loads.
		Material materialOld = meshRenderer.material;

		if (materialOld != null)
		{
			Destroy(materialOld);
		}

		meshRenderer.material = materialNew;

		// After the assignment, meshRenderer.material refers to the renderer's copy of
		// materialNew, so _MainTex is set from that material's own main texture.
		materialNew.SetTexture("_MainTex", meshRenderer.material.mainTexture);


	}

	/// <summary>
	/// 指定したImageをセット、「SpriteRender」が必要
	/// </summary>
	/// <param name="go"></param>
	/// <param name="sprite"></param>
	protected void SetSprite(GameObject go, Sprite sprite)
	{
		if (go == null)
		{
			return;
		}

		SpriteRenderer render = go.GetComponent<SpriteRenderer>();

		if (render != null)
		{
			render.sprite = sprite;
		}
	}

	/// <summary>
	/// 指定したImageをセット
	/// </summary>
	/// <param name="go"></param>
	/// <param name="textname"></param>
	protected void SetTexture(GameObject go, string textname)
	{
		if (go == null)
		{
			return;
		}

		// The direct cast throws InvalidCastException if the loaded asset is not a Texture, and
		// this overload also needs a MeshRenderer on go.
		Texture texture = (Texture)Resources.Load(textname);
		MeshRenderer tr = go.GetComponent<MeshRenderer>();
		Material m = tr.material;

		m.SetTexture("_MainTex", texture);
	}

	/// <summary>
	/// 指定したImageをセット
	/// </summary>
	/// <param name="go"></param>
	/// <param name="texture"></param>
	protected void SetTexture(GameObject go, Texture texture)
	{
		if (go == null)
		{
			return;
		}

		if (texture == null)
		{
			LogHelper.Log("Texture is null " + go);
			return;
		}
		MeshRenderer tr = go.GetComponent<MeshRenderer>();

		if (tr != null)
		{
			Material m = tr.material;

			m.SetTexture("_MainTex", texture);
		}
	}

	/// <summary>
	/// スキンどうよう変更もするように
	/// </summary>
	/// <param name="go"></param>
	/// <param name="skinName"></param>
	protected void SetSkinName(GameObject go, string skinName)
	{
		if (go == null)
		{
			return;
		}

		SkeletonAnimation sklAnimation = go.GetComponent<SkeletonAnimation>();
		if (sklAnimation == null)
		{
			return;
		}

		sklAnimation.skeleton.SetSkin(skinName);
	}
	public delegate void EndCallback();

	public void SetEndCallBack(EndCallback endCallBackMethod)
	{
		LogHelper.LogFormat("[anim:y]SetEndCallBack / endCallBackMethod = {0}", endCallBackMethod);
		// Only one callback is held, and a later call replaces an earlier one. It is invoked only
		// through _AnimatorEventNonManager.
		m_endCallBackMethod = endCallBackMethod;
	}

	protected void _AnimatorEventNonManager()
	{
		if (m_endCallBackMethod != null)
		{
			m_endCallBackMethod();
		}
	}

	/// <summary>
	/// 継承させていない演出をさせたいときは呼んで
	/// _AnimatorEventを使うという事は演出の終了をAPIに知らせる処理をしないとここで永久ループする
	/// </summary>
	protected void _AnimatorEvent()
	{
		LogHelper.Log("[" + Time.frameCount + "] AnimatorBase._AnimatorEvent()");
		// GameObject.Find returns only active objects, so nothing is reported when "AnimatorEvent"
		// is absent or inactive.
		var animatorEvent = GameObject.Find("AnimatorEvent");

		if (animatorEvent == null)
		{
			return;
		}
		AnimatorEditorController animatorEditorController = animatorEvent.GetComponent<AnimatorEditorController>();
		// The parameter defaults to "END"; subclasses can change _AnimatorEventParam before
		// raising the event.
		animatorEditorController.EndAnimation(_AnimatorEventParam);
	}

	protected void _TouchAnimatorEvent()
	{
		var animatorEvent = GameObject.Find("AnimatorEvent");

		if (animatorEvent == null)
		{
			return;
		}
		AnimatorEditorController animatorEditorController = animatorEvent.GetComponent<AnimatorEditorController>();
		animatorEditorController.TouchEndAnimation(_AnimatorEventParam);
	}

	/// <summary>
	/// ゲームオブジェクトの指定子供のAMTweenをすべて削除する
	/// </summary>
	/// <param name="go"></param>
	public static void CancelAMTweens(GameObject go)
	{
		if (go == null)
		{
			return;
		}

		// The true argument includes tweens on inactive children, so paused or hidden objects are
		// cleared as well.
		Component[] amTweens = go.GetComponentsInChildren(typeof(AMTween), true);
		foreach (AMTween amTween in amTweens)
		{
			//アクティブになっていないものも含めすべて削除する
			Destroy(amTween);
		}
		AMTweenLouncher.Instance.Stop(go, true);
	}

	/// <summary>
	/// ゲームオブジェクトのすべてのAMTweenをキャンセルする
	/// </summary>
	protected void AMCancelInvoke()
	{
		// CancelInvoke stops only MonoBehaviour.Invoke calls on this component; AMTween-scheduled
		// calls are removed by destroying the AMTween components below.
		CancelInvoke();
		Component[] amTweens = GetComponentsInChildren(typeof(AMTween), true);
		foreach (AMTween amTween in amTweens)
		{
			//アクティブになっていないものも含めすべて削除する
			Destroy(amTween);
		}
	}

	protected virtual void AMInvoke(Action method, float delay)
	{
		// The delegate's method is looked up by name on this object's runtime type, so it must be
		// a method of this class or a subclass. If the name is overloaded, GetMethod throws
		// AmbiguousMatchException.
		MethodInfo methodInfo = GetType().GetMethod(method.Method.Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);		// parentGoにおける関数型"void"系の関数情報を取得
		AMInvoke(methodInfo, delay, "_NULL");
	}

	protected virtual void AMInvoke(Action<bool> method, float delay, bool param)
	{
		MethodInfo methodInfo = GetType().GetMethod(method.Method.Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);		// parentGoにおける関数型"void"系の関数情報を取得
		AMInvoke(methodInfo, delay, param);
	}

	protected virtual void AMInvoke(Action<float> method, float delay, float param)
	{
		MethodInfo methodInfo = GetType().GetMethod(method.Method.Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);		// parentGoにおける関数型"void"系の関数情報を取得
		AMInvoke(methodInfo, delay, param);
	}

	protected virtual void AMInvoke(Action<int> method, float delay, int param)
	{
		MethodInfo methodInfo = GetType().GetMethod(method.Method.Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);		// parentGoにおける関数型"void"系の関数情報を取得
		AMInvoke(methodInfo, delay, param);
	}

	protected virtual void AMInvoke(Action<string> method, float delay, string param)
	{
		MethodInfo methodInfo = GetType().GetMethod(method.Method.Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);		// parentGoにおける関数型"void"系の関数情報を取得
		AMInvoke(methodInfo, delay, param);
	}

	protected virtual void AMInvoke(MethodInfo methodInfo, float delay, object param)
	{
		// This is a reference comparison; the "_NULL" literal from the no-argument overload is the
		// same interned string, so it takes this branch. A string-overload caller passing the
		// literal "_NULL" would also get no argument.
		if (param == (object)"_NULL")
		{
			AMTween.InvokeMethod(this, AMTween.Hash("delay", delay, "methodinfo", methodInfo));
		}
		else
		{
			AMTween.InvokeMethod(this, AMTween.Hash(
				"delay", delay,
				"methodinfo", methodInfo,
				"parameters", new object[] { param }));
		}
	}

	/// <summary>
	/// "Manager"で取得
	/// </summary>
	private static AnimatorBase instance;

	protected bool m_isPreLoading;
	protected bool m_isAvaterChanging;

	private EndCallback m_endCallBackMethod;

	protected String _AnimatorEventParam = "END";

	/// <summary>
	/// The first access falls back to a scene search when Awake has not yet registered an instance,
	/// and logs a warning if none exists.
	/// </summary>
	public static AnimatorBase Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (AnimatorBase)FindObjectOfType(typeof(AnimatorBase));

				if (instance == null)
				{
					Debug.LogWarningFormat("[anim:y]An instance of {0} is needed in the scene, but there is none.", typeof(AnimatorBase));
				}
			}

			return instance;
		}
	}

	private void Awake()
	{
		// Only the first AnimatorBase to wake is registered; later ones leave the static instance
		// unchanged.
		if (instance == null)
		{
			instance = this;
		}
	}

	/// <summary>
	/// This is a sentinel position for InstantiateGo rather than a real coordinate. It is a mutable
	/// static field, so changing it alters that comparison everywhere.
	/// </summary>
	public static Vector3 FX_BY_YOURSELF = Vector3.one * -9999;
}

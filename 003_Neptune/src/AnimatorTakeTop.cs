/*
 * Runs the animated top screen. PreLoadInit hides the UIScreenMyPage panel and loads the avatar,
 * the time-of-day rock and background prefabs, the aura and several UI effect prefabs, then puts
 * each object at its starting pose. InitializeAnimation schedules _Scene_Top, which tweens the
 * camera, rock, background and character into place, drops the character through a jump-to-idle
 * animation chain, and fires timed sound cues; StartUIAnimation then shows the panel again.
 * AnimationAttack cycles through three attacks with matching sounds, and m_AnimationTimer is the
 * lockout that Update counts down before returning to idle. ExitStage destroys the loaded
 * instances so the next preload rebuilds them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class AnimatorTakeTop : AnimatorTakeBase {
	public AnimatorTakeTopData _AnimatorTakeTopData;

	/// <summary>
	/// Character.
	/// </summary>
	[SerializeField]
	GameObject _Character;

	[SerializeField]
	GameObject _RockAndSkel;

	/// <summary>
	/// Backs the grounds.
	/// </summary>
	[SerializeField]
	GameObject _BackGrounds;

	/// <summary>
	/// The delay landing time. [デフォルト値0.6f]
	/// </summary>
	float _DelayLandingTime;

	/// <summary>
	/// The TI me_ camer a_ FADE.
	/// </summary>
	[SerializeField]
	float TimeCameraFade = 0.4f;

	/// <summary>
	/// The D elay_ STAR t_ UI.
	/// </summary>
	[SerializeField]
	float DelayStartUI = 1.0f;

	/// <summary>
	/// Index 0..2 into the three name tables below; AnimationAttack wraps it back to 0 after 2.
	/// </summary>
	int m_AnimationCount;
	/// <summary>
	/// Entries line up by index with m_SoundNameTable and m_VoiceNameTable, so the three tables
	/// must keep the same length and order.
	/// </summary>
	string[] m_AnimationNameTable = new string[] { "attack_00", "attack_01", "skillpose" };
	string m_AnimationName;
	/// <summary>
	/// Seconds left before another attack may start; when it crosses zero, Update switches the
	/// character to idle_lp.
	/// </summary>
	float m_AnimationTimer;

	string[] m_SoundNameTable = new string[] { "attack_00", "attack_01", "skill_pose" };
	string m_SoundName;

	/// <summary>
	/// Also used by PlaySE_skill_pose, which picks one entry at random.
	/// </summary>
	string[] m_VoiceNameTable = new string[] { "vo_attack_00", "vo_attack_01", "vo_attack_02" };
	string m_VoiceName;

	GameObject uIScreenMyPage;

	int testIndex = 0;
	private static Dictionary<string, int> dya;

	public bool InFocus { get; set; }

	public override void InitializeStage(int option)
	{
		m_AnimationName = null;
		m_AnimationCount = 0;
		// Starting at 1 second blocks AnimationAttack for the first second; after that, Update
		// forces idle_lp once.
		m_AnimationTimer = 1.0f;

		base.InitializeStage(0);
		InitializeCamera(true, false, false);
		// Counts every stage initialization on the shared data object.
		_AnimatorTakeTopData.PlaybackFrequency++;
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	/// <summary>
	/// プレロードが終わって初期化直前に呼ばれる.
	/// </summary>
	public void _InitializeAnimationData()
	{
		//デフォルトスキンチェンジ
		SkeletonAnimation skeletonAnimation = _Character.GetComponent<SkeletonAnimation>();
		// Reset below rebuilds the skeleton, so the skin set here is applied by that rebuild.
		skeletonAnimation.initialSkinName = "open";
		// The animation name is cleared only when a Spine state already exists.
		if ( skeletonAnimation.state != null )
			skeletonAnimation.AnimationName = null;
		skeletonAnimation.Reset ();
		skeletonAnimation.loop = true;
		// Sets a 0.2 s default crossfade between animations, which matches the 0.2 s margin
		// AnimationAttack subtracts from the track end.
		if ( skeletonAnimation.skeletonDataAsset != null )
			skeletonAnimation.skeletonDataAsset.defaultMix = 0.2f;
	}

	private void Update()
	{
		SkeletonAnimation skeletonAnimation = _Character.GetComponent<SkeletonAnimation>();
		// The countdown runs only while the timer is positive, so idle is set once per run. For
		// example, a 0.9 s timer at 0.016 s per frame reaches zero after about 57 frames.
		if ( 0.0f < m_AnimationTimer )
		{
			m_AnimationTimer -= Time.deltaTime;
			if ( m_AnimationTimer <= 0.0f )
			{
				skeletonAnimation.skeletonDataAsset.defaultMix = 0.2f;
				skeletonAnimation.AnimationName = "idle_lp";
				skeletonAnimation.skeletonDataAsset.defaultMix = 0.2f;
			}
		}
		// The panel is looked up by name each frame, so it is picked up whenever it appears.
		uIScreenMyPage = GameObject.Find("UIScreenMyPage");
		// InitUIAnimation sets alpha to 1 partway through the preload, so the panel is hidden
		// again here every frame until m_isPreLoading clears.
		if (m_isPreLoading && uIScreenMyPage) {
			UIPanel uIPanel = uIScreenMyPage.GetComponent<UIPanel> ();
			uIPanel.alpha = 0;

		}
	}

	/// <summary>
	/// Waits for the delay, activates the aura, then after 2 s stops new emission on every child
	/// particle system; particles already emitted live out their lifetime.
	/// </summary>
	IEnumerator PlayAnimatorAura( float delay ) {
		yield return new WaitForSeconds (delay);

		if( _AnimatorCommon_Aura!=null ) {
			_AnimatorCommon_Aura.SetActive(true);
		}
		yield return new WaitForSeconds (2.0f);

		ParticleSystem[] systems = _AnimatorCommon_Aura.transform.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem elm in systems)
		{
			elm.enableEmission = false;
		}
	}

	private void _Scene_Top(){
		// This landing offset is added to each landing-relative delay. It gives the whoosh at 0.7
		// s, the aura and landing sound at 1.2 s, and the pose sound at 1.6 s.
		_DelayLandingTime = 0.6f;
		_CranePosition.transform.position = Vector3.zero;

		RsUtil.StartCoroutineSafe(this, PlayAnimatorAura(0.6f + _DelayLandingTime));


		AMInvoke (SeStagingPlay_landing_whoosh, 0.1f + _DelayLandingTime);
		AMInvoke (SeStagingPlay_landing, 0.6f + _DelayLandingTime);
		AMInvoke (PlaySE_skill_pose, 1f + _DelayLandingTime);

		// _Wink is invoked by name string, first after 10 s and then every 5 s, so renaming the
		// method stops the blinking without any error.
		InvokeRepeating ("_Wink", 10f, 5f);

		//AnimatorEvent停止（城に潰されるやつ）
		AMInvoke(_AnimatorEvent, 4.0f);

		//Camera Transition
		Component _ComponentTransform = _CameraMAIN.GetComponent("Transform");
		// AMTween.PropertyTo needs the property through reflection. The start value is set at once
		// so the object already sits at "from" during the 0.033 s delay.
		PropertyInfo methodInfoTransform = _ComponentTransform.GetType().GetProperty("localPosition");
		methodInfoTransform.SetValue(_ComponentTransform, new Vector3(0,0,-40), null);
		// The camera dollies from z -40 to -41. The delay plus the time is 4.0 s, the same moment
		// the _AnimatorEvent call is scheduled.
		AMTween.PropertyTo (_ComponentTransform, AMTween.Hash ("delay", 0.03333334f, "time", 3.966667f, "propertyinfo", methodInfoTransform, "from", new Vector3(0,0,-40), "to", new Vector3(0,0,-41), "easetype", "linear"));


		//岩ズーム
		Component _ComponentTransform2 = _RockAndSkel.GetComponent("Transform");
		PropertyInfo methodInfoTransform2 = _ComponentTransform2.GetType().GetProperty("localPosition");
		// Over the same span, the rock moves from x -3 to -5 and the background from x -1 to 1, so
		// the two drift in opposite directions.
		methodInfoTransform2.SetValue(_ComponentTransform2, new Vector3(-3f, -7f, 0f), null);
		AMTween.PropertyTo (_ComponentTransform2, AMTween.Hash ("delay", 0.03333334f, "time", 3.966667f, "propertyinfo", methodInfoTransform2, "from", new Vector3(-3f, -7f, 0f), "to", new Vector3(-5f, -7f, 0f), "easetype", "easeInOutSine"));
		
		//背景ズーム
		Component _ComponentTransform3 = _BackGrounds.GetComponent("Transform");
		PropertyInfo methodInfoTransform3 = _ComponentTransform3.GetType().GetProperty("localPosition");
		methodInfoTransform3.SetValue(_ComponentTransform3, new Vector3(-1f, -2.5f, 0f), null);
		AMTween.PropertyTo (_ComponentTransform3, AMTween.Hash ("delay", 0.03333334f, "time", 3.966667f, "propertyinfo", methodInfoTransform3, "from", new Vector3(-1f, -2.5f, 0f), "to", new Vector3(1f, -2.5f, 0f), "easetype", "easeInOutSine"));
		
		//移動
		Component _ComponentTransform4 = _Character.GetComponent("Transform");
		PropertyInfo methodInfoTransform4 = _ComponentTransform4.GetType().GetProperty("localPosition");
		// The character starts 40 units up and falls to its local origin between 0.7 s and 1.3 s;
		// easeInCubic makes it speed up as it falls.
		methodInfoTransform4.SetValue(_ComponentTransform4, new Vector3(0f, 40f, 0f), null);
		AMTween.PropertyTo (_ComponentTransform4, AMTween.Hash ("delay", 0.1f + _DelayLandingTime, "time", 0.6f, "propertyinfo", methodInfoTransform4, "from", new Vector3(0f, 40f, 0f), "to", new Vector3(0f, 0f, 0f), "easetype", "easeInCubic"));


		//アニメーション再生
		Component _ComponentAnimationName = _Character.GetComponent("SkeletonAnimation");
		// set_AnimationName is the setter of the AnimationName property, which lets AMTween call
		// it after a delay.
		MethodInfo methodInfoAnimationName = _ComponentAnimationName.GetType().GetMethod("set_AnimationName");
		// The chain runs jump_forward_lp at 0.7 s, jump_step at 1.2 s, skillpose at 1.4 s and
		// idle_lp at 2.2 s.
		AMTween.InvokeMethod (_ComponentAnimationName, AMTween.Hash ("delay", 0.1f + _DelayLandingTime, "methodinfo", methodInfoAnimationName, "parameters", new object[1]{"jump_forward_lp"}));
		AMTween.InvokeMethod (_ComponentAnimationName, AMTween.Hash ("delay", 0.6f + _DelayLandingTime, "methodinfo", methodInfoAnimationName, "parameters", new object[1]{"jump_step"}));
		AMTween.InvokeMethod (_ComponentAnimationName, AMTween.Hash ("delay", 0.8f + _DelayLandingTime, "methodinfo", methodInfoAnimationName, "parameters", new object[1]{"skillpose"}));
		AMTween.InvokeMethod (_ComponentAnimationName, AMTween.Hash ("delay", 1.6f + _DelayLandingTime, "methodinfo", methodInfoAnimationName, "parameters", new object[1]{"idle_lp"}));
	}
	public void TopUiAnim(float _delay){
	}

	private void _Wink() {

		// InvokeRepeating keeps firing, so a missing character ends the call here.
		if( !_Character ) {
			return;
		}

		// A random start of 0 to 2.5 s sets the skins close, close_half and open at +0.1, +0.15
		// and +0.2 s. For example, a delay of 1.0 gives 1.1, 1.15 and 1.2 s.
		float delay = UnityEngine.Random.Range( 0.0f, 2.5f );

		Component _ComponentColor = _Character.GetComponent("AnimatorSkeleton");
		MethodInfo methodInfoColor = _ComponentColor.GetType().GetMethod("set_SkinName");
		AMTween.InvokeMethod( _ComponentColor, AMTween.Hash("delay", delay+0.1f+0.0f, "methodinfo", methodInfoColor, "parameters", new object[1]{"close"} ));
		AMTween.InvokeMethod( _ComponentColor, AMTween.Hash("delay", delay+0.15f+0.0f, "methodinfo", methodInfoColor, "parameters", new object[1]{"close_half"} ));
		AMTween.InvokeMethod( _ComponentColor, AMTween.Hash("delay", delay+0.2f+0.0f, "methodinfo", methodInfoColor, "parameters", new object[1]{"open"} ));
	}

	private void PlaySE_skill_pose(){
		PlaySE ("PLAYER", "skill_pose");//アバターのスキル攻撃時効果音
		// The integer Random.Range excludes its upper bound, so the result is 0, 1 or 2, which
		// covers all three voice entries.
		int indexVer = UnityEngine.Random.Range (0, 3);
		string _SoundName = m_VoiceNameTable [indexVer];
		PlaySE ("PLAYER", _SoundName);

	}

	private void SeStagingPlay_landing_whoosh(){
		string cueName = "se_landing_whoosh";
		SoundManager.SeStagingPlay (cueName, 0.35f);
	}
	private void SeStagingPlay_landing(){
		string cueName = "se_landing";
		SoundManager.SeStagingPlay (cueName, 0.35f);
	}

	/// <summary>
	/// Exits the stage.
	/// </summary>
	public override void ExitStage() {
		// The fields are nulled after destruction because PreLoadInit loads a prefab again only
		// when its field is null.
		base.ExitStage ();

		if (_AnimatorTop_FrontRock != null) {
			Destroy( _AnimatorTop_FrontRock.gameObject );
			_AnimatorTop_FrontRock = null;
		}

		if( _AnimatorTop_Backgronud != null ) {
			Destroy( _AnimatorTop_Backgronud.gameObject );
			_AnimatorTop_Backgronud = null;
		}

		if( _AnimatorCommon_Aura != null ) {
			Destroy( _AnimatorCommon_Aura.gameObject );
			_AnimatorCommon_Aura = null;
		}
	}

	private enum BG_STATUS : int {
		DAY_TIME = 0,
		NIGHT,
		SUNSET
	}

	private BG_STATUS GetBgStatus(DateTime time) {

		// Hours 16 to 18 give sunset, 19 to 23 and 0 to 5 give night, and 6 to 15 give daytime.
		// For example, 18:59 is sunset and 5:30 is night.
		if( 16 <=time.Hour && time.Hour <19 ){
			return BG_STATUS.SUNSET;


		} else if(19 <= time.Hour){
			return BG_STATUS.NIGHT;

		} else if(time.Hour < 6 ) {
			return BG_STATUS.NIGHT;

		} else {
			return BG_STATUS.DAY_TIME;
		}
	}


	private string GetBackGroundName() {
		return TOP_BACKGROUND_DIR + GetBackGroundBundleName ();
	}

	private string GetBackGroundBundleName() {

		string dateString = masterDataManager.Instance.UserTime.dateTime;
		DateTime date;
		date = new DateTime ();
		// If parsing fails, date stays at DateTime's default value; its hour 0 maps to NIGHT.
		DateTime.TryParse (dateString, out date);

		// The first entry with a positive id whose start and end window contains date wins, so the
		// order of the list matters.
		foreach( HomeLocalTopBgData hom in masterDataManager.Instance.MasterHomeLocalTopBgList ) {
			if( hom.HomeLocalTopBgId <= 0 ) continue;
			if ( UISupporter.IsIncludeBetweenStartEndTime(date, hom.StartTime, hom.EndTime) ){
			
				BG_STATUS status = GetBgStatus(date);

				switch (status) {
					case BG_STATUS.DAY_TIME:
						return hom.AssetBundleNameDaytime;
				case BG_STATUS.NIGHT:
						return hom.AssetBundleNameNight;
				case BG_STATUS.SUNSET:
						return hom.AssetBundleNameSunset;
				}



			}
		}
	
		// Used when no entry covers the current time.
		return TOP_BACKGROUND_VALIDATE;
	}





	private string GetFronkRockName() {
		return TOP_BACKGROUND_DIR + GetFronkRockBundleName ();
	}


	private string GetFronkRockBundleName() {
		string dateString = masterDataManager.Instance.UserTime.dateTime;
		DateTime date;
		date = new DateTime ();
		DateTime.TryParse (dateString, out date);
		
		// Same selection as the background lookup, but it returns the rock bundle names.
		foreach( HomeLocalTopBgData hom in masterDataManager.Instance.MasterHomeLocalTopBgList ) {
			if( hom.HomeLocalTopBgId <= 0 ) continue;
			if ( UISupporter.IsIncludeBetweenStartEndTime(date, hom.StartTime, hom.EndTime) ){
				
				BG_STATUS status = GetBgStatus(date);
				
				switch (status) {
				case BG_STATUS.DAY_TIME:
					return hom.AssetBundleNameDaytimeRock;
				case BG_STATUS.NIGHT:
					return hom.AssetBundleNameNightRock;
				case BG_STATUS.SUNSET:
					return hom.AssetBundleNameSunsetRock;
				}
				
				
				
			}
		}
		
		return TOP_FRONTROCK_VALIDATE;
	}



	/// <summary>
	/// Pres the load init.
	/// </summary>
	/// <returns>The load init.</returns>
	/// <param name="monoBehaviour">Mono behaviour.</param>
	public override IEnumerator PreLoadInit(MonoBehaviour monoBehaviour) {

		// Hides the panel so the UI does not show before the staging has loaded.
		uIScreenMyPage = GameObject.Find("UIScreenMyPage");
		if (uIScreenMyPage) {
			UIPanel uIPanel = uIScreenMyPage.GetComponent<UIPanel>();
			uIPanel.alpha = 0;		
		}

		// While this flag is set, Update keeps the panel hidden.
		m_isPreLoading = true;

		// Avatar 1 is used when no user job data is present, the same default SetPLayerAvatar
		// uses.
		int avatarId = 1;
		if( masterDataManager.Instance != null
		   && masterDataManager.Instance.UserJob != null )
		{
			avatarId = (int)masterDataManager.Instance.UserJob.jobAvatarId;
		}
		yield return LoadAvatarById( monoBehaviour, avatarId );

		// bg
		if (null == _AnimatorTop_FrontRock) {
			// The name is chosen by time of day at load time. It does not change until ExitStage
			// clears the instance and a later preload runs.
			string pathName = GetFronkRockName();
			yield return LoadPrefab(monoBehaviour, pathName);
			_AnimatorTop_FrontRock = GetCacheInstance( _RockAndSkel, pathName, FX_BY_YOURSELF );
		}

		if (null == _AnimatorTop_Backgronud) {
			string pathName = GetBackGroundName();
			yield return LoadPrefab(monoBehaviour, pathName);
			_AnimatorTop_Backgronud = GetCacheInstance( _BackGrounds, pathName, FX_BY_YOURSELF );
			_AnimatorTop_Backgronud.gameObject.SetActive(true);
		}

		if( null == _AnimatorCommon_Aura ) {
			yield return LoadPrefab(monoBehaviour,FX_COMMON_AURA);
			_AnimatorCommon_Aura = GetCacheInstance( _Character, FX_COMMON_AURA, FX_BY_YOURSELF, true );
		}
		// Runs even for a cached aura, so it always stays inactive until PlayAnimatorAura turns it
		// on.
		_AnimatorCommon_Aura.SetActive (false);
		ParticleActivation _ParticleActivation =  _AnimatorCommon_Aura.GetComponent<ParticleActivation>();
		if(_ParticleActivation){
			_ParticleActivation.enableEmissionOnStart = true;
			_ParticleActivation.enableRendererOnStart = true;
		}
		
		// These start poses equal the "from" values of the _Scene_Top tweens, so nothing jumps
		// when the tweens begin.
		_RockAndSkel.transform.localPosition = new Vector3(-3f, -7f, 0f);
		_BackGrounds.transform.localPosition = new Vector3(-1f, -2.5f, 0f);
		RsUtil.SetLocalPosY(_Character.transform, 40f);
		
		// fx
		yield return LoadPrefab(monoBehaviour, FX_UI_COMMON_RESULT_LIGHT);
		// These prefabs are only preloaded; no instance is kept here.
		yield return LoadPrefab(monoBehaviour, FX_UI_COMMON_RESULT_LIGHT_ARMS);
		yield return LoadPrefab(monoBehaviour, FX_UI_GACHA_RESULT_LIGHT);
		yield return LoadPrefab(monoBehaviour, FX_UI_JOB_CHANGE_LIGHT);
		yield return LoadPrefab(monoBehaviour, FX_UI_JOB_MASTER_LIGHT);
		yield return LoadPrefab(monoBehaviour, FX_UI_JOB_GET_LIGHT);
		yield return LoadPrefab(monoBehaviour, FX_UI_SCREEN_LOGINBONUS_NEXTITEM);
		yield return LoadPrefab(monoBehaviour, FX_UI_SCREEN_LOGINBONUS_NEXTNUMBER);

		// -----------

		yield return RsUtil.StartCoroutineSafe((MonoBehaviour)RsSingleton<AnimatorManager>.Instance, InitUIAnimation());

		// The camera is found by name when no reference is assigned.
		if (_CameraMAIN == null) {
			_CameraMAIN = GameObject.Find("CameraMAIN");
		}
		if (_CameraMAIN != null) {
			// -40 is the starting z of the camera dolly in _Scene_Top.
			_CameraMAIN.transform.localPosition = new Vector3(0, 0, -40);
		}
		
		// Runs after every load, so the skin reset applies to the final loaded character.
		_InitializeAnimationData();
		SetPLayerAvatar ();


		// Clearing the flag stops Update from hiding the panel; StartUIAnimation later shows it.
		m_isPreLoading = false;
	}
	
	public override void InitializeAnimation()
	{
		base.InitializeAnimation();
		LoadCompleteAndStartAnimation();
	}
	
	private void LoadCompleteAndStartAnimation() {
		// _Scene_Top starts almost at once, and the panel comes back after DelayStartUI seconds,
		// 1.0 by default.
		AMInvoke ( _Scene_Top, 0.01f );
		AMInvoke ( StartUIAnimation, DelayStartUI );
	}

	private void StartUIAnimation() {
		uIScreenMyPage = GameObject.Find("UIScreenMyPage");
		if (uIScreenMyPage) {
			UIPanel uIPanel = uIScreenMyPage.GetComponent<UIPanel>();
			uIPanel.alpha = 1;

			AnimationTransformController anim = uIScreenMyPage.GetComponent<AnimationTransformController>();
			anim.AnimationSequence();

		}
	}


	/// <summary>
	/// Starts the panel's sequence, lets one frame pass, then pauses it. StartUIAnimation calls
	/// AnimationSequence again once the panel is shown.
	/// </summary>
	private IEnumerator InitUIAnimation() {
		uIScreenMyPage = GameObject.Find("UIScreenMyPage");
		if (uIScreenMyPage) {
			UIPanel uIPanel = uIScreenMyPage.GetComponent<UIPanel>();
			uIPanel.alpha = 1;
			AnimationTransformController anim = uIScreenMyPage.GetComponent<AnimationTransformController>();
			anim.AnimationSequence();
			yield return null;
			anim.PauseAnimationSequence();
		}

	}

	public void AnimationAttack() {
		// The previous attack still holds the lockout.
		if( 0.0f < m_AnimationTimer ) {
			return;
		}
		
		if( null == _Character ) {
			return;
		}

		SkeletonAnimation skeletonAnimation = _Character.GetComponent<SkeletonAnimation>();
		if ( skeletonAnimation == null ) {
			return;
		}

		// The same index selects the sound and voice in _skel_attackSE, which is called before the
		// count advances.
		m_AnimationName = m_AnimationNameTable[m_AnimationCount];
		skeletonAnimation.AnimationName = m_AnimationName;
		
		Spine.TrackEntry lastTrack = skeletonAnimation.state.GetCurrent(0);
		// The lockout ends 0.2 s before the track does, so Update's switch to idle overlaps the
		// 0.2 s crossfade. For example, an EndTime of 1.5 gives 1.3 s.
		m_AnimationTimer = lastTrack.EndTime - 0.2f;
		
		_skel_attackSE();

		m_AnimationCount++;
		// The count wraps 0, 1, 2, 0, cycling through the three attacks.
		if ( m_AnimationCount >= 3) {
			m_AnimationCount = 0;
		}

	}

	public void AnimationIdle() {
		SkeletonAnimation skeletonAnimation = _Character.GetComponent<SkeletonAnimation>();
		if( skeletonAnimation == null ) {
			return;
		}

		skeletonAnimation.AnimationName = "idle_lp";
	}

	private void _skel_attackSE() {
		// Relies on m_AnimationCount not yet having advanced for this attack.
		m_SoundName = m_SoundNameTable[m_AnimationCount];
		m_VoiceName = m_VoiceNameTable[m_AnimationCount];
		
		// The effect plays at 0.35 volume and the voice at full volume.
		PlaySE("PLAYER", m_SoundName, 0.35f);
		PlaySE("PLAYER", m_VoiceName, 1.0f);
	}




	/// <summary>
	/// Sets the player avatar.
	/// </summary>
	private void SetPLayerAvatar() {
		int avatarId = 1;
		if( masterDataManager.Instance != null
		   && masterDataManager.Instance.UserJob != null )
		{
			avatarId = (int)masterDataManager.Instance.UserJob.jobAvatarId;
		}
		
		SetAvatar( _Character, avatarId, false );
	}




	/// <summary>
	/// Plaies the se.
	/// </summary>
	/// <returns>The se.</returns>
	/// <param name="who">Who.</param>
	/// <param name="kind">Kind.</param>
	public void PlaySE( string who, string kind, float volume = 1.0f ) {
		// Only "PLAYER" is handled; any other value plays nothing.
		switch( who ) {
		// Playerのアバター
		case "PLAYER":
			// The avatar id selects whose sound set the cue is played from.
			int avatarId = (int)masterDataManager.Instance.UserJob.jobAvatarId;
			SoundManager.SeAvatarKindPlay( avatarId, kind, volume );
			LogHelper.Log("[anim:y]PlaySE /  avatarId = "+avatarId+", kind = "+kind );
			return;
		}
	}


}

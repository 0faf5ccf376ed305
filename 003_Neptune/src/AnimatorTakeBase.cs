/*
 * Holds prefab path constants for gacha, battle and UI effects, plus references to a shared scene
 * rig: root, actor, crane, cameras, overlay sprites and light. InitializeData resolves the rig
 * from the AnimatorTakeRoot on the "AnimatorRoot" object, falling back to a name lookup per
 * reference. It then restores time scale, cancels pending tweens, stops sound effects, zeroes
 * crane and camera transforms and hides overlays and light. InitializeAnimation leaves cameras as
 * they are, while ExitStage also disables all three cameras through InitializeCamera and hands the
 * "Camera" object to AnimatorBase.DestroyFXChild.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// m_isPreLoading, AMCancelInvoke, CancelAMTweens and DestroyFXChild are inherited rather than
/// declared here.
/// </summary>
public class AnimatorTakeBase : AnimatorBase {

	/// <summary>
	/// Gacha result paths come in pairs per category, ending in 1 and 10.
	/// </summary>
	public const string GACHA_RARE_RESULT_1     = "Prefab/Gacha/UIGacha_ResultBall1";
	public const string GACHA_RARE_RESULT_10    = "Prefab/Gacha/UIGacha_ResultBall10";
	public const string GACHA_RAID_RESULT_1     = "Prefab/Gacha/UIGacha_ResultBall_Monster1";
	public const string GACHA_RAID_RESULT_10    = "Prefab/Gacha/UIGacha_ResultBall_Monster10";
	public const string GACHA_RECIPE_RESULT_1   = "Prefab/Gacha/UIGacha_ResultBall_Recipe1";
	public const string GACHA_RECIPE_RESULT_10  = "Prefab/Gacha/UIGacha_ResultBall_Recipe10";
	public const string GACHA_AVALON_WAR_RESULT_1   = "Prefab/Gacha/UIGacha_ResultBall_AvalonWar1";
	public const string GACHA_AVALON_WAR_RESULT_10  = "Prefab/Gacha/UIGacha_ResultBall_AvalonWar10";

	/// <summary>
	/// TOP_BACKGROUND_DIR is a folder prefix, while the two VALIDATE values are bare object names
	/// without a folder.
	/// </summary>
	protected const string TOP_FRONTROCK        = "Prefab/Top/AnimatorTop_FrontRock";
	protected const string TOP_BACKGROUND_DIR   = "Prefab/Top/";
	protected const string TOP_BACKGROUND_VALIDATE = "AnimatorTop_Background_Daytime";
	protected const string TOP_FRONTROCK_VALIDATE  = "AnimatorTop_FrontRock_Daytime";
	protected const string FX_COMMON_AURA           = "Prefab/Battle/AnimatorCommon_Aura";
	protected const string FX_BATTLE_SET            = "Prefab/Battle/AnimatorBattle_FXSET";
    protected const string FX_BATTLE_SMALL_DAMAGE   = "Prefab/Battle/AnimatorBattle_RaidDamage";
    protected const string FX_BATTLE_BIG_DAMAGE     = "Prefab/Battle/AnimatorBattle_RaidCoreBreak";
    protected const string FX_BATTLE_JOBCHANGECIRCLE = "Prefab/Battle/AnimatorBattle_JobChangeCircle";
    protected const string FX_BATTLE_RAID_APPEAR                = "Prefab/Battle/AnimatorBattle_RaidAppear";
    protected const string FX_BATTLE_RAID_APPEAR_PATIPATI       = "Prefab/Battle/AnimatorBattle_RaidAppear_Patipati";
    protected const string FX_BATTLE_RAID_APPEAR_FIRE           = "Prefab/Battle/AnimatorBattle_RaidAppear_Fire";
    protected const string FX_BATTLE_RAID_APPEAR_ICE            = "Prefab/Battle/AnimatorBattle_RaidAppear_Ice";
    protected const string FX_BATTLE_RAID_APPEAR_THUNDER        = "Prefab/Battle/AnimatorBattle_RaidAppear_Thunder";
    protected const string FX_BATTLE_RAID_APPEAR_LIGHT          = "Prefab/Battle/AnimatorBattle_RaidAppear_Light";
    protected const string FX_BATTLE_RAID_APPEAR_DARKNESS       = "Prefab/Battle/AnimatorBattle_RaidAppear_Darkness";
    protected const string FX_BATTLE_RAID_DEAD      = "Prefab/Battle/AnimatorBattle_RaidDead";
	protected const string FX_BATTLE_RAID_AURA      = "Prefab/Battle/AnimatorBattle_RaidAuraThunder";
	protected const string FX_BATTLE_RAID_CHARGE    = "Prefab/Battle/AnimatorBattle_RaidCharge";
	protected const string FX_BATTLE_UNCONSCIOUS    = "Prefab/Battle/AnimatorBattle_faint01";
	/// <summary>
	/// Same path as FX_GVG_AILMENT_TRANCE below.
	/// </summary>
	protected const string FX_BATTLE_TRANCE    = "Prefab/Battle/AnimatorBattle_Ailment_Trance";
	protected const string FX_GVGTOP_ENTRY          = "Prefab/Battle/AnimatorBattle_GvGTopEntry";
	protected const string FX_GVGTOP_OVERDRIVE_ALLY = "Prefab/Battle/AnimatorBattle_GvGTopPowerUp_01";
	protected const string FX_GVGTOP_OVERDRIVE_ENEMY= "Prefab/Battle/AnimatorBattle_GvGTopPowerUp_02";
	protected const string FX_GVGTOP_BACKWARD_CHEER = "Prefab/Battle/AnimatorBattle_GvGTopSupport";
	protected const string FX_GVGTOP_REVENGE        = "Prefab/Battle/AnimatorBattle_Ailment_Revenge";
    protected const string FX_BATTLE_PVP_OPENING_UI     = "Prefab/Battle/AnimatorBattle_PVPOpeningUI";
    protected const string FX_BATTLE_PVP_OPENING_MAIN   = "Prefab/Battle/AnimatorBattle_PVPOpeningMAIN";
    protected const string FX_BATTLE_PVP_THUNDER        = "Prefab/Battle/AnimatorBattle_PVPThunder";

	//GVG状態変化.
    protected const string FX_GVG_AILMENT_RUNAWAY       = "Prefab/Battle/AnimatorBattle_Ailment_Runaway";
    protected const string FX_GVG_AILMENT_TRANCE        = "Prefab/Battle/AnimatorBattle_Ailment_Trance";
    protected const string FX_GVG_AILMENT_DARKNESS      = "Prefab/Battle/AnimatorBattle_Ailment_Darkness";
    protected const string FX_GVG_AILMENT_ZOMBIE        = "Prefab/Battle/AnimatorBattle_Ailment_Zombie";
    protected const string FX_RAID_EFFECT_SPEED         = "Prefab/Battle/AnimatorBattle_SpeedLineBold";
    protected const string FX_RAID_BEFORE_EFFECT         = "Prefab/Battle/AnimatorBattle_BeforeEffect";
    protected const string FX_RAID_EFFECT_SPEED_BLUE    = "Prefab/Battle/AnimatorBattle_SpeedLine";
	protected const string FX_GVG_SUPPORT               = "Prefab/Battle/AnimatorBattle_GvGSupport";
	protected const string FX_GVR_DAMAGE_COUNT          = "Prefab/Battle/AnimatorBattle_GvRDamageCount";
	protected const string FX_BATTLE_COMMON_ABILITY_START = "Prefab/Battle/AnimatorBattle_AbilityStart";

	protected const string BATTLEFIELD_ARENA              = "Prefab/BattleField/BattleField_Arena";
	protected const string BATTLEFIELD_ARENA_GPX          = "Prefab/BattleField/BattleField_ArenaGPX";
	protected const string BATTLEFIELD_RAID_BOSS          = "Prefab/BattleField/BattleField_RaidBoss";
	// 次元の狭間
	protected const string BATTLEFIELD_DIMENSION_BOSS     = "Prefab/BattleField/BattleField_DimensionBoss";
    // 亜種討滅戦
    protected const string BATTLEFIELD_SUBJUGATION_BOSS   = "Prefab/BattleField/BattleField_SubjugationBattle";
    // 亜種レイド
    protected const string BATTLEFIELD_SUBSPECIES_FESTIVAL = "Prefab/BattleField/BattleField_SubspeciesFestival";

	// . AnimatorRoot.
	protected GameObject _AnimatorRoot;
	// . AnimatorActor.
	protected GameObject _AnimatorActor;
	// . CranePosition.
	protected GameObject _CranePosition;
	// . CraneAngleY.
	protected GameObject _CraneAngleY;
	// . CraneAngleX.
	protected GameObject _CraneAngleX;
	// . CameraMAIN.
	protected GameObject _CameraMAIN;
	// . CameraBACK.
	protected GameObject _CameraBACK;
	// . CameraFRONT.
	protected GameObject _CameraFRONT;
	// . SpriteWhiteAdd.
	protected GameObject _SpriteWhiteAdd;
	// . SpriteBlack.
	protected GameObject _SpriteBlack;
	// . SpriteBlackMain.
	protected GameObject _SpriteBlackMain;
	// . CraneShake.
	protected GameObject _CraneShake;
	// . AnimatorDirectionalLight.
	protected GameObject _AnimatorDirectionalLight;
	// . UICameraSpriteWhiteAdd.
	protected GameObject _UICameraSpriteWhiteAdd;
    // UICommon_ResultLight
    public static GameObject _UICommon_ResultLight;
    // UIGacha_ResultLight
    public static GameObject _UIGacha_ResultLight;
    // UIJobChange_Light.
    public static GameObject _UIJobChange_Light;
    // UIJobMaster_Light.
    public static GameObject _UIJobMaster_Light;
    // UIJobGet_Light.
    public static GameObject _UIJobGet_Light;
    // UIScreen_LoginBonus_NextItem
    public static GameObject _UIScreen_LoginBonus_NextItem;
    // UIScreen_LoginBonus_NextNumber
    public static GameObject _UIScreen_LoginBonus_NextNumber;

	protected GameObject _AnimatorTop_FrontRock;
	protected GameObject _AnimatorTop_Backgronud;
	protected GameObject _AnimatorCommon_Aura;
    protected GameObject _AnimatorCommon_AuraEnemies;
    protected GameObject _AnimatorBattle_RaidAppear;
    protected GameObject _AnimatorBattle_RaidDead;
    protected GameObject _AnimatorBattle_Win;
    protected GameObject _AnimatorBattle_RaidAura;
	protected GameObject _AnimatorBattle_RaidCharge;
	/// <summary>
	/// Fifteen slots each, allocated per instance when the object is created.
	/// </summary>
	protected GameObject[] _AnimatorBattle_Unconscious = new GameObject[15];
	protected GameObject[] _AnimatorBattle_Trance = new GameObject[15];

	/// <summary>
	/// Effect anchor points: FX_CENTER is (0, -5, 0) and FX_FLOOR is the origin.
	/// </summary>
	protected Vector3 FX_CENTER = Vector3.down * 5;
	protected Vector3 FX_FLOOR  = Vector3.zero; 

	/// <summary>
	/// Unlike the consts above, these are mutable statics shared by every instance and changeable
	/// at runtime.
	/// </summary>
	public static string FX_UI_COMMON_RESULT_LIGHT = "Prefab/UI/UICommon_ResultLight";
	public static string FX_UI_COMMON_RESULT_LIGHT_ARMS = "Prefab/UI/UICommon_ResultLight_Arms";
	public static string FX_UI_GACHA_RESULT_LIGHT = "Prefab/UI/UIGacha_ResultLight";
	public static string FX_UI_JOB_CHANGE_LIGHT = "Prefab/UI/UIJobChange_Light";
	public static string FX_UI_JOB_MASTER_LIGHT = "Prefab/UI/UIJobMaster_Light";
	public static string FX_UI_JOB_GET_LIGHT = "Prefab/UI/UIJobGet_Light";
	public static string FX_UI_SCREEN_LOGINBONUS_NEXTITEM = "Prefab/UI/UIScreen_LoginBonus_NextItem";
	public static string FX_UI_SCREEN_LOGINBONUS_NEXTNUMBER = "Prefab/UI/UIScreen_LoginBonus_NextNumber";
	public static string FX_UI_CHAIN_BREAK = "Prefab/UI/Effect_ChainBreak";

	/// <summary>
	/// Cached rig holder. InitializeData finds it when null, and InitializeCamera dereferences it
	/// directly, so InitializeData must run first.
	/// </summary>
	public AnimatorTakeRoot m_AnimatorTakeRoot;	

	/// <summary>
	/// Overridable hook; here it only logs the option.
	/// </summary>
	public virtual void InitializeStage( int option ) 
	{
		LogHelper.Log("[AnimatorBase:y] " + this + " / InitializeStage(" + option + ")");
	}

	/// <summary>
	/// Passes true, so the rig is reset but camera enable states and camera effects are left as
	/// they are.
	/// </summary>
	public virtual void InitializeAnimation() 
	{
		LogHelper.LogWarning( "[AnimatorBase] " + this + " / InitializeAnimation()", "#4689FF" );
		InitializeData( true );
	}

	/// <summary>
	/// Passes false, so InitializeData also switches off the MAIN, FRONT and BACK cameras.
	/// </summary>
	public virtual void ExitStage() 
	{
		LogHelper.LogWarning( "[AnimatorBase:y] " + this + " / ExitStage()", "#4689FF" );
		InitializeData();
		// Looks up an object by the plain name "Camera", which is none of the rig camera names.
		var goCurrentCamera = UnityEngine.GameObject.Find("Camera");
		AnimatorBase.DestroyFXChild(goCurrentCamera);
	}

	/// <summary>
	/// Holds m_isPreLoading true for one frame: it is set, the coroutine yields, then it is cleared
	/// when resumed.
	/// </summary>
	public virtual System.Collections.IEnumerator PreLoadInit(MonoBehaviour monoBehaviour)
	{
		m_isPreLoading = true;
		yield return null;
		m_isPreLoading = false;
	}

	protected void InitializeData( bool isActiveFX = false ) {

		// Unity's overloaded equality makes this true once the component has been destroyed, so a
		// late call does nothing.
		if (this == null)			return;

		LogHelper.Log( "[AnimatorTakeBase] " + this + " / InitializeData(" + isActiveFX + ")", "#4689FF" );

		// Requires an object named "AnimatorRoot" carrying AnimatorTakeRoot; the result is cached
		// for later calls.
		if (m_AnimatorTakeRoot == null) {
			var objAnimatorRoot = UnityEngine.GameObject.Find ("AnimatorRoot");
			m_AnimatorTakeRoot = objAnimatorRoot.GetComponent<AnimatorTakeRoot> ();
		}

		// AnimatorRoot.
		_AnimatorRoot = m_AnimatorTakeRoot.goAnimatorRoot;
		// AnimatorActor.
		_AnimatorActor = m_AnimatorTakeRoot.goAnimatorActor;
		// CranePosition.
		_CranePosition = m_AnimatorTakeRoot.goCranePosition;
		// CraneAngleY.
		_CraneAngleY = m_AnimatorTakeRoot.goCraneAngleY;
		// CraneAngleX.
		_CraneAngleX = m_AnimatorTakeRoot.goCraneAngleX;
		// CameraMAIN.
		_CameraMAIN = m_AnimatorTakeRoot.goCameraMAIN;
		// CameraBACK.
		_CameraBACK = m_AnimatorTakeRoot.goCameraBACK;
		// CameraFRONT.
		_CameraFRONT = m_AnimatorTakeRoot.goCameraFRONT;
		// SpriteWhiteAdd.
		_SpriteWhiteAdd = m_AnimatorTakeRoot.goSpriteWhiteAdd;
		// SpriteBlack.
		_SpriteBlack = m_AnimatorTakeRoot.goSpriteBlack;
		// SpriteBlackMain.
		_SpriteBlackMain = m_AnimatorTakeRoot.goSpriteBlackMain;
		// AnimatorDirectionalLight.
		_AnimatorDirectionalLight = m_AnimatorTakeRoot.goAnimatorDirectionalLight;
		// UICameraSpriteWhiteAdd.
		_UICameraSpriteWhiteAdd = m_AnimatorTakeRoot.goUICameraSpriteWhiteAdd;

		// Root references are copied fresh on every call. Only those the root leaves null fall
		// back to GameObject.Find, which only finds active objects.
		if (_AnimatorRoot == null)					_AnimatorRoot = GameObject.Find("AnimatorRoot");
		if (_AnimatorActor == null)					_AnimatorActor = GameObject.Find("AnimatorActor");
		if (_CranePosition == null)					_CranePosition = GameObject.Find("CranePosition");
		if (_CraneAngleY == null)					_CraneAngleY = GameObject.Find("CraneAngleY");
		if (_CraneAngleX == null)					_CraneAngleX = GameObject.Find("CraneAngleX");
		if (_CameraMAIN == null)					_CameraMAIN = GameObject.Find("CameraMAIN");
		if (_CameraBACK == null)					_CameraBACK = GameObject.Find("CameraBACK");
		if (_CameraFRONT == null)					_CameraFRONT = GameObject.Find("CameraFRONT");
		if (_SpriteWhiteAdd == null)				_SpriteWhiteAdd = GameObject.Find("SpriteWhiteAdd");
		if (_SpriteBlack == null)					_SpriteBlack = GameObject.Find("SpriteBlack");
		if (_SpriteBlackMain == null)				_SpriteBlackMain = GameObject.Find("SpriteBlackMain");
		// The root has no CraneShake field, so it is only found by name, and once found it stays
		// cached across calls.
		if (_CraneShake == null)					_CraneShake = GameObject.Find("CraneShake");
		if (_AnimatorDirectionalLight == null)		_AnimatorDirectionalLight = GameObject.Find("AnimatorDirectionalLight");
		if (_UICameraSpriteWhiteAdd == null)		_UICameraSpriteWhiteAdd = GameObject.Find("UICameraSpriteWhiteAdd");


		// Time scale is global, so this undoes any slow motion or pause for the whole game.
		Time.timeScale = 1;
		// Pending AMTweens on root and actor are cancelled before the transforms are reset, so
		// none of them can move the rig again afterwards.
		AnimatorBase.CancelAMTweens(_AnimatorRoot);
		AnimatorBase.CancelAMTweens(_AnimatorActor);
		AMCancelInvoke();

		SoundManager.SeAllStop(0.5f);
		LogHelper.Log("masterDataManager.Instance.CurrentBattleProcessType : " + masterDataManager.Instance.CurrentBattleProcessType);

		// Other classes zero both position and rotation of the crane chain and main camera.
		// AnimatorTakeTop, below, zeroes rotation only and keeps current positions.
		if (!(this is AnimatorTakeTop))
		{
			_CranePosition.transform.position = Vector3.zero;
			_CranePosition.transform.eulerAngles = Vector3.zero;

			_CraneAngleY.transform.position = Vector3.zero;
			_CraneAngleY.transform.eulerAngles = Vector3.zero;

			_CraneAngleX.transform.position = Vector3.zero;
			_CraneAngleX.transform.eulerAngles = Vector3.zero;

			_CameraMAIN.transform.position = Vector3.zero;
			_CameraMAIN.transform.eulerAngles = Vector3.zero;
		}

		if (this is AnimatorTakeTop)
		{
			_CranePosition.transform.eulerAngles = Vector3.zero;

			_CraneAngleY.transform.eulerAngles = Vector3.zero;

			_CraneAngleX.transform.eulerAngles = Vector3.zero;

			_CameraMAIN.transform.eulerAngles = Vector3.zero;
		}

		// Alpha 0 hides the three overlay sprites without disabling them, so a later alpha change
		// alone shows them again.
		_SpriteWhiteAdd.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
		_SpriteBlack.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
		_SpriteBlackMain.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
		// Zero intensity darkens the light while its component stays enabled.
		_AnimatorDirectionalLight.GetComponent<Light>().intensity = 0f;

		// Only the false path touches cameras; ExitStage reaches it and disables all three.
		if (!isActiveFX) {
			InitializeCamera(false,false,false);
		}
	}
			
	/// <summary>
	/// Defaults enable MAIN and FRONT and disable BACK. Camera references are re-read from the root
	/// on every call, with a name lookup as fallback. Each camera found gets its enabled flag set
	/// to the matching argument.
	/// </summary>
	protected void InitializeCamera(bool MAIN = true, bool FRONT = true ,bool BACK = false) {

		LogHelper.Log( "[AnimatorBase] "+this+" / InitializeCamera(" + MAIN + ", " + FRONT + ", " + BACK + ")" );

		_CameraMAIN = m_AnimatorTakeRoot.goCameraMAIN;
		_CameraFRONT = m_AnimatorTakeRoot.goCameraFRONT;
		_CameraBACK = m_AnimatorTakeRoot.goCameraBACK;

		if (_CameraMAIN == null)			_CameraMAIN = GameObject.Find("CameraMAIN");
		if (_CameraFRONT == null)			_CameraFRONT = GameObject.Find("CameraFRONT");
		if (_CameraBACK == null)			_CameraBACK = GameObject.Find("CameraBACK");

		// Cameraを　Active.
		if (_CameraMAIN != null) 
		{ 
			
			var camera = _CameraMAIN.GetComponent<Camera>();
			camera.enabled = MAIN;
		}
		if (_CameraFRONT != null) 
		{ 
			var camera = _CameraFRONT.GetComponent<Camera>();
			camera.enabled = FRONT;
		}
		if (_CameraBACK != null) 
		{ 
			var camera = _CameraBACK.GetComponent<Camera>();
			camera.enabled = BACK;
		}

		// Main-camera post effects are reset only when MAIN is true; with MAIN false they keep
		// their current settings.
		if (MAIN)
		{
			RsBlur blur = _CameraMAIN.GetComponent<RsBlur>();

			if ( blur != null ) {
				blur.downsample = 0;									// How much to reduce the texture by before blurring, 1 = half, 2 = quarter..
				blur.blurSize = 0f;									// In screen space, blur size 0.5 = width of screen *0.5.
				blur.blurIterations = 2;								// 反復回数を増やせば増やすほど、ぼやけるようになります.
				blur.blurIterationOffset = 0;							// 反復毎に横幅と立幅を減算します.
				blur.enabled = false;
			}

			// Missing components are skipped, so a camera carrying only some of these effects has
			// just those reset.
			MotionBlur motionBlur = _CameraMAIN.GetComponent<MotionBlur>();
	
			//Twirl
			TwirlEffect twirlEffect = _CameraMAIN.GetComponent<TwirlEffect>();

			if ( motionBlur != null ) {			
				//ブラーの量
				motionBlur.blurAmount = 0;
				motionBlur.extraBlur  = false;
				motionBlur.enabled    = false;
			}
	
			if ( twirlEffect != null ) {
				twirlEffect.angle = 0;
				twirlEffect.enabled = false;
			}
		}
	}



	/// <summary>
	/// Schedules through AMTween, after delay seconds, a call to the AnimationName property setter
	/// on go's SkeletonAnimation. The animation switch therefore happens later rather than
	/// immediately.
	/// </summary>
	protected void SetSkeletonAnimation(GameObject go, string name, float delay = 0f )
	{
		// The component is found by type name as a string, so go must carry a SkeletonAnimation.
		Component component = go.GetComponent("SkeletonAnimation");

		System.Reflection.MethodInfo methodInfo = ((object)component).GetType().GetMethod("set_AnimationName");

		AMTween.InvokeMethod(component, AMTween.Hash("delay", delay, "methodinfo", methodInfo,
			"parameters", new object[] {
				name
			}));
	}
}

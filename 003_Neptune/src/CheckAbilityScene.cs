/*
 * Test driver for an ability animation scene. On Awake it can check that the camera rig sits at
 * fixed local positions and angles, and can crossfade to a BGM chosen by the guild-battle status.
 * It then starts the gradual skill-name label. While the component is enabled, any touch jumps the
 * timeline to the take and frame given by a TimelineSkip component. Before the jump it cancels the
 * tweens under SP and reinitializes the data.
 */
using UnityEngine;


public class CheckAbilityScene : AnimatorTakeBase {
	
    /// <summary>
    /// Set to 6 in CheckAbilityCamera and reduced by one for each failed check. OK is logged only
    /// if it is still 6, meaning no check failed.
    /// </summary>
    private int Check;
	
	// カメラチェックするかどうか
	[SerializeField]
	private bool isCheckCamera = true;
	
	// スキルBGM再生するかどうか
	[SerializeField]
	private bool isBGM = true;
	
	// カメラポジションチェック
	[ContextMenu("Check Ability Camera")]
	private void CheckAbilityCamera() {
		Check = 6;
		GameObject cranePosition = GameObject.Find("CranePosition");
		// Unity's Vector3 inequality compares approximately, so tiny float drift does not count as
		// a failure.
		if( cranePosition.transform.localPosition != new Vector3(-29.0f, 0.0f, -10f) ) {
			CheckNG("CranePosition.transform.localPosition を(-29f, 0f, -10f)に設定してください");
		}
		if( cranePosition.transform.localEulerAngles != new Vector3(0.0f, 0.0f, 0.0f) ) {
			CheckNG("CranePosition.transform.localEulerAngles を(0f, 0f, 0f)に設定してください");
		}
		GameObject craneAngleY = GameObject.Find("CraneAngleY");
		if( craneAngleY.transform.localPosition != new Vector3(0.0f, 0.0f, 0.0f) ) {
			CheckNG("CraneAngleY.transform.localPosition を(0f, 0f, 0f)に設定してください");
		}
		if( craneAngleY.transform.localEulerAngles != new Vector3(0.0f, 0.0f, 0.0f) ) {
			CheckNG("CraneAngleY.transform.localEulerAngles を(0f, 0f, 0f)に設定してください");
		}
		GameObject craneAngleX = GameObject.Find("CraneAngleX");
		if( craneAngleX.transform.localPosition != new Vector3(0.0f, 0.0f, 0.0f) ) {
			CheckNG("CraneAngleX.transform.localPosition を(0f, 0f, 0f)に設定してください");
		}
		if( craneAngleX.transform.localEulerAngles != new Vector3(30.0f, 0.0f, 0.0f) ) {
			CheckNG("CraneAngleX.transform.localEulerAngles を(30f, 0f, 0f)に設定してください");
		}
		GameObject cameraMain = GameObject.Find("CameraMAIN");
		if( cameraMain.transform.localPosition != new Vector3(0.0f, 0.0f, -30.0f) ) {
			CheckNG("CameraMAIN.transform.localPosition を(0f, 0f, -30f)に設定してください");
		}
		if( cameraMain.transform.localEulerAngles != new Vector3(0.0f, 0.0f, 0.0f) ) {
            CheckNG("CameraMAIN.transform.localEulerAngles を(0f, 0f, 0f)に設定してください");
        }

        if( Check == 6 ) {
            LogHelper.Log ("[anim:y]OK");
        }
    }

	void CheckNG(string value) {
        Check--;
        LogHelper.Log ("[anim:r]NG : " + value);
    }
	
    // Use this for initialization
    void Awake () {
        if(isCheckCamera) {
            CheckAbilityCamera();
        }
		
		if(isBGM) {
			// The grand-prix guild-battle status selects _BGM074; any other status selects
			// _BGM010.
			if(masterDataManager.Instance.UserGuildbattleEntryInfo.GuildbattleStatus == uGuildbattleEntryInfo.GB_STATUS.GRANDPRIX) {
				SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM074, 1f, true, 1f);
			} else {
				SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM010, 1f, true, 1f);
			}
		}
		
        StartLabelSkillName();
    }
	
    void StartLabelSkillName() {
        GameObject labelSkillName = GameObject.Find("Label_SkillName");
        if( labelSkillName != null ) {
            AnimGradually1Characters animSkillName = labelSkillName.GetComponent<AnimGradually1Characters>();
            animSkillName.SetAnimGradually1Characters("必殺技テスト");
        }
    }	
	
	
// Touch反応START	
	void OnEnable() {
        // The handler is subscribed on enable and removed on both disable and destroy, so touches
        // are ignored while the component is inactive. Removing it a second time is harmless for
        // C# events.
        EasyTouch.On_TouchStart += On_TouchStart;
    }
	void OnDisable() {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }
	
	void OnDestroy() {
		EasyTouch.On_TouchStart -= On_TouchStart;
	}
	
    public void On_TouchStart( Gesture gesture ) {
		LogHelper.Log("Touch in " + gesture.position);
		StartSkip();
    }
	
	void StartSkip() {
		string skipName = "START";
		int skipFrame = 160;
		// Nothing happens unless an AnimatorData object with a TimelineSkip component exists; its
		// take name and frame then replace the defaults.
		GameObject animatorDataObject = GameObject.Find("AnimatorData");
		if( animatorDataObject != null ) {
			TimelineSkip timelineSkip = animatorDataObject.GetComponent<TimelineSkip>();
			if( timelineSkip != null ) {
				skipName = timelineSkip.skipTakeName;
				skipFrame = timelineSkip.skipFrame;
				
				GameObject specialObject = GameObject.Find("SP");
				// Tweens under SP are cancelled and the data reinitialized before PlayFromFrame,
				// so the jump starts from a reset state rather than mid-tween.
				AnimatorBase.CancelAMTweens(specialObject);
					
				InitializeData(true);
				AnimatorTimeline.PlayFromFrame(skipName, skipFrame, false);
			}
		}
	}
}

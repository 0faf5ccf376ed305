/*
 * Drives the gacha "lift" interaction by moving this object with a single-finger EasyTouch drag
 * while swapping Spine animations on a skeleton. On_DragStart claims one finger, stores the grab
 * offset and starts the lifting animation. On_Drag moves the object only for downward-type swipes;
 * sideways or upward swipes drop it back to idle. When the lift animation completes,
 * OnCompleteSpineAnim marks the state Complete and starts the shake effects. Releasing the finger
 * either resets to idle or, if Complete was reached, unsubscribes from touch and starts the gacha
 * scene found on the "CS" object. EveryFrames reacts only to changes of spineAnimationState by
 * setting the animation time scale.
 */
using UnityEngine;

// <summary>
// ガチャ２：EasyTouchのイベント制御
// 
// ・ドラッグ
// ・左右フリック
// </summary>
public class SceneGacha2EasyTouchDrag : AnimatorBase
{
    #region AnimationNames
    const string AnimationName_Start  = "B_00_lp";  // キング待機
    const string AnimationName_Update = "B_01_30";  // キング前担ぎ中
    const string AnimationName_Complete = "B_01_lp";  // 引け
    const string AnimationName_NextTimeline = "B_02";  // キング後担ぎ
    #endregion

    /// <summary>
    /// Selects which controller component on the "CS" object receives StartAnimation once the lift
    /// succeeds.
    /// </summary>
    [SerializeField]
    private GachaType _GachaType;

    #region MAX Force
    /// <summary>
    /// Wind strength pushed to every listed wind collider when the state changes to Update; every
    /// other addForce call uses 0.
    /// </summary>
    const float forceMAX = 4.0f;
    #endregion


    #region Inspector

    [SerializeField]
    private SkeletonAnimation skeletonAnim;   // キング スパインアニメーション

    #endregion

    #region Members

    /// <summary>
    /// スパインのステート
    /// </summary>
    public SpineAnimationState spineAnimationState;

    /// <summary>
    /// Last state handled by EveryFrames; comparing it with spineAnimationState makes each state's
    /// setup run once per change rather than every frame.
    /// </summary>
    private SpineAnimationState cullentState;

    /// <summary>
    /// ドラッグデルタ
    /// </summary>
    private Vector3 deltaPosition;

    /// <summary>
    /// 現在位置
    /// </summary>
    private Vector3 currentPosition;

    /// <summary>
    /// 前の位置
    /// </summary>
    private Vector3 prevPosition;

    private bool enable2FingersGesture;

    #endregion


    [SerializeField]
    private float ShakeTime;
    [SerializeField]
    private Vector3 ShekeOffset;

    [SerializeField]
    private GameObject ShakeGameObject;   // カメラくん

    [SerializeField]
    private GameObject ShakeTimeParticle;

    /// <summary>
    /// Multiplier for the skeleton's time scale: 1 * 5.6 = 5.6, so animations play 5.6 times faster
    /// in every state except Pause.
    /// </summary>
    private float timeScaleSizeRate = 5.6f;

    /// <summary>
    /// Finger that owns the current drag; -1 means no finger owns it, and other fingers' events are
    /// ignored until it is released.
    /// </summary>
    private int currentFingerIndex = -1;

    private bool isFirst = true;

    [SerializeField]
    private int Accuracy = 100;

    /// <summary>
    /// Every object in these two arrays must carry a TimelineWindCollider, since addForce reads it
    /// without a null check.
    /// </summary>
    [SerializeField]
    private GameObject[] goListForceX;
    [SerializeField]
    private GameObject[] goListForceY;

    #region MonoBehaviour functions

    private void OnEnable()
    {
        subscribeEvent();
    }

    private void OnDisable()
    {
        // OnDisable and OnDestroy can both run; removing handlers that are already gone is
        // harmless for C# events.
        UnsubscribeEvent();
    }

    private void OnDestroy()
    {
        UnsubscribeEvent();
    }

    #endregion

    #region Methodss

    private void subscribeEvent()
    {
        EasyTouch.On_Drag += On_Drag;
        EasyTouch.On_DragStart += On_DragStart;
        EasyTouch.On_DragEnd += On_DragEnd;

        // Setting both fields to Lock makes EveryFrames see no change on enable, so no state setup
        // runs until a drag starts.
        spineAnimationState = SpineAnimationState.Lock;
        cullentState = spineAnimationState;
    }

    private void UnsubscribeEvent()
    {
        EasyTouch.On_Drag -= On_Drag;
        EasyTouch.On_DragStart -= On_DragStart;
        EasyTouch.On_DragEnd -= On_DragEnd;
    }

    /// <summary>
    /// ドラッグ開始
    /// </summary>
    /// <param name="gesture">Gesture.</param>
    private void On_DragStart(Gesture gesture)
    {
        LogHelper.Log("On_DragStart : " + gesture.fingerIndex);

        // A second finger that starts dragging while one already owns the drag is ignored.
        if (-1 < currentFingerIndex)
        {
            return;
        }

        currentFingerIndex = gesture.fingerIndex;

        // Called with no argument, this sets all wind forces to 0.
        addForce();

        Vector3 position = gesture.GetTouchToWorldPoint(gesture.pickedObject.transform.position);

        // Offset between the touch point and this object, kept so the object does not jump to the
        // finger; e.g. touch (2,3,0) with the object at (0,1,0) gives (2,2,0).
        deltaPosition = position - transform.position;


        spineAnimationState = SpineAnimationState.Start;
        skeletonAnim.AnimationName = AnimationName_Update;

        AMInvoke(PlayStagingSE, 0, "gacha_press_button");
    }

    /// <summary>
    /// ドラッグ中
    /// </summary>
    /// <param name="gesture">Gesture.</param>
    private void On_Drag(Gesture gesture)
    {
        // Drag events from fingers other than the one that started the drag are ignored.
        if(gesture.fingerIndex != currentFingerIndex) return;

        // ドラッグ完了したらドラッグは完全に無効
        if (spineAnimationState == SpineAnimationState.Complete)
        {
            return;
        }

        if (gesture.swipe == EasyTouch.SwipeDirection.Other)
        {
            return;
        }
        else if (
               gesture.swipe == EasyTouch.SwipeDirection.Left
            || gesture.swipe == EasyTouch.SwipeDirection.Right
            || gesture.swipe == EasyTouch.SwipeDirection.Up
            || gesture.swipe == EasyTouch.SwipeDirection.UpLeft
            || gesture.swipe == EasyTouch.SwipeDirection.UpRight
            )
        {
            // Left, right and upward swipes cancel the lift: back to idle and Lock, and this event
            // does not move the object; other directions, such as downward ones, fall through.
            spineAnimationState = SpineAnimationState.Lock;
            skeletonAnim.AnimationName = AnimationName_Start;

            return;
        }


        // スワイプ移動する物体の取得
        Vector3 position = gesture.GetTouchToWorldPoint(gesture.pickedObject.transform.position);

        // 移動する物体の位置を設定
        transform.position = position - deltaPosition;
    }

    /// <summary>
    /// ドラッグ完了
    /// </summary>
    private void On_DragEnd(Gesture gesture)
    {
        if(gesture.fingerIndex != currentFingerIndex) return;

        // Frees the drag so the next On_DragStart can claim a finger.
        currentFingerIndex = -1;

        addForce();
        LogHelper.Log("On_DragEnd");

        // The object always snaps back to the world origin on release, whatever the outcome.
        transform.position = Vector3.zero;

        // Complete means the lift animation finished while the finger was still down; only that
        // case moves on to the next timeline and the gacha start.
        if (spineAnimationState == SpineAnimationState.Complete)
        {
            skeletonAnim.AnimationName = AnimationName_Complete;
            spineAnimationState = SpineAnimationState.NextTimeline;

            AMInvoke(PlayStagingSE, 0, "gacha_press_button");

            StartDragAnimation();
        }
        else
        {
            // A release before completion cancels the lift and plays the close sound.
            skeletonAnim.AnimationName = AnimationName_Start;
            spineAnimationState = SpineAnimationState.Lock;

            AMInvoke(PlayStagingSE, 0, "ui_close");
        }
    }

    /// <summary>
    /// ドラッグ開始時の演出
    /// </summary>
    private void StartDragAnimation()
    {
        // Stopping touch handling here means no further drags can restart or cancel the sequence
        // after the gacha has begun.
        UnsubscribeEvent();

        skeletonAnim.AnimationName = AnimationName_NextTimeline;

        if (ShakeTimeParticle)
        {
            ParticleActivation pa = ShakeTimeParticle.GetComponent<ParticleActivation>();
            if (pa)
            {
                // Turns off emission on the shake particle that OnCompleteSpineAnim started.
                pa.SetEnableEmittion(false);
            }
        }

        // ガチャ開始
        switch (_GachaType)
        {
            case GachaType.RareGacha:
                {
                    // Looks up the scene controller by the object name "CS" each time; a GachaType
                    // value with no case starts nothing.
                    SceneGacha2 scene = GameObject.Find("CS").GetComponent<SceneGacha2>();
                    scene.StartAnimation();
                }
                break;

            case GachaType.Tutorial:
                {
                    // チュートリアル　タップエリアを切る
                    SceneGacha2_forTutorial_A scene = GameObject.Find("CS").GetComponent<SceneGacha2_forTutorial_A>();
                    scene.StartAnimation();
                }
                break;
        }
    }

    #endregion

    #region MonoBehaviour functions

    private void Update()
    {
        EveryFrames();
    }

    #endregion
    

    #region Spine アニメーション

    public SkeletonAnimation skeleton
    {
        get { return skeletonAnim; }
    }

    // Use this for initialization
    void Start()
    {
        // Subscribes once at Start so OnCompleteSpineAnim runs whenever the Spine track finishes
        // an animation.
        skeleton.state.Complete += OnCompleteSpineAnim;

        skeleton.loop = false;
    }

    /// <summary>
    /// 待ち上げアニメーション完了
    /// </summary>
    private void OnCompleteSpineAnim(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        skeleton.loop = false;

        // Only the end of the lifting animation promotes the state to Complete and starts the
        // shake and particle effects.
        if (state.ToString() == AnimationName_Update)
        {
            skeletonAnim.AnimationName = AnimationName_Complete;
            spineAnimationState = SpineAnimationState.Complete;

            AMInvoke(PlayStagingSE, 0, "gacha_charge");

            // 画面揺らし演出始める
            if (ShakeGameObject)
            {
                // A new CameraShakeScript is added to the shake object on each completion and
                // given the configured offset and duration.
                CameraShakeScript cameraShakeScript = ShakeGameObject.AddComponent<CameraShakeScript>();
                //縦、横、時間、ディレイ
                cameraShakeScript.SetVibration(ShekeOffset, ShakeTime);
            }

            // 画面揺らしパーティクル再生
            if (ShakeTimeParticle)
            {
                ParticleActivation pa = ShakeTimeParticle.GetComponent<ParticleActivation>();
                if (pa)
                {
                    pa.PlayOneShot(true);
                }
            }
        }
    }

    /// <summary>
    /// スパイン アニメーションのステートごとに処置
    /// </summary>
    private void EveryFrames()
    {
        // Runs the state's setup only when the state differs from the last handled one, so
        // repeated frames in the same state do nothing.
        if(spineAnimationState != cullentState)
        {
            cullentState = spineAnimationState;
                
            switch (spineAnimationState)
            {
                case SpineAnimationState.Start:
                    {
                        skeletonAnim.timeScale = 1 * timeScaleSizeRate;
                    }
                    break;
                case SpineAnimationState.Update:
                    {
                        skeletonAnim.timeScale = 1 * timeScaleSizeRate;
                        AMInvoke(PlayStagingSE, 0, "ui_add");

                        addForce(forceMAX);
                    }
                    break;
                case SpineAnimationState.Pause:
                    {
                        // A time scale of 0 freezes the Spine animation in place, and the wind is
                        // reset to 0.
                        skeletonAnim.timeScale = 0;
                        addForce();
                    }
                    break;
                case SpineAnimationState.Complete:
                    {
                        // Do Nothing.
                    }
                    break;

                case SpineAnimationState.Lock:
                    {
                        skeletonAnim.timeScale = 1 * timeScaleSizeRate;
                        // Re-applies the idle animation, covering transitions to Lock that come
                        // from any code path.
                        skeletonAnim.AnimationName = AnimationName_Start;
                    }
                    break;

                case SpineAnimationState.NextTimeline:
                    {
                        skeletonAnim.timeScale = 1 * timeScaleSizeRate;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// 風追加
    /// </summary>
    private void addForce(float force = 0)
    {
        // Sets the same force on the X axis of the first list and the Y axis of the second, so
        // both directions always move together.
        foreach (GameObject go in goListForceX)
        {
            TimelineWindCollider twc = go.GetComponent<TimelineWindCollider>();
            twc.forceX = force;
        }

        foreach (GameObject go in goListForceY)
        {
            TimelineWindCollider twc = go.GetComponent<TimelineWindCollider>();
            twc.forceY = force;
        }
    }


    #endregion


    /// <summary>
    /// Lifecycle of the lift: Lock is idle, Start is dragging, Complete means lifted, and
    /// NextTimeline means the gacha has been handed off.
    /// </summary>
    public enum SpineAnimationState:int
    {
        Start = 0,
        Update,
        Pause,
        Complete,
        Lock,
        NextTimeline,
    }


    [SerializeField]
    private enum GachaType:int
    {
        RareGacha = 0,
        Tutorial,
    }
}

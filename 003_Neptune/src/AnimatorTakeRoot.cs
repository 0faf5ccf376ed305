/// <summary>
/// name : AnimatorTakeRoot
/// ============================================================
/// Animator配下にセットしているAnimatorTakeコンポーネントを有する
/// ゲームオブジェクトを管理しているクラス
/// ============================================================
/// </summary>
using UnityEngine;

public class AnimatorTakeRoot : MonoBehaviour {
  /// <summary>
  /// The opening class finds its cameras by object name instead of through goCameraMAIN,
  /// goCameraBACK or goCameraFRONT. As public MonoBehaviour fields, these are serialized by Unity
  /// and can be assigned in the editor.
  /// </summary>
  public GameObject goAnimatorRoot;
  public GameObject goAnimatorActor;
  public GameObject goCranePosition;
  public GameObject goCraneAngleY;
  public GameObject goCraneAngleX;
  public GameObject goCameraMAIN;
  public GameObject goCameraBACK;
  public GameObject goCameraFRONT;
  public GameObject goSpriteWhiteAdd;
  public GameObject goSpriteBlack;
  public GameObject goSpriteBlackMain;
  public GameObject goAnimatorDirectionalLight;
  public GameObject goUICameraSpriteWhiteAdd;
}

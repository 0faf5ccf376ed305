/*
 * Shows the shutter effect once the shutter is in place: each frame it checks that the composite
 * toggle is in state 4 and that both halves lie within 568 units of the centre (upper y at most
 * 568, lower y at least -568), then activates the effect.
 */
using UnityEngine;

/// <summary>
/// GVG用のシャッターアニメーション
/// </summary>
public class UIAnimationGVGBattleEndShutter : MonoBehaviour 
{
	[SerializeField]
	public GameObject 			Count0 = null;			// 0秒カウンター
	[SerializeField]
	public GameObject			ObjQuestClose = null;	// 楽屋
	[SerializeField]
	public GameObject			ObjQuestOpen = null;	// バトル

	[SerializeField]
	private GameObject 					TexUpper = null;		// シャッター上
	[SerializeField]
	private GameObject 					TexDowner = null;		// シャッター下
	[SerializeField]
	private UICompositeToggle 			shutterToggle = null;	// シャッター用トグル

	[SerializeField]
	private GameObject 					ShutterEffect = null;	// 開いたときのシャッターエフェクト

	// GVGトップボタンが押された。
	private void OnClick_GuildTopButton()
	{
		RsGUIManager.ReqScreen( "Guild/UIScreenGuildTop", true, false, false, null );
	}
	void Update() {
		if(shutterToggle.indexValue==4){
			// The activeSelf check means the effect is switched on once, and later frames skip it
			// while it stays active.
			if(!ShutterEffect.activeSelf){
				if(TexUpper.transform.localPosition.y <= 568){
					if(TexDowner.transform.localPosition.y >= -568){
						ShutterEffect.SetActive(true);
					}
				}
			}
		}
	}
}

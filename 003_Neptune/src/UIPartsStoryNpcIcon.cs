/*
 * Builds one NPC selection icon. Init loads the NPC's button texture asynchronously by name,
 * clears the selected look, and stores the callback and list index. A click reports that index
 * back through the delegate. SetSelect trades the button tween for a glow sprite.
 */
using UnityEngine;

public class UIPartsStoryNpcIcon : MonoBehaviour {

    public delegate void IconEnableDelegate(int index);

	#region SerializeField
	[SerializeField]
	private UITexture iconTexture;
	[SerializeField]
	private UIButtonTween buttonTween;
	[SerializeField]
	private UISprite buttonGlow;
	#endregion

	#region private var
	// 選択時ボタン処理
	private IconEnableDelegate del;
	private int npcId;
	private int index;
	#endregion

	public void Init(IconEnableDelegate del, string npcName, int index) {
		RsSingleton<RsAssetManager>.Instance.LoadStoryNpcButton(npcName,(texture)=>{
            iconTexture.mainTexture = texture;
        },false);
		SetSelect(false);
		this.del = del;
		this.index = index;
	}

	public void SetSelect(bool isSelect) {
		UISupporter.SetEnableButtonTween(buttonTween,!isSelect);
		buttonGlow.gameObject.SetActive(isSelect);
	}

	public void OnClick_Npc() {
		if(del != null) {
			del(index);
		}
	}
}

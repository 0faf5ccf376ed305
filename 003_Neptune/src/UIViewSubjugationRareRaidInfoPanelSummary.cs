/*
 * Holds public serialized references to a rare raid icon toggle, its texture and an appear marker;
 * there is no logic.
 */
using UnityEngine;


public class UIViewSubjugationRareRaidInfoPanelSummary : UnityEngine.MonoBehaviour
{
    [SerializeField]
    public UICompactToggle toggleIcon;         // レアレイドアイコンを切り替えるためのやつ
	[SerializeField]
	public UITexture textureRareRaidIcon;         // レアレイドアイコン

	[SerializeField]
	public GameObject objectAppearIcon;         // NEW！！

}

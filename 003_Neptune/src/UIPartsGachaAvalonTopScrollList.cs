/*
 * Top scroll card of the gacha screen; SetView shows the New and Raid badges from their flags and
 * always turns CardShine on.
 */
using UnityEngine;

public class UIPartsGachaAvalonTopScrollList : MonoBehaviour
{
	[SerializeField] public SkeletonAnimation SkelAnim;
	[SerializeField] private UITexture TextImage;
	[SerializeField] private UITexture Card;
	[SerializeField] private GameObject Icon_New;
	[SerializeField] private GameObject Icon_Raid;
	[SerializeField] public GameObject CardShine;
	[SerializeField] private UITexture CardDetails;
	public int AvatarId;
	public bool IsNew;
	public bool IsRaid;

	public void SetView()
	{
		Icon_New.SetActive(IsNew);
		Icon_Raid.SetActive(IsRaid);
		CardShine.SetActive(true);
	}
}

/*
 * Shows one card slot in the SR ten-draw result. SetView looks up local data using the zero-based
 * location plus one, records its card id as imageId, and loads the card icon into the texture
 * asynchronously. The card effect set is always hidden. If no data exists for the location, the
 * texture and imageId stay as they were.
 */
#region Namespaces

using UnityEngine;

#endregion // Namespaces

public class UIPartsGachaSR10List : UIParts {

	#region Member

	[SerializeField]
	private UITexture textureCard;

	[SerializeField]
	private GameObject cardFxSet;

	[SerializeField]
	private UICompositeToggle toggleCardFx;

	[SerializeField]
	private ParticleSystem fxKira;

	[HideInInspector]
	public int imageId;

	[HideInInspector]
	public int locationId;

	[HideInInspector]
	public bool isKira;

	#endregion // Member
	
	#region Constructor
	
	#endregion // Constructor

	#region UnityMethod
	#endregion // UnityMethod

	#region Method

	public void SetView(int locationId)
	{
		LogHelper.Log("GachaSR10 : locationId : " + locationId);
		LocalGachaSR10Data data = masterDataManager.Instance.GetLocalGachaSR10Data(locationId + 1);
		if (data != null) {
			imageId = (int)data.CardId;
		
			LogHelper.Log("GachaSR10 : data.CardId : " + data.CardId);
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(
				data.CardId,
				textureCard,
				delegate (Texture2D x) {
					textureCard.mainTexture = x;
				}
			);
		}

		cardFxSet.SetActive(false);
	}
	
	#endregion // Method

}

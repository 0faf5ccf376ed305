/*
 * Loads a ticket icon into textureIcon whenever TicketId changes, choosing the loader by id range.
 */
using UnityEngine;

public class UIViewJobAvatarTicketSummary : MonoBehaviour
{
	[SerializeField]
	private UITexture textureIcon;

	[SerializeField]
	private int _ticketId = -1;
	public int TicketId
	{
		get
		{
			return _ticketId;
		}
		set
		{
			if( _ticketId != value )
			{
				_ticketId = value;
				ApplyParam();
			}
		}
	}
	/// <summary>
	/// Read when TicketId is applied, so it must be set before TicketId to take effect.
	/// </summary>
	public int CategoryId;

	private void ApplyParam()
	{
		if (textureIcon) {
            // Ids 50 through 57 inclusive use the item icon loader; all others use the
            // category-based asset loader.
            if (TicketId < 50 || TicketId > 57)
            {
                AssetSupport.LoadAsync(textureIcon, (masterDataManager.eAssetCategory)CategoryId, TicketId, delegate (Texture2D x)
                {
                    textureIcon.mainTexture = x;
                }, null);
            }
            else
            {
                RsSingleton<RsAssetManager>.Instance.LoadItemIconNoFlameAsync(TicketId, delegate (Texture2D x)
                {
                    textureIcon.mainTexture = x;
                });
            }
		}			
	}
}

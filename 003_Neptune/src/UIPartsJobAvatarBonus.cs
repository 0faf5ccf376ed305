/*
 * Passes a job id and an avatar id straight to the job summary view.
 */
using UnityEngine;

public class UIPartsJobAvatarBonus : MonoBehaviour
{
	[SerializeField]
	private UIViewMyJobSummary		viewMyJobSummary;

	// 角色・システムアバター設定
	public void Initialize( int JobId, int AvatarId )
	{
		this.viewMyJobSummary.SetJobAndAvatarId( JobId, AvatarId );
	}

}

using UnityEngine;

/// <summary>
/// タイムライン(Render)
/// </summary>
public class TimelineRenderEnabled : MonoBehaviour {
	/// <summary>
	/// Active the specified go and isEnabled.
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="isEnabled">If set to <c>true</c> is enabled.</param>
	public void Active(GameObject go , bool isEnabled) 
	{
			if (go == null)
					return;

			// Passing true includes inactive children, so renderers under disabled objects are
			// switched too and show once their object is activated.
			MeshRenderer[] renderers = go.GetComponentsInChildren<MeshRenderer> (true);

			if (renderers == null)
					return;

			foreach (MeshRenderer renderer in renderers) {
					renderer.enabled = isEnabled;
			}
	}
}

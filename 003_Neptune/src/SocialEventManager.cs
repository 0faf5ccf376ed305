/// <summary>
/// Keeps one static event: ExecuteSocialDataChange raises it only when it has subscribers, and
/// OnDestroy clears them all.
/// </summary>
public class SocialEventManager : RsSingleton<SocialEventManager> {
	public static event System.Action OnSocialDataChanged;

	public static void ExecuteSocialDataChange() {
		if (OnSocialDataChanged != null)
			OnSocialDataChanged();
	}

	void OnDestroy() {
		OnSocialDataChanged = null;
	}
}

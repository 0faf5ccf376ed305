/// <summary>
/// Forwards Unity's Awake, Start and Update messages to protected virtual hooks that subclasses
/// override, so derived components can add setup and per-frame logic without redeclaring the Unity
/// message methods.
/// </summary>
public class ColosseumBase : UnityEngine.MonoBehaviour {
	//==================================================================
	#region Awake・Start・Update・OnDestroy

	private void Awake() {
		OnAwake();
	}

	protected virtual void OnAwake() {
	}

	private void Start() {
		OnStart();
	}
	
	protected virtual void OnStart() {
	}

	private void Update() {
		OnUpdate();
	}

	protected virtual void OnUpdate() {
	}

	private void Destroy() {
		OnDestroy();
	}

	protected virtual void OnDestroy() {
	}

	#endregion
	//==================================================================
}

using UnityEngine;

/// <summary>
/// プリセットデータを保持するアセット
/// </summary>
public class BasePresetAsset<T> : ScriptableObject where T : BasePresetData<T>
{
	public T value;
}

using UnityEngine;

/// <summary>
/// An asset that holds one preset's data.
/// </summary>
public class BasePresetAsset<T> : ScriptableObject where T : BasePresetData<T>, new()
{
	public T value = new T();
}

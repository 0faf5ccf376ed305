using System;

/// <summary>
/// プリセットデータの基底. A preset copies the items it enables onto another preset.
/// </summary>
[Serializable]
public abstract class BasePresetData<T> where T : BasePresetData<T>
{
	public abstract void ApplyTo(T o, bool isCopy = false);

	public abstract bool IsEqual(T o);
}

using System;

/// <summary>
/// Base of a preset's data: copied onto another preset, and compared with one.
/// </summary>
[Serializable]
public abstract class BasePresetData<T> where T : BasePresetData<T>
{
	/// <summary>
	/// Copies this preset's enabled fields onto _o, or every field with _isCopy.
	/// </summary>
	public abstract void ApplyTo(T _o, bool _isCopy = false);

	public abstract bool IsEqual(T _o);
}

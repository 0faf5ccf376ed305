/// <summary>
/// Whether a preset carries a field: only enabled fields are copied to and compared with another
/// preset.
/// </summary>
public enum RsPresetEnable
{
	Disable,
	Enable,
}

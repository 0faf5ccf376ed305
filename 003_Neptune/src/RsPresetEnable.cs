/// <summary>
/// プリセットの項目を上書きするかどうか. 0, the default, leaves the item as it is.
/// </summary>
public enum RsPresetEnable
{
	Enable = 1,
}

/// <summary>
/// Pairs a bit status id with an unsigned 32-bit status value.
/// </summary>
public class uBitStatusList : APIResponseBase
{
	public int bitStatusId { get; set; }

	public uint status { get; set; }
}

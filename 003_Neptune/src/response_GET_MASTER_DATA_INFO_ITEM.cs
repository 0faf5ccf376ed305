/*
 * One table's name and version, copied into a new MasterDataVersionInfo on request.
 */
using System;

public class response_GET_MASTER_DATA_INFO_ITEM : response_BASE
{
	public string tableName;

	public int version;

	public MasterDataVersionInfo CreateMasterDataVersionInfo()
	{
		return new MasterDataVersionInfo
		{
			TableName = this.tableName,
			Version = this.version
		};
	}

	public override void DumpLog()
	{
		base.DumpLog();
	}
}

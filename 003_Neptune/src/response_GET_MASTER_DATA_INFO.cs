/*
 * A response with the master data version entry and a list of per-table versions.
 * CreateMasterDataVersionInfoDict turns the list into a map keyed by table name, converting each
 * item through its own CreateMasterDataVersionInfo.
 */
using System.Collections.Generic;

public class response_GET_MASTER_DATA_INFO : response_BASE
{
	public response_VERSION_INFO versionManagerMaster;

	public List<response_GET_MASTER_DATA_INFO_ITEM> dataVersionList;

	public Dictionary<string, MasterDataVersionInfo> CreateMasterDataVersionInfoDict()
	{
		Dictionary<string, MasterDataVersionInfo> dictionary = new Dictionary<string, MasterDataVersionInfo>();
		using (List<response_GET_MASTER_DATA_INFO_ITEM>.Enumerator enumerator = this.dataVersionList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				response_GET_MASTER_DATA_INFO_ITEM current = enumerator.Current;
				MasterDataVersionInfo masterDataVersionInfo = current.CreateMasterDataVersionInfo();
				// A duplicate table name throws, because Dictionary.Add rejects existing keys.
				dictionary.Add(masterDataVersionInfo.TableName, masterDataVersionInfo);
			}
		}
		return dictionary;
	}

	public override void DumpLog()
	{
		base.DumpLog();
	}
}

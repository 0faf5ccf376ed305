using System;
using UnityEngine;

/// <summary>
/// マスターデータ1テーブル分の読み込み設定: the table name, the load stage it belongs to and what
/// to do with the loaded object.
/// </summary>
public class MasterSetting
{
	public string MasterName { get; private set; }
	public masterDataManager.LoadMasterType MasterType { get; private set; }
	public Action<ScriptableObject> LoadedAction { get; private set; }

	/// <summary>
	/// Set once the table has been loaded; a reload loads it again anyway.
	/// </summary>
	public bool Loaded { get; set; }

	/// <summary>
	/// The older form of an entry: the table's type, the manager's list field it fills and its data file.
	/// </summary>
	public masterDataManager.LoadMasterType Type { get; set; }
	public string TypeMasterDataElementName { get; set; }
	public string JsonFilePath { get; set; }
	public bool IsStreamFile { get; set; }
	public bool IsEncrypt { get; set; }
	public bool ClearAndAdd { get; set; }

	public MasterSetting()
	{
	}

	public MasterSetting(string masterName, masterDataManager.LoadMasterType masterType, Action<ScriptableObject> loadedAction)
	{
		MasterName = masterName;
		MasterType = masterType;
		LoadedAction = loadedAction;
	}
}

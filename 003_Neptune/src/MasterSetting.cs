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

	public MasterSetting(string masterName, masterDataManager.LoadMasterType masterType, Action<ScriptableObject> loadedAction)
	{
		MasterName = masterName;
		MasterType = masterType;
		LoadedAction = loadedAction;
	}
}

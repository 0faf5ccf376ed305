using System.Collections.Generic;

/// <summary>
/// ミッション情報
/// スマートホンアプリデザイン_0418.xlsx に基づいて制作しています。
/// </summary>
public class UIMission
{
	/// <summary>
	/// ドロップ設計値
	/// </summary>
	public static Dictionary<int, uMissionNormalDetailList> dicMissionData = null;

	/// <summary>
	/// MissionIDを取得する
	/// </summary>
	/// <param name="type">ミッション分類タイプ</param>
	/// <returns>ミッションID</returns>
	public static int GetMissionCategoryId(NormalMissionCategoryData.MISSION_TYPE type)
	{
		// ミッション分類マスターを取得
		var category = masterDataManager.Instance.MasterMissionCategoryList.Find(x => x.MissionType == type);
		// Find returns the first category with this type, so if several share a type, the first
		// one in the master list wins.
		if (category != null)
		{
			return category.NormalMissionCategoryId;
		}

		// 0 means no category has this type; callers must treat 0 as "not found", not as a real
		// ID.
		return 0;
	}

	/// <summary>
	/// MissionTypeを取得する
	/// </summary>
	/// <param name="categoryId">カテゴリID</param>
	/// <returns>ミッション分類タイプ</returns>
	public static NormalMissionCategoryData.MISSION_TYPE GetMissionType(int categoryId)
	{
		// ミッション分類マスターを取得
		var category = masterDataManager.Instance.MasterMissionCategoryList.Find(x => x.NormalMissionCategoryId == categoryId);
		if (category != null)
		{
			return category.MissionType;
		}

		// NONE is returned for an unknown category ID, so callers can tell a missing category from
		// a real type.
		return NormalMissionCategoryData.MISSION_TYPE.NONE;
	}
}

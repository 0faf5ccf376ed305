using UnityEngine;

public partial class BattleManager : RsSingleton<BattleManager>
{
	/// <summary>
	/// Each step is its own bit, as in TutorialBattleManager.InitStep.
	/// </summary>
	public enum InitStep
	{
		None			= 0,
		API				= 1 << 0,
		Init2D			= 1 << 1,
		Init2D_AfterAPI = 1 << 2,
		Init3D			= 1 << 3,
		InitPlayer		= 1 << 4,
		InitEnemy		= 1 << 5,
		ALL_DONE		= API | Init2D | Init2D_AfterAPI | Init3D | InitPlayer | InitEnemy,
	}

	public enum QUEST_STATE
	{
		NONE = 0,
		INIT,
		MOVE,
		APPEAR,
		ENEMY_BATTLE,
		ATTACK_END,
		CLEAR,
	}

	/// <summary>
	/// The value is sent to the server as the door point request's actionData2.
	/// </summary>
	public enum eDOOR_POINT_RESULT
	{
		FILURE = 0,				// クリアせずに終わる
		DOORCLEAR_OR_RETIRE,	// クリア・リタイア
		LOSE,					// 敗北
	}
}

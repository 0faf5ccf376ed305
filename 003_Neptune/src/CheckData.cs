/// <summary>
/// データチェック
/// </summary>
public class CheckData {
	/// <summary>
	/// Error codes are grouped by tens: 1 to 6 for shortages and locks, 10 to 14 for invalid
	/// targets, 20 to 24 for limits, 30 to 32 for party cost, and 97 to 99 for general failures.
	/// </summary>
	public enum ERROR {
		/// <summary>
		/// 0 is the enum default, so an unset ERROR reads as NONE.
		/// </summary>
		NONE = 0,
		/// <summary>スタミナ不足</summary>
		NO_STAMINA = 1,
		/// <summary>ゲームマネー不足</summary>
		NO_GAME_MONEY = 2,
		/// <summary>魂不足</summary>
		NO_STAR_PIECE = 3,
		/// <summary>ギルドポイント不足</summary>
		NO_FRIEND_POINT = 4,
		/// <summary>精霊がいない</summary>
		NO_MONSTER = 5,
		/// <summary>精霊がロックされている</summary>
		LOCKED_MONSTER = 6,
		
		/// <summary>NPCIDがない場合</summary>
		INVALID_FRIEND = 10,

		/// <summary>精霊IDが存在しないパターン</summary>
		INVALID_MONSTER = 11,
		/// <summary>ガチャが存在しないパターン</summary>
		INVALID_GACHA = 12,
		/// <summary>パーティ不正</summary>
		INVALID_PARTY = 13,
		/// <summary>無制限書庫が不正(フレンドやギルド、精霊IDが不正)な場合</summary>
		INVALID_DUNGEON = 14,


		/// <summary>NPCの場合</summary>
		LIMIT_FRIEND = 20,

		/// <summary>精霊が多い</summary>
		LIMIT_MONSTER = 21,

		/// <summary>精霊が多い</summary>
		MAX_MONSTER_MAX = 22,

		/// <summary>スタミナが多い</summary>
		MAX_STAMINA = 23,

		/// <summary>BPが多い</summary>
		MAX_BP = 24,

		/// <summary>コストオーバー</summary>
		PARTY_COST_OVER = 30,

		/// <summary>進化でバトル時のパーティ編成オーバー</summary>
		PARTY_COST_OVER_BY_EVOLUTION = 31,
		
		/// <summary>強化でバトル時のパーティ編成オーバー</summary>
		PARTY_COST_OVER_BY_FUSION = 32,
		
		/// <summary>データの整合性が無い場合</summary>
		DATA_LOGICAL = 97,

		/// <summary>不正パラメータの場合</summary>
		INVALID_PARAM = 98,

		/// <summary>その他のエラー</summary>
		OTHER = 99,

	}
	
	/// <summary>進化の種類</summary>
	enum EVOLUTION_TYPE{
		/// <summary>精霊の通常進化</summary>
		NORMAL = 0,
		/// <summary>精霊のスキル進化</summary>
		SKILL = 1,
	}

	/// <summary>
	/// This is a private static field, not a const, so code in this class can reassign it.
	/// </summary>
	private static int PARTY_ID_START = 1;
}

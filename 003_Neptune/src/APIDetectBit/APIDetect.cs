using System;


//! <summary>
//! 検知情報を保持するビットフラグ
//! この配下にビットを定義し、状態保持に使えるようにする
//! </summary>
namespace APIDetectBit{
	//! 世界関係
	class World{
		//! 回数制限に到達
		public static readonly int COUNTSTOP = 0x1;
	}
	//! ストーリー関係
	class Story{
		//! 回数制限に到達
		public static readonly int COUNTSTOP = 0x1;
	}
	//! 魔法大会（闘技場）関係
	class Colosseum {
		//! 昇格戦に入ったか
		public static readonly int PROMO_START = 0x1;
		//! 昇格戦に負けてしまい出禁中か
		public static readonly int PROMO_LOSE = 0x2;
		//! エクスカリバー演出を見たか
		public static readonly int WATCHED_EXCALIBUR_MOVIE = 0x4;
		//! かつ、エクスカリバー演出をスキップせずに見たか、簡易リザルトまでの画面遷移
		public static readonly int WATCHED_EXCALIBUR_MOVIE_AFTER = 0x8;
	}

};


/// <summary>
/// Reads detection flags from the last APIResponseSystemDetectGet held by masterDataManager.
/// </summary>
public class APIDetect {

	//! <summary>
	//! 検知した機能区別用ID
	//! </summary>
    public enum CATEGORY : int {
		/// <summary>
		/// Values are sent as category IDs and must match the server's numbering.
		/// </summary>
		GUILD = 1,
		RAID = 2,
		WORLD = 3,
		STORY = 4,
		COLOSSEUM = 5,
		COLOSSEUM_LEAGUE_VERSION = 1001,
		HOME = 6,
		QUEST = 7,
		COMPANY = 8,
	};
    
	//! <summary>
	//! 指定の機能にて検知した内容を確認する
	//! </summary>
	//! <param name="categoryId">機能種別指定</param>
	//! <param name="bit">検知内容を確認するためのビットフラグ</param>
	//! <returns>true : 検知有り, false : 検知無し</returns>
	public static bool IsDetect( CATEGORY categoryId, int bit ){
		//! 受信済み検知情報を取得
		APIResponseSystemDetectGet detectGet = masterDataManager.Instance.SystemDetectGet;
		// Before any detection data has arrived, every query reports not detected.
		if (detectGet == null) {
			// そもそも受け取ってないので検知してないことにしとく
            return false;
		}

		// 指定の検知データを取得
		var track = detectGet.detectList.Find(x => x.categoryId == categoryId);
		// A category missing from the list also reports not detected.
		if (track == null) {
            return false;
		}

		//! 指定のビットが存在していて、それを取得する ( 長さが0なら存在しないと取得できない )
		return track.detectBits.Contains(bit);
	}
};

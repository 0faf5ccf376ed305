/*
 * Sends one integer monitorId, with the reply read as uUserMonitor. The class also defines named
 * int constants in separate numeric ranges; because they are const, their values are compiled into
 * every place that uses them, so changing one needs a rebuild of those users.
 */
using System;

public class APIRequestSystemUserMonitor : APIRequestBase
{
	public override string  activityId { get { return "000604"; } }
    public override Type    responseType { get { return typeof(uUserMonitor); } }	// 返り値さえあれば良い

    // 下記への数値異動
	public const int EXCALIBUR_MOVIE = 100025;						// エクスカリバー演出視聴
	public const int DAMOCLES_MOVIE = 100026;						// ダモクレス演出視聴
	public const int AFTER_TUTORIAL_COLOSSEUM = 101025;				// アフター演出以降チュートリアル魔法大会進入紹介終了
	public const int AFTER_TUTORIAL_HOME_AFTER_COLOSSEUM = 101026;	// アフター演出チュートリアルFから見て魔法大会を初めて終了
	public const int AFTER_TUTORIAL_FIRST_QUEST = 101027;			// アフター演出以降チュートリアル世界ステージ1調査開始地点打った時
	public const int AFTER_TUTORIAL_AFTER_MEET_SAKURA = 101028;		// アフター演出以降チュートリアル女帝戦終了
	public const int COLOSSEUM_SUBTUTORIAL_HALF = 101029;			//!< 魔法大会の中盤チュートリアルへ進んで対戦を開始したら
	public const int COLOSSEUM_SUBTUTORIAL_FINISH = 101030;			//!< 魔法大会の終盤チュートリアルへ進んで対戦を開始したら
	public const int GACHA_TOP = 300001;							// ガチャバナー視聴
	public const int SAKURA_ENCOUNTER = 400001;						// 闘う時
	public const int INVITED_REWARD = 500001;						// 招待報酬を受け取った時
	public const int INVITE_REWARD = 500002;						// 招待報酬を支払った時

	/// <summary>
	/// The only field sent; nothing in this class limits it to the constants above, so any int is
	/// accepted.
	/// </summary>
	public int monitorId;
}

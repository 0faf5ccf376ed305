using System;

/// <summary>
/// アバロンウォー 浄化
/// </summary>
public class APIRequestAvalonWarSavePurification : APIRequestQuestSaveBase {
	/// <summary>
	/// Activity code for the purification save; the response is parsed as
	/// APIResponseAvalonWarSavePurification.
	/// </summary>
	public override string activityId { get { return "AQ0091";} }
	public override Type responseType { get { return typeof(APIResponseAvalonWarSavePurification); } }
	/// <summary>1無料 2課金</summary>
	public int actionData1 ;
	/// <summary>ランク</summary>
	public int actionData2 ;
	/// <summary>敵数</summary>
	public int actionData3 ;

	/// <summary>
	/// 浄化ボタンの種類を設定
	/// </summary>
	/// <param name="isPay">ボタンが課金ボタンならtrue、無料ならfalse</param>
	public void SetHolywaterType(bool isPay){
		// 浄化ボタンを押した時の処理
		actionData1 = isPay ? 2:1;
	}

	/// <summary>
	/// 浄化結果のランク設定
	/// </summary>
	/// <param name="rank">浄化終了時に表示されるランク</param>
	public void SetRare(int rank){
		// Stored as actionData2; the rank is whatever the purification end screen shows.
		actionData2 = rank;
	}

	/// <summary>
	/// 浄化で１体消滅した結果の敵数を設定
	/// </summary>
	/// <param name="enemyNum">浄化で１体消滅した結果の敵数</param>
	public void SetEnemyNum(int enemyNum){
		// Count taken after one enemy has been removed, so 3 remaining before becomes 2 here.
		actionData3 = enemyNum;
	}
};

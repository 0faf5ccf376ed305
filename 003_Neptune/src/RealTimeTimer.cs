/*
 * A countdown timer driven by Time.realtimeSinceStartup, so it keeps counting while Time.timeScale
 * is 0. SetTimer stores the duration and StartTimer records the start time. Pause folds the
 * elapsed time into the saved remainder, Resume records a new start time, and GetLeftTime returns
 * the remaining seconds clamped between 0 and the duration. The fields use -1 to mean "not set".
 */
using UnityEngine;

//============================================================
//============================================================
//
// ゲームの停止に依存しない時間をカウントするタイマー
//
//============================================================
public class RealTimeTimer
{
	//============================================================
	//============================================================
	//
	// フィールド
	//
	//============================================================
	
	// ステータス
	private bool m_isEnable = false;
	
	// Time.realtimeSinceStartupによるタイマーの計測用
	private float m_realTimeSinceStartupSec = -1;

	// カウントダウン用に格納している現在の時間
	private float m_savedLeftTimeSec = -1;

	// カウントダウン用のカウントの最大値
	private float m_countDownMaxSec = -1;

	//============================================================
	//============================================================
	//
	// パブリック メソッド
	//
	//============================================================
	
	// タイマーのスタート
	public void StartTimer ()
	{
		// 機能のステータスをOnに切り替え
		m_isEnable = true;
		
		// 計測開始
		m_realTimeSinceStartupSec = Time.realtimeSinceStartup;
	}

	// カウントダウンの設定
	public void SetTimer ( float countDownTime )
	{
		// Setting the start time to 0 means an enabled timer would count from app start, so
		// StartTimer must follow SetTimer. For example, SetTimer(30), then StartTimer at 100 s,
		// then GetLeftTime at 110 s returns 20.
		m_realTimeSinceStartupSec = 0f;
		m_savedLeftTimeSec = countDownTime;
		m_countDownMaxSec = countDownTime;
	}
	
	// タイマーのポーズ ( 現在のステップを取得した後も使用することができます )
	public void Pause()
	{
		// 機能のステータスをOffに切り替え
		m_isEnable = false;
		
		// 一時停止を行う際は現在の値を保管
		//	StartTimerが実行されていない場合はスルー
		if( m_realTimeSinceStartupSec < 0 )
		{
			return;
		}
		
		// 一時停止を行う際は現在の値を保管
		//	SetTimerが実行されていない場合はスルー
		if( m_savedLeftTimeSec < 0 )
		{
			return;
		}
		
		// Continuing the example: a Pause at 112 s stores 30 − 12 = 18. After a Resume at 200 s,
		// GetLeftTime at 205 s returns 18 − 5 = 13.
		m_savedLeftTimeSec = Mathf.Clamp( m_savedLeftTimeSec - ( Time.realtimeSinceStartup - m_realTimeSinceStartupSec ), 0, m_countDownMaxSec );
	}

	// タイマーのレジューム
	public void Resume()
	{
		// 機能のステータスをOnに切り替え
		m_isEnable = true;

		// タイマーの再生が行われていなければアウト
		if( m_realTimeSinceStartupSec < 0 )
		{
			return;
		}
		
		// タイマーの再生が行われていなければアウト
		if( m_savedLeftTimeSec < 0 )
		{
			return;
		}
		
		// 再度開始のため現在の時間を格納しておく
		m_realTimeSinceStartupSec = Time.realtimeSinceStartup;
		
		// 処理の再開前に現在の数値を調べているため、そのまま
	}
	
	// リセット
	public void Reset()
	{
		// 機能のステータスをOffに切り替え
		m_isEnable = false ;
		
		// Returns all fields to the -1 values, so GetLeftTime returns 0 until SetTimer and
		// StartTimer run again.
		m_realTimeSinceStartupSec = -1;
		m_savedLeftTimeSec	= -1;
		m_countDownMaxSec = -1;
	}
	
	// タイマー取得 カウントダウン
	public float GetLeftTime ()
	{
		// タイマーが終了している場合は0
		if( m_realTimeSinceStartupSec < 0 )
		{
			return 0;
		}

		// カウントダウンの指定がされていなければ0
		if( m_savedLeftTimeSec < 0 )
		{
			return 0;
		}

		if( m_isEnable )
		{		
			// Computed fresh on each call and never stored; only Pause writes the remainder back.
			var clampTime = Mathf.Clamp( m_savedLeftTimeSec - ( Time.realtimeSinceStartup - m_realTimeSinceStartupSec ), 0, m_countDownMaxSec );
			
			return clampTime;
		}
		else
		{
			// 停止中は最後に保存した値を返す
			return m_savedLeftTimeSec;
		}
	}
}

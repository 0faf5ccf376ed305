/*
 * Wraps SoundManager so the timeline can drive staging sound effects: play once or looped, stop,
 * play on an exclusive queue, and preload or clear the cache. Each play logs a tag with the "se_"
 * prefix.
 */
using UnityEngine;
using System;

/// <summary>
/// タイムライン送信用(SE)
/// </summary>
public class TimelinePlayStagingSE : MonoBehaviour {

	public uint PlayStagingSE( string id ) {
		// The "se_" prefix is only for the log tag; SoundManager gets the id unchanged, and the
		// returned uint comes straight from SeStagingPlay.
		DebugSoundNameTag ( "se_" + id );

		return SoundManager.SeStagingPlay ( id , 1.0f , false );
	}

	public uint PlayLoopStagingSE ( string id )
	{
		DebugSoundNameTag ( "se_" + id );

		return SoundManager.SeStagingPlay ( id , 1.0f , true );
	}

	public void StoptagingSE( string id , float fadeTime ) {
		SoundManager.SeStagingStop ( id , 1.0f );
	}

	public void StopStagingSE ( string id )
	{
		SoundManager.SeStagingStop ( id , 1.0f );
	}


	public uint PlayStagingVoiceSE( int queueid , string id ) {
		DebugSoundNameTag ( "se_" + id );

		//排他制御を必要とされていることのために、Queueに、再生
		//すでにあるSEを止める
		SoundManager.SeQueueStop ( ( uint ) queueid , 0.0f );

		// The queue was stopped with a zero fade just before, so only this sound plays on that
		// queue id. The int is cast to uint, so a negative id wraps to a large value.
		return SoundManager.SeStagingQueuePlay ( ( uint ) queueid , id , 1.0f );
	}


	/// <summary>
	/// 指定した複数キャッシュ読み込み
	/// </summary>
	/// <param name="idList"></param>
	public void AddCacheStagingSEList ( string idList ) {
		if ( string.IsNullOrEmpty ( idList ) )
			return;

		// Example: "a,b" gives two cache calls, one for "a" and one for "b". A null or empty list
		// returns before any call.
		string[] ids = idList.Trim ().Split ( ',' );
		foreach ( string id in ids ) {
			SoundManager.SeStagingAddCache ( id );
		}
	}

	/// <summary>
	/// 指定を保存クリアする
	/// </summary>
	public void ClearCacheSE () {
		SoundManager.SeClearCache ();
	}

	private void DebugSoundNameTag ( string s ) {
		LogHelper.Log ( "Tag / " + s );
	}
}

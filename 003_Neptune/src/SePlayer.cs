/*
 * Plays sound effects through a fixed pool of AudioSource components taken from this object and
 * its children, turning each play request into an order kept in a per-queue list. FixedUpdate
 * first advances fades and releases on every pooled source, then drains the queues. Queue 0 runs
 * all its orders side by side, while any other queue runs only its head order and holds it until
 * no source of that queue is in use. Each order takes its clip from the cache or loads it
 * asynchronously, retrying failed loads, and then claims a free source. Start must run before any
 * play or stop call, since it builds the queues and the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// SE再生 
/// </summary>
public class SePlayer : RsSingleton<SePlayer> {

	/// <summary>
	/// Multiplies every source's volume in GetVolume; Start resets it to 1, overriding any value
	/// set beforehand.
	/// </summary>
	public float m_masterVolume;							//!< 一括ボリューム

	/// <summary>
	/// Base order record; only OrderCommandPlay instances are ever created, which is why
	/// OrderExecution casts every order to that type.
	/// </summary>
	private class OrderCommand {
		/// <summary>
		/// A play order starts at PlayGetAudioClip, moves to PlayGetWaitAudioClip while its clip
		/// loads, and drops to Wait for one second after a failed load before loading again.
		/// </summary>
		public enum Order {
			Wait,												//!< 待機
			PlayGetAudioClip,									//!< 再生(AudioClip取得開始)
			PlayGetWaitAudioClip,								//!< 再生(AudioClip取得待ち)
		}
		public Order	m_order;								//!< オーダー
		/// <summary>
		/// Seconds left in the Wait state, counted down by Time.deltaTime in OrderExecution.
		/// </summary>
		public float	waitTime;								//!< 待ち時間
		/// <summary>
		/// Failed loads so far; the fourth failure ends the order without playing.
		/// </summary>
		public int		retryCnt;								//!< リトライ回数
		public uint		m_uniqueId;								//!< ユニークID
		public string 	m_name; 	//!< 名前
	}

	private class OrderCommandPlay : OrderCommand {
		public uint			m_queueId;							//!< キューID
		public AudioClip 	m_clip;  	//!< AudioClip
		public float		m_volume;							//!< ボリューム
		/// <summary>
		/// Set true in the wait state once the clip is loaded with nonzero length, and left true
		/// when loading ended in error.
		/// </summary>
		public bool			m_isClipDone;						//!< 再生するクリップの有無
		/// <summary>
		/// Set when the fallback Resources.Load also returns null; the order then completes without
		/// playing.
		/// </summary>
		public bool			m_isError;							//!< クリップ取得エラーか
		public bool			m_loop;								//!< 再生ループするか
		/// <summary>
		/// Positions in seconds inside the clip; an end above 0 and above the start selects
		/// repeated range playback.
		/// </summary>
		public float		m_startTime;						//!< 再生処理開始タイム
		public float		m_endTime;							//!< 再生処理終了タイム
		
		public OrderCommandPlay(uint queueId, uint uniqueId, string name, float volume, bool loop, float startTime, float endTime ) {
			m_order			= Order.PlayGetAudioClip;			//!< オーダー
			m_clip 			= null;
			m_isClipDone	= false;
			m_name 			= name;
			m_loop			= loop;
			m_uniqueId		= uniqueId;							//!< ユニークID
			m_queueId		= queueId;							//!< キューID
			m_volume		= volume;							//!< ボリューム
			
			m_startTime		= startTime;
			m_endTime		= endTime;
		}
	}

	/// <summary>
	/// Last queue id handed out by GetQueueId; 0 is never returned because queue 0 is the shared
	/// parallel queue.
	/// </summary>
	private uint m_queueId;											//!< キューID
	private uint m_uniqueId;										//!< ユニークID
	
	private int m_resourceAudioSourceCount;							//!< リソースAudioSource数
	private ResourceAudioSource[] m_resourceAudioSources;			//!< リソースAudioSourceリスト

	/// <summary>
	/// Queue 0 is added in Start and never removed; other queues are created on first use and
	/// removed by FixedUpdate once empty.
	/// </summary>
	private Dictionary<uint, List<OrderCommand>> m_orderQueues;		//!< コマンド発行キュー
	private AudioClipCache m_audioClipCache;						//!> AudioClipCache

	/// <summary>
	/// One pooled AudioSource plus the fade, volume and ids of the sound it plays; m_isused marks
	/// it taken until playback ends or a stop completes.
	/// </summary>
	private class ResourceAudioSource {
		public bool				m_isused;						//!< 利用されているか
		public AudioSource 		m_audioSource;  				//!< AudioSource
		public string			m_audioName;					//!< オーディオ名
		/// <summary>
		/// m_fadeVolume runs from 0 to 1 and m_fadeDelta is its change per second: positive fades
		/// in, negative fades out, 0 holds.
		/// </summary>
		public float 			m_fadeDelta;  					//!< フェード量
		public float 			m_fadeVolume;  					//!< フェード数値
		public float			m_volume;						//!> ボリューム
		public uint				m_queueId;						//!< キューID
		public uint				m_uniqueId;						//!< ユニークID
		/// <summary>
		/// Real-time start used by CanSePlay to drop a same-name repeat within 0.04 s.
		/// </summary>
		public float 			m_PlayStartTime;  				//!< 再生した時間
		public bool				m_forceStop;					//!< 強制的にストップをかけるために使用
		public float			m_startTime;					//!< 再生処理開始タイム
		public float			m_endTime;						//!< 再生処理終了タイム
		private Coroutine		m_loopExtCoroutine = null;		//!< ループ再生Coroutine

		
		public bool IsPlay
		{
			get{
				return m_audioSource.isPlaying;
			}
		}
		
		public bool IsCustomLoop
		{
			get{
				// For example start 1 and end 3 gives true; such a source is not released by
				// Update while its AudioSource is briefly stopped, since the coroutine restarts
				// it.
				return 0 < m_endTime && m_startTime < m_endTime;
			}
		}

		/// <summary>
		/// Play の Summary 
		/// </summary>
		/// <param name="player"> プレイヤー </param>
		/// <param name="queueId">  キューID </param>
		/// <param name="uniqueId"> ユニークID </param>
		/// <param name="name"> 名前 </param>
		/// <param name="clip"> AudioClip </param>
		/// <param name="loop"> ループ再生の有無 </param>
		/// <param name="volume"> ボリューム </param>
		/// <param name="fadetime"> フェードタイム </param>
		/// <param name="startTime"> 開始位置 </param>
		/// <param name="endTime"> 終了位置 </param>
		public void Play(SePlayer player, uint queueId, uint uniqueId, string name, AudioClip clip, bool loop, float volume, float fadetime, float startTime, float endTime) {
			m_audioSource.clip = clip;
			m_audioSource.loop = loop;
			m_uniqueId = uniqueId;
			m_queueId = queueId;
			m_audioName = name;
			m_volume = volume;
			m_startTime = startTime;
			m_endTime = endTime;
			// A zero fade time starts at full level; otherwise the level rises from 0 by
			// 1/fadetime per second, e.g. 2 s gives 0.5 per second. OrderExecution always passes
			// 0.
			if(fadetime == 0){
				m_fadeDelta = 0f;
				m_fadeVolume = 1f;
			}else{
				m_fadeDelta = 1f / fadetime;
				m_fadeVolume = 0f;
			}
			if(clip != null)
			{
				if(endTime > 0 && endTime > startTime)
				{
					// With a range, the coroutine rather than this method seeks to the start and
					// starts playback.
					m_loopExtCoroutine = player.PlayLoopExtention(this);
				}else{
					m_audioSource.time = 0;
					m_audioSource.Play();
				}
			}
			m_audioSource.volume = GetVolume();
			m_isused = true;
			m_forceStop = false;
			// Real time keeps CanSePlay's 0.04 s window independent of Time.timeScale.
			m_PlayStartTime = Time.realtimeSinceStartup;
		}

		/// <summary>
		/// Stop の Summary 
		/// </summary>
		/// <param name="player"> プレイヤー </param>
		/// <param name="fadetime"> フェードタイム </param>
		public void Stop(SePlayer player, float fadetime) {
			if(!m_isused)
			{
				return;
			}
			
			// Makes a running range coroutine leave its loop; clearing the range below turns
			// IsCustomLoop false so Update can release the source after a fade-out.
			m_forceStop = true;
			
			if(m_loopExtCoroutine != null)
			{
				RsUtil.StopCoroutineSafe(player, m_loopExtCoroutine);
				m_endTime	= 0;
				m_startTime	= 0;
			}
			
			if(fadetime == 0){
				m_fadeDelta = 0f;
			}else{
				// The rate is scaled from the current level so it reaches 0 in fadetime seconds,
				// e.g. level 1 and 0.5 s gives -2 per second.
				m_fadeDelta = -(m_fadeVolume / fadetime);
			}
			// With no fade the source is stopped and freed at once; with a fade it stays in use
			// until Update brings the level to 0 and sees it no longer playing.
			if(m_fadeDelta == 0){
				m_fadeVolume = 0f;
				m_audioSource.Stop();
				m_audioSource.clip = null;
				m_isused = false;
			}
		}

		/// <summary>
		/// SetVolume の Summary 
		/// </summary>
		/// <param name="volume"> SEボリューム </param>
		public void SetVolume(float volume){
			if(!m_isused)
			{
				return;
			}
			// Only stored here; Update applies it to the AudioSource on its next call.
			m_volume = volume;
		}
		
		/// <summary>
		/// Update の Summary 
		/// </summary>
		public void Update() {
			if(!m_isused)
			{
				return;
			}

			// The level moves by m_fadeDelta times Time.deltaTime per call and is clamped to 0..1;
			// reaching 0 while fading out stops the AudioSource.
			if(m_fadeDelta >= 0){
				m_fadeVolume += m_fadeDelta * Time.deltaTime;
				if(m_fadeVolume >= 1){
					m_fadeVolume = 1;
					m_fadeDelta = 0f;
				}
			}else{
				m_fadeVolume += m_fadeDelta * Time.deltaTime;
				if(m_fadeVolume <= 0){
					m_fadeVolume = 0f;
					m_fadeDelta = 0f;
					m_audioSource.Stop();
				}
			}
			m_audioSource.volume = GetVolume();

			// リピート再生で無い場合
			if( !IsCustomLoop && !m_audioSource.isPlaying){
				m_isused = m_audioSource.isPlaying;
			}
		}
		
		/// <summary>
		/// GetVolume の Summary 
		/// </summary>
		/// <returns> SEボリューム </returns>
		private float GetVolume() {
			float v;
			if(m_fadeVolume >= 1){
				v = 1f;
			}else if(m_fadeVolume <= 0){
				v = 0f;
			}else {
				// Maps the level onto -30..0 dB: level 0.5 gives -15 dB, which is 10^(-0.75),
				// about 0.178 in amplitude.
				float dB = -30f * (1f - m_fadeVolume);
				v = Mathf.Pow( 10f, dB / 20f );
			}
			// The fade factor is scaled by the sound's own volume and the master volume, e.g.
			// 0.178 × 0.8 × 1 ≈ 0.142.
			return v * (m_volume * Instance.m_masterVolume);
		}
	}

	/// <summary>
	/// Start の Summary 
	/// </summary>
	void Start() {
 		m_masterVolume = 1.0f;
        m_queueId = 0;
        m_uniqueId = 0;

		m_orderQueues = new Dictionary<uint, List<OrderCommand>>();

		//キュー0は、再生専用キューにする
		m_orderQueues.Add(0, new List<OrderCommand>());
        m_resourceAudioSourceCount = 0;
		
		// The pool is fixed here: one entry per AudioSource GetComponentsInChildren finds on this
		// object and its children, in that order; sources added later are not pooled.
		AudioSource[] sources = gameObject.GetComponentsInChildren<AudioSource>();
		m_resourceAudioSourceCount = sources.Length;
		
		m_resourceAudioSources = new ResourceAudioSource[m_resourceAudioSourceCount];
		for(int i=0; i< m_resourceAudioSourceCount; i++){
			m_resourceAudioSources[i] = new ResourceAudioSource();
			m_resourceAudioSources[i].m_audioSource = sources[i];
		}

		m_audioClipCache = new AudioClipCache();
	}

	/// <summary>
	/// SetMasterVolume の Summary 
	/// </summary>
	/// <param name="masterVolume"> マスターボリューム </param>
	public void SetMasterVolume(float masterVolume)
	{
		m_masterVolume = masterVolume;
	}

	/// <summary>
	/// ClearAudioClipCache の Summary 
	/// </summary>
	public void ClearAudioClipCache()
	{
		m_audioClipCache.ClearCache();
	}

	/// <summary>
	/// AddAudioClipCache の Summary 
	/// </summary>
	/// <param name="name"> キャッシュの名前 </param>
	public void AddAudioClipCache(string name)
	{
		// Preloads a clip into the cache; if the asset manager yields null, Resources.Load with
		// the same name is tried instead.
		RsAssetManager.Instance.LoadAudioAsync(name, x => {
			if(x == null) {
				x = Resources.Load(name) as AudioClip;
				m_audioClipCache.AddAudioClip(name, x);
			}
			else {
				m_audioClipCache.AddAudioClip(name, x);
			}
		});
	}

	/// <summary>
	/// FixedUpdate の Summary 
	/// </summary>
	public void FixedUpdate() {

		// Returns early until Start has built the pool.
		if(m_resourceAudioSources == null){
			return;
		}
		
		{
			// Fades and releases run before orders, so sources freed in this step can take new
			// orders at once.
			for(int i=0; i< m_resourceAudioSourceCount; i++){
				m_resourceAudioSources[i].Update();
			}
		}

		// Finished queue-0 orders are collected and removed after the indexed loop, not during it.
		List<OrderCommand> endOrders = new List<OrderCommand>();
		List<uint> endQueueIds = new List<uint>();
		// オーダー消化処理
		foreach(uint queueId in m_orderQueues.Keys){

			List<OrderCommand> orders = m_orderQueues[queueId];

			// Queue 0 runs every order each step, so its sounds can overlap.
			if(queueId==0){
				// キューID 0 は再生専用キューなのでそのまま再生
				for(int i = 0; orders.Count > i; i ++ )
				{
					if(OrderExecution(orders[i])){
						endOrders.Add(orders[i]);		//終了オーダー
						
					}
				}

				foreach(OrderCommand order in endOrders)
				{
					orders.Remove(order);
				}
			}else{
				// １つずつコマンドを実行
				while(orders.Count > 0){
					if(!OrderExecution(orders[0])){
						break;
					}
					orders.RemoveAt(0);
				}

				// 再生コマンドが無いキューはリストから削除対象
				if(orders.Count == 0){
					// Removed after the loop, because the dictionary cannot change while its Keys
					// are enumerated.
					endQueueIds.Add(queueId);				// 終了キューID
				}
			}
		}

		// 使用しなくなったキューを削除
		foreach(uint queueId in endQueueIds)
		{
			m_orderQueues.Remove(queueId);
		}
	}
	
    /// <summary>
    /// Gets the queue identifier.
    /// </summary>
    /// <returns>The queue identifier.</returns>
    public uint GetQueueId()
    {
        // Pre-increments so ids start at 1; on uint wraparound 0 is skipped because it names the
        // parallel queue.
        m_queueId++;
        if (m_queueId == 0)
        {
            m_queueId++;
        }
        return m_queueId;
    }

    /// <summary>
    /// Play の Summary ( キュー0を利用して再生 )
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="volume">Volume.</param>
    /// <param name="loop">If set to <c>true</c> loop.</param>
    /// <param name="startTime">StartTime.</param>
    /// <param name="endTime">EndTime.</param>
	public uint Play(string name, float volume, bool loop, float startTime, float endTime)
	{
		// Returns the unique id for Stop or SetVolume, or 0 if the name was rejected.
		return Play(0, name, volume, loop, startTime, endTime);
	}
	
	/// <summary>
	/// QueuePlay の Summary （キューを利用して再生）
	/// </summary>
	/// <param name="queueId">  キューID </param>
	/// <param name="name">  名前 </param>
	/// <param name="volume"> ボリューム </param>
	public uint QueuePlay(uint queueId, string name, float volume)
	{
		// Queued sounds never loop and have no range, so each ends by itself and lets the queue's
		// next order start.
		return Play(queueId, name, volume, false, 0f, 0f);
	}

	/// <summary>
	/// Stop の Summary (ユニークIDで停止) 
	/// </summary>
	/// <param name="uniqueId"> ユニークID </param>
	/// <param name="fadetime"> フェードタイム </param>
	public void Stop(uint uniqueId, float fadetime = 0.0f) {
		ResourceAudioSource ras = GetResourceAudioSource(uniqueId);
		if(ras != null)
		{
			ras.Stop(this, fadetime);
		}
		//リソースを制御するだけ先頭の削除は、削除するキューが実行中のキューだった場合
		//操作成功しない。そのためここでキューからも削除する
		EraseUniqueIdAudioSource(uniqueId);
	}

	/// <summary>
	/// QueueStop の Summary (キューIDで停止) 
	/// </summary>
	/// <param name="queueId"> キューID </param>
	/// <param name="fadetime"> フェードタイム </param>
	public void QueueStop(uint queueId, float fadetime = 0.0f) {

		List<OrderCommand> orders = null;
		// Pending orders are cleared first so the queue cannot start its next sound once the
		// current source is freed.
		if(m_orderQueues.TryGetValue(queueId, out orders)){
			// 再生中オーダー削除
			orders.Clear();
		}

		// Only the first in-use source with this queue id is stopped.
		ResourceAudioSource ras = GetQueueIdResourceAudioSource(queueId);
		if(ras != null)
		{
			ras.Stop(this, fadetime);
		}


	}

	/// <summary>
	/// Stop の Summary (名前で停止) 
	/// </summary>
	/// <param name="name"> 名前 </param>
	/// <param name="fadetime"> フェードタイム </param>
	public void Stop(string name, float fadetime = 0.0f) {
		// Every in-use source with this name is stopped, but only the first pending order of that
		// name is removed.
		ResourceAudioSource[] ras = GetResourceAudioSource(name);
		if(ras == null)
		{
			return;
		}
		foreach(ResourceAudioSource r in ras){
			r.Stop(this, fadetime);
		}
		EraseNameAudioSource(name);
	}

	/// <summary>
	/// AllStop の Summary (全て停止)
	/// </summary>
	/// <param name="fadetime"> フェードタイム </param>
	public void AllStop(float fadetime = 0.0f) {
		//キューの再生も崩す
		foreach(uint queueId in m_orderQueues.Keys){
			
			// The key already exists, so no entry is added during the enumeration; FixedUpdate
			// later removes the emptied nonzero queues.
			List<OrderCommand> orders = GetOrderCommandList(queueId);
			orders.Clear();
		}

		for(int i=0; i< m_resourceAudioSourceCount; i++){
			if(!m_resourceAudioSources[i].m_isused){
				continue;
			}
			m_resourceAudioSources[i].Stop(this, fadetime);
		}
	}
	
	/// <summary>
	/// SetVolume の Summary (ボリューム設定)
	/// </summary>
	/// <param name="uniqueId"> ユニークID </param>
	/// <param name="volume"> ボリューム </param>
	public void SetVolume(uint uniqueId, float volume) {
		// Does nothing if no in-use source has this id, e.g. the sound has ended or is still
		// loading.
		ResourceAudioSource ras = GetResourceAudioSource(uniqueId);
		if(ras != null)
		{
			ras.SetVolume(volume);
		}
	}

	/// <summary>
	/// Play の Summary (再生) 
	/// </summary>
	/// <param name="queueId"> キューID </param>
	/// <param name="name"> 名前 </param>
	/// <param name="volume"> ボリューム </param>
	/// <param name="startTime"> 再生開始位置 </param>
	/// <param name="endTime"> 再生終了位置 </param>
	uint Play(uint queueId, string name,float volume, bool loop, float startTime, float endTime) {
	
		// Null, empty and "0" are rejected with id 0, which GetUniqueId never hands out.
		if(name == null){
			return 0;
		}
		if(name == string.Empty){
			return 0;
		}
		if(name == "0"){
			return 0;
		}

		List<OrderCommand> orders = GetOrderCommandList(queueId);
		
		//再生オーダーのセット
		OrderCommand newOrder = new OrderCommandPlay(queueId, GetUniqueId(), name, volume, loop, startTime, endTime);
		// FixedUpdate runs at once so a cached clip starts within this call; it also advances
		// every fade by one extra step.
		orders.Add(newOrder);

		
		// 再生
		FixedUpdate();
		
		// The id is returned even if the order was dropped or is still loading.
		return newOrder.m_uniqueId;
	}

	//ユニークID取得
	uint GetUniqueId()
	{
		// Same wraparound rule as GetQueueId; 0 stays free to mean a rejected request.
		m_uniqueId++;
		if (m_uniqueId == 0)
		{
			m_uniqueId++;
		}
		return m_uniqueId;
	}

	//オーダーリスト取得
	List<OrderCommand> GetOrderCommandList(uint queueId){

		// オーダー取得
		List<OrderCommand> orders = null;
		if(!m_orderQueues.TryGetValue(queueId, out orders)){
			orders = new List<OrderCommand>();
			m_orderQueues.Add(queueId, orders);
		}
		
		return orders;
		
	}

	//オーダー実行
	bool OrderExecution(OrderCommand order){

		// True means the order is finished and can be removed, including orders dropped without
		// sound; false keeps it for the next step.
		bool isCompleat = true;

		switch(order.m_order)
		{
		case OrderCommand.Order.Wait:		// 待機
			// After the countdown the order returns to PlayGetAudioClip, which loads the clip
			// again.
			order.waitTime -= Time.deltaTime;
			if(order.waitTime<=0){
				order.m_order = OrderCommand.Order.PlayGetAudioClip;
			}
			isCompleat = false;
			break;
		case OrderCommand.Order.PlayGetAudioClip:	// 再生(AudioClip取得開始)
			// キューがある場合は再生中のキューはスキップする
			if(((OrderCommandPlay)order).m_queueId != 0)
			{
				// A queued order waits while any source of its queue is still in use.
				if(IsPlayingQueueId(((OrderCommandPlay)order).m_queueId))
				{
					isCompleat = false;
					break;
				}
			}else{

				// 同じキューIDで同じ名前の音はスキップ
				if(!CanSePlay(((OrderCommandPlay)order).m_queueId, ((OrderCommandPlay)order).m_name)){
					// A same-name sound started under 0.04 s ago on queue 0 drops this order as
					// complete, so a burst of identical requests plays once.
					isCompleat = true;
					break;
				}
			}
			
			AudioClip cacheClip = m_audioClipCache.GetAudioClip(((OrderCommandPlay)order).m_name);
			if(cacheClip != null)
			{
				LogHelper.Log("<<< AudioCache Used! " + cacheClip.name + " >>>");
			}

			if(cacheClip != null){
				((OrderCommandPlay)order).m_clip = cacheClip;

				ResourceAudioSource ras = GetEmptyResourceAudioSource();
				// With every pooled source busy the order still counts as complete, so the sound
				// is not played.
				if(ras == null){
					break;
				}
				ras.Play(this, ((OrderCommandPlay)order).m_queueId, ((OrderCommandPlay)order).m_uniqueId, ((OrderCommandPlay)order).m_name, ((OrderCommandPlay)order).m_clip, ((OrderCommandPlay)order).m_loop, ((OrderCommandPlay)order).m_volume, 0, ((OrderCommandPlay)order).m_startTime, ((OrderCommandPlay)order).m_endTime);
			}else{
				((OrderCommandPlay)order).m_clip = null;
				((OrderCommandPlay)order).m_isError = false;

				// Without an asset manager the clip loads synchronously from Resources; with one,
				// the callback fills m_clip or, on null, falls back to Resources.Load.
				if(RsAssetManager.Instance)
				{
					RsAssetManager.Instance.LoadAudioAsync(((OrderCommandPlay)order).m_name,  x => {
						if(x == null) {
							((OrderCommandPlay)order).m_clip = Resources.Load(((OrderCommandPlay)order).m_name) as AudioClip;
							((OrderCommandPlay)order).m_isError = ((OrderCommandPlay)order).m_clip == null;
						}
						else {
							((OrderCommandPlay)order).m_clip = x;
						}
					});
				}
				else
				{
					Debug.Log("<color=cyan> sound direct " + ((OrderCommandPlay)order).m_name + "</color>");
					((OrderCommandPlay)order).m_clip = Resources.Load(((OrderCommandPlay)order).m_name) as AudioClip;
					((OrderCommandPlay)order).m_isError = ((OrderCommandPlay)order).m_clip == null;
				}

				((OrderCommandPlay)order).m_isClipDone = false;
				// The wait state polls the fields the callback sets, whenever it runs.
				order.m_order = OrderCommand.Order.PlayGetWaitAudioClip;

				isCompleat = false;
			}
			break;
		case OrderCommand.Order.PlayGetWaitAudioClip:	// 再生(AudioClip取得待ち)

			((OrderCommandPlay)order).m_isClipDone = true;
			// An error finishes the order without playing.
			if(((OrderCommandPlay)order).m_isError){
			}else{
				// A missing, zero-length or not yet loaded clip keeps the order waiting.
				if(((OrderCommandPlay)order).m_clip == null
				   || ((OrderCommandPlay)order).m_clip.length == 0
				   || ((OrderCommandPlay)order).m_clip.loadState != AudioDataLoadState.Loaded)
				{
					((OrderCommandPlay)order).m_isClipDone = false;
				}

				// Failures 1 to 3 wait 1 s and reload; the fourth (retryCnt 4 > 3) ends the order.
				if(((OrderCommandPlay)order).m_clip != null 
				   && ((OrderCommandPlay)order).m_clip.loadState == AudioDataLoadState.Failed){
					order.retryCnt++;
					if(order.retryCnt>3){
						return true;
					}
					
					order.waitTime = 1f;
					isCompleat = false;
					order.m_order = OrderCommand.Order.Wait;
				}else if(((OrderCommandPlay)order).m_isClipDone == false){
					isCompleat = false;
				}else{
					// As in the cached path, no free source means the order ends unplayed.
					ResourceAudioSource ras = GetEmptyResourceAudioSource();
					if(ras == null){
						break;
					}
					ras.Play(this, ((OrderCommandPlay)order).m_queueId, ((OrderCommandPlay)order).m_uniqueId, ((OrderCommandPlay)order).m_name, ((OrderCommandPlay)order).m_clip, ((OrderCommandPlay)order).m_loop, ((OrderCommandPlay)order).m_volume, 0, ((OrderCommandPlay)order).m_startTime, ((OrderCommandPlay)order).m_endTime);
				}
			}
			break;
		}

		return isCompleat;
	}

	//空きの多重Source検索
	ResourceAudioSource GetEmptyResourceAudioSource()
	{
		// Returns the lowest-index free source, or null when all are in use.
		for(int i=0; i< m_resourceAudioSourceCount; i++){
			if(!m_resourceAudioSources[i].m_isused){
				return m_resourceAudioSources[i];
		    }
		}
		
		return null;
	}
	
	//Source ユニークID検索
	ResourceAudioSource GetResourceAudioSource(uint uniqueId)
	{
		for(int i=0; i< m_resourceAudioSourceCount; i++){
			if(!m_resourceAudioSources[i].m_isused){
				continue;
			}
			if(m_resourceAudioSources[i].m_uniqueId != uniqueId){
				continue;
			}
			
			return m_resourceAudioSources[i];
		}
		
		return null;
	}
	
	//Source 名前検索
	ResourceAudioSource[] GetResourceAudioSource(string name) {
		// Never returns null; the array is empty when nothing matches.
		List<ResourceAudioSource> list = new List<ResourceAudioSource>();
		for(int i=0; i< m_resourceAudioSourceCount; i++){
			if(!m_resourceAudioSources[i].m_isused){
				continue;
			}
			if(m_resourceAudioSources[i].m_audioName != name){
				continue;
			}
			list.Add(m_resourceAudioSources[i]);
		}
		return list.ToArray();
	}

	//Source ユニークID消し込み
	void EraseUniqueIdAudioSource(uint UniqueId)
	{
		// Removes only the first pending order with this id; returning right after Remove keeps
		// the foreach from advancing over a changed list, which would throw.
		foreach (uint queueId in m_orderQueues.Keys)
		{
			List<OrderCommand> orders = m_orderQueues[queueId];
			
			if (orders != null)
			{
				foreach (OrderCommand order in orders)
				{
					if (order.m_uniqueId == UniqueId)
					{
						orders.Remove(order);
						return;
					}
				}
			}
		}
	}

	//Source名前消し込み
	void EraseNameAudioSource(string name)
	{
		// Same pattern matched by name; only the first pending match in any queue is removed.
		foreach (uint queueId in m_orderQueues.Keys)
		{
			List<OrderCommand> orders = m_orderQueues[queueId];
			
			if (orders != null)
			{
				foreach (OrderCommand order in orders)
				{
					if (order.m_name == name)
					{
						orders.Remove(order);
						return;
					}
				}
			}
		}
	}

	//Source キューID検索
	ResourceAudioSource GetQueueIdResourceAudioSource(uint queueId)
	{
		for(int i=0; i< m_resourceAudioSourceCount; i++){
			if(!m_resourceAudioSources[i].m_isused){
				continue;
			}
			if(m_resourceAudioSources[i].m_queueId != queueId){
				continue;
			}
			
			return m_resourceAudioSources[i];
		}
		
		return null;
	}
	//Source キューID使用確認
	bool IsPlayingQueueId(uint queueId){
		// Any in-use source counts, including one fading out after a stop.
		for(int i=0; i< m_resourceAudioSourceCount; i++){
			if(!m_resourceAudioSources[i].m_isused){
				continue;
			}
			if(m_resourceAudioSources[i].m_queueId == queueId){
				return true;
			}
		}
		return false;
	}

	//同じキューで同名の再生が重ならないようにする。
	bool CanSePlay(uint queueId, string name){
		// Rejects only a same-name source on the same queue started under 0.04 s of real time ago:
		// started at 10.00 and asked at 10.03 gives 0.03, rejected; at 10.05 it plays.
		for(int i=0; i< m_resourceAudioSourceCount; i++){
			if(!m_resourceAudioSources[i].m_isused){
				continue;
			}
			if(m_resourceAudioSources[i].m_queueId != queueId){
				continue;
			}
			if(m_resourceAudioSources[i].m_audioName != name){
				continue;
			}
			
			float playingTime = Time.realtimeSinceStartup - m_resourceAudioSources[i].m_PlayStartTime;
			 
			if(playingTime < 0.04){
				return false;
			}
		}	
		return true;
	}

	/// <summary>
	/// PlayLoopExtention の Summary 
	/// </summary>
	/// <param name="obj"> 再生中の ResourceAudioSource </param>
	public Coroutine PlayLoopExtention(System.Object obj)
	{
		// Started on this component; the returned handle lets Stop end it.
		return RsUtil.StartCoroutineSafe(this, playLoopExtention(obj));
	}

	/// <summary>
	/// playLoopExtention の Summary (開始終了位置を決めて再生する)
	/// </summary>
	/// <param name="obj"> 再生中の ResourceAudioSource </param>
	IEnumerator playLoopExtention(System.Object obj)
	{
		var audio = obj as ResourceAudioSource;
		if(audio == null){
			yield break;
		}
		
		if(audio.m_audioSource == null){
			yield break;
		}
		
		if(audio.m_audioSource.clip == null){
			yield break;
		}
		
		// Clip 5 s with start 1 and end 7 clamps to 1..5. Start 6 and end 7 clamp to 5..5, the
		// coroutine exits, IsCustomLoop turns false and Update releases the unplayed source.
		audio.m_endTime		= Mathf.Clamp(audio.m_endTime,   0f, audio.m_audioSource.clip.length);
		audio.m_startTime	= Mathf.Clamp(audio.m_startTime, 0f, audio.m_endTime);

		if(audio.m_endTime <= 0 || audio.m_startTime == audio.m_endTime)
		{
			yield break;
		}

		float waitTime = Math.Abs(audio.m_endTime - audio.m_startTime);
		
		audio.m_forceStop		= false;
		// Native looping is off so the clip does not wrap to 0; the coroutine repeats the segment
		// itself.
		audio.m_audioSource.loop	= false;
		// The counter starts full, so the first frame already plays from the start; afterwards
		// playback restarts each time more than waitTime has passed, 4 s in the example above.
		float couter = waitTime;
		while(!audio.m_forceStop)
		{
			couter += Time.deltaTime;
			if(couter > waitTime)
			{
				audio.m_audioSource.time = audio.m_startTime;
				audio.m_audioSource.Play();
				couter = 0;
			}
			yield return null;
		}
		// Reached once m_forceStop is set; clears the range and frees the source.
		audio.m_endTime		= audio.m_startTime		= 0;
		audio.m_audioSource.Stop();
		audio.m_isused		= false;
	}
	
}

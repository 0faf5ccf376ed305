/*
 * Plays background music through a fixed pool of two slots, each with one source for the main clip
 * and one for an optional intro. Callers such as Play, CrossFade, QueueFade and Stop do not touch
 * audio directly: they replace a command queue. FixedUpdate first advances every slot's fade and
 * pitch, then runs commands from the front of the queue until one reports it is not finished.
 * Loaded clips are shared by name through a reference-counted list, so a repeat request reuses a
 * clip and finished slots release it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// BGM再生用
/// </summary>
public class BgmPlayer : RsSingleton<BgmPlayer>  {

	/// <summary>
	/// Queue entry whose m_order is its current state, not a fixed type: execution rewrites it, for
	/// example from loading to waiting for the load, or to Wait for a one-second retry.
	/// </summary>
	private class OrderCommand
	{
		public	enum Order
		{
			Wait,
			PlayGetAudioClip,
			PlayGetWaitAudioClip,
			AllStop,
			PlayEndWait,
		}
		public Order m_order;
		public	float	waitTime;
		public	int	retryCnt;
	};
	private class OrderCommandAllStop : OrderCommand
	{
		public OrderCommandAllStop(float fadetime)
		{
			m_order = BgmPlayer.OrderCommand.Order.AllStop;
			m_fadetime = fadetime;
		}
		public	float m_fadetime;
	};
	/// <summary>
	/// Carries a play request plus the clips filled in by the asynchronous load callbacks, which
	/// may arrive frames after the command was first executed.
	/// </summary>
	private class OrderCommandPlay : OrderCommand
	{
		public OrderCommandPlay(string intoroName, string name, bool loop, float volume, float fadetime)
		{
			m_order = BgmPlayer.OrderCommand.Order.PlayGetAudioClip;
			m_clip = null;
			m_intoroClip = null;
			m_isClipDone = false;
			m_intoroName = intoroName;
			m_name = name;
			m_loop = loop;
			m_volume = volume;
			m_fadetime = fadetime;
		}
		public	AudioClip m_clip;
		public	AudioClip m_intoroClip;
		public	string	m_intoroName;
		public	string	m_name;
		public	bool	m_isClipDone;
		public	bool	m_loop;
		public	float	m_volume;
		public	float	m_fadetime;
	};
	/// <summary>
	/// Blocks the queue until every slot is free, so the next play starts only after the fade-out
	/// has fully finished.
	/// </summary>
	private class OrderCommandPlayEndWait : OrderCommand
	{
		public OrderCommandPlayEndWait()
		{
			m_order = BgmPlayer.OrderCommand.Order.PlayEndWait;
		}
	};

	/// <summary>
	/// One playback slot; m_isused marks it busy and is recomputed every Update from whether either
	/// source is still playing.
	/// </summary>
	private class ResourceAudioSource
	{
		public bool	m_isused;
		public AudioSource	m_audioSource;
		public AudioSource	m_IntroAudioSource;
		public	string	m_audioName;
		/// <summary>
		/// Fade rate per second of m_fadeVolume: positive fades in, negative fades out, zero holds;
		/// IsPlay(name) treats a negative rate as already leaving.
		/// </summary>
		public	float	m_fadeDelta;
		/// <summary>
		/// Linear fade position from 0 to 1, mapped to a decibel curve by GetVolume.
		/// </summary>
		public	float	m_fadeVolume;
		public	float	m_volume;
		
		float	m_pichDelta;
		float	m_pich;
		float	m_targetPich;
		
		public bool IsPlay
		{
            get
            {
				bool ret = true;
                if (m_isused == false)
                {
                    return false;
                }

                return (m_audioSource.isPlaying || (m_audioSource.isPlaying == ret));
            }
		}
		/// <summary>
		/// Re-targets a slot that is already playing: with a positive time it fades up from the
		/// current position, reversing a fade-out already in progress; with zero it snaps to full.
		/// </summary>
		public void	FadeInOut(float volume, float fadetime)
		{
			m_volume = volume;
			if (fadetime == 0f) {
				m_fadeDelta = 0f;
				m_fadeVolume = 1f;
			} else {
				m_fadeDelta = 1f / fadetime;
			}
		}
		/// <summary>
		/// Starts the sources only if their clip is already loaded; m_isused is set regardless, and
		/// Update clears it on the next tick if nothing actually started.
		/// </summary>
		public void	Play(string name, AudioClip introClip, AudioClip clip, bool loop, float volume, float fadetime)
		{
            m_audioSource.loop = loop;
            m_IntroAudioSource.loop = false;
            m_audioName = name;
            m_volume = volume;
            m_pichDelta = 0f;
            m_pich = 1f;
            m_targetPich = m_pich;
            if (fadetime == 0f)
            {
                m_fadeDelta = 0f;
                m_fadeVolume = 1f;
            }
            else
            {
                m_fadeDelta = 1f / fadetime;
                m_fadeVolume = 0f;
            }

            // The main clip is scheduled to start after the intro's length, so it follows the
            // intro without a gap and then loops on its own.
            if(introClip != null)
            {
                m_IntroAudioSource.clip = introClip;
                m_audioSource.clip = clip;
                if (m_IntroAudioSource.clip.loadState == AudioDataLoadState.Loaded)
                {
                    m_IntroAudioSource.Play();
                    m_audioSource.PlayDelayed(m_IntroAudioSource.clip.length);
                }
            }
            else if (clip != null)
            {
                m_IntroAudioSource.clip = null;
                m_audioSource.clip = clip;
                if(m_audioSource.clip.loadState == AudioDataLoadState.Loaded)
                {
                    m_audioSource.Play();
                }
            }
            volume = GetVolume();
            m_IntroAudioSource.volume = volume;
            m_audioSource.volume = volume;
            m_IntroAudioSource.pitch = m_pich;
            m_audioSource.pitch = m_pich;
            m_isused = true;
		}
		/// <summary>
		/// Fades out from wherever the fade currently is, or stops and releases the clip at once
		/// when fadetime is zero.
		/// </summary>
		public	void	Stop(float fadetime)
		{
			if (m_isused == false) {
				return;
			}
			if (fadetime == 0f) {
				m_fadeDelta = 0f;
			} else {
				// The rate is scaled by the current position so the fade always takes fadetime: at
				// 0.5 with 0.15 s the rate is -3.33 per second.
				m_fadeDelta = -(m_fadeVolume / fadetime);
			}
			
			if (m_fadeDelta == 0f) {
				m_fadeVolume = 0f;
				m_audioSource.Stop();
                m_IntroAudioSource.Stop();
                m_isused = false;
				m_audioSource.clip = null;
                m_IntroAudioSource.clip = null;

                ClipReference cr = instance.GetClipReference(m_audioName);
                if(cr != null)
                {
                    cr.Release();
                }
			}
		}
		/// <summary>
		/// Slides pitch toward the target at a constant rate; a zero time applies the new pitch
		/// immediately.
		/// </summary>
		public	void	SetPich(float pich, float pichtime)
		{
			if (m_isused == false) {
				return;
			}
			m_targetPich = pich;
			if (pichtime == 0f) {
				m_pichDelta = 0f;
				m_pich = pich;
			} else {
				// From pitch 1 to 1.5 over 2 s gives 0.25 per second.
				m_pichDelta = (pich-m_pich) / pichtime;	
			}
		}
		/// <summary>
		/// Called once per FixedUpdate for every slot, before any queued command runs.
		/// </summary>
		public	void	Update()
		{
			if (m_isused == false) {
				return;
			}
			
			// Fade progress uses Time.deltaTime, so its speed follows the frame time of the fixed
			// step in which it runs.
			m_fadeVolume += m_fadeDelta*Time.deltaTime;
			if (m_fadeVolume >= 1f) {
				m_fadeVolume = 1f;
				m_fadeDelta = 0f;
			} else if (m_fadeVolume <= 0f) {
				m_fadeVolume = 0f;
				m_fadeDelta = 0f;
				m_audioSource.Stop();
                m_IntroAudioSource.Stop();
                m_audioSource.clip = null;
                m_IntroAudioSource.clip = null;

                ClipReference cr = instance.GetClipReference(m_audioName);
                if (cr != null)
                {
                    cr.Release();
                }
			}

			// The pitch is clamped at the target from whichever side it approaches, then the slide
			// stops.
			if (m_pichDelta > 0f) {
				m_pich += m_pichDelta*Time.deltaTime;
				if (m_pich >= m_targetPich) {
					m_pich = m_targetPich;
					m_pichDelta = 0f;
				}
			} else if (m_pichDelta < 0f) {
				m_pich += m_pichDelta*Time.deltaTime;
				if (m_pich <= m_targetPich) {
					m_pich = m_targetPich;
					m_pichDelta = 0f;
				}
			}

			float	volume = GetVolume();
            m_IntroAudioSource.volume = volume;
			m_audioSource.volume = volume;
			m_IntroAudioSource.pitch = m_pich;
			m_audioSource.pitch = m_pich;
            // A clip that does not loop ends naturally here, freeing the slot without any Stop
            // call.
            m_isused = (m_audioSource.isPlaying || m_IntroAudioSource.isPlaying);
        }
		/// <summary>
		/// Converts the fade position to gain on a 30 dB range, then multiplies by the slot volume
		/// and the master volume.
		/// </summary>
		private float	GetVolume()
		{
			float	retVolume;
			
			if (m_fadeVolume >= 1f) {
				retVolume = 1f;
			} else if (m_fadeVolume <= 0f) {
				retVolume = 0f;
			} else {
				// Position 0.5 gives -15 dB, about 0.178; just above 0 it is near 0.032, and at 0
				// it drops to silence.
				float	a = -30f*(1f-m_fadeVolume);
				retVolume = Mathf.Pow(10.0f, a/20f);
			}
			return retVolume*(m_volume*BgmPlayer.Instance.m_masterVolume);
		}
	}

	/// <summary>
	/// Stays 0 until Init sets it to 1, so nothing is audible before Start has run.
	/// </summary>
	public	float	m_masterVolume = 0f;
	int	m_resourceAudioSourceCount;
	List<ResourceAudioSource>	m_resourceAudioSources = new List<ResourceAudioSource>();
	/// <summary>
	/// Pending commands; only the head runs each tick, and every public play or stop call clears it
	/// first.
	/// </summary>
	List<OrderCommand> m_orderQueueList = new List<OrderCommand>();
	float	m_volume;
    /// <summary>
    /// Shares one loaded clip pair per music name among play commands; it is created with a count
    /// of 1 by the first command that loads it.
    /// </summary>
    public class ClipReference
    {
        public ClipReference(string name)
        {
            m_Name = name;
            m_RefCnt = 1;
            m_Clip = null;
            m_IntoroClip = null;
        }

        public void AddRef()
        {
            m_RefCnt++;
        }

        /// <summary>
        /// Called when a slot stops a clip; removing the entry makes the next request for this name
        /// load it again.
        /// </summary>
        public void Release()
        {
            m_RefCnt--;

            // If no playing slot and no queued play command still uses the name, the count is
            // forced to zero so the entry is dropped even when the AddRef and Release calls did
            // not balance.
            if(instance.GetResourceAudioSource(m_Name) == null && instance.GetCommandPlay(m_Name) == null)
            {//一度もループしないうちに切り替わった
                m_RefCnt = 0;
            }

            if (m_RefCnt == 0)
            {
                instance.clipReferenceList.Remove(this);
            }
        }

        public string m_Name;
        public AudioClip m_Clip;
        public AudioClip m_IntoroClip;
        public int m_RefCnt;
    }
    /// <summary>
    /// Found by name through GetClipReference; entries leave via Release or ClearClipReference.
    /// </summary>
    List<ClipReference> m_ClipReferenceList = new List<ClipReference>();
    public List<ClipReference> clipReferenceList { get { return m_ClipReferenceList; } }

    /// <summary>
    /// Name of the most recent play request, set when it is queued and emptied by Stop.
    /// </summary>
    public string m_PlayName;

	static	BgmPlayer s_Instance = null;
	public static	BgmPlayer	instance
	{
		get{
			return s_Instance;
		}
	}
	/// <summary>
	/// The first instance registers itself; any later one removes this component and keeps the
	/// first.
	/// </summary>
	public	void	Start()
	{
		if (s_Instance != null) {
			Destroy(this);
			return;
		}
		s_Instance = this;
		
		Init();
	}
	/// <summary>
	/// Rebuilds the pool from scratch, so audio sources left on this object or its children are
	/// destroyed first.
	/// </summary>
	public	void	Init()
	{
		AudioSource[] cmpList = gameObject.GetComponentsInChildren<AudioSource>();
		foreach (AudioSource cmp in cmpList)
		{
			Destroy(cmp);
		}

		m_masterVolume = 1f;
		// Pool size; every loop over slots uses this count, so it must match the list built below.
		m_resourceAudioSourceCount = 2;
		m_resourceAudioSources.Clear();
		for (int i = 0;i < m_resourceAudioSourceCount;i++) {
			ResourceAudioSource	resourceAudioSource = new ResourceAudioSource();
			resourceAudioSource.m_audioSource = gameObject.AddComponent<AudioSource>();
			resourceAudioSource.m_IntroAudioSource = gameObject.AddComponent<AudioSource>();
			
			m_resourceAudioSources.Add(resourceAudioSource);
		}
	}
	public	void	SetMasterVolume(float masterVolume)
	{
		m_masterVolume = masterVolume;
	}
	/// <summary>
	/// Slot updates run before commands so a slot freed this tick can be reused by a waiting play
	/// command at once.
	/// </summary>
	public	void	FixedUpdate()
	{
		if (m_resourceAudioSources.Count == 0) {
			return;
		}
		for (int i = 0;i < m_resourceAudioSourceCount;i++) {
			m_resourceAudioSources[i].Update();
		}

		// A command returning false stays at the head and is retried next tick; later commands
		// cannot run past it.
		while(m_orderQueueList.Count > 0)
		{
			if(OrderExecution(m_orderQueueList[0]) == false)
			{
				break;
			}
			m_orderQueueList.RemoveAt(0);
		}
	}

    /// <summary>
    /// True while any slot is busy, including one that is only fading out.
    /// </summary>
    public bool IsPlay()
    {
        for (int i = 0; i < m_resourceAudioSourceCount; i++)
        {
            if (m_resourceAudioSources[i].m_isused == true)
            {
                return true;
            }

        }
        return false;
    }

    /// <summary>
    /// Duplicate check for play requests: a name counts when a slot plays it without fading out, or
    /// when a play command for it is queued.
    /// </summary>
    bool    IsPlay(string name)
    {
        for (int i = 0; i < m_resourceAudioSourceCount; i++)
        {
            if(m_resourceAudioSources[i].IsPlay == false)
            {
                continue;
            }
            if (m_resourceAudioSources[i].m_audioName == name && m_resourceAudioSources[i].m_fadeDelta >= 0)
            {
                return true;
            }
        }
        if(m_orderQueueList != null)
        {
            foreach(OrderCommand cmd in m_orderQueueList)
            {
                if(cmd is OrderCommandPlay)
                {
                    if(((OrderCommandPlay)cmd).m_name == name)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
	/// <summary>
	/// Fades everything out over a fixed 0.15 s and queues the new music, which can start at once
	/// in the free slot.
	/// </summary>
	public	void	Play(string intoroName, string name, bool loop, float volume, float fadetime)
	{
        if (IsPlay(name))
        {
            return;
        }
        // Clearing drops any command not yet run, so only the latest request is carried out.
        m_orderQueueList.Clear();
		OrderCommand	orderCommand = new OrderCommandAllStop(0.15F);
		m_orderQueueList.Add(orderCommand);
        m_PlayName = name;
        orderCommand = new OrderCommandPlay(intoroName, name, loop, volume, fadetime);
		m_orderQueueList.Add(orderCommand);
	}
	/// <summary>
	/// Unlike Play, the old music fades over the caller's time; isForce skips the duplicate check
	/// so the same name can be requested again.
	/// </summary>
	public	void	CrossFade(string intoroName, string name, bool loop, float volume, float fadetime, bool isForce = false)
	{
        if (!isForce && IsPlay(name))
        {
            return;
        }
        // The new music fades in faster than the old fades out: with fadetime 2 the fade-in takes
        // 1.6 s.
        float crossFadeTimeOffsetRate = 1.25F;

        m_orderQueueList.Clear();
		OrderCommand	orderCommand = new OrderCommandAllStop(fadetime);
		m_orderQueueList.Add(orderCommand);
        m_PlayName = name;
		orderCommand = new OrderCommandPlay(intoroName, name, loop, volume, fadetime / crossFadeTimeOffsetRate);
		m_orderQueueList.Add(orderCommand);
	}
	/// <summary>
	/// Fades out first and waits until all slots are silent before the new music starts, so the two
	/// never overlap.
	/// </summary>
	public	void	QueueFade(string intoroName, string name, bool loop, float volume, float fadeouttime, float fadeintime)
	{
        if (IsPlay(name))
        {
            return;
        }
        m_orderQueueList.Clear();
		OrderCommand	orderCommand = new OrderCommandAllStop(fadeouttime);
		m_orderQueueList.Add(orderCommand);
		orderCommand = new OrderCommandPlayEndWait();
		m_orderQueueList.Add(orderCommand);
        m_PlayName = name;
		orderCommand = new OrderCommandPlay(intoroName, name, loop, volume, fadeintime);
		m_orderQueueList.Add(orderCommand);
	}
    /// <summary>
    /// Cancels queued plays as well as fading out whatever is sounding.
    /// </summary>
    public void Stop(float fadetime)
    {
        m_PlayName = string.Empty;
        m_orderQueueList.Clear();
		OrderCommand orderCommand = new OrderCommandAllStop(fadetime);
		m_orderQueueList.Add(orderCommand);
	}
	/// <summary>
	/// Only busy slots take the new pitch; a slot started later begins again at pitch 1.
	/// </summary>
	public	void	SetPich(float pich, float pichtime)
	{
		for (int i = 0;i < m_resourceAudioSourceCount;i++) {
			if (m_resourceAudioSources[i].m_isused == false) {
				continue;
			}
			m_resourceAudioSources[i].SetPich(pich, pichtime);
		}
	}
	/// <summary>
	/// Runs one step of a command's state machine; true means the command is finished and may be
	/// removed.
	/// </summary>
	private	bool	OrderExecution(OrderCommand order)
	{
		ResourceAudioSource	resourceAudioSource;
		bool	retFlag = true;

		switch(order.m_order) {
		// After the pause the command starts over at loading, which then finds the existing
		// ClipReference and takes the AddRef branch.
		case OrderCommand.Order.Wait:
			order.waitTime -= Time.deltaTime;
			if (order.waitTime <= 0f) {
				order.m_order = OrderCommand.Order.PlayGetAudioClip;
			}
			retFlag = false;
			break;
		case BgmPlayer.OrderCommand.Order.PlayGetAudioClip:
            {
            	// The first command for a name starts the loads; later ones copy whatever clips
            	// the shared entry already has.
            	ClipReference cr = GetClipReference(((OrderCommandPlay)order).m_name);
            
            	if (cr == null) {
                    cr = new ClipReference(((OrderCommandPlay)order).m_name);
                    cr.m_Name = ((OrderCommandPlay)order).m_name;
                    m_ClipReferenceList.Add(cr);

                	// The intro is loaded only when an intro name was given.
                	if (RsUtil.IsNullOrEmpty(((OrderCommandPlay)order).m_intoroName) == false)
                	{
            			((OrderCommandPlay)order).m_intoroClip = null;
                        RsSingleton<RsAssetManager>.Instance.LoadAudioAsync(((OrderCommandPlay)order).m_intoroName, (x) =>
                        {
                            ((OrderCommandPlay)order).m_intoroClip = x;
                            cr.m_IntoroClip = x;
                        });
            		}
            		((OrderCommandPlay)order).m_clip = null;
                    // If the asset manager returns no clip, the name is tried again through
                    // Resources.Load; the result is stored on both the command and the shared
                    // entry.
                    RsSingleton<RsAssetManager>.Instance.LoadAudioAsync(((OrderCommandPlay)order).m_name, (x) =>
                    {
                        if (x == null)
                        {
                            ((OrderCommandPlay)order).m_clip = Resources.Load(((OrderCommandPlay)order).m_name) as AudioClip;
                        }
                        else
                        {
                            ((OrderCommandPlay)order).m_clip = x;
                        }
					    cr.m_Clip = ((OrderCommandPlay)order).m_clip;
                    });
				} else {
					((OrderCommandPlay)order).m_intoroClip = cr.m_IntoroClip;
					((OrderCommandPlay)order).m_clip = cr.m_Clip;
                    // Reuse adds a reference because this command will also end in a slot that
                    // releases the clip.
                    cr.AddRef();
				}

				((OrderCommandPlay)order).m_isClipDone = false;
				// Loading only starts here; readiness is checked from the next tick on.
				order.m_order = OrderCommand.Order.PlayGetWaitAudioClip;
				retFlag = false;
			}
			break;
		case OrderCommand.Order.PlayGetWaitAudioClip:
        {
			// Picks up clips that a load started by another command has since stored on the shared
			// entry.
			ClipReference waitCr = GetClipReference(((OrderCommandPlay)order).m_name);
			if (waitCr != null) {
				if (((OrderCommandPlay)order).m_clip == null) {
					((OrderCommandPlay)order).m_clip = waitCr.m_Clip;
				}
				if (((OrderCommandPlay)order).m_intoroClip == null) {
					((OrderCommandPlay)order).m_intoroClip = waitCr.m_IntoroClip;
				}
			}
			((OrderCommandPlay)order).m_isClipDone = true;
			if (RsUtil.IsNullOrEmpty(((OrderCommandPlay)order).m_intoroName) == false)
			{
				// A clip counts as ready only when present, fully loaded and at least one second
				// long.
				if (((OrderCommandPlay)order).m_intoroClip == null || ((OrderCommandPlay)order).m_intoroClip.length < 1f || ((OrderCommandPlay)order).m_intoroClip.loadState != AudioDataLoadState.Loaded) {
					((OrderCommandPlay)order).m_isClipDone = false;
				}
				// A failed intro load waits one second and retries without raising the retry
				// count.
				if (((OrderCommandPlay)order).m_intoroClip != null && ((OrderCommandPlay)order).m_intoroClip.loadState == AudioDataLoadState.Failed) {
					order.waitTime = 1f;
					retFlag = false;
					order.m_order = OrderCommand.Order.Wait;
					break;
				}
			}
            if (((OrderCommandPlay)order).m_clip == null || ((OrderCommandPlay)order).m_clip.length < 1f || ((OrderCommandPlay)order).m_clip.loadState != AudioDataLoadState.Loaded)
            {
				((OrderCommandPlay)order).m_isClipDone = false;
			}
			// A failed main clip load is retried after a second; on the fourth failure the command
			// is reported finished and is dropped without playing.
			if (((OrderCommandPlay)order).m_clip != null && ((OrderCommandPlay)order).m_clip.loadState == AudioDataLoadState.Failed) {
				order.retryCnt++;
				if (order.retryCnt > 3) {
					return true;
				}
				order.waitTime = 1f;
				retFlag = false;
				order.m_order = OrderCommand.Order.Wait;				
				break;
			}
			// Not ready yet: the command stays at the head and is checked again next tick.
			if (((OrderCommandPlay)order).m_isClipDone == false) {
				retFlag = false;
				break;
			}

			// If the name is still in a slot, for example fading out after an AllStop, it is faded
			// back in there instead of starting a second copy.
			resourceAudioSource = GetSameResourceAudioSource(((OrderCommandPlay)order).m_name);
			if (resourceAudioSource != null) {
				resourceAudioSource.FadeInOut(((OrderCommandPlay)order).m_volume, ((OrderCommandPlay)order).m_fadetime);
				break;
			}
			
			// With both slots busy, the play waits until a fade-out frees one.
			resourceAudioSource = GetEmptyResourceAudioSource();
			if (resourceAudioSource == null) {
				retFlag = false;
				break;
			}

			resourceAudioSource.Play(((OrderCommandPlay)order).m_name, ((OrderCommandPlay)order).m_intoroClip, ((OrderCommandPlay)order).m_clip, ((OrderCommandPlay)order).m_loop, ((OrderCommandPlay)order).m_volume, ((OrderCommandPlay)order).m_fadetime);
			break;
		}
		// Only starts the fades, so it finishes in a single tick and the play behind it runs at
		// once.
		case BgmPlayer.OrderCommand.Order.AllStop:
			StopResourceAudioSource(((OrderCommandAllStop)order).m_fadetime);
			break;
		// Finishes only when no slot is busy.
		case BgmPlayer.OrderCommand.Order.PlayEndWait:
			if (IsPlay() == false) {
				break;
			}
			retFlag = false;
			break;

		}

		return retFlag;
	}
	/// <summary>
	/// Returns the first free slot, or null when all are busy.
	/// </summary>
	private	ResourceAudioSource	GetEmptyResourceAudioSource()
	{
		int i;
		
		for (i = 0;i < m_resourceAudioSourceCount;i++) {
			if (m_resourceAudioSources[i].m_isused == false) {
				return m_resourceAudioSources[i];
			}
		}
		
		return null;
	}
	/// <summary>
	/// Only busy slots match, so a slot that has finished playing a name is not reused for it.
	/// </summary>
	private	ResourceAudioSource	GetSameResourceAudioSource(string audioName)
	{
		int i;
		
		for (i = 0;i < m_resourceAudioSourceCount;i++) {
			if (m_resourceAudioSources[i].m_isused == false) {
				continue;
			}
			if (m_resourceAudioSources[i].m_audioName == audioName) {
				return m_resourceAudioSources[i];
			}
		}
		
		return null;
	}
	/// <summary>
	/// Applies the same fade-out to every slot; free slots ignore it.
	/// </summary>
	private	void	StopResourceAudioSource(float fadetime)
	{
		int i;
		
		for (i = 0;i < m_resourceAudioSourceCount;i++) {
			m_resourceAudioSources[i].Stop(fadetime);
		}
	}

    /// <summary>
    /// Returns the first entry with that name, or null.
    /// </summary>
    ClipReference GetClipReference(string name)
    {
        ClipReference ret = null;
        for(int i = 0; i < m_ClipReferenceList.Count; i++)
        {
            if(m_ClipReferenceList[i].m_Name.CompareTo(name) == 0)
            {
                ret = m_ClipReferenceList[i];
                break;
            }
        }
        return ret;
    }
    /// <summary>
    /// Forgets every shared clip and asks the asset manager to unload all music.
    /// </summary>
    public void ClearClipReference()
    {
        m_ClipReferenceList.Clear();
        RsSingleton<RsAssetManager>.Instance.UnloadBgmAll();
    }

    /// <summary>
    /// Matches a slot by name only while its IsPlay property is true.
    /// </summary>
    ResourceAudioSource GetResourceAudioSource(string audioName)
    {
        for(int i = 0; i < m_resourceAudioSources.Count; i++)
        {
            if(m_resourceAudioSources[i] != null && m_resourceAudioSources[i].m_audioName == audioName && m_resourceAudioSources[i].IsPlay)
            {
                return m_resourceAudioSources[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first queued play command with a non-empty name equal to the given one.
    /// </summary>
    OrderCommandPlay GetCommandPlay(string commandName)
    {
        OrderCommandPlay ret = null;
        for(int i = 0; i < m_orderQueueList.Count; i++)
        {
            ret = m_orderQueueList[i] as OrderCommandPlay;
            if (ret != null && string.IsNullOrEmpty(ret.m_name) == false && ret.m_name.CompareTo(commandName) == 0)
            {
                return ret;
            }
        }
        return null;
    }

};

/*
 * Drives the particle systems on this object, and on its children when includeChildren is set,
 * through one component. Start applies the OnStart flags. The public methods toggle emission and
 * renderers, rewind and play once, play, or pause. Wherever an RsParticleAsset on a system's
 * object has not yet loaded, the request is stored on that asset instead of being applied to the
 * system or its renderer.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// パーティクル制御を１つのスクリプトにまとめる.
/// </summary>
public class ParticleActivation : MonoBehaviour 
{
	bool IsInit = false;

	[Tooltip("設定変更時、子オブジェクトのパーティクルも同時に設定します.")]
	public bool includeChildren = true;	//!< 子オブジェクトも同時に設定する.
	/// <summary>
	/// This field is neither public nor marked SerializeField, so the inspector does not show it
	/// and Init always passes true.
	/// </summary>
	[Tooltip("Start時、自動的に SetActivate を設定します.")]
	bool	activateOnStart = true;		//!< Start時にパーティクルを有効化するか.
	[Tooltip("Start時、自動的に enableEmission を設定します.")]
	public bool		enableEmissionOnStart = true;	//!< 放出効果を出すかどうか.
	[Tooltip("Start時、自動的に renderer.enable を設定します.")]
	public bool		enableRendererOnStart = true;	//!< レンダラーの有効化をするかどうか.

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{

	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		LogHelper.LogWarning("particle activation start...", "yellow");
		// Init reaches its end without yielding, so it runs to completion inside Start.
		StartCoroutine(Init());
	}

	/// <summary>
	/// 初期化処理.
	/// </summary>
	/// <returns>The init.</returns>
	IEnumerator Init()
	{
		// Order matters: SetActivate sets renderer and emission together, and the two OnStart
		// flags then override each part. With enableEmissionOnStart false, emission is switched on
		// and then off again.
		SetActivate(activateOnStart);
		SetEnableEmittion(enableEmissionOnStart);
		SetEnableRenderer(enableRendererOnStart);

		IsInit = true;
		LogHelper.LogWarning("particle activation Init...", "yellow");

		this.gameObject.AddComponent<AutoDestoryMaterial>();

		yield break;
 	}

	//! 最後に SetActivate で設定した表示状態.
	public bool GetEnable { get; private set; }

	/// <summary>
	/// パーティクルの表示設定.
	/// </summary>
	/// <param name="_flag">If set to <c>true</c> flag.</param>
	public void SetActivate(bool _flag)
	{
		GetEnable = _flag;
		SetEnableRenderer(_flag);
		SetEnableEmittion(_flag);
    }

	/// <summary>
	/// 放出効果の表示設定.
	/// </summary>
	/// <param name="_flag">If set to <c>true</c> flag.</param>
	public void SetEnableEmittion(bool _flag)
	{
		// With includeChildren, GetComponentsInChildren also returns this object's own system, but
		// it skips inactive children.
		if (includeChildren)
		{
			ParticleSystem[] temp = GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem item in temp)
			{
                item.enableEmission = _flag;
			}
		}
		else
		{
			ParticleSystem temp = GetComponent<ParticleSystem>();
			if (temp != null)
			{
                temp.enableEmission = _flag;
			}
		}
    }

	/// <summary>
	/// パーティクルのシュミレートのリセット.
	/// </summary>
	void SetSumirateReset()
	{
		if (includeChildren)
        {
            ParticleSystem[] temp = GetComponentsInChildren <ParticleSystem>();
            foreach(ParticleSystem item in temp)
            {
                // Simulate(0f) rewinds the system to its start, and then Play(true) restarts it
                // together with its child systems.
                item.Simulate(0f);
				item.Play(true);
            }
        }
        else
        {
            ParticleSystem temp = GetComponent <ParticleSystem>();
            if (temp == null)
            {
                return;
            }
            temp.Simulate(0f);
			temp.Play(true);
        }
	}

   /// <summary>
   /// レンダラーの表示設定.
   /// </summary>
   /// <param name="_flag">If set to <c>true</c> flag.</param>
   void SetEnableRenderer(bool _flag)
	{
		if (includeChildren)
		{
			ParticleSystem[] temp = GetComponentsInChildren <ParticleSystem>();
			foreach(ParticleSystem item in temp)
			{
                RsParticleAsset rsAsset = item.gameObject.GetComponent<RsParticleAsset>();
                // An RsParticleAsset that is not yet loaded takes the flag instead of the
                // renderer; otherwise the renderer is set directly.
                if (rsAsset && !rsAsset.IsLoaded)
                {
                    rsAsset.ParticleEnable = _flag;
                }
                else
                {
                    item.GetComponent<Renderer>().enabled = _flag;
                }
			}
		}
		else
		{
			ParticleSystem temp = GetComponent <ParticleSystem>();
            RsParticleAsset rsAsset = GetComponent<RsParticleAsset>();
            // With neither a ParticleSystem nor an unloaded RsParticleAsset on this object,
            // nothing changes.
            if (rsAsset && !rsAsset.IsLoaded)
            {
                rsAsset.ParticleEnable = _flag;
            }
            else if (temp != null)
            {
                temp.GetComponent<Renderer>().enabled = _flag;
			}
		}
	}

	/// <summary>
	/// 一度のみ再生.
	/// </summary>
	/// <param name="_flag">If set to <c>true</c> flag.</param>
	public void PlayOneShot(bool _flag = true)
	{
		// PlayOneShot(false) skips the rewind and only hides the renderers and stops emission;
		// unlike SetActivate, it never updates GetEnable.
		if (_flag == true)
		{
			SetSumirateReset();
		}

		SetEnableRenderer(_flag);
		SetEnableEmittion(_flag);
	}

    /// <summary>
    /// パーティクルを再生する.
    /// </summary>
    public void PlayParticle()
    {
        if (includeChildren)
        {
            ParticleSystem[] temp = GetComponentsInChildren <ParticleSystem>();
            foreach(ParticleSystem item in temp )
            {
                RsParticleAsset rsAsset = item.gameObject.GetComponent<RsParticleAsset>();
                // Same split as SetEnableRenderer: an unloaded asset gets ParticlePlay set, and
                // otherwise Play is called on the system itself.
                if (rsAsset && !rsAsset.IsLoaded)
                {
                    rsAsset.ParticlePlay = true;
                }
                else
                {
                    item.Play();
                }
            }
        }
        else
        {
            ParticleSystem temp = GetComponent <ParticleSystem>();
            RsParticleAsset rsAsset = GetComponent<RsParticleAsset>();
            if (rsAsset && !rsAsset.IsLoaded)
            {
                rsAsset.ParticlePlay = true;
            }
            else if (temp != null)
            {
                temp.Play();
            }
        }
    }

    /// <summary>
    /// パーティクル処理を一時停止.
    /// </summary>
    public void PauseParticle()
    {
        if (includeChildren)
        {
            ParticleSystem[] temp = GetComponentsInChildren <ParticleSystem>();
            foreach(ParticleSystem item in temp )
            {
                RsParticleAsset rsAsset = item.gameObject.GetComponent<RsParticleAsset>();
                // Pause requests follow the same loaded-or-not rule.
                if (rsAsset && !rsAsset.IsLoaded)
                {
                    rsAsset.ParticlePause = true;
                }
                else
                {
                    item.Pause();
                }
            }
        }
        else
        {
            ParticleSystem temp = GetComponent <ParticleSystem>();
            RsParticleAsset rsAsset = GetComponent<RsParticleAsset>();
            if (rsAsset && !rsAsset.IsLoaded)
            {
                rsAsset.ParticlePause = true;
            }
            else if (temp != null)
            {
                temp.Pause();
            }
        }
    }

    /// <summary>
    /// Gets the particle system head.
    /// </summary>
    /// <returns>The particle system head.</returns>
    public ParticleSystem GetParticleSystemHead()
    {
        // Ignores includeChildren and returns the first system found: this object's own if it has
        // one, otherwise the first active child with one, or null when there is none.
        ParticleSystem[] listChild = this.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem item in listChild)
        {
            return item;
        }

        return null;
    }
}

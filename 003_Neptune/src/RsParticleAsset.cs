/*
 * Loads a particle system's mesh and material by asset path through RsAssetManager and applies
 * them, keeping the renderer hidden from Awake until loading ends. Load does its work once,
 * guarded by IsLoad, and sets IsLoaded at the end. Init and CheckLoad let callers run a callback
 * after that point, through a coroutine or through Update. The ParticleEnable, ParticlePlay and
 * ParticlePause switches are read when the material arrives, so set them before loading finishes.
 */
using System;
using System.Collections;
using UnityEngine;

public class RsParticleAsset : MonoBehaviour
{
    [SerializeField] private string m_materialaAssetPath;
    [SerializeField] private string m_meshAssetPath;

    public string MaterialPath
    {
        get { return m_materialaAssetPath; }
        set { m_materialaAssetPath = value; }
    }

    public string MeshPath
    {
        get { return m_meshAssetPath; }
        set { m_meshAssetPath = value; }
    }

    public bool ParticleEnable
    {
        get;
        set;
    }

    public bool ParticlePlay
    {
        get;
        set;
    }

    public bool ParticlePause
    {
        get;
        set;
    }

    // Use this for initialization
    private void Awake()
    {
        // Without a ParticleSystem nothing is hidden or loaded here, and the first Init performs
        // the load instead.
        m_ps = GetComponent<ParticleSystem>();
        ParticleEnable = true;

        if (m_ps != null)
        {
            m_ps.GetComponent<Renderer>().enabled = false;
            StartCoroutine(Load());
        }
    }

    /// <summary>
    /// IsLoad marks that a load started and IsLoaded that it finished; neither ever goes back to
    /// false.
    /// </summary>
    private bool IsLoad = false;
    public bool IsLoaded = false;
    private ParticleSystem m_ps;
    private Action LoadCallback;

    private void Update()
    {
        // Polls every frame. Only one pending callback is kept, so a second CheckLoad before
        // loading ends replaces the first.
        if (LoadCallback != null && IsLoaded)
        {
            LoadCallback();
            LoadCallback = null;
        }
    }

    public void Init(Action callback = null)
    {
        StartCoroutine(Load(callback));
    }

    // LoadCallbackへの登録したのちにIsloadチェック
    public void CheckLoad(Action callback)
    {
        LoadCallback = callback;
    }

    IEnumerator co_loaded(Action callback)
    {
        while (!IsLoaded)
        {
            yield return null;
        }
        // Runs on the first frame the loaded flag is seen.
        callback();
    }

    /// <summary>
    /// アセットロード処理
    /// </summary>
    private IEnumerator Load(Action callback = null)
    {
        if (!IsLoad)
        {
            IsLoad = true;

            // The mesh loads before the material because each request is awaited in turn; an empty
            // path skips that step.
            if (RsUtil.IsNullOrEmpty(m_meshAssetPath) == false)
            {
                yield return
                    RsSingleton<RsAssetManager>.Instance.LoadAssetAsync(m_meshAssetPath,
                    (Mesh mesh) =>
                    {
                        LogHelper.LogWarning("particle mesh " + m_meshAssetPath, "magenta");
                        SetMesh(mesh);
                    });
            }

            if (RsUtil.IsNullOrEmpty(m_materialaAssetPath) == false)
            {
                yield return RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync(m_materialaAssetPath,
                (Material material) =>
                {
                    LogHelper.LogWarning("particle material " + m_materialaAssetPath, "magenta");
                    SetMaterial(material);
                });
            }

            // SetMaterial shows the renderer hidden in Awake only when a material came; it is
            // shown here as ParticleEnable says in any case.
            if (m_ps != null)
            {
                m_ps.GetComponent<Renderer>().enabled = ParticleEnable;
            }

            IsLoaded = true;
        }

        // A callback passed to a second Init waits until the first load has finished.
        if (callback != null)
        {
            yield return StartCoroutine(co_loaded(callback));
        }
        yield break;
    }

    /// <summary>
    /// マテリアル適用
    /// </summary>
    /// <param name="mat"></param>
    private void SetMaterial(Material mat)
    {
        if (m_ps)
        {
            ParticleSystemRenderer renderer = m_ps.GetComponent<Renderer>() as ParticleSystemRenderer;

            if (renderer != null && mat != null)
            {
                renderer.sharedMaterial = mat;

                LogHelper.LogWarning("particle shader " + mat.shader.name, "magenta");

                // Looks the shader up again by name and sets it on the shared material, which
                // changes it for every renderer using that material.
                Shader new_shader = Shader.Find(mat.shader.name);
                if (new_shader != null)
                {
                    renderer.sharedMaterial.shader = new_shader;
                }
                else
                {
                    LogHelper.LogWarning("not found shader " + mat.shader.name, "cyan");
                }

                // The order is enable, then play, then pause, so with both flags set the system is
                // left paused after starting.
                renderer.enabled = ParticleEnable;

                if (ParticlePlay)
                {
                    m_ps.Play();
                }

                if(ParticlePause)
                {
                    m_ps.Pause();
                }
            }
        }
    }

    /// <summary>
    /// メッシュ適用
    /// </summary>
    /// <param name="mesh"></param>
    private void SetMesh(Mesh mesh)
    {
        if (m_ps)
        {
            ParticleSystemRenderer renderer = m_ps.GetComponent<Renderer>() as ParticleSystemRenderer;
            if (renderer != null)
            {
                renderer.mesh = mesh;
                // Mesh render mode makes each particle draw the loaded mesh.
                renderer.renderMode = ParticleSystemRenderMode.Mesh;
        }
	}
    }
}

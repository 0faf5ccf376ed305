using UnityEngine;

public class LowPerformanceOption : MonoBehaviour
{
    private bool m_Cached;
    private ParticleSystem m_particle;
    private Renderer       m_renderer;
    private ParticleRenderer m_particleRenderer;
    private SpriteRenderer m_spriteRenderer;

    private void OnEnable()
    {
        Cache();
        DisableForParfomance();
    }

    /// <summary>
    /// Runs each frame the object is about to render, so a sprite whose alpha drops to zero is
    /// hidden promptly.
    /// </summary>
    private void OnWillRenderObject()
    {
        DisableForParfomance();
    }

    /// <summary>
    /// Runs every frame, so a hidden sprite whose alpha rises again is shown promptly.
    /// </summary>
    private void Update()
    {
        if ( m_spriteRenderer && !m_spriteRenderer.enabled && m_spriteRenderer.color.a > 0.0f )
            m_spriteRenderer.enabled = true;
    }

    private void Cache()
    {
        // Components are looked up once per object lifetime, not on every enable.
        if (m_Cached) { return; }
        m_Cached = true;

        m_particle = GetComponent<ParticleSystem>();
        m_renderer = GetComponent<Renderer>();
        m_particleRenderer = GetComponent<ParticleRenderer>();
        m_spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void DisableForParfomance()
    {
        if (PerformanceManager.isLowPerformance)
        {
            // The renderer is disabled only on objects that carry a particle system.
            if (m_particle)
            {
                if (m_particle.enableEmission)
                {
                    m_particle.enableEmission = false;
                    m_particle.Stop();
                }

                if (m_renderer && m_renderer.enabled)
                {
                    m_renderer.enabled = false;
                }
            }
        }

        // Applies on every device: a sprite with alpha at or below zero is hidden, any other alpha
        // shows it again.
        if ( m_spriteRenderer )
        {
            if ( m_spriteRenderer.color.a <= 0.0f )
                m_spriteRenderer.enabled = false;
            else
                m_spriteRenderer.enabled = true;
        }
    }
}

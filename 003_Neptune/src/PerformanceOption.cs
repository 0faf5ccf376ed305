/*
 * Turns off costly parts of an effect while the global low-effect setting is on. The check runs
 * when the component is enabled and whenever the object is about to be rendered, using components
 * looked up once. The flags in effect choose whether to stop particle emission, hide the renderer
 * or destroy the object.
 */
using UnityEngine;

public class PerformanceOption : MonoBehaviour {

    //================================================================================
    // Types

	public enum Effect {
		/// <summary>
		/// Each value is a single bit, so several can be combined.
		/// </summary>
		DisableRenderer = 0x0001,
		DisableParticle = 0x0002,
		DestroyObject   = 0x0004,
	}


	//================================================================================
	// Params

	[HideInInspector][EnumFlags]
    [SerializeField] Effect effect = Effect.DisableRenderer | Effect.DisableParticle;


	//================================================================================
	// Variables

	bool m_Cached;
	private ParticleSystem m_particle;
	private Renderer m_renderer;
	private RsParticleAsset m_particleAsset = null;


	//================================================================================
	// MonoBehaviour functions

	void OnEnable() {
		DisableForParfomance();
	}

	void OnWillRenderObject() {
		DisableForParfomance();
	}


	//================================================================================
	// Private functions

	void Cache() {
		// Components are looked up only on the first call.
		if(m_Cached) {
			return;
		}

		m_Cached = true;

		m_particle = this.GetComponent<ParticleSystem>();
		m_renderer = this.GetComponent<Renderer>();
        m_particleAsset = this.GetComponent<RsParticleAsset>();
	}


	/// <summary>
	///  対象に対してエフェクトを解除する
	/// </summary>
	void DisableForParfomance() {

		Cache();

		if(enabled && PerformanceManager.performanceLowEffect) {

			// Each action needs its flag bit set; the default switches off both emission and the
			// renderer.
			if(m_particle && m_particle.enableEmission && 0 < ((int)effect & (int)Effect.DisableParticle)) {
				// Clear.
				m_particle.enableEmission = false;
				m_particle.Stop();
			}

			if (m_renderer && m_renderer.enabled && 0 < ((int)effect & (int)Effect.DisableRenderer)) {
                // For a particle asset that has not loaded yet, its ParticleEnable is turned off
                // instead of the renderer.
                if (m_particleAsset && !m_particleAsset.IsLoaded)
                {
                    m_particleAsset.ParticleEnable = false;
                }
                else
                {
                    m_renderer.enabled = false;
                }
            }

			// Destroying happens whatever the other two flags are.
			if(0 < ((int)effect & (int)Effect.DestroyObject)) {
				Destroy(gameObject);
			}

		}
	}
}

/*
 * Forwards glow settings to the GlowEffect component on a scene object found by name, so a
 * timeline can drive them through plain properties. The private lookup uses GameObject.Find. In
 * play mode it caches the component, while in the editor it looks it up again on each access.
 * Setters go through that lookup and do nothing when the name is empty or no object or component
 * is found. Getters read only the cached field, so they return fixed defaults until a setter has
 * filled the cache in play mode.
 */
using UnityEngine;

public class TimeLineImageEffectGlow : MonoBehaviour {
	public string		_objectName;
	private GlowEffect	m_glowEffect;

	//-----------------------------------------------------------------------------------
	// private メソッド(MonoBehaviour)
	//-----------------------------------------------------------------------------------

	private GlowEffect glowEffect {
		get {
			// An empty name means there is no target, so each setter below becomes a no-op.
			if(_objectName.Length <= 0) {
				return null;
			}
			GameObject go;
			if(Application.isPlaying) {
				if(m_glowEffect != null) {
					return m_glowEffect;
				}
				go = GameObject.Find(_objectName);
				if(go == null) {
					return null;
				}
				m_glowEffect = go.GetComponent<GlowEffect>();
				return m_glowEffect;
			}
			else {
				// エディタ上では直接アセットにセットしないとダメなのでキャッシュしない
				go = GameObject.Find(_objectName);
				if(go == null) {
					return null;
				}
				return go.GetComponent<GlowEffect>();
			}
		}
	}

	//!	光量.小数値、規定値は 1.5
	public float glowIntensity {
		get {
			// This reads the cached field rather than calling the lookup, so outside play mode it
			// gives 1.5 even when a GlowEffect exists.
			if(m_glowEffect == null) {
				return 1.5f;
			}
			return m_glowEffect.glowIntensity;
		}
		set {
			if(glowEffect != null) {
				glowEffect.glowIntensity = value;
			}
		}
	}
	//!	ブラー回数 規定値 3
	public int blurIterations {
		get {
			if(m_glowEffect == null) {
				return 3;
			}
			return m_glowEffect.blurIterations;
		}
		set {
			if(glowEffect != null) {
				glowEffect.blurIterations = value;
			}
		}
	}
	//!	ブラぼかし具合。小数値 規定値 0.7
	public float blurSpread {
		get {
			if(m_glowEffect == null) {
				return 0.7f;
			}
			return m_glowEffect.blurSpread;
		}
		set {
			if(glowEffect != null) {
				glowEffect.blurSpread = value;
			}
		}
	}
	//! 光色の階調
	public Color glowTint {
		get {
			if(m_glowEffect == null) {
				return new Color(1.0f, 1.0f, 1.0f, 0.0f);
			}
			return m_glowEffect.glowTint;
		}
		set {
			if(glowEffect != null) {
				glowEffect.glowTint = value;
			}
		}
	}
	//! 有効かどうか
	public bool glowEffectEnabled {
		get {
			if(m_glowEffect == null) {
				return false;
			}
			return m_glowEffect.enabled;
		}
		set {
			if(glowEffect != null) {
				glowEffect.enabled = value;
			}
		}
	}
}

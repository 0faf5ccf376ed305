/*
 * Gives a timeline plain properties for the MotionBlur component on a scene object found by name.
 * The lookup and caching work as in the glow wrapper: the component is cached in play mode and
 * found again on each access in the editor. Setters do nothing without a target. Getters fall back
 * to defaults until the cache is filled.
 */
using UnityEngine;

public class TimeLineImageEffectMotionBlur : MonoBehaviour {
	public string					_objectName;
	private MotionBlur				m_motionBlur;

	//-----------------------------------------------------------------------------------
	// private メソッド(MonoBehaviour)
	//-----------------------------------------------------------------------------------

	private MotionBlur motionBlur {
		get {
			if(_objectName.Length <= 0) {
				return null;
			}
			GameObject go;
			if(Application.isPlaying) {
				if(m_motionBlur != null) {
					return m_motionBlur;
				}
				go = GameObject.Find(_objectName);
				if(go == null) {
					return null;
				}
				m_motionBlur = go.GetComponent<MotionBlur>();
				return m_motionBlur;
			}
			else {
				// エディタ上では直接アセットにセットしないとダメなのでキャッシュしない
				go = GameObject.Find(_objectName);
				if(go == null) {
					return null;
				}
				return go.GetComponent<MotionBlur>();
			}
		}
	}

	//! どのくらい残像を出すか。小数値。規定値 0
	public  float blurAmount {
		get {
			// Only the cached field is read here, so this returns 0 until a play-mode setter has
			// found the component.
			if(m_motionBlur == null) {
				return 0.0f;
			}
			return m_motionBlur.blurAmount;
		}
		set {
			if(motionBlur != null) {
				motionBlur.blurAmount = value;
			}
		}
	}

	//! さらにブラするかどうか
	private	bool			extraBlur {
		// The extra-blur switch is private here. Its getter also falls back to false while nothing
		// is cached.
		get {
			if(m_motionBlur == null) {
				return false;
			}
			return m_motionBlur.extraBlur;
		}
		set {
			if(motionBlur != null) {
				motionBlur.extraBlur = value;
			}
		}
	}

	//! 当コンポーネントの有効
	public bool		motionBlurEnabled {
		get {
			if(m_motionBlur == null) {
				return false;
			}
			return m_motionBlur.enabled;
		}
		set {
			if(motionBlur != null) {
				motionBlur.enabled = value;
			}
		}
	}
}

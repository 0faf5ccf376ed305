/*
 * Exposes RsBlur settings on the object named _objectName as properties a timeline can animate.
 * Setters go through rsBlur, which finds the component and, while playing, caches it in m_rsBlur;
 * getters read m_rsBlur directly and return fixed defaults while it is null.
 */
using UnityEngine;

public class TimelineImageEffectRsBlur : MonoBehaviour
{
	public string _objectName;
	private RsBlur m_rsBlur;

	/**
	 * _objectNameに一致するGameObjectを捜索する。
	 */
	private RsBlur rsBlur { get {
			if(_objectName.Length <= 0) {
				return null;
			}

			if(Application.isPlaying) {
				if (m_rsBlur != null) {
					return m_rsBlur;
				}

				// 捜索して更新
				GameObject go = GameObject.Find(_objectName);
				if (go == null) {
					return null;
				}
				m_rsBlur = go.GetComponent<RsBlur>();
				return m_rsBlur;
			}
			else {
				GameObject go = GameObject.Find(_objectName);
				if (go == null) {
					return null;
				}
				return go.GetComponent<RsBlur>();
			}
		} }

	/// <summary>
	/// Example: before any setter has run, or at any time in edit mode where nothing is cached, the
	/// getters read downsample 0, blurSize 0, blurIterations 2, offset 0 and enabled false.
	/// </summary>
	private int downsample { get {
			return m_rsBlur == null ? 0 : m_rsBlur.downsample;
		} set {
			if(rsBlur != null) {
				rsBlur.downsample = value;
			}
		}
	}
	public float blurSize { get {
			return m_rsBlur == null ? 0.0f : m_rsBlur.blurSize;
		} set {
			if(rsBlur != null) {
				rsBlur.blurSize = value;
			}
		} 
	}
	private int blurIterations { get {
			return m_rsBlur == null ? 2 : m_rsBlur.blurIterations;
		} set {
			if(rsBlur != null) {
				rsBlur.blurIterations = value;
			}
		} 
	}
	private float blurIterationOffset { get {
			return m_rsBlur == null ? 0.0f : m_rsBlur.blurIterationOffset;
		} set {
			if(rsBlur != null) {
				rsBlur.blurIterationOffset = value;
			}
		} 
	}
	public bool rsBlurEnabled { get {		// TimelineToolのApp挙動に合わせる。
			return m_rsBlur == null ? false : m_rsBlur.enabled;
		} set {
			if(rsBlur != null) {
				rsBlur.enabled = value;
			}
		}
	}
}

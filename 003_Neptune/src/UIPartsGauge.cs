/*
 * Holds a current and a maximum gauge value and mirrors each into optional text labels and an
 * optional progress bar whenever either is assigned. Both setters recompute the bar fill as
 * current divided by maximum, so the two can be set in either order and the bar stays consistent.
 * The same component also drives an optional animation manager: Awake zeroes its start value and
 * SetHpAnim hands it a target value.
 */
using UnityEngine;

public class UIPartsGauge : MonoBehaviour
{
	[SerializeField]
	private UIProgressBar m_GaugeBar;

	[SerializeField]
	private UILabel m_GaugeLabel;
	[SerializeField]
	private UILabel m_GaugeMaxLabel;
	[SerializeField]
	private TMPro.TextMeshPro m_GaugeTMP;
	[SerializeField]
	private TMPro.TextMeshPro m_GaugeMaxTMP;

	private int m_gaugeLength;

	/// <summary>ゲージ量</summary>
	private float m_gaugeNum = 1.0f;

	/// <summary>ゲージマックス量</summary>
	private float m_gaugeMax = 1.0f;

	/// <summary>ゲージ数量</summary>
	public float GaugeNum {
		get {
			return m_gaugeNum;
		}
		set {
			m_gaugeNum = value;

			if (m_GaugeLabel != null) {
				// The "#,0" format rounds to a whole number with group separators, e.g. 12345.6
				// shows as "12,346".
				m_GaugeLabel.text = string.Format("{0:#,0}", m_gaugeNum);
			}
			if (m_GaugeTMP != null) {
				m_GaugeTMP.text = string.Format("{0:#,0}", m_gaugeNum);
			}
			if (m_GaugeBar != null) {
				// Fill ratio, e.g. 30 of 120 gives 0.25.
				m_GaugeBar.value = ( float )m_gaugeNum / ( float )m_gaugeMax;
			}
		}
	}
	
	/// <summary>ゲージ量マックス</summary>
	public float GaugeMax {
		get {
			return m_gaugeMax;
		}
		set {
			m_gaugeMax = value;

			if (m_GaugeMaxLabel != null) {
				m_GaugeMaxLabel.text = string.Format("{0:#,0}", m_gaugeMax);
			}

			if (m_GaugeMaxTMP != null) {
				m_GaugeMaxTMP.text = string.Format("{0:#,0}", m_gaugeMax);
			}

			if (m_GaugeBar != null) {
				// Recomputed here too so changing only the maximum still updates the fill.
				m_GaugeBar.value = ( float )m_gaugeNum / ( float )m_gaugeMax;
			}
		}
	}

	[SerializeField]
	private AMUIManager m_AMUIManager;

// Use this for initialization
	void Awake ()
	{
		if (m_AMUIManager != null) {
			// Starting from zero makes the first animation count up from 0 to the value later
			// given to SetHpAnim.
			m_AMUIManager.numBefore = 0;
		}
	}

	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void SetHpAnim(int After)
	{
		if (m_AMUIManager != null) {
			m_AMUIManager.numAfter = After;
		}
	}
}

/*
 * Applies a frame-rate preset to Application.targetFrameRate and keeps it applied as the inspector
 * fields change. Start applies the preset and sets vSyncCount. Update re-derives frameRate only
 * when frameRateType changes, and reapplies it only when frameRate differs from the last applied
 * value.
 */
using UnityEngine;

public class FrameRateManager : MonoBehaviour
{
	private static FrameRateManager instance;
	static public FrameRateManager Instance
	{
		get
		{
			if( instance == null )
			{

				// Lazily finds an instance in the scene; if none exists it logs and returns null.
				instance = (FrameRateManager)FindObjectOfType (typeof(FrameRateManager));
				if( instance == null )
				{
					LogHelper.Log( "FrameRateManager Instance Error" );
				}
			}

			return instance;
		}
	}
		
	void OnDestroy()
	{
		instance = null;
	}

	[SerializeField]
	public FrameRateType frameRateType = FrameRateType.Mid;
	public int frameRate = 30;

	private int m_lastFrameRate;
	private FrameRateType m_lastFrameRateType;

	void Start()
	{
		frameRate = GetFrameRate (frameRateType);
		Application.targetFrameRate = frameRate;
		SetVSyncCount ();
		this.m_lastFrameRate = frameRate;
		this.m_lastFrameRateType = frameRateType;
		Application.backgroundLoadingPriority = ThreadPriority.Low;
	}

	void Update()
	{
		if (frameRateType != this.m_lastFrameRateType)
		{
			frameRate = GetFrameRate( frameRateType );
			this.m_lastFrameRateType = frameRateType;
		}

		// Example: switching Mid to High changes frameRate from 30 to 60, which differs from the
		// last applied 30, so 60 is applied once. Editing frameRate directly is applied the same
		// way.
		if ( frameRate != this.m_lastFrameRate )
		{
			Application.targetFrameRate = frameRate;
			this.m_lastFrameRate = frameRate;
		}
	}

	public enum FrameRateType
	{
		High,
		Mid,
		Low,
		SuperLow
	}

	private int GetFrameRate( FrameRateType faremType )
	{
		if (faremType == FrameRateType.High)
		{
			return 60;
		}
		else if (faremType == FrameRateType.Mid)
		{
			return 30;
		}
		else if (faremType == FrameRateType.Low)
		{
			return 20;
		}
		else if (faremType == FrameRateType.SuperLow)
		{
			return 15;
		}
		// An unmatched enum value gives -1, which Unity treats as the platform's default rate.
		return -1;
	}

	private void SetVSyncCount()
	{
		// Every branch sets 0, so the target frame rate alone governs pacing.
		if (Application.targetFrameRate == 60)
		{
			QualitySettings.vSyncCount = 0;
		}
		else if (Application.targetFrameRate == 30)
		{
			QualitySettings.vSyncCount = 0;
		}
		else if (Application.targetFrameRate == 20)
		{
			QualitySettings.vSyncCount = 0;
		}
		else if (Application.targetFrameRate == 15)
		{
			QualitySettings.vSyncCount = 0;
		}
		else
		{
			QualitySettings.vSyncCount = 0;
		}
	}
}

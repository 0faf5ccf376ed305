using System;
using UnityEngine;

/// <summary>
/// トーク用のキャラクター改: a Spine character with blinking and lip sync, made on an empty
/// object by the talk or placed on a screen as its guide character. DontDestroy keeps the talk
/// from destroying a character it did not make.
/// </summary>
public class UIPartsTalkCharaEx : UIPartsTalkBase
{
	[SerializeField]
	private NGUIForSpineLipSync m_Spine;

	/// <summary>
	/// A character placed on a screen loads the skeleton named here when it starts.
	/// </summary>
	[SerializeField]
	private string m_FileName = string.Empty;

	public bool DontDestroy = false;

	public bool IsSkeletonLoaded { get; private set; }

	private bool isLoading;

	/// <summary>
	/// パーツの初期化
	/// </summary>
	public void Initialize()
	{
		if (m_Spine == null)
		{
			m_Spine = gameObject.GetComponent<NGUIForSpineLipSync>() ?? gameObject.AddComponent<NGUIForSpineLipSync>();
		}
	}

	private void Start()
	{
		LoadDefault(null);
	}

	/// <summary>
	/// Loads the skeleton named in the inspector, unless one is loaded or loading.
	/// </summary>
	public void LoadDefault(Action Callback)
	{
		if (!string.IsNullOrEmpty(m_FileName) && !isLoading && !IsSkeletonLoaded)
		{
			Create(m_FileName, Callback);
		}
	}

	/// <summary>
	/// スケルトンの読み込み; Callback runs once it has loaded.
	/// </summary>
	public void Create(string FileName, Action Callback)
	{
		Initialize();
		IsSkeletonLoaded = false;
		isLoading = true;
		m_Spine.SetSkeleton(FileName, () =>
		{
			isLoading = false;
			IsSkeletonLoaded = true;
			if (Callback != null)
			{
				Callback();
			}
		});
	}

	public override void SetParameter(string ControlId, int Depth)
	{
		base.SetParameter(ControlId, Depth);
		m_Spine.depth = Depth;
	}

	public override void SetScale(Vector3 Scale)
	{
		m_Spine.SetScale(Scale);
	}

	public void SetWink(bool Enable)
	{
		m_Spine.SetWink(Enable);
	}

	public void PlayLipSync()
	{
		m_Spine.StartlipSync();
	}

	public void StopLipSync()
	{
		m_Spine.StoplipSync();
	}

	/// <summary>
	/// ガタガタ: shakes the character by the offsets for Time seconds.
	/// </summary>
	public void ShakePosition(float OffsetX, float OffsetY, float Time)
	{
		iTween.ShakePosition(gameObject, iTween.Hash("x", OffsetX, "y", OffsetY, "time", Time, "isLocal", true));
	}
}

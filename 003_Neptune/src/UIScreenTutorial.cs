/*
 * Tutorial screen. On awake it gives itself the TUTORIAL and AR_CAMERA attributes. Init starts the
 * tutorial under this object's transform, unless DebugNonStartTutorial is set or isEnableTutorial
 * is false. The skeleton animation component is fetched or added on demand, and its references are
 * dropped on destroy.
 */
using System.Collections;
using UnityEngine;
using Spine;

public class UIScreenTutorial : UIScreen
{
	/// <summary>
	/// Caches the component on first access. An existing SkeletonAnimation on the object is reused;
	/// if there is none, one is added.
	/// </summary>
	public SkeletonAnimation skeletonAnimation
	{
		get
		{
			this.m_SkeletonAnimation = (this.m_SkeletonAnimation ?? base.gameObject.GetComponent<SkeletonAnimation>() ?? base.gameObject.AddComponent<SkeletonAnimation>());
			return this.m_SkeletonAnimation;
		}
	}

	protected override void OnAwake()
	{
		this.attribute = (UIScreen.UIAttribute.TUTORIAL | UIScreen.UIAttribute.AR_CAMERA);
	}

	protected override IEnumerator Init()
	{
		if (!this.DebugNonStartTutorial && this.isEnableTutorial)
		{
			RsSingleton<TutorialManager>.Instance.StartTutorial(base.gameObject.transform);
		}
		yield break;
	}

	/// <summary>
	/// Clears the skeleton data asset and cached references after the base teardown.
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();
		this.m_SkeletonData = null;
		if (this.m_SkeletonAnimation != null)
		{
			this.m_SkeletonAnimation.skeletonDataAsset = null;
		}
		this.m_SkeletonAnimation = null;
	}

	protected override void OnUpdate()
	{
	}

	[SerializeField]
	private Transform m_BasePoint;

	[SerializeField]
	public bool DebugNonStartTutorial;

	private SkeletonData m_SkeletonData;

	private SkeletonAnimation m_SkeletonAnimation;

	public bool isEnableTutorial = true;
}

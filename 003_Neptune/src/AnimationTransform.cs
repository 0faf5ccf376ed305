using UnityEngine;

/// <summary>
/// One step of a scripted UI animation. After data.dalay it eases the transform, alpha or colour
/// of its objects over data.time and switches objects, sounds, particles, spine motions and
/// components on, as data asks. An object left empty in data means this object. The
/// AnimationTransformController that lists this object steps it on the controller's own clock, so
/// a sequence can be paused, resumed and skipped.
/// </summary>
public class AnimationTransform : MonoBehaviour
{
	public AnimationTransformData data = new AnimationTransformData();

	private bool isStarted;
	private bool isMethodDone;
	private Vector3 startPosition;

	/// <summary>
	/// Readies the step for a new run of its sequence.
	/// </summary>
	public void ResetStep()
	{
		isStarted = false;
		isMethodDone = false;
	}

	/// <summary>
	/// Brings the step to the state it has _elapsed seconds after its sequence began.
	/// </summary>
	public void Step(float _elapsed)
	{
		if (_elapsed < data.dalay)
		{
			return;
		}
		float rate = (0f < data.time) ? Mathf.Clamp01((_elapsed - data.dalay) / data.time) : 1f;
		if (!isStarted)
		{
			isStarted = true;
			Begin();
		}
		if (data.enableAnimation)
		{
			Transform target = Target(data.TransformGameObject).transform;
			Vector3 value = data.transformFrom + (data.transformTo - data.transformFrom) * Ease(data.transformEaseType, rate);
			switch (data.propertyType)
			{
				case AnimationData.PropertyType.localScale: target.localScale = value; break;
				case AnimationData.PropertyType.localPosition: target.localPosition = value; break;
				case AnimationData.PropertyType.localEulerAngles: target.localEulerAngles = value; break;
				case AnimationData.PropertyType.offsetPosition: target.localPosition = startPosition + value; break;
			}
		}
		if (data.enableAlpha)
		{
			UIRect rect = Target(data.AlphaGameObject).GetComponent<UIRect>();
			if (rect != null)
			{
				rect.alpha = data.alphaFrom + (data.alphaTo - data.alphaFrom) * Ease(data.alphaEaseType, rate);
			}
		}
		if (data.enableColor)
		{
			UIWidget widget = Target(data.ColorGameObject).GetComponent<UIWidget>();
			if (widget != null)
			{
				widget.color = data.colorFrom + (data.colorTo - data.colorFrom) * Ease(data.colorEaseType, rate);
			}
		}
		if (data.enableMethod && !isMethodDone && data.dalay + data.delayOffsetMethod <= _elapsed)
		{
			isMethodDone = true;
			if (data.somethingMethod != null)
			{
				data.somethingMethod.Execute();
			}
		}
	}

	private GameObject Target(GameObject _obj)
	{
		return (_obj != null) ? _obj : gameObject;
	}

	/// <summary>
	/// What happens once, when the delay is over.
	/// </summary>
	private void Begin()
	{
		startPosition = Target(data.TransformGameObject).transform.localPosition;
		if (data.enableActive)
		{
			Target(data.ActiveGameObject).SetActive(data.isActive);
		}
		if (data.enableSound && !string.IsNullOrEmpty(data.soundName))
		{
			SoundManager.SePlay(data.soundName);
		}
		if (data.enableParticle)
		{
			SetParticle(gameObject, data.particleType, data.includeChildrenParticle);
		}
		if (data.enableParticleList && data.particleList != null)
		{
			foreach (AnimationData.ParticleData particle in data.particleList)
			{
				SetParticle(Target(particle.ParticleGameObject), particle.type, particle.includeChildren);
			}
		}
		if (data.enableSpine)
		{
			SkeletonAnimation skeleton = Target(data.SpineGameObject).GetComponent<SkeletonAnimation>();
			if (skeleton != null)
			{
				skeleton.AnimationName = data.animationName;
			}
		}
		if (data.enableShake)
		{
			GameObject shake = (data.shakeTargetType == AnimationData.ShakeTargetType.ShakeGameObjectName) ? GameObject.Find(data.ShakeGameObjectName) : Target(data.ShakeGameObject);
			if (shake != null)
			{
				iTween.ShakePosition(shake, iTween.Hash("x", data.ShekeOffset.x, "y", data.ShekeOffset.y, "z", data.ShekeOffset.z, "time", data.time, "isLocal", true));
			}
		}
		if (data.enableComponent && data.somethingComponentGo != null)
		{
			Behaviour component = data.somethingComponentGo.GetComponent(data.someComponentName) as Behaviour;
			if (component != null)
			{
				component.enabled = data.isEnableComponent;
			}
		}
	}

	private static void SetParticle(GameObject _obj, AnimationData.ParticleType _type, bool _includeChildren)
	{
		ParticleSystem[] systems = _includeChildren ? _obj.GetComponentsInChildren<ParticleSystem>(true) : _obj.GetComponents<ParticleSystem>();
		foreach (ParticleSystem system in systems)
		{
			switch (_type)
			{
				case AnimationData.ParticleType.enableRenderEmission:
				case AnimationData.ParticleType.disableRenderEmission:
					Renderer renderer = system.GetComponent<Renderer>();
					if (renderer != null)
					{
						renderer.enabled = (_type == AnimationData.ParticleType.enableRenderEmission);
					}
					break;
				default:
					system.enableEmission = (_type == AnimationData.ParticleType.enableEmission);
					break;
			}
		}
	}

	/// <summary>
	/// The eased rate for _rate in 0..1. The EaseType values come as linear, then In, Out and InOut
	/// of Quad, Cubic, Quart, Quint, Sine, Expo and Circ, then spring, then Bounce, Back and Elastic.
	/// </summary>
	private static float Ease(AnimationData.EaseType _type, float _rate)
	{
		int index = (int)_type;
		if (index == 0)
		{
			return _rate;
		}
		if (index == (int)AnimationData.EaseType.spring)
		{
			return EaseOut(3, _rate);
		}
		int family = (index < (int)AnimationData.EaseType.spring) ? (index - 1) / 3 : 7 + (index - (int)AnimationData.EaseType.easeInBounce) / 3;
		int mode = (index < (int)AnimationData.EaseType.spring) ? (index - 1) % 3 : (index - (int)AnimationData.EaseType.easeInBounce) % 3;
		switch (mode)
		{
			case 0: return EaseIn(family, _rate);
			case 1: return EaseOut(family, _rate);
			default: return (_rate < 0.5f) ? EaseIn(family, _rate * 2f) / 2f : 1f - EaseIn(family, 2f - _rate * 2f) / 2f;
		}
	}

	private static float EaseOut(int _family, float _rate)
	{
		return 1f - EaseIn(_family, 1f - _rate);
	}

	private static float EaseIn(int _family, float _rate)
	{
		switch (_family)
		{
			case 4: return 1f - Mathf.Cos(_rate * Mathf.PI / 2f);
			case 5: return (_rate <= 0f) ? 0f : Mathf.Pow(2f, 10f * (_rate - 1f));
			case 6: return 1f - Mathf.Sqrt(1f - _rate * _rate);
			case 7: return 1f - Bounce(1f - _rate);
			case 8: return _rate * _rate * (2.70158f * _rate - 1.70158f);
			case 9: return (_rate <= 0f || 1f <= _rate) ? _rate : -Mathf.Pow(2f, 10f * (_rate - 1f)) * Mathf.Sin((_rate - 1.075f) * 2f * Mathf.PI / 0.3f);
			default: return Mathf.Pow(_rate, _family + 2);
		}
	}

	private static float Bounce(float _rate)
	{
		if (_rate < 1f / 2.75f) return 7.5625f * _rate * _rate;
		if (_rate < 2f / 2.75f) { _rate -= 1.5f / 2.75f; return 7.5625f * _rate * _rate + 0.75f; }
		if (_rate < 2.5f / 2.75f) { _rate -= 2.25f / 2.75f; return 7.5625f * _rate * _rate + 0.9375f; }
		_rate -= 2.625f / 2.75f;
		return 7.5625f * _rate * _rate + 0.984375f;
	}
}

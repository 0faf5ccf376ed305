/*
 * Emits particles at the touch point, using one emitter while a finger drags and two emitters when
 * a touch starts. Both handlers are attached to EasyTouch events in Start. They do nothing when
 * there is no touch or no AnimatorManager, or while the opening or story animation object is
 * active. The two animation references are fetched in Start and fetched again in a handler while
 * still null.
 */
using UnityEngine;

/// UIパネルをレンダリングし、タッチ位置にエフェクトを設定し
[RequireComponent(typeof(UIPanel))]
public class UITouchEffect : RsSingleton<UITouchEffect> {

	[SerializeField]
	private ParticleSystem	dragParticle;

	[SerializeField]
	private ParticleSystem	clickParticle;

	[SerializeField]
	private ParticleSystem	clickParticle2;

	AnimatorTakeBase	m_takeOpening;
    AnimatorTakeBase    m_takeStory;

	void Start()
	{
		EasyTouch.On_Swipe	+= OnDrag;
		EasyTouch.On_TouchStart	+= OnClick;

		m_takeOpening	= null;
        m_takeStory = null;
        if( RsSingleton<AnimatorManager>.Instance != null )
        {
            m_takeOpening = RsSingleton<AnimatorManager>.Instance.GetTake( AnimatorManager.TAKE_NAME.OPENING );
            m_takeStory = RsSingleton<AnimatorManager>.Instance.GetTake( AnimatorManager.TAKE_NAME.STORY );
        }

    }

	void LateUpdate()
	{
	}

	void	OnDrag( Gesture g )
	{
		// Only Input.touchCount is checked, so a mouse click with no touch emits nothing.
		if( Input.touchCount == 0 )	return;
		if( RsSingleton<AnimatorManager>.Instance == null )	return;

		if( m_takeOpening == null )
		{
			m_takeOpening	= RsSingleton<AnimatorManager>.Instance.GetTake( AnimatorManager.TAKE_NAME.OPENING );
		}

        if (m_takeStory == null)
        {
            m_takeStory = RsSingleton<AnimatorManager>.Instance.GetTake(AnimatorManager.TAKE_NAME.STORY);
        }

        if ( m_takeOpening.gameObject.activeSelf )
		{
		return;
		}

        if (m_takeStory.gameObject.activeSelf)
        {
            return;
        }

        if ( dragParticle != null )
		{
			dragParticle.transform.position	= RsGUIManager.ScreenToWorld( g.position );
			// The burst size is the emitter's emission rate cut down to an integer; a rate of 12.7
			// emits 12 particles.
			dragParticle.Emit( (int)dragParticle.emissionRate );
		}
	}

	void	OnClick( Gesture g )
	{

		if( Input.touchCount == 0 )	return;

		if( RsSingleton<AnimatorManager>.Instance == null )	return;

		if( m_takeOpening == null )
		{
				m_takeOpening	= RsSingleton<AnimatorManager>.Instance.GetTake( AnimatorManager.TAKE_NAME.OPENING );
		}

        if (m_takeStory == null)
        {
            m_takeStory = RsSingleton<AnimatorManager>.Instance.GetTake(AnimatorManager.TAKE_NAME.STORY);
        }

        if ( m_takeOpening.gameObject.activeSelf )
		{
			return;
		}

        if (m_takeStory.gameObject.activeSelf)
        {
            return;
        }

        if ( clickParticle != null )
		{
			clickParticle.transform.position	= RsGUIManager.ScreenToWorld( g.position );
			clickParticle.Emit( (int)clickParticle.emissionRate );
		}

		if( clickParticle2 != null )
		{
			clickParticle2.transform.position	= RsGUIManager.ScreenToWorld( g.position );
			clickParticle2.Emit( (int)clickParticle2.emissionRate );
		}
	}
}

/*
 * Plays an avatar's sound effect of the given kind on each enable, after a delay scheduled through
 * AMInvoke.
 */
using UnityEngine;

public class AnimationPlaySE : AnimatorBase {

	public int avatarId = 10002;
    [SerializeField]
	private string kind;
	[SerializeField]
	private float volume = 1.0f;
	[SerializeField]
	private float delay = 0.0F;

    void OnEnable() 
	{
		AMInvoke(() => { Play();}, delay);
	}

	void Play()
	{
		uint playID = SoundManager.SeAvatarKindPlay(avatarId,kind, volume);
	}
}

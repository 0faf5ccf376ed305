/*
 * Starts background music from a path under "Sounds/" with the set loop, volume and fade on every
 * enable.
 */
using UnityEngine;

public class AnimationPlayBGM : MonoBehaviour {

	[SerializeField]
    private string name = "omega_bgm_03_b";

    [SerializeField]
	private bool loop = true;

    [SerializeField]
    private float volume = 1;

    [SerializeField]
    private float fadetime = 0;

    void OnEnable() 
	{
        SoundManager.BgmPlay("Sounds/"+ name, loop, volume, fadetime);
	}
}

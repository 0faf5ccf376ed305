/*
 * Wraps SoundManager BGM calls for timeline use, prefixing each name with Sounds/ and logging the
 * name with a Tag prefix. Plain, cross-fade and queue-fade forms each exist in a single-clip
 * version and an intro-plus-body version. The intro versions log only the intro name.
 */
using UnityEngine;

public class TimelinePlayBgm : MonoBehaviour
{
	/**
	 * name	: Sounds/BGM/　以下の、拡張子を除くファイル名
	 */
	public void Bgm(string name)
	{
		// Bgm and BgmLoop make the same call: loop on, full volume and no fade.
		SoundManager.BgmPlay("Sounds/" + name, true, 1.0f, 0.0f);
		DebugSoundNameTag(name);
	}
	
	/**
	 * name	: Sounds/BGM/　以下の、拡張子を除くファイル名
	 */
	public void BgmLoop(string name)
	{
		SoundManager.BgmPlay("Sounds/" + name, true, 1.0f, 0.0f);
		DebugSoundNameTag(name);
	}
	
	/**
	 * name		: Sounds/BGM/　以下の、拡張子を除くファイル名
	 * volume	: 初期音量、1.0f = 100%
	 * fadetime	: フェード秒数
	 */
	public void PlayBgm(string name, bool loop, float volume, float fadetime)
	{
		SoundManager.BgmPlay("Sounds/" + name, loop, volume, fadetime);
		DebugSoundNameTag(name);
	}
	
	public void PlayBgmCrossFade(string name, float fadetime, bool loop, float volume)
	{
		// The argument order differs from PlayBgm: the fade time comes before loop and volume
		// here.
		SoundManager.BgmCrossFade("Sounds/" + name, fadetime, loop, volume);
		DebugSoundNameTag(name);
	}
	
	public void PlayBgmQueueFade(string name, float fadeouttime, float fadeintime, bool loop, float volume)
	{
		SoundManager.BgmQueueFade("Sounds/" + name, fadeouttime, fadeintime, loop, volume);
		DebugSoundNameTag(name);
	}
	
	public void PlayIntoroBgm(string intoroName, string name, bool loop, float volume, float fadetime)
	{
		// Both clips get the Sounds/ prefix; for example, X becomes Sounds/X.
		SoundManager.BgmPlay("Sounds/" + intoroName, "Sounds/" + name, loop, volume, fadetime);
		DebugSoundNameTag(intoroName);
	}
	
	public void PlayIntoroBgmCrossFade(string intoroName, string name, float fadetime, bool loop, float volume)
	{
		SoundManager.BgmCrossFade("Sounds/" + intoroName, "Sounds/" + name, fadetime, loop, volume);
		DebugSoundNameTag(intoroName);
	}
	
	public void PlayIntoroBgmQueueFade(string intoroName, string name, float fadeouttime, float fadeintime, bool loop, float volume)
	{
		SoundManager.BgmQueueFade("Sounds/" + intoroName, "Sounds/" + name, fadeouttime, fadeintime, loop, volume);
		DebugSoundNameTag(intoroName);
	}
	
	/**
	 * BGMを停止させる
	 */
	public void StopBgm(float fadeouttime)
	{
		SoundManager.BgmStop(fadeouttime);
	}
	
	private void DebugSoundNameTag(string s)
	{
		LogHelper.Log("Tag / " + s);
	}
}

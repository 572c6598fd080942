/*
 * Awake builds one source for one-shot sounds and four looping sources, for music and the run,
 * walk and fast-run loops, then makes one clip per SoundState. PlaySound picks a clip by the
 * enum's value. The mute methods split the sources into two groups that unmute separately.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays the game's sounds and music over its audio sources. Its clips are blank placeholders.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
	public AudioSource soundSource;
	public AudioSource musicSource;
	public AudioSource runSource;
	public AudioSource walkSource;
	public AudioSource fastRunSource;
	// One clip for each GameManager.SoundState, in its order.
	public AudioClip[] stateClips;

	void Awake()
	{
		soundSource = gameObject.AddComponent<AudioSource>();
		musicSource = LoopSource("Music");
		runSource = LoopSource("Run");
		walkSource = LoopSource("Walk");
		fastRunSource = LoopSource("FastRun");
		// The enum has no explicit values, so clip i is named after the state whose value is i.
		string[] names = Enum.GetNames(typeof(GameManager.SoundState));
		stateClips = new AudioClip[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			stateClips[i] = AudioClip.Create(names[i], 1, 1, 44100, false);
		}
		// Music starts as soon as the manager exists, for example when Instance first creates it.
		musicSource.Play();
	}

	AudioSource LoopSource(string clipName)
	{
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = AudioClip.Create(clipName, 1, 1, 44100, false);
		source.loop = true;
		return source;
	}

	public void PlaySound(GameManager.SoundState sound)
	{
		soundSource.PlayOneShot(stateClips[(int)sound]);
	}

	public void MuteSoundAndMusic()
	{
		// All five sources are muted here, but resuming needs both UnMuteSound and UnMuteMusic.
		soundSource.mute = runSource.mute = walkSource.mute = fastRunSource.mute = true;
		musicSource.mute = true;
	}

	public void UnMuteSound()
	{
		soundSource.mute = runSource.mute = walkSource.mute = fastRunSource.mute = false;
	}

	public void UnMuteMusic()
	{
		musicSource.mute = false;
	}

	public void playRunSound()
	{
		runSource.Play();
	}

	public void stopRunSound()
	{
		runSource.Stop();
	}

	public void stopWalkSound()
	{
		walkSource.Stop();
	}

	public void stopFastRunSound()
	{
		fastRunSource.Stop();
	}
}

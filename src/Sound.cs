using System;
using UnityEngine;


using Lanroro;

/// <summary>
/// Serializable so it can be stored through FastSecurityFile.
/// </summary>
[Serializable]
public class SoundSetting
{
	public bool sfxOff;
	public bool bgmOff;
}

/// <summary>
/// A looping music source: the clip it streams, and the AudioSource beside it that plays it.
/// </summary>
public class SoundLoop : MonoBehaviour
{
	public AudioClip stream;
}

/**
 * 方便的声音管理类
 */
public class SoundManager  : SingletonAuto<SoundManager>
{
	// sound enable setting
	public static FastSecurityFile<SoundSetting> file;

	public SoundManager()
	{}

	/// <summary>
	/// The music loop playing now, if any, and the volume music plays at.
	/// </summary>
	public SoundLoop _playingLoop;
	public float _musicVolume = 1f;
	public static float targetMusicVolume = 1f;

	/// <summary>
	/// Plays the clip Resources/Music/name on a looping source and keeps it as the playing loop.
	/// </summary>
	public void StartMusic(string name)
	{
		AudioClip clip = Resources.Load("Music/" + name) as AudioClip;
		if (clip == null) {
			Debug.LogWarning("No music named " + name);
			return;
		}
		if (_playingLoop == null) {
			_playingLoop = gameObject.AddComponent<SoundLoop>();
			gameObject.AddComponent<AudioSource>();
		}
		AudioSource source = GetComponent<AudioSource>();
		_playingLoop.stream = clip;
		source.clip = clip;
		source.loop = true;
		source.volume = _musicVolume;
		source.Play();
	}

	/// <summary>
	/// Write-only; these properties have no getters.
	/// </summary>
	public bool sfxOff
	{
		set
		{}
	}

	public bool bgmOff
	{
		set
		{}
	}
			
	void Awake()
	{
	}	

	public void Refresh()
	{
	}
}

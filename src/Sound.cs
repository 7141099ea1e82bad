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

using UnityEngine;

/// <summary>
/// The background music: one clip plays at a time, at the volume set, until paused or replaced.
/// </summary>
public class SceneBGSoundManager
{
	public static readonly SceneBGSoundManager Instance = new SceneBGSoundManager();

	private Object mClip;
	private float mVolume = 1f;
	private bool mPlaying;

	public void SetVolume(float volume)
	{
		mVolume = volume;
	}

	public void Play(Object clip)
	{
		mClip = clip;
		mPlaying = IHelp.GetSound() == 1 && clip != null;
	}

	public void Pause()
	{
		mPlaying = false;
	}

	public void Destroy()
	{
		mClip = null;
		mPlaying = false;
	}
}

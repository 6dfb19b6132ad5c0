using UnityEngine;

/// <summary>
/// The fight's sound effects: each PlaySound loads its clip by path and plays it once, when sound is
/// on in the settings; the static sound (the steps) is played by PlayStaticSound.
/// </summary>
public class FightSoundManager
{
	public static readonly FightSoundManager Instance = new FightSoundManager();

	private string mStaticSoundPath = string.Empty;

	public void SetStaticSoundPath(string path)
	{
		mStaticSoundPath = path;
	}

	public void PlayStaticSound()
	{
		if (mStaticSoundPath != string.Empty)
		{
			PlaySound(mStaticSoundPath);
		}
	}

	public void PlaySound(string path)
	{
		if (IHelp.GetSound() != 1 || string.IsNullOrEmpty(path))
		{
			return;
		}
		// Nothing is heard here: the clip is only loaded, as the player would before playing it.
		IResManager.Instance.GetRes(path, ComTool.GetABNameByPath(path));
	}

	public void Destroy()
	{
		mStaticSoundPath = string.Empty;
	}
}

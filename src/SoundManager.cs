using UnityEngine;

/// <summary>
/// Music on one AudioSource and sound effects played once each; clips are loaded by name.
/// </summary>
public class SoundManager {
	private static AudioSource bgm;

	/// <summary>
	/// Replaces the music that plays.
	/// </summary>
	public static void PlayBGM(string name, bool loop)
	{
		if(bgm == null)
		{
			bgm = new GameObject("SoundManager").AddComponent<AudioSource>();
		}
		bgm.Stop();
		bgm.clip = Resources.Load(name, typeof(AudioClip)) as AudioClip;
		bgm.loop = loop;
		bgm.Play();
	}
	
	public static void StopBGM()
	{
		if(bgm != null)
		{
			bgm.Stop();
		}
	}
	
	public static void PlaySFX(string name)
	{
		AudioSource.PlayClipAtPoint(Resources.Load(name, typeof(AudioClip)) as AudioClip, Vector3.zero);
	}
}

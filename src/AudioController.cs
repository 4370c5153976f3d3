using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays sounds, streams and music under the stored settings (both on by default). Streams follow
/// the sounds setting, music the music setting; a change silences or brings back at once what plays.
/// </summary>
public static class AudioController
{
	static readonly List<AudioSource> streams = new List<AudioSource>();
	static readonly List<AudioSource> musics = new List<AudioSource>();

	public static bool IsSoundsEnabled()
	{
		return PlayerPrefs.GetInt("sounds", 1) == 1;
	}

	public static bool IsMusicEnabled()
	{
		return PlayerPrefs.GetInt("music", 1) == 1;
	}

	public static void EnableSounds(bool enable)
	{
		PlayerPrefs.SetInt("sounds", enable ? 1 : 0);
		Mute(streams, !enable);
	}

	public static void EnableMusic(bool enable)
	{
		PlayerPrefs.SetInt("music", enable ? 1 : 0);
		Mute(musics, !enable);
	}

	/// <summary>
	/// A one-shot sound, only while sounds are on.
	/// </summary>
	public static void PlaySound(AudioClip clip, Vector3 position = default(Vector3))
	{
		if(clip != null && IsSoundsEnabled())
			AudioSource.PlayClipAtPoint(clip, position);
	}

	public static void PlayStream(AudioSource source, AudioClip clip, bool loop)
	{
		Play(streams, source, clip, loop, IsSoundsEnabled());
	}

	public static void StopStream(AudioSource source)
	{
		source.Stop();
	}

	public static void PlayMusic(AudioSource source, AudioClip clip, bool loop)
	{
		Play(musics, source, clip, loop, IsMusicEnabled());
	}

	public static void StopMusic(AudioSource source)
	{
		source.Stop();
	}

	/// <summary>
	/// Pauses, or resumes, every stream and music that plays.
	/// </summary>
	public static void Pause(bool pause)
	{
		foreach(AudioSource source in streams.Concat(musics))
		{
			if(pause)
				source.Pause();
			else
				source.UnPause();
		}
	}

	static void Play(List<AudioSource> list, AudioSource source, AudioClip clip, bool loop, bool enabled)
	{
		if(!list.Contains(source))
			list.Add(source);

		source.clip = clip;
		source.loop = loop;
		source.mute = !enabled;
		source.Play();
	}

	static void Mute(List<AudioSource> list, bool mute)
	{
		foreach(AudioSource source in list)
			source.mute = mute;
	}
}

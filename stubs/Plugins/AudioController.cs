// Stand-in for the AudioController plug-in (outside code, not the plug-in itself): sounds are named
// audio items that play for a length, music and a playlist play until stopped, and each category
// keeps its volume. Nothing is heard.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
	static readonly Dictionary<string, float> playingUntil = new Dictionary<string, float>();
	static readonly Dictionary<string, float> volumes = new Dictionary<string, float>();
	static bool playlist;

	/// <summary>How long each item plays, in seconds; an item not listed plays for one second.</summary>
	public static readonly Dictionary<string, float> Lengths = new Dictionary<string, float>();

	/// <summary>The music now playing, or null.</summary>
	public static string Music { get; private set; }

	public static void Reset()
	{
		playingUntil.Clear();
		volumes.Clear();
		Lengths.Clear();
		playlist = false;
		Music = null;
	}

	public static void Play(string audioID)
	{
		float length;
		playingUntil[audioID] = Time.realtimeSinceStartup + (Lengths.TryGetValue(audioID, out length) ? length : 1f);
	}

	public static void Stop(string audioID)
	{
		playingUntil.Remove(audioID);
		if (Music == audioID)
			Music = null;
	}

	public static bool IsPlaying(string audioID)
	{
		float until;
		return Music == audioID || playingUntil.TryGetValue(audioID, out until) && Time.realtimeSinceStartup < until;
	}

	public static void PlayMusic(string audioID) { Music = audioID; }

	public static void PlayMusicPlaylist() { playlist = true; }

	public static bool IsPlaylistPlaying() { return playlist; }

	public static void SetCategoryVolume(string name, float volume) { volumes[name] = volume; }

	public static float GetCategoryVolume(string name)
	{
		float volume;
		return volumes.TryGetValue(name, out volume) ? volume : 1f;
	}
}

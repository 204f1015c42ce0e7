// Stand-in for the AudioController plug-in. There is no sound device: each call prints a line and
// the state is kept.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
	internal static List<string> played = new List<string>();
	internal static bool playlistPlaying;
	internal static float volume = 1f;

	public static void Play(string audioID)
	{
		played.Add(audioID);
		Engine.Log("AudioController.Play " + audioID);
	}

	public static void PlayMusicPlaylist()
	{
		playlistPlaying = true;
		Engine.Log("AudioController.PlayMusicPlaylist");
	}

	public static void StopMusic()
	{
		playlistPlaying = false;
		Engine.Log("AudioController.StopMusic");
	}

	public static bool IsPlaylistPlaying()
	{
		Engine.Log("AudioController.IsPlaylistPlaying " + playlistPlaying);
		return playlistPlaying;
	}

	public static void SetGlobalVolume(float volume)
	{
		AudioController.volume = volume;
		Engine.Log("AudioController.SetGlobalVolume " + volume);
	}

	internal static void Reset()
	{
		played.Clear();
		playlistPlaying = false;
		volume = 1f;
	}
}

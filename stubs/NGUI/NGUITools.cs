// Stand-in for NGUI 2.x's NGUITools (sound helpers), written for this project to run headless.
// Nothing is played: the headless build has no audio output.
using UnityEngine;

public static class NGUITools
{
	/// <summary>The volume NGUI's UI sounds play at (1 on, 0 muted); kept in memory only.</summary>
	public static float soundVolume = 1f;

	/// <summary>Plays nothing.</summary>
	public static void PlaySound(AudioClip clip) { }

	/// <summary>Plays nothing.</summary>
	public static void PlaySound(AudioClip clip, float volume, float pitch) { }
}

using UnityEngine;

/// <summary>
/// Plays the game's sounds; nothing is heard here, so each sound played is logged.
/// </summary>
public static class AudioClass
{
	public static void Play(string inSoundName)
	{
		Debug.Log("Audio: " + inSoundName);
	}
}

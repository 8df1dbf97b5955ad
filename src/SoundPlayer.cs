using UnityEngine;

public static class SoundPlayer {
	/// <summary>
	/// Plays Resources/Sounds/name once; a name with no file plays nothing.
	/// </summary>
	public static void PlaySound(string name, float volume) {
		AudioClip clip = Resources.Load("Sounds/" + name) as AudioClip;
		if(clip != null)
			AudioSource.PlayClipAtPoint(clip, Vector3.zero, volume);
	}
}

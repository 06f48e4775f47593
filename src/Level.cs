using UnityEngine;

public class Level : MonoBehaviour {

	public static float music_place_time;

	public static void PlaySound(string name) {
		SoundManager.Instance.PlaySound(name);
	}

	void OnDestroy() {
		// Leaving the scene keeps the music's position for MusicManager.Play.
		if (MusicManager.Instance) {
			music_place_time = MusicManager.Instance.audio_source.time;
		}
	}
}
